/*
 * Keeps the DiagramManagerPart passed to its internal constructor and declares no operations of
 * its own, so only code in the same assembly can create an instance.
 */
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using System.Windows.Forms;
using Northwoods.GoXam;
using System.Resources;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram
{
   public class CommonDiagramGuiCommands
    {
       #region Members

       /// <summary>
       /// Assigned once in the constructor and readonly afterwards; the constructor does not check
       /// it for null.
       /// </summary>
       private readonly DiagramManagerPart diagramManagerPart;

       #endregion
       #region Ctor

       /// <summary>
       /// Constructor
       /// </summary>
       /// <param name="diagramManagerPart">Instance of the <see cref="DiagramManagerPart"/>.</param>
       internal CommonDiagramGuiCommands(DiagramManagerPart diagramManagerPart)
       {
           this.diagramManagerPart = diagramManagerPart;
       }
       #endregion
   }
}
