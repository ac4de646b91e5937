#nullable enable

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Border style enum.
	/// </summary>
	internal enum BorderStyle
	{
		/// <summary>
		/// Solid border.
		/// </summary>
		Solid,

		/// <summary>
		/// Dotted border.
		/// </summary>
		Dotted,

		/// <summary>
		/// Dashed border.
		/// </summary>
		Dashed
	}
}
