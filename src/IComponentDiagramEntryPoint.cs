#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface is to provide an entry point for opening component diagrams.
	/// </summary>
	internal interface IComponentDiagramEntryPoint
	{
		/// <summary>
		/// Method for checking if an associated component diagram can be opened.
		/// </summary>
		/// <returns>True if a component diagram can be opened; False otherwise.</returns>
		bool CanOpenAssociatedComponentDiagram();

		/// <summary>
		/// Method for opening the associated default component diagram.
		/// </summary>
		void OpenAssociatedComponentDiagram();

		/// <summary>
		/// Method for finding out is possible to open the associated default component diagram.
		/// </summary>
		bool OpenComponentDiagramAsDefault();
	}
}
