/*
 * Adapts a SenderReceiverInterfacePart to the diagram sender-receiver interface by working on the
 * part's type rather than the part itself: each method reads TypeElement through PartElement,
 * casts it via object to SenderReceiverInterfaceType, and forwards the add or check call there,
 * wrapping the result for the diagram.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public class SenderReceiverInterfacePartInDiagramWrapper : InterfacePartInDiagramWrapper<SenderReceiverInterfacePart>, ISenderReceiverInterfaceInDiagramBasics
    {
        public static implicit operator SenderReceiverInterfacePartInDiagramWrapper(SenderReceiverInterfacePart entity)
        {
            return ToWrapper<SenderReceiverInterfacePartInDiagramWrapper>(entity);
        }
        public static implicit operator SenderReceiverInterfacePart(SenderReceiverInterfacePartInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
        /// <summary>
        /// The cast throws InvalidCastException if the part's TypeElement is not a
        /// SenderReceiverInterfaceType; the new data element is added to that type, so it comes
        /// back as a DataElementInDiagramWrapper rather than a value wrapper.
        /// </summary>
        public IDataElementInDiagramBasics AddNewDataElement()
        {
            return (DataElementInDiagramWrapper)((SenderReceiverInterfaceType)(object)((PartElement)WrappedEntity).TypeElement).AddNewDataElement();
        }
        public IEventMessageInDiagramBasics AddNewEventMessage()
        {
            return (EventMessageInDiagramWrapper)((SenderReceiverInterfaceType)(object)((PartElement)WrappedEntity).TypeElement).AddNewEventMessage();
        }
        public DiagramCheckResult CheckAddNewDataElement()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((SenderReceiverInterfaceType)(object)((PartElement)WrappedEntity).TypeElement).CheckAddNewDataElement();
        }
        public DiagramCheckResult CheckAddNewEventMessage()
        {
            return (DiagramCheckResult)(ElementCheckResultWrapper)((SenderReceiverInterfaceType)(object)((PartElement)WrappedEntity).TypeElement).CheckAddNewEventMessage();
        }
    }
}
