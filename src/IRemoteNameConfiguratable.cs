#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a name.
	/// </summary>
	internal interface IRemoteNameConfiguratable
	{
		/// <summary>
		/// Method for obtaining / setting the name.
		/// </summary>
		/// <returns>Name</returns>
		string RemoteNameAccessor { get; set; }
	}
}
