#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all elements which are supporting the copy process.
	/// </summary>
	internal interface ICopyable
	{
		/// <summary>
		/// This method check if the element could copeid.
		/// </summary>
		/// <returns>True if the element could copy, otherwise false.</returns>
		bool CanCopy();

		/// <summary>
		/// This method returns a list of depending elements for copying.
		/// </summary>
		/// <returns>The dependent element list.</returns>
		List<GraphicalCopyItem> GetDependingElementsCopyList();

		/// <summary>
		/// This method returns a list of domain model entities for copying.
		/// </summary>
		/// <returns>The domain model element list.</returns>
		List<IBaseElement> GetEntityCopyList();

		/// <summary>
		/// This method returns a list of viewmodels for copying.
		/// </summary>
		/// <returns>The viewmodel list.</returns>
		List<object> GetGraphicalCopyList();
	}
}
