#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface defines methods that provides access to an open architecture integration for configuring a text..
	/// </summary>
	internal interface IRemoteTextConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the text.
		/// </summary>
		/// <returns>Text</returns>
		string RemoteTextAccessor { get; set; }
	}
}
