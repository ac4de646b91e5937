using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.SoftwareSystems.Connection;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="DelegationConnection"/> to a class satisfying
    /// the interface <see cref="IDelegationConnectionInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class DelegationConnectionInDiagramWrapper
        : ConnectionInDiagramWrapper<DelegationConnection>, IDelegationConnectionInDiagramBasics
    {
        #region Support for implicit wrapping
			
        public static implicit operator DelegationConnectionInDiagramWrapper(DelegationConnection entity)
        {
            // Wrapping is delegated to the shared ToWrapper helper. The downcast throws
            // InvalidCastException if the helper yields a different wrapper class.
            return (DelegationConnectionInDiagramWrapper)BaseEntityWrapper<DelegationConnection>.ToWrapper<DelegationConnectionInDiagramWrapper>(entity);
        }

        public static implicit operator DelegationConnection(DelegationConnectionInDiagramWrapper wrapper)
        {
            // Expects a non-null wrapper; a null one throws NullReferenceException on
            // WrappedEntity.
            return wrapper.WrappedEntity;
        }
			
        #endregion
    }
}
