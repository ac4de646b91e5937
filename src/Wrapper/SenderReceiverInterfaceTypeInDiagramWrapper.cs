/*
 * Wraps a SenderReceiverInterfaceType for the diagram manager and adds only conversions in both
 * directions; PortValueInDiagramWrapper casts its interface-type arguments to this class before
 * forwarding them.
 */
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
namespace torneTec.SystemDesk.Components.DiagramManager.Wrapper
{
    public class SenderReceiverInterfaceTypeInDiagramWrapper : BaseNamedEntityWrapper<SenderReceiverInterfaceType>, ISenderReceiverInterfaceTypeInDiagramBasics
    {
        public static implicit operator SenderReceiverInterfaceTypeInDiagramWrapper(SenderReceiverInterfaceType entity)
        {
            return ToWrapper<SenderReceiverInterfaceTypeInDiagramWrapper>(entity);
        }
        public static implicit operator SenderReceiverInterfaceType(SenderReceiverInterfaceTypeInDiagramWrapper wrapper)
        {
            return wrapper.WrappedEntity;
        }
    }
}
