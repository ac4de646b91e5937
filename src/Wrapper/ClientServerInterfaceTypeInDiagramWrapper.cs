using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="ClientServerInterfaceType"/> to a class satisfying
    /// the interface <see cref="IClientServerInterfaceTypeInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class ClientServerInterfaceTypeInDiagramWrapper
        : BaseNamedEntityWrapper<ClientServerInterfaceType>, IClientServerInterfaceTypeInDiagramBasics
    {
        #region Support for implicit wrapping

        /// <summary>
        /// ToWrapper's result is cast down to this class. It must return a
        /// ClientServerInterfaceTypeInDiagramWrapper for this entity type, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static implicit operator ClientServerInterfaceTypeInDiagramWrapper(ClientServerInterfaceType entity)
        {
            return (ClientServerInterfaceTypeInDiagramWrapper)BaseEntityWrapper<ClientServerInterfaceType>.ToWrapper<ClientServerInterfaceTypeInDiagramWrapper>(entity);
        }

        /// <summary>
        /// Needs a non-null wrapper; a null one throws NullReferenceException on WrappedEntity.
        /// </summary>
        public static implicit operator ClientServerInterfaceType(ClientServerInterfaceTypeInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion
    }
}
