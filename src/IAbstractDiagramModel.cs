#nullable enable

using System.Collections.Generic;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Defines access methods that enable access to common elements of the goxam model type and the DiagramManager.
	/// </summary>
	internal interface IAbstractDiagramModel :
		IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>, IDiagramModel,
		IValidateable
	{
		/// <summary>
		/// Method for obtaining the associated dsdesign diagram.
		/// </summary>
		/// <returns>The dsdesign diagram if there is one; otherwise null.</returns>
		IDiagram? GetDiagram();

		/// <summary>
		/// Finds the node viewmodel of the given key.
		/// </summary>
		/// <param name="key">The node key.</param>
		/// <returns>The node viewmodel if there is one; otherwise null.</returns>
		DiagramBaseNodeViewModel FindNodeByKey(string key);

		/// <summary>
		/// Model name.
		/// </summary>
		string DiagramName { get; }

		// <summary>
		// Defines the context object.
		// </summary>
		IBaseElement? ContextObject { get; }

		/// <summary>
		///		Reorganize Z Index.
		/// </summary>
		void ReorganizeZIndex();

		/// <summary>
		///		Swap Z Index.
		/// </summary>
		/// <param name="firstIndex">first position</param>
		/// <param name="secondIndex">second position</param>
		void SwapZIndex(int firstIndex, int secondIndex);

		/// <summary>
		/// Remove a free text notice viewmodel.
		/// </summary>
		/// <param name="freeTextNoticeViewModel">The free text notice viewmodel.</param>
		void RemoveFreeTextNoticeViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel);

		/// <summary>
		/// Remove a free text viewmodel.
		/// </summary>
		/// <param name="diagramTextViewModel">The free text viewmodel.</param>
		void RemoveDiagramTextViewModel(DiagramTextViewModel diagramTextViewModel);

		/// <summary>
		/// Remove a boundary viewmodel.
		/// </summary>
		/// <param name="boundaryViewModel">The boundary viewmodel.</param>
		void RemoveBoundaryViewModel(BoundaryViewModel boundaryViewModel);

		/// <summary>
		/// Remove a diagram note viewmodel.
		/// </summary>
		/// <param name="diagramNoteViewModel">The diagram note viewmodel.</param>
		void RemoveDiagramNoteViewModel(DiagramNoteViewModel diagramNoteViewModel);

		/// <summary>
		/// Method for obtaining the activate snap to grid state.
		/// </summary>
		bool ActivateSnapToGrid { get; set; }

		/// <summary>
		/// Method for obtaining the grid size settings.
		/// </summary>
		double GridSize { get; set; }

		/// <summary>
		/// Method for obtaining the tracking changes state.
		/// </summary>
		bool TrackChanges { get; set; }

		/// <summary>
		/// Method for obtaining the snap to grid state.
		/// </summary>
		bool SnapToGrid { get; set; }
	}

	/// <summary>
	/// Defines access methods that enable access to common elements of the goxam model and the DiagramManager.
	/// </summary>
	internal interface IAbstractGoXamDiagramModel<NodeType, LinkType> : IDiagramModel
	{
		/// <summary>
		/// This method returns all links for a specific node.
		/// </summary>
		/// <param name="nodedata">Specified node.</param>
		/// <returns>All links for a specific node.</returns>
		IEnumerable<LinkType> GetLinksForNode(NodeType nodedata);

		/// <summary>
		/// This method returns all links which are reachable from a specific node.
		/// </summary>
		/// <param name="nodedata">Specific node.</param>
		/// <returns>All links which are reachable from a specific node.</returns>
		IEnumerable<LinkType> GetToLinksForNode(NodeType nodedata);

		/// <summary>
		/// This method returns all links to specific node.
		/// </summary>
		/// <param name="nodedata">Specific node.</param>
		/// <returns>All links to specific node.</returns>
		IEnumerable<LinkType> GetFromLinksForNode(NodeType nodedata);

		/// <summary>
		/// This method returns the end node for a specific link.
		/// </summary>
		/// <param name="link">Specific link.</param>
		/// <returns>End node for a specific link.</returns>
		NodeType GetToNodeForLink(LinkType link);

		/// <summary>
		/// This method returns the start node for a specific link.
		/// </summary>
		/// <param name="link">Specific link.</param>
		/// <returns>Start node for a specific link.</returns>
		NodeType GetFromNodeForLink(LinkType link);

		/// <summary>
		/// Removes the given link from the model.
		/// </summary>
		/// <param name="linkdata">The given link.</param>
		void RemoveLink(LinkType linkdata);

		/// <summary>
		/// Get the links source, which means the list of viewmodel.
		/// </summary>
		System.Collections.IEnumerable LinksSource { get; }
	}
}
