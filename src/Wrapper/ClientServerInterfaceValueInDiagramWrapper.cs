/*
 * Adapts a ClientServerInterfaceValue entity to the diagram-side interface, so diagram code can
 * add operations without handling entity types. Implicit operators convert between entity and
 * wrapper in both directions. Each member forwards to the wrapped entity and turns the entity's
 * results into diagram wrappers or DiagramCheckResult values.
 */
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="ClientServerInterfaceValue"/> to a class satisfying
    /// the interface <see cref="IClientServerInterfaceInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class ClientServerInterfaceValueInDiagramWrapper
        : InterfaceValueInDiagramWrapper<ClientServerInterfaceValue>, IClientServerInterfaceInDiagramBasics
    {
        #region Support for implicit wrapping

        /// <summary>
        /// Instances come from the base class's ToWrapper helper, because this class declares no
        /// constructor of its own.
        /// </summary>
        public static implicit operator ClientServerInterfaceValueInDiagramWrapper(ClientServerInterfaceValue entity)
        {
            return (ClientServerInterfaceValueInDiagramWrapper)BaseEntityWrapper<ClientServerInterfaceValue>.ToWrapper<ClientServerInterfaceValueInDiagramWrapper>(entity);
        }

        public static implicit operator ClientServerInterfaceValue(ClientServerInterfaceValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IClientServerInterfaceInDiagramBasics Members
        //--------------------------------------------------------------------------------
        // implementation of interface members
        //--------------------------------------------------------------------------------


        public IOperationInDiagramBasics AddNewOperation()
        {
            // The new entity operation is converted to OperationValueInDiagramWrapper, so the
            // caller gets the diagram interface instead of the entity.
            return (OperationValueInDiagramWrapper)this.WrappedEntity.AddNewOperationValue();
        }

        public DiagramCheckResult CheckAddNewOperation()
        {
            // A single cast applies at most one user-defined conversion, so the explicit
            // ElementCheckResultWrapper step is required. The entity result converts to that
            // wrapper, which then converts to a DiagramCheckResult carrying the same Message and
            // Exception.
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewOperationValue();
        }

        #endregion
    }
}
