#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the element deletion process.
	/// </summary>
	internal interface IDeleteable
	{
		/// <summary>
		/// Cross-references to the associated dsdesign diagram.
		/// </summary>
		IDiagram Diagram { get; }

		/// <summary>
		/// Method for checking if an element can be removed.
		/// </summary>
		/// <returns>True if the element can be removed; False otherwise.</returns>
		bool CanDelete();

		/// <summary>
		/// Method it remove a given element from the underlying model.
		/// </summary>
		void Delete();

		/// <summary>
		/// Determine all elements which could be removed with an explizid delete task.
		/// </summary>
		/// <returns>All elements which will be removed through an explizid delete task.</returns>
		IEnumerable<IBaseElement?> GetElementsForDeletion();
	}
}
