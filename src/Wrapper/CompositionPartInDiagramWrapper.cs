/*
 * Presents a composition part in diagrams, but routes assembly-port creation to the part's type
 * element instead of the part itself. The overrides replace the base part behaviour for ports, and
 * check results pass through ElementCheckResultWrapper to become DiagramCheckResult values.
 * DefaultDiagram exposes the entity's diagram through GraphicalCompositionDiagramWrapper in both
 * directions.
 */
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="CompositionPart"/> to a class satisfying
    /// the interface <see cref="ICompositionInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class CompositionPartInDiagramWrapper 
        : SoftwareComponentPartInDiagramWrapper<CompositionPart>, ICompositionInDiagramBasics
    {
        #region Support for implicit wrapping
			
        public static implicit operator CompositionPartInDiagramWrapper(CompositionPart entity)
        {
            return (CompositionPartInDiagramWrapper)BaseEntityWrapper<CompositionPart>.ToWrapper<CompositionPartInDiagramWrapper>(entity);
        }

        public static implicit operator CompositionPart(CompositionPartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
			
        #endregion


        #region SoftwareComponentPartInDiagramWrapper overrides

        public override DiagramCheckResult CheckAddNewAssemblyPort()
        {
            // This relies on the part's TypeElement being a CompositionType. The check runs
            // against that type, not against this part.
            return (DiagramCheckResult)(ElementCheckResultWrapper)((SoftwareComponentType)(CompositionType)this.WrappedEntity.TypeElement).CheckAddNewPort();
        }

        public override IPortInDiagramBasics AddNewAssemblyPort()
        {
            // The port is created on the part's type, and the resulting entity port is converted
            // to PortElementInDiagramWrapper for the caller.
            return (PortElementInDiagramWrapper)((SoftwareComponentType)(CompositionType)this.WrappedEntity.TypeElement).AddNewPort();
        }
        #endregion

        #region ICompositionInDiagramBasics Members

        public IGraphicalCompositionDiagram DefaultDiagram
        {
            // The entity diagram is converted to its wrapper through the wrapper's implicit
            // operator.
            get { return (GraphicalCompositionDiagramWrapper)WrappedEntity.DefaultDiagram; }
            // Only a GraphicalCompositionDiagramWrapper is accepted here; any other
            // IGraphicalCompositionDiagram implementation fails the cast with
            // InvalidCastException. The wrapper then converts implicitly back to the entity
            // diagram that gets stored.
            set { WrappedEntity.DefaultDiagram = (GraphicalCompositionDiagramWrapper)value; }
        }

        #endregion
    }
}
