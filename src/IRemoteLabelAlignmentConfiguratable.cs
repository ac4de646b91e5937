#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a label alignment.
	/// </summary>
	internal interface IRemoteLabelAlignmentConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the label alignment.
		/// </summary>
		/// <returns>Label alignment</returns>
		RemoteLabelAlignment RemoteLabelAlignmentAccessor { get; set; }
	}
}
