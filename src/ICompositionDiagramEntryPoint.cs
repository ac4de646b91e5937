#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface is to provide an entry point for opening composition diagrams.
	/// </summary>
	internal interface ICompositionDiagramEntryPoint
	{
		/// <summary>
		/// Open associated default composition diagram.
		/// </summary>
		void OpenAssociatedDefaultCompositionDiagram();

		/// <summary>
		/// Method for finding out is possible to open the associated default composition diagram.
		/// </summary>
		bool OpenCompositionDiagramAsDefault();

		/// <summary>
		/// This method is used to determine if a composition diagram supports opening associated default composition diagram.
		/// </summary>
		bool SupportsOpenAssociatedDefaultCompositionDiagram();
	}
}
