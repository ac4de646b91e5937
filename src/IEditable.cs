#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface should be implemented by all elements which provide a editor for in-place editing (e.g. replacing a textblock by a textbox).
	/// </summary>
	internal interface IEditable
	{
		/// <summary>
		/// Opens the text editor.
		/// </summary>
		/// <returns>True if the text editor could opend, otherwise false.</returns>
		bool OpenTextEditor();
	}
}
