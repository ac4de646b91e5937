#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring the category visible state.
	/// </summary>
	internal interface IRemoteCategoryVisibleStateConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the category visible state.
		/// </summary>
		/// <returns>Category visible state</returns>
		bool RemoteCategoryVisibleAccessor { get; set; }
	}
}
