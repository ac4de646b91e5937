using System.Collections.Generic;
using System.Linq;
using System;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>Defines a model with ViewModel and Link objects of type Northwoods.GoXam.Model.GraphLinksModel&lt;Northwoods.GoXam.Model.GraphLinksModel`1 type parameter 1, System.String, System.String, Northwoods.GoXam.Model.GraphLinksModel`1 type parameter 2&gt;.
    /// A <see cref="AbstractDiagramModel"/> is a <see cref="IValidateable"/>, i.e. checks contents of a diagram.</summary>
    abstract class AbstractDiagramModel : 
        GraphLinksModel<DiagramBaseNodeViewModel, String, string, DiagramElementConnectorViewModel>, 
        IAbstractDiagramModel, IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>, IDiagramModel, IValidateable
    {
        #region Properties & Ctor & Destructor
        /// <summary>The name of the diagram.</summary>
        public abstract string DiagramName { get; }

        public bool TrackChanges { get; set; }

        /// <summary>Determines whether to do snap to grid while moving or resizing nodes.</summary>
        public bool ActivateSnapToGrid { get; set; }

        /// <summary>Gets or sets the size of the grid when snap to grid is active.</summary>
        public abstract double GridSize { get; set; }

        /// <summary>Gets or sets a value indicating whether snap to grid is active or not.</summary>
        public abstract bool SnapToGrid { get; set; }

        /// <summary>
        /// The context object can be set only by derived classes.
        /// </summary>
        public IBaseElement ContextObject { get; protected set; }


        /// <summary>Constructor.</summary>
        protected AbstractDiagramModel()
        { 
            // Snap to grid is enabled by default. GridSize and SnapToGrid are left to derived
            // classes.
            ActivateSnapToGrid = true;
        }
        #endregion


        #region Methods
        public abstract void RemoveBoundaryViewModel(BoundaryViewModel boundaryViewModel);

        public abstract void RemoveDiagramNoteViewModel(DiagramNoteViewModel diagramNoteViewModel);

        public abstract void RemoveDiagramTextViewModel(DiagramTextViewModel diagramTextViewModel);

        public abstract void RemoveFreeTextNoticeViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel);

        public abstract IDiagram GetDiagram();

        /// <summary>
        /// This compacts z-indices of the z-orderable nodes to 0..n-1 while keeping their relative
        /// order. Example: 3, 7, 7, 10 becomes 0, 1, 2, 3. OrderBy is stable, so tied elements stay
        /// in source order.
        /// </summary>
        public void ReorganizeZIndex()
        {
            List<IZOrderable> elements = NodesSource
                .OfType<IZOrderable>().OrderBy(x => x.ZIndex).ToList();
            for (int i = 0; i < elements.Count; ++i)
            {
                elements[i].ZIndex = i;
            }
        }
        /// <summary>
        /// This swaps every element at firstIndex with every element at secondIndex. Equal indices
        /// leave everything as it was.
        /// </summary>
        public void SwapZIndex(int firstIndex, int secondIndex)
        {
            List <IZOrderable> elements = NodesSource
                .OfType<IZOrderable>().OrderBy(x => x.ZIndex).ToList();
            // Both groups are materialized with ToList before any assignment. Otherwise the second
            // filter would also pick up the elements just moved to secondIndex.
            List<IZOrderable> firstElements = elements.Where(x => x.ZIndex == firstIndex).ToList();
            List<IZOrderable> secondElements = elements.Where(x => x.ZIndex == secondIndex).ToList();

            foreach (var element in firstElements)
            {   
                element.ZIndex = secondIndex;
            }
            foreach (var element in secondElements)
            {
                element.ZIndex = firstIndex;
            }
        }



        /// <summary>
        /// Gets a collection of Links for the specified node.
        /// </summary>
        /// 
        /// <param name="nodedata">The node for which to get existing links.</param>
        /// 
        /// <returns>An enumerable collection of Links.</returns>
        IEnumerable<DiagramElementConnectorViewModel>
            IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>.GetLinksForNode(DiagramBaseNodeViewModel nodedata)
        {
            // The explicit interface members forward to the public GraphLinksModel members, so
            // callers through either surface get the same behavior.
            return GetLinksForNode(nodedata);
        }

        /// <summary>
        /// Gets a collection of Links coming into the specified node.
        /// </summary>
        /// 
        /// <param name="nodedata">The node for which to get the links coming into that node.</param>
        /// 
        /// <returns>An enumerable collection of Links.</returns>
        IEnumerable<DiagramElementConnectorViewModel>
            IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>.GetToLinksForNode(DiagramBaseNodeViewModel nodedata)
        {
            return GetToLinksForNode(nodedata);
        }

        /// <summary>
        /// Gets a collection of Links coming out of the specified node.
        /// </summary>
        /// 
        /// <param name="nodedata">The node for which to get the links coming out from that node.</param>
        /// 
        /// <returns>An enumerable collection of Links.</returns>
        IEnumerable<DiagramElementConnectorViewModel>
            IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>.GetFromLinksForNode(DiagramBaseNodeViewModel nodedata)
        {
            return GetFromLinksForNode(nodedata);
        }

        /// <summary>
        /// Gets the High-Level NodeData object associated with a Link's ToNode.
        /// </summary>
        /// 
        /// <param name="link">The link for which to get the NodeData.</param>
        /// 
        /// <returns>The node data from the graph if found.</returns>
        DiagramBaseNodeViewModel
            IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>.GetToNodeForLink(DiagramElementConnectorViewModel link)
        {
            return GetToNodeForLink(link);
        }

        /// <summary>
        /// Gets the High-Level NodeData object associated with a Link's FromNode.
        /// </summary>
        /// 
        /// <param name="link">The link for which to get the NodeData.</param>
        /// 
        /// <returns>The node data from the graph if found.</returns>
        DiagramBaseNodeViewModel
            IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>.GetFromNodeForLink(DiagramElementConnectorViewModel link)
        {
            return GetFromNodeForLink(link);
        }

        /// <summary>
        /// Removes a specified link from the graph.
        /// </summary>
        /// 
        /// <param name="linkdata">The link being removed from the graph.</param>
        void IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>.RemoveLink(DiagramElementConnectorViewModel linkdata)
        {
            RemoveLink(linkdata);
        }

        public abstract List<IBaseElement> GetBaseElementListForValidation();
        #endregion
    }
}
