#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface defines methods that provides access to an open architecture integration for retrieving identifier.
	/// </summary>
	internal interface IRemoteIdentifierRetrievable
	{
		/// <summary>
		/// Property for retrieving the obtaining the remote identifier.
		/// </summary>
		string RemoteIdentifierAccessor { get; }
	}
}
