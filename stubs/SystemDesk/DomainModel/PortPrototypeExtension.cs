// Stand-in for the SystemDesk host framework: creating a new port interface for a port, not the real one.
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Implementation;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface
{
    /// <summary>Creates a new port interface of a kind, puts it into the project and makes it the port's interface.</summary>
    public static class PortPrototypeExtension
    {
        public static ElementCheckResult CheckSetNewSenderReceiverInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static ISenderReceiverInterface SetNewSenderReceiverInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new SenderReceiverInterface(portPrototype.ShortName.Value + "_SenderReceiver"));

        public static ElementCheckResult CheckSetNewClientServerInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static IClientServerInterface SetNewClientServerInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new ClientServerInterface(portPrototype.ShortName.Value + "_ClientServer"));

        public static ElementCheckResult CheckSetNewModeSenderReceiverInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static IModeSwitchInterface SetNewModeSenderReceiverInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new ModeSwitchInterface(portPrototype.ShortName.Value + "_ModeSwitch"));

        public static ElementCheckResult CheckSetNewTriggerInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static ITriggerInterface SetNewTriggerInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new TriggerInterface(portPrototype.ShortName.Value + "_Trigger"));

        public static ElementCheckResult CheckSetNewParameterInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static IParameterInterface SetNewParameterInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new ParameterInterface(portPrototype.ShortName.Value + "_Parameter"));

        public static ElementCheckResult CheckSetNewNvDataInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static INvDataInterface SetNewNvDataInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new NvDataInterface(portPrototype.ShortName.Value + "_NvData"));

        public static ElementCheckResult CheckSetNewServiceInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static IServiceInterface SetNewServiceInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new ServiceInterface(portPrototype.ShortName.Value + "_Service"));

        public static ElementCheckResult CheckSetNewPersistencyKeyValueStorageInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static IPersistencyKeyValueStorageInterface SetNewPersistencyKeyValueStorageInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new PersistencyKeyValueStorageInterface(portPrototype.ShortName.Value + "_PersistencyKeyValueStorage"));

        public static ElementCheckResult CheckSetNewPersistencyFileStorageInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static IPersistencyFileStorageInterface SetNewPersistencyFileStorageInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new PersistencyFileStorageInterface(portPrototype.ShortName.Value + "_PersistencyFileStorage"));

        public static ElementCheckResult CheckSetNewSynchronizedTimeBaseProviderInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static ISynchronizedTimeBaseProviderInterface SetNewSynchronizedTimeBaseProviderInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new SynchronizedTimeBaseProviderInterface(portPrototype.ShortName.Value + "_SynchronizedTimeBaseProvider"));

        public static ElementCheckResult CheckSetNewSynchronizedTimeBaseConsumerInterface(this IPortPrototype portPrototype) => portPrototype.CheckSetInterface(null);

        public static ISynchronizedTimeBaseConsumerInterface SetNewSynchronizedTimeBaseConsumerInterface(this IPortPrototype portPrototype) => SetNew(portPrototype, new SynchronizedTimeBaseConsumerInterface(portPrototype.ShortName.Value + "_SynchronizedTimeBaseConsumer"));

        private static T SetNew<T>(IPortPrototype portPrototype, T portInterface) where T : Implementation.PortInterface
        {
            if (portPrototype.RootAutosar is Project project)
            {
                project.Elements.Add(portInterface);
                portInterface.SetUniqueName(portInterface.ShortName.Value);
            }

            portPrototype.TrySetInterface(portInterface);
            return portInterface;
        }
    }
}
