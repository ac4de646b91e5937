#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances which supports the determination of the depending port and SwComponentPrototype elements.
	/// </summary>
	internal interface IDependencyElementsAddable
	{
		/// <summary>
		/// Returns a list of depending port prototype elements .
		/// </summary>
		List<IPortPrototype>? DetermineDependingPortPrototypeElements();

		/// <summary>
		/// Returns a list of depending SW component prototype elements .
		/// </summary>
		List<ISwComponentPrototype>? DetermineDependingSwComponentPrototypeElements();

		/// <summary>
		/// Determines whether this elmemt supports the determination of depending elements which are port prototypes.
		/// </summary>
		bool SupportsDependingElementsDetermination();
	}
}
