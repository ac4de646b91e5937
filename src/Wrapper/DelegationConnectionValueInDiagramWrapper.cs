using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.Connection;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="DelegationConnectionValue"/> to a class satisfying
    /// the interface <see cref="IDelegationConnectionInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class DelegationConnectionValueInDiagramWrapper
        : ConnectionValueInDiagramWrapper<DelegationConnectionValue>, IDelegationConnectionInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator DelegationConnectionValueInDiagramWrapper(DelegationConnectionValue entity)
        {
            // Relies on ToWrapper returning a DelegationConnectionValueInDiagramWrapper; any other
            // class makes the cast throw InvalidCastException.
            return (DelegationConnectionValueInDiagramWrapper)BaseEntityWrapper<DelegationConnectionValue>.ToWrapper<DelegationConnectionValueInDiagramWrapper>(entity);
        }

        public static implicit operator DelegationConnectionValue(DelegationConnectionValueInDiagramWrapper wrapper)
        {
            // A null wrapper throws NullReferenceException here.
            return wrapper.WrappedEntity;
        }

        #endregion
    }
}
