#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface defines methods for applying a style from a selected color palette.
	/// </summary>
	internal interface IStyleApplieable
	{
		/// <summary>
		/// Property for an element to determine if a elemement should be deactivated for a selected color palette.
		/// </summary>
		bool IsObsolete { get; }

		/// <summary>
		/// Method for observing all graphical property descriptors.
		/// </summary>
		List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors { get; }

		/// <summary>
		/// Performs the application of the current selected color palette.
		/// </summary>
		/// <param name="element"> The color palette.</param>
		void ApplyStyleFrom(IStyleApplieable element);

		/// <summary>
		/// Applies a style from raw descriptor values instead of another element. The read-only
		/// list means the values cannot be changed through this parameter.
		/// </summary>
		void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues);

		/// <summary>
		/// This method is used to check style apply on element.
		/// </summary>
		/// <param name="element">The  color palette.</param>
		/// <returns>True if the style could apply, otherwise false.</returns>
		bool CanApplyStyleFrom(IStyleApplieable element);
	}
}
