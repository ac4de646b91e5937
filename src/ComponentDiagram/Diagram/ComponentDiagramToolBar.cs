/*
 * Holds the diagram manager part passed to the constructor and exposes it read-only; the class
 * keeps no other state and has no behaviour beyond that.
 */
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
    class ComponentDiagramToolBar
    {
        #region Member

        /// <summary>
        /// Set once in the constructor and never reassigned; a null argument is stored as is,
        /// because the constructor does not check it.
        /// </summary>
        private readonly DiagramManagerPart diagramManagerPart;

        #endregion

        ///<summary>
        ///Constructor for ComponentDiagramToolBar.
        ///</summary> 
        internal ComponentDiagramToolBar(DiagramManagerPart diagramManagerPart)
        {
            this.diagramManagerPart = diagramManagerPart;
        }

        #region Properties

        /// <summary>
        /// Returns the stored part unchanged.
        /// </summary>
        internal DiagramManagerPart DiagramManagerPart
        {
            get { return diagramManagerPart; }
        }

        #endregion
    }
}
