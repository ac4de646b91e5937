/*
 * This command reorganizes the port prototypes of software component prototype nodes with the
 * by-type reorganization layouter. The nodes are the selected parts whose data is a
 * SwComponentPrototypeViewModel, or every such node in NodesSource when nothing is selected. The
 * layout runs inside a user modification transaction and a graphical undo/redo transaction for the
 * diagram, and only for composition diagram models. BarItem only stores a toolbar item required by
 * IPortPrototypeLayouterCommand.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Linq;
    using DevExpress.Xpf.Bars;
    using Layout;
    using SystemDesk.Components.DiagramManager.Properties;
    using SystemDesk.Components.DiagramManager.ViewModels;
    using SystemDesk.Core;
    using SystemDesk.Core.Enumerations;

    internal class PortPrototypeByTypeReorganizationLayouterCommand : AbstractCleanableCommand, IPortPrototypeLayouterCommand
    {
        private BarItem barItem;

        private CompositionDiagram compositionDiagram;

        public PortPrototypeByTypeReorganizationLayouterCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public BarItem BarItem
        {
            get => this.barItem;
            set => this.barItem = value;
        }

        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // Once the diagram and its window are active,
            // CanAssemblyPortPrototypePositionAutoLayout decides availability.
            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.IsActive) ? ((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) ? this.compositionDiagram.CanAssemblyPortPrototypePositionAutoLayout() : false : false);
            return this.canExecute;
        }

        public override void Execute()
        {
            // The model type is checked here rather than in CanExecute, so with a non-composition
            // model the command can be enabled and still do nothing.
            if (this.compositionDiagram != null && this.canExecute && (this.compositionDiagram.compositionDiagramView.Model is CompositionDiagramModel))
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Execute"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AutolayoutingPortsTransaction, this.compositionDiagram), UserTransactionType.Modification, true))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                    {
                        if (this.compositionDiagram.compositionDiagramView.SelectedParts.Any())
                        {
                            // Selected parts whose data is not a SwComponentPrototypeViewModel are
                            // dropped. A selection containing only other parts therefore yields an
                            // empty node list.
                            var selectedNodes = this.compositionDiagram.compositionDiagramView.SelectedParts.Where(x => x.Data is SwComponentPrototypeViewModel).Select((Northwoods.GoXam.Part part) => part.Data as DiagramBaseNodeViewModel).ToList();
                            var layouter = new PortPrototypeByTypeReorganizationLayouter(selectedNodes);
                            layouter.Layout();
                        }
                        else
                        {
                            // With no selection, every software component prototype node in
                            // NodesSource is laid out.
                            var layouter = new PortPrototypeByTypeReorganizationLayouter(this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Cast<DiagramBaseNodeViewModel>().ToList());
                            layouter.Layout();
                        }
                    }
                }
            }
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;
    }
}
