// Stand-in for the SystemDesk host framework (the icons of the domain elements), not the real one: the icons are blank.
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainModel.Properties
{
    /// <summary>
    /// In this stub, every icon is a new blank 16-by-16 Image with no source, created afresh on
    /// each read.
    /// </summary>
    public static class DomainImages
    {
        public static Image ARPackage => Icon();

        public static Image AdaptiveApplicationSwComponentType => Icon();

        public static Image ApplicationSwComponentType => Icon();

        public static Image ClientServerInterface => Icon();

        public static Image ClientServerOperation => Icon();

        public static Image ComplexDeviceDriverSwComponentType => Icon();

        public static Image CompositionSwComponentType => Icon();

        public static Image EcuAbstractionSwComponentType => Icon();

        public static Image Field => Icon();

        public static Image GenericArElement => Icon();

        public static Image GraphicalComponentDiagram => Icon();

        public static Image GraphicalCompositionDiagram => Icon();

        public static Image ModeDeclarationGroupPrototype => Icon();

        public static Image ModeSwitchInterface => Icon();

        public static Image NvBlockSwComponentType => Icon();

        public static Image NvDataInterface => Icon();

        public static Image PPortPrototype => Icon();

        public static Image PRPortPrototype => Icon();

        public static Image ParameterDataPrototype => Icon();

        public static Image ParameterInterface => Icon();

        public static Image ParameterSwComponentType => Icon();

        public static Image PersistencyFileStorageInterface => Icon();

        public static Image PersistencyKeyValueStorageInterface => Icon();

        public static Image PortPrototype => Icon();

        public static Image RPortPrototype => Icon();

        public static Image SenderReceiverInterface => Icon();

        public static Image SensorActuatorSwComponentType => Icon();

        public static Image ServiceInterface => Icon();

        public static Image ServiceProxySwComponentType => Icon();

        public static Image ServiceSwComponentType => Icon();

        public static Image SwcImplementation => Icon();

        public static Image SwcInternalBehavior => Icon();

        public static Image SynchronizedTimeBaseConsumerInterface => Icon();

        public static Image SynchronizedTimeBaseProviderInterface => Icon();

        public static Image Trigger => Icon();

        public static Image TriggerInterface => Icon();

        public static Image VariableDataPrototype => Icon();

        private static Image Icon() => new Image { Width = 16, Height = 16 };
    }
}
