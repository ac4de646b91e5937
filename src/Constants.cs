#nullable enable

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Internal constants for the diagram manager.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Filename extention.
		/// </summary>
		public const string DiagramFilenameExtention = ".diagram";

		/// <summary>
		/// Filename extention of a bitmap.
		/// </summary>
		public const string BitmapFilenameExtention = ".png";

		/// <summary>
		/// Filename extention of XPS documents.
		/// </summary>
		public const string XpsFilenameExtention = ".xps";

		/// <summary>
		/// Sufix of a zoom control items.
		/// </summary>
		public const string ZoomControlItemSufix = "%";

		/// <summary>
		/// Zoom control default value.
		/// </summary>
		public const string ZoomControlDefaultValueSufix = "100";

		/// <summary>
		/// Default font.
		/// </summary>
		public const string DefaultFontName = "Microsoft Sans Serif";

		/// <summary>
		/// The module number of the main manager.
		/// </summary>
		public const int MainModuleNumber = 94;

		/// <summary>
		/// This variable stores name of this component.
		/// </summary>
		public const string ModuleName = "DiagramManager";

		/// <summary>
		/// The sub module number of the error manager.
		/// </summary>
		public const int SubModuleNumber = 200;
	}
}
