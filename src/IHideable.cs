#nullable enable

using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the hiding / showing process.
	/// </summary>
	internal interface IHideable
	{
		/// <summary>
		/// The icon used on the presentation surface
		/// </summary>
		Image? EditorIcon { get; }

		/// <summary>
		/// The name used on the presentation surface
		/// </summary>
		string EditorName { get; }

		/// <summary>
		///	 The visibility accessor. (Hidden:	Visibility.Collapsed, Visible: Visibility.Visible)
		/// </summary>
		Visibility IsVisible { get; set; }

		/// <summary>
		/// 	Determines whether the element can be hidden.
		/// </summary>
		/// <returns> <see langword="true"/> if element can be hidden; otherwise, <see langword="false"/>. </returns>
		bool CanHide();
	}
}
