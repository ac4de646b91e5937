#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a caption.
	/// </summary>
	internal interface IRemoteCaptionConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the caption.
		/// </summary>
		/// <returns>Caption</returns>
		string RemoteCaptionAccessor { get; set; }
	}
}
