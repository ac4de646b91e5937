#nullable enable

using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by all port prototypes (P-, PR- and R-Port prototypes) which allow a association via connectors and which are located inside a main panel.
	/// </summary>
	internal interface IGraphicalAssemblyPortPrototypeViewModel : IGraphicalPortPrototypeViewModel,
	                                                              IHideable,
	                                                              IContainsSdId,
	                                                              IPushableToSide,
	                                                              IDomainModelEntitySupportable
	{
		/// <summary>
		/// Selected indicator.
		/// </summary>
		bool IsSelected { get; set; }

		/// <summary>
		/// Determined on construction.
		/// </summary>
		IDiagramBaseNodeViewModel? ParentViewModel { get; }

		/// <summary>
		/// Integer position of the port prototype. It is read and written together with Side.
		/// </summary>
		int Position { get; set; }

		/// <summary>
		/// The side of the parent the port prototype is placed on. IPushableToSide moves it between
		/// the top, bottom, left and right sides.
		/// </summary>
		PortPrototypeSidePosition Side { get; set; }
	}
}
