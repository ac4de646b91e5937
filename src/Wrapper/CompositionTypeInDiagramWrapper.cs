/*
 * Exposes a composition type to diagrams through the composition and software-component
 * interfaces. Every member forwards to the wrapped CompositionType. Check methods route the
 * entity's ElementCheckResult through ElementCheckResultWrapper to produce a DiagramCheckResult.
 * Ports and diagrams are handed back as their wrapper types, never as raw entities.
 */
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="CompositionType"/> to a class satisfying
    /// the interface <see cref="ICompositionTypeInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class CompositionTypeInDiagramWrapper
        : BaseNamedEntityWrapper<CompositionType>, ICompositionTypeInDiagramBasics
    {
        #region Support for implicit wrapping
			
        public static implicit operator CompositionTypeInDiagramWrapper(CompositionType entity)
        {
            return (CompositionTypeInDiagramWrapper)BaseEntityWrapper<CompositionType>.ToWrapper<CompositionTypeInDiagramWrapper>(entity);
        }

        public static implicit operator CompositionType(CompositionTypeInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
			
        #endregion


        #region ICompositionTypeInDiagramBasics Members

        public void GetDiagramLibraryLinkStatus(out bool visibleReference, out bool activeReference)
        {
            // The static SoftwareComponentType helper works out the library link status for this
            // entity, and both out flags receive whatever that call sets.
            SoftwareComponentType.GetDiagramLibraryLinkStatus(this.WrappedEntity, out visibleReference, out activeReference);
        }

        #endregion

        #region ISoftwareComponentInDiagramBasics Members


        public DiagramCheckResult CheckAddNewAssemblyPort()
        {
            // The part wrapper goes through its type element first; here the check runs directly
            // on this type.
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewPort();
        }

        public IPortInDiagramBasics AddNewAssemblyPort()
        {
            // The new entity port is converted to PortElementInDiagramWrapper, the same wrapper
            // the part wrapper returns.
            return (PortElementInDiagramWrapper)WrappedEntity.AddNewPort();
        }

        public DiagramCheckResult CheckSetName( string text )
        {
            // Only reports whether text would be accepted; the name itself stays unchanged.
            return ( DiagramCheckResult )( ElementCheckResultWrapper )WrappedEntity.CheckSetName( text );
        }

        public DiagramCheckResult CheckIsNameWriteable()
        {
            return ( DiagramCheckResult )( ElementCheckResultWrapper )WrappedEntity.CheckIsNameWriteable();
        }

        public IGraphicalCompositionDiagram DefaultDiagram
        {
            get { return (GraphicalCompositionDiagramWrapper)WrappedEntity.DefaultDiagram; }
            // The cast succeeds only for a GraphicalCompositionDiagramWrapper; any other
            // implementation throws InvalidCastException.
            set { WrappedEntity.DefaultDiagram = (GraphicalCompositionDiagramWrapper)value; }
        }

        #endregion
    }
}
