#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface is to provide an entry point for the helpdesk.
	/// </summary>
	internal interface IHelpdeskEntryPoint
	{
		/// <summary>
		/// Method for opening the associated helpdesk page.
		/// </summary>
		void OpenAssociatedHelpDeskPage();
	}
}
