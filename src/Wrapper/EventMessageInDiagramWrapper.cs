/*
 * Lets diagram code treat an EventMessage as an IEventMessageInDiagramBasics. Implicit operators
 * convert between the entity and its wrapper in both directions.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="EventMessage"/> to a class satisfying
    /// the interface <see cref="IEventMessageInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class EventMessageInDiagramWrapper
        : InterfaceElementInDiagramWrapper<EventMessage>, IEventMessageInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator EventMessageInDiagramWrapper(EventMessage entity)
        {
            return (EventMessageInDiagramWrapper)BaseEntityWrapper<EventMessage>.ToWrapper<EventMessageInDiagramWrapper>(entity);
        }

        public static implicit operator EventMessage(EventMessageInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IInterfaceElementInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // The explicit ElementCheckResultWrapper cast chains the two user-defined conversions,
            // producing a DiagramCheckResult with the entity's Message and Exception. The name
            // stays as it is.
            return (DiagramCheckResult)(ElementCheckResultWrapper)this.WrappedEntity.CheckSetName(text);
        }

        #endregion
    }
}
