using System;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramExport
{
	/// <summary>
	/// An exception thrown to indicate a failure while trying to export a bitmap.
	/// </summary>
	public class BitmapExportException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BitmapExportException"/> class.
		/// </summary>
		/// <param name="message">The error message information.</param>
		public BitmapExportException(string message)
			: base(message)
		{
		}
	}
}
