/*
 * Adapts a SenderReceiverInterfaceValue for diagrams; unlike the part wrapper, which edits the
 * part's type, it adds data element and event message values directly on the wrapped value and
 * converts the results into value wrappers or a DiagramCheckResult.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public class SenderReceiverInterfaceValueInDiagramWrapper : InterfaceValueInDiagramWrapper<SenderReceiverInterfaceValue>, ISenderReceiverInterfaceInDiagramBasics
    {
        public static implicit operator SenderReceiverInterfaceValueInDiagramWrapper(SenderReceiverInterfaceValue entity)
        {
            return ToWrapper<SenderReceiverInterfaceValueInDiagramWrapper>(entity);
        }
        public static implicit operator SenderReceiverInterfaceValue(SenderReceiverInterfaceValueInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
        public IDataElementInDiagramBasics AddNewDataElement()
        {
            return (DataElementValueInDiagramWrapper)WrappedEntity.AddNewDataElementValue();
        }
        public IEventMessageInDiagramBasics AddNewEventMessage()
        {
            return (EventMessageValueInDiagramWrapper)WrappedEntity.AddNewEventMessageValue();
        }
        /// <summary>
        /// Check results are converted first to ElementCheckResultWrapper and then to
        /// DiagramCheckResult, as in the port wrapper.
        /// </summary>
        public DiagramCheckResult CheckAddNewDataElement()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewDataElementValue();
        }
        public DiagramCheckResult CheckAddNewEventMessage()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)WrappedEntity.CheckAddNewEventMessageValue();
        }
    }
}
