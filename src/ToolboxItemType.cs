namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Describes the allowed types of item which can be added to a composition or component diagram using the toolbox 
    /// or the palette editor.
    /// </summary>
    internal enum ToolboxItemType
    {
        /// <summary>
        /// No item.
        /// </summary>
        None,
        /// <summary>
        /// ApplicationSwComponentType.
        /// </summary>
        ApplicationSwComponentType,
        /// <summary>
        /// ComplexDeviceDriverSwComponentType.
        /// </summary>
        ComplexDeviceDriverSwComponentType,
        /// <summary>
        /// EcuAbstractionSwComponentType.
        /// </summary>
        EcuAbstractionSwComponentType,
        /// <summary>
        /// SensorActuatorSwComponentType.
        /// </summary>
        SensorActuatorSwComponentType,
        /// <summary>
        /// ServiceSwComponentType.
        /// </summary>
        ServiceSwComponentType,
        /// <summary>
        /// ServiceProxySwComponentType.
        /// </summary>
        ServiceProxySwComponentType,
        /// <summary>
        /// NvBlockSwComponentType.
        /// </summary>
        NvBlockSwComponentType,
        /// <summary>
        /// CompositionSwComponentType.
        /// </summary>
        CompositionSwComponentType,
        /// <summary>
        /// AdaptiveApplicationSwComponentType.
        /// </summary>
        AdaptiveApplicationSwComponentType,
        /// <summary>
        /// ParameterSwComponentType.
        /// </summary>
        ParameterSwComponentType,
        /// <summary>
        /// PPortPrototype.
        /// </summary>
        PPort,
        /// <summary>
        /// RPortPrototype.
        /// </summary>
        RPort,
        /// <summary>
        /// PRPortPrototype.
        /// </summary>
        PrPort,
        /// <summary>
        /// SenderReceiverInterface.
        /// </summary>
        SenderReceiverInterface,
        /// <summary>
        /// ServiceInterface.
        /// </summary>
        ServiceInterface,
        /// <summary>
        /// PersistencyKeyValueInterface.
        /// </summary>
        PersistencyKeyValueStorageInterface,
        /// <summary>
        /// PersistencyFileInterface.
        /// </summary>
        PersistencyFileStorageInterface,
        /// <summary>
        /// ParameterInterface.
        /// </summary>
        ParameterInterface,
        /// <summary>
        /// ClientServerInterface.
        /// </summary>
        ClientServerInterface,
        /// <summary>
        /// SynchronizedTimeBaseProviderInterface.
        /// </summary>
        SynchronizedTimeBaseProviderInterface,
        /// <summary>
        /// SynchronizedTimeBaseConsumerInterface.
        /// </summary>
        SynchronizedTimeBaseConsumerInterface,
        /// <summary>
        /// DataElement.
        /// </summary>
        DataElement,
        /// <summary>
        /// Operation.
        /// </summary>
        Operation,
        /// <summary>
        /// Parameter.
        /// </summary>
        Parameter,
        /// <summary>
        /// Trigger.
        /// </summary>
        Trigger,
        /// <summary>
        /// NvData.
        /// </summary>
        NvData,
        /// <summary>
        /// Field.
        /// </summary>
        Field,
        /// <summary>
        /// Method.
        /// </summary>
        Method,
        /// <summary>
        /// Event.
        /// </summary>
        Event,
        /// <summary>
        /// FreeText.
        /// </summary>
        Text,
        /// <summary>
        /// Note.
        /// </summary>
        FreeTextNotice,
        /// <summary>
        /// DiagramNote.
        /// </summary>
        DiagramNote,
        /// <summary>
        /// DiagramBoundary.
        /// </summary>
        Boundary,
        /// <summary>
        /// ModeSwitchInterface.
        /// </summary>
        ModeSwitchInterface,
        /// <summary>
        /// ModeDeclarationGroup.
        /// </summary>
        ModeDeclarationGroup,
        /// <summary>
        /// TriggerInterface.
        /// </summary>
        TriggerInterface,
        /// <summary>
        /// NvDataInterface.
        /// </summary>
        NvDataInterface
    }
}
