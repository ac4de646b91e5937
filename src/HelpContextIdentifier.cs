#nullable enable

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This enum stores the help context identifier.
	/// </summary>
	internal enum HelpContextIdentifier
	{
		// REMARK: enum values must occur in increasing sequence (according 
		//         to the pagenumbering of the help pages)
		/// <summary>
		/// Overview chapter.
		/// </summary>
		Overview,

		/// <summary>
		/// Diagram toolbox.
		/// </summary>
		Toolbox,

		/// <summary>
		/// Preferences for the diagram managar.
		/// </summary>
		Preferences,

		/// <summary>
		/// Component diagram.
		/// </summary>
		ComponentDiagram,

		/// <summary>
		/// Composition diagram.
		/// </summary>
		CompositionDiagram,

		/// <summary>
		/// Service connection diagram.
		/// </summary>
		ServiceConnectionDiagram,

		/// <summary>
		/// Help for the multiple port prototypes dialog.
		/// </summary>
		MultiplePortPrototypesDialog,

		/// <summary>
		/// Help for the appearences dialog.
		/// </summary>
		ApperiancesDialog,

		/// <summary>
		/// Help for the connect port prototypes dialog.
		/// </summary>
		ConnectPortPrototypesDialog,

		/// <summary>
		/// Help for the Z-order modification dialog.
		/// </summary>
		ZOrderModificationDialog,

		/// <summary>
		/// Help for the select by type dialog.
		/// </summary>
		SelectByTypeDialog,

		/// <summary>
		/// Help for the port prototype hiding tool dialog.
		/// </summary>
		PortPrototypeHidingToolDialog,

		/// <summary>
		/// Help for the SW connector hide tool dialog.
		/// </summary>
		SwConnectorHideToolDialog,

		/// <summary>
		/// Help for the set line style dialog.
		/// </summary>
		SetLineStyleDialog,

		/// <summary>
		/// Help for the show hide dialog.
		/// </summary>
		ShowHideDialog,

		/// <summary>
		/// Free text note help.
		/// </summary>
		FreeTextNote,

		/// <summary>
		/// Diagram text help.
		/// </summary>
		DiagramText,

		/// <summary>
		/// Diagram note help.
		/// </summary>
		DiagramNote,

		/// <summary>
		/// Boundary help.
		/// </summary>
		Boundary,

		/// <summary>
		/// Find diagrams help.
		/// </summary>
		FindDiagrams,

		/// <summary>
		/// Navigate to composition diagram.
		/// </summary>
		NavigateToParent,

		/// <summary>
		/// Port dependency element dialog.
		/// </summary>
		PortDependencyElementDialog
	}
}
