/*
 * Filtered tree model that lists the given diagrams as flat, top-level entries.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class FindDiagramsFilteredViewModel : FilteredTreeViewModel
    {
        private readonly List<IGraphicalCompositionDiagram> elements;

        public FindDiagramsFilteredViewModel(List<IGraphicalCompositionDiagram> elements)
        {
            this.elements = elements;
        }

        public void CreateTree()
        {
            // Each call appends one entry per diagram, all with the composition diagram icon, and
            // does not clear Elements first; calling it twice lists every diagram twice.
            foreach (IGraphicalCompositionDiagram element in elements)
            {
                GraphicalDiagramTreeElementViewModel treeElement = new GraphicalDiagramTreeElementViewModel(element, DiagramManagerImages.CompositionDiagram.Source);
                base.Elements.Add(treeElement);
            }
        }
    }
}
