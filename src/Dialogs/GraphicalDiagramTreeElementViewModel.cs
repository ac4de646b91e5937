/*
 * Tree entry that wraps one diagram, labelled with the diagram's name and optionally shown with an
 * icon.
 */
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class GraphicalDiagramTreeElementViewModel : CustomTreeElementViewModel
    {
        private readonly IGraphicalCompositionDiagram graphicalDiagram;

        public IGraphicalCompositionDiagram GraphicalDiagram
        {
            get
            {
                return graphicalDiagram;
            }
        }

        /// <summary>
        /// The label is copied from Name.Value when the entry is built, so a later rename does not
        /// change it; this overload passes no icon.
        /// </summary>
        public GraphicalDiagramTreeElementViewModel(IGraphicalCompositionDiagram graphicalDiagram)
            : base(graphicalDiagram.Name.Value, null)
        {
            this.graphicalDiagram = graphicalDiagram;
        }

        public GraphicalDiagramTreeElementViewModel(IGraphicalCompositionDiagram graphicalDiagram, System.Windows.Media.ImageSource icon)
            : base(graphicalDiagram.Name.Value, icon)
        {
            this.graphicalDiagram = graphicalDiagram;
        }
    }
}
