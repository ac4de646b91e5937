#nullable enable

using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a foreground color.
	/// </summary>
	internal interface IRemoteForegroundColorConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the fotreeground color.
		/// </summary>
		/// <returns>Foreground color</returns>
		Color RemoteForegroundColorAccessor { get; set; }
	}
}
