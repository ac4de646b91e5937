#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface defines methods that provides access to locate functionality.
	/// </summary>
	internal interface ILocateable
	{
		/// <summary>
		/// Determines whether this instance can locate in project manager.
		/// </summary>
		/// <returns><c>true</c> if [can locate in project manager]; otherwise, <c>false</c>.</returns>
		bool CanLocateInProjectManager();

		/// <summary>
		/// Determines whether this instance can locate type in project manager.
		/// </summary>
		/// <returns><c>true</c> if [can locate type in project manager]; otherwise, <c>false</c>.</returns>
		bool CanLocateTypeInProjectManager();

		/// <summary>
		/// Determines whether this instance can locate in autosar project files.
		/// </summary>
		/// <returns><c>true</c> if [can locate in autosar project files]; otherwise, <c>false</c>.</returns>
		bool CanLocateInAutosarProjectFiles();

		/// <summary>
		/// Determines whether this instance can locate type in autosar project files.
		/// </summary>
		/// <returns><c>true</c> if [can locate type in autosar project files]; otherwise, <c>false</c>.</returns>
		bool CanLocateTypeInAutosarProjectFiles();

		/// <summary>
		/// Locates in project manager.
		/// </summary>
		void LocateInProjectManager();

		/// <summary>
		/// Locates the type in project manager.
		/// </summary>
		void LocateTypeInProjectManager();

		/// <summary>
		/// Locates in autosar project files.
		/// </summary>
		void LocateInAutosarProjectFiles();

		/// <summary>
		/// Locates the type in autosar project files.
		/// </summary>
		void LocateTypeInAutosarProjectFiles();
	}
}
