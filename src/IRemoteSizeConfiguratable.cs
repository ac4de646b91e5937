#nullable enable

using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface provides methods for an open architecture integration for configuring a size.
	/// </summary>
	internal interface IRemoteSizeConfiguratable
	{
		/// <summary>
		/// Method for obtaining the diagram that holds the target element.
		/// </summary>
		/// <returns>Diagram that holds the target element</returns>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for obtaining / setting the size.
		/// </summary>
		/// <returns>Size</returns>
		Size RemoteSizeAccessor { get; set; }
	}
}
