#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface defines methods that provides access to an open architecture integration for configuring the visible state.
	/// </summary>
	internal interface IRemoteVisibleStateConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the visible state.
		/// </summary>
		/// <returns>Visible state</returns>
		bool RemoteVisibleAccessor { get; set; }
	}
}
