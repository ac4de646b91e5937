#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implmented by all instances which provide a entry point for a (general) property dialog.
	/// </summary>
	internal interface IPropertyDialogEntryPoint
	{
		/// <summary>
		/// Method for opening the associated property dialog.
		/// </summary>
		void OpenAssociatedPropertyDialog();

		/// <summary>
		/// Method for finding out is possible to open the associated property dialog.
		/// </summary>
		bool OpenPropertyDialogAsDefault();
	}
}
