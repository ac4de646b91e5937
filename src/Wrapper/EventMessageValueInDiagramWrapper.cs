/*
 * Lets diagram code treat an EventMessageValue as an IEventMessageInDiagramBasics, mirroring
 * EventMessageInDiagramWrapper for the value form. Implicit operators convert between entity and
 * wrapper.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;

namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    /// <summary>
    /// This class wraps the Entity <see cref="EventMessageValue"/> to a class satisfying
    /// the interface <see cref="IEventMessageInDiagramBasics"/> to support
    /// cross UML/Software component diagramming.
    /// </summary>
    public class EventMessageValueInDiagramWrapper
        : InterfaceElementValueInDiagramWrapper<EventMessageValue>, IEventMessageInDiagramBasics
    {
        #region Support for implicit wrapping

        public static implicit operator EventMessageValueInDiagramWrapper(EventMessageValue entity)
        {
            return (EventMessageValueInDiagramWrapper)BaseEntityWrapper<EventMessageValue>.ToWrapper<EventMessageValueInDiagramWrapper>(entity);
        }

        public static implicit operator EventMessageValue(EventMessageValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }

        #endregion

        #region IInterfaceElementInDiagramBasics Members

        public DiagramCheckResult CheckSetName(string text)
        {
            // The entity result becomes an ElementCheckResultWrapper and then a DiagramCheckResult
            // carrying the same Message and Exception. This only checks the text; it never renames
            // anything.
            return (DiagramCheckResult)(ElementCheckResultWrapper)this.WrappedEntity.CheckSetName(text);
        }

        #endregion
    }
}
