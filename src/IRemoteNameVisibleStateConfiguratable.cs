#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring the name visible state.
	/// </summary>
	internal interface IRemoteNameVisibleStateConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the name visible state.
		/// </summary>
		/// <returns>Name visible state</returns>
		bool RemoteNameVisibleAccessor { get; set; }
	}
}
