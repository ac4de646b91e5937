#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface should be implemented by all instances holding a domain model entity with an SdId property.
	/// </summary>
	internal interface IContainsSdId
	{
		/// <summary>
		/// Method for obtaining the SdId of the referenced domain model entity.
		/// </summary>
		/// <returns>The SdId of the referenced domain model entity.</returns>
		string SdId { get; }
	}
}
