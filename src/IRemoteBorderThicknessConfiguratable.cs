#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a border thinkness.
	/// </summary>
	internal interface IRemoteBorderThicknessConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the border thickness.
		/// </summary>
		/// <returns>Border thickness</returns>
		int RemoteBorderThicknessAccessor { get; set; }
	}
}
