#nullable enable

using System.Collections.Generic;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all port prototypes (P-, PR- and R-Port prototypes).
	/// </summary>
	internal interface IGraphicalPortPrototypeViewModel : IHideable, IContainsSdId
	{
		/// <summary>
		///	The absolute position of the port prototype.
		/// </summary>
		Point AbsolutePosition { get; }

		/// <summary>
		/// Indicates whether the port prototype is connected.
		/// </summary>
		bool IsConnected { get; set; }

		/// <summary>
		/// Indicates whether the port prototype is filtered.
		/// </summary>
		bool IsFiltered { get; }

		/// <summary>
		/// Associated domain model port prototype element.
		/// </summary>
		IPortPrototype? PortPrototype { get; }

		/// <summary>
		/// Associated dsdesign component prototype or composition prototype enitity.
		/// </summary>
		IIdentifiable? Owner { get; }

		/// <summary>
		/// Method for obtaining all local SW connector elements.
		/// </summary>
		/// <returns>All local SW connector elements.</returns>
		IEnumerable<SwConnectorViewModel> GetLocalSwConnectorElements();

		/// <summary>
		/// Indictator if port is connected to a port interface.
		/// </summary>
		/// <returns>True, of pPort is connected to a port interface; False otherwise.</returns>
		bool HasPortInterface();

		/// <summary>
		/// Method for refreshing the collapsed state.
		/// </summary>
		void RefreshCollapsedState();
	}
}
