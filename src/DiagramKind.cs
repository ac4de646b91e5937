#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Diagram kind enum.
	/// </summary>
	internal enum DiagramKind
	{
		/// <summary>
		/// The diagram is a component diagram.
		/// </summary>
		ComponentDiagram,

		/// <summary>
		/// The diagram is a composition diagram.
		/// </summary>
		CompositionDiagram,

		/// <summary>
		/// The diagram is a service connection diagram.
		/// </summary>
		ServiceConnectionDiagram
	}
}
