#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a relative one dimensional position.
	/// </summary>
	internal interface IRemoteRelativeOneDimensionalPositionConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the relative one dimensional position.
		/// </summary>
		/// <returns>Relative one dimensional positon</returns>
		int RemoteRelativePositionAccessor { get; set; }
	}
}
