#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support a paste from clipboard process.
	/// </summary>
	internal interface IPastable
	{
		/// <summary>
		/// This method check if paste is allowed.
		/// </summary>
		/// <returns>True if pasting is allowed, otherwise false.</returns>
		bool CanPaste();

		/// <summary>
		/// Performs the paste.
		/// </summary>
		void Paste();
	}
}
