#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a port prototype text side.
	/// </summary>
	internal interface IRemotePortPrototypeTextSideConfiguratable
	{
		/// <summary>
		/// Method for obtaining / setting the port prototype text side.
		/// </summary>
		/// <returns>Port prototype text side</returns>
		RemotePortPrototyeTextSide RemoteTextSideAccessor { get; set; }
	}
}
