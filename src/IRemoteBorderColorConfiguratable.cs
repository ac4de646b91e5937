#nullable enable

using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a border color.
	/// </summary>
	internal interface IRemoteBorderColorConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the border color.
		/// </summary>
		/// <returns>Border color</returns>
		Color RemoteBorderColorAccessor { get; set; }
	}
}
