#nullable enable

using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a background color.
	/// </summary>
	internal interface IRemoteBackgroundColorConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the background color.
		/// </summary>
		/// <returns>Background color</returns>
		Color RemoteBackgroundColorAccessor { get; set; }
	}
}
