#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all instances of viewmodels that supports port prototypes and SW connectors.
	/// </summary>
	internal interface ISupportsPortConnector
	{
		/// <summary>
		/// This method determines all related SW component prototypes .
		/// The elements must be non-null (re-check the list for null elements), non-containing duplicate elements and all elements must be in the domain model.
		/// </summary>
		List<ISwComponentPrototype> GetPortConnectorElements();
	}
}
