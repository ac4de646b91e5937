#nullable enable

using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the creation of free text notices.
	/// </summary>
	internal interface IFreeTextNoticeAddable
	{
		/// <summary>
		/// The free text notice is added at a configured default position.
		/// </summary>
		FreeTextNoticeViewModel? AddFreeTextNotice();

		/// <summary>
		/// Is FreeTextNotice adding allowed.
		/// </summary>
		bool CanAddFreeTextNotice();
	}
}
