using torneTec.SystemDesk.Components.DiagramManager.GoDiagramManager.ExportedTypes.Diagram;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.CommonEntities.AutomationEntityCollection;
using torneTec.SystemDesk.Components.DiagramManager.ExportedTypes;
using System.Windows.Forms;
using Northwoods.GoXam;
using Northwoods.GoXam.Serialization;
using System.Resources;
using torneTec.SystemDesk.Components.SPForms.ExportedTypes.DiagramManager;
using torneTec.SystemDesk.ComponentFoundation;
using System.Windows.Controls;
using Northwoods.GoXam.Tool;
using Northwoods.GoXam.Svg;
using torneTec.SystemDesk.Entities.PhysicalArchitecture.Topology;
using torneTec.SystemDesk.Entities.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.DataTypes;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.DataTypes.BaseTypes.Implementation;
using torneTec.SystemDesk.Entities.AUTOSAR403.EcucDescription.Platform;
using torneTec.SystemDesk.Entities.AUTOSAR43.EcucDescription.Commonalities.ParameterValues;
using torneTec.SystemDesk.Vfb.DiagramManager.ExportedTypes.GUICommands;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram
{
   public class CommonDiagramGuiCommands
    {
       #region Members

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
