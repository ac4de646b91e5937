/*
 * Exposes a composition value to diagrams as an ICompositionInDiagramBasics. It builds on the
 * software-component value wrapper but overrides assembly-port handling with the value-level port
 * calls. Results come back as wrapper types, and check results pass through
 * ElementCheckResultWrapper to become DiagramCheckResult values.
 */
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="CompositionValue"/> to a class satisfying
    /// the interface <see cref="ICompositionInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class CompositionValueInDiagramWrapper
        : SoftwareComponentValueInDiagramWrapper<CompositionValue>, ICompositionInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator CompositionValueInDiagramWrapper(CompositionValue entity)
        {
            return (CompositionValueInDiagramWrapper)BaseEntityWrapper<CompositionValue>.ToWrapper<CompositionValueInDiagramWrapper>(entity);
        }

        public static implicit operator CompositionValue(CompositionValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region SoftwareComponentValueInDiagramWrapper overrides

        public override DiagramCheckResult CheckAddNewAssemblyPort()
        {
            // Composition values use the value-level CheckAddNewPortValue instead of the
            // type-level CheckAddNewPort used by the type and part wrappers.
            return (DiagramCheckResult)(ElementCheckResultWrapper)((CompositionValue)WrappedEntity).CheckAddNewPortValue();
        }

        public override IPortInDiagramBasics AddNewAssemblyPort()
        {
            // Created ports are returned as PortValueInDiagramWrapper, not the
            // PortElementInDiagramWrapper used for types, because the entity call yields a port
            // value.
            return (PortValueInDiagramWrapper)((CompositionValue)WrappedEntity).AddNewPortValue();
        }

        #endregion

        #region ICompositionInDiagramBasics Members

        public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
        {
            // This is the same static SoftwareComponentType helper the type wrapper calls, but
            // here it receives the value entity.
            SoftwareComponentType.GetDiagramLibraryLinkStatus(this.WrappedEntity, out visibleReference, out activeReference);
        }

        #endregion


        #region ICompositionInDiagramBasics Members

        public IGraphicalCompositionDiagram DefaultDiagram
        {
            get { return (GraphicalCompositionDiagramWrapper)WrappedEntity.DefaultDiagram; }
            // Only a GraphicalCompositionDiagramWrapper passes this cast; that wrapper then
            // converts implicitly to the entity diagram.
            set { WrappedEntity.DefaultDiagram = (GraphicalCompositionDiagramWrapper)value; }
        }

        #endregion
    }
}
