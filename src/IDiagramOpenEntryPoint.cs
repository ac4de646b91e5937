#nullable enable

using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface is to provide an entry point for opening diagrams.
	/// </summary>
	internal interface IDiagramOpenEntryPoint
	{
		/// <summary>
		/// Method for obtaining all graphical composition diagrams which are not yet opened in a new arrange window.
		/// </summary>
		List<IGraphicalCompositionDiagram> GetGraphicalCompositionDiagrams();
	}
}
