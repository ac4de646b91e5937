namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	/// <summary>
	/// Contains the items which appear in the toolbox and in the solution explorer when adding a new diagram element.
	/// Note: Some items are also diagram elements which can be added to the diagram via drag and drop.
	/// </summary>
	internal enum ToolboxItemType
	{
		/// <summary>
		/// Undefined.
		/// </summary>
		None,
		
		/// <summary>
		/// Application component type in toolbox.
		/// </summary>
		ApplicationSwComponentType,
		
		/// <summary>
		/// Complex device driver component type in toolbox.
		/// </summary>
		ComplexDeviceDriverSwComponentType,
		
		/// <summary>
		/// Ecu abstraction component type in toolbox.
		/// </summary>
		EcuAbstractionSwComponentType,
		
		/// <summary>
		/// Sensor actuator component type in toolbox.
		/// </summary>
		SensorActuatorSwComponentType,
		
		/// <summary>
		/// Service component type in toolbox.
		/// </summary>
		ServiceSwComponentType,
	
		/// <summary>
		/// Service proxy component type in toolbox.
		/// </summary>
		ServiceProxySwComponentType,
		
		/// <summary>
		/// NV block component type in toolbox.
		/// </summary>
		NvBlockSwComponentType,
		
		/// <summary>
		/// Composition type in toolbox.
		/// </summary>
		Composition,

        /// <summary>
        /// Calibration component type in toolbox.
        /// </summary>
        CalibrationComponent,

		/// <summary>
		/// Provided port in toolbox.
		/// </summary>
		PPort,
		
		/// <summary>
		/// Required port in toolbox.
		/// </summary>
		RPort,
		
		/// <summary>
		/// Sender/receiver inferface in toolbox.
		/// </summary>
        SenderReceiverInterface,

		/// <summary>
		/// Calibration sender/receiver inferface in toolbox.
		/// </summary>
        CalibrationSenderReceiverInterface,

		/// <summary>
		/// Client/server inferface in toolbox.
		/// </summary>
		ClientServerInterface,
		
		/// <summary>
		/// Data element in toolbox.
		/// </summary>
		DataElement,
		
		/// <summary>
		/// Event message in toolbox.
		/// </summary>
		EventMessage,
		
		/// <summary>
		/// Operation in toolbox.
		/// </summary>
		Operation,

        /// <summary>
        /// Calibration element in toolbox.
        /// </summary>
        CalibrationElement,

        /// <summary>
        /// Trigger element in toolbox.
        /// </summary>
        Trigger,

        /// <summary>
        /// NvData element in toolbox.
        /// </summary>
        NvData,

		/// <summary>
		/// Text element in toolbox.
		/// </summary>
		Text,
		
		/// <summary>
		/// Text notice element in toolbox.
		/// </summary>
		TextNote,
		
		/// <summary>
		/// Diagram notice element in toolbox.
		/// </summary>
		DiagramNote,
		
		/// <summary>
		/// Text boundary element in toolbox.
		/// </summary>
		Boundary,

        /// <summary>
        /// Modeswitch sender/receiver inferface in toolbox.
        /// </summary>
        ModeSwitchSenderReceiverInterface,

		/// <summary>
		/// Mode declaration group in toolbox.
		/// </summary>
		ModeDeclarationGroup,

        /// <summary>
        /// Trigger interface element in toolbox.
        /// </summary>
        TriggerInterface,

        /// <summary>
        /// NvData interface element in toolbox.
        /// </summary>
        NvDataInterface,
	}
}
