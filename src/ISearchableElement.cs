#nullable enable

using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Provides access to a searchable elements.
	/// </summary>
	public interface ISearchableElement
	{
		/// <summary>
		/// Method for obtaining the height.
		/// </summary>
		int Height { get; }

		/// <summary>
		/// Method for obtaining the location.
		/// </summary>
		Point Location { get; }

		/// <summary>
		/// Method for obtaining the width.
		/// </summary>
		int Width { get; }

		/// <summary>
		/// Method for obtaining / setting the opacity.
		/// </summary>
		double Opacity { get; set; }

		/// <summary>
		/// Method for obtaining the relevant for search state.
		/// </summary>
		bool RelevantForSearch { get; }
	}
}
