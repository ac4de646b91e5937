namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	/// <summary>
	/// Kinds of atomic software component types.
	/// </summary>
	public enum AtomicSwComponentTypes
	{
		/// <summary>
		/// The names match ToolboxItemType members, but the numeric values are one lower there
		/// because None comes first.
		/// </summary>
		ApplicationSwComponentType,
		ComplexDeviceDriverSwComponentType,
		EcuAbstractionSwComponentType,
		SensorActuatorSwComponentType,
		ServiceSwComponentType,
		ServiceProxySwComponentType,
		NvBlockSwComponentType
	}
}
