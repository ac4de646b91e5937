using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Components.ProjectManager.ExportedTypes.VisibleTreeInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.Constraints.AutosarGeneration;
using torneTec.SystemDesk.Components.ValidationManager.ExportedTypes;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Autosar;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.VariableData.Impl;
using torneTec.SystemDesk.Entities.AUTOSAR403.Constraints.AutosarGeneration.Impl;
using torneTec.SystemDesk.Entities.AUTOSAR403.Constraints;
using torneTec.SystemDesk.Components.ProjectManager.ExportedTypes;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Variants;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.VariableDataPrototype;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.Constraints;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.Constraints.Impl;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.VariableDataPrototype.Impl;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.DataDictionary;
using torneTec.SystemDesk.Components.PreferenceManager.ExportedTypes;
using torneTec.SystemDesk.Entities.AUTOSAR403.Constraints.Impl;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.Impl;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.ComponentBehavior.VariableAndParameterInterface.Impl;
using torneTec.SystemDesk.Entities.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralStructure;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
    class ComponentDiagramToolBar
    {
        #region Member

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

        internal DiagramManagerPart DiagramManagerPart
        {
            get { return diagramManagerPart; }
        }

        #endregion
    }
}
