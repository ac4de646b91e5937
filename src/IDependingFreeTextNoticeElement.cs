#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which depending on a domain model entity and supports FreeTextNotices.
	/// </summary>
	internal interface IDependingFreeTextNoticeElement :
		IFreeTextNoticeAddable,
		IContainsSdId
	{
		// <summary>
		// Accesses the name property.
		// </summary>
		string Name { get; }

		/// <summary>
		/// Returns the free text notices that refer to this element. The result may be null, so
		/// callers must check.
		/// </summary>
		List<FreeTextNoticeViewModel>? GetReferencingFreeTextNoticeElements();
	}
}
