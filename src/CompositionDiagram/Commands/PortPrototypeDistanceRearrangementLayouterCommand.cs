using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core.Enumerations;
using Northwoods.GoXam;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Rearranges port prototypes on software component prototypes. It uses the current selection
    /// when there is one, and otherwise every such component in the diagram.
    /// </summary>
    internal class PortPrototypeDistanceRearrangementLayouterCommand : AbstractCleanableCommand, IPortPrototypeLayouterCommand
    {
        private BarItem barItem;

        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="PortPrototypeDistanceRearrangementLayouterCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public PortPrototypeDistanceRearrangementLayouterCommand(CompositionDiagram compositionDiagram) : base()
        {
            this.compositionDiagram = compositionDiagram;
        }

        // <summary>
        /// Gets or sets the bar item.
        /// </summary>
        /// <value>
        /// The bar item.
        /// </value>
        public BarItem BarItem
        {
            get { return this.barItem; }
            set { this.barItem = value; }
        }

        // <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// Returns a value indicating whether the command can execute in its current state.
        /// </returns>
        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // The result is cached in canExecute, and Execute relies on that cached value. Execute
            // therefore does nothing unless the last CanExecute call returned true.
            return this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive ? this.compositionDiagram.CanAssemblyPortPrototypePositionAutoLayout() : false;
        }

        // <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public override void Execute()
        {
            // The layout runs only when the view's model is a CompositionDiagramModel; any other
            // model makes the command a no-op.
            if (this.compositionDiagram != null && this.canExecute && this.compositionDiagram.compositionDiagramView.Model is CompositionDiagramModel)
            {
                // The user transaction encloses the diagram transaction, so the diagram
                // transaction is disposed first and the layout change is complete before the outer
                // transaction closes.
                using (torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName(),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AutolayoutingPortsTransaction, this.compositionDiagram),
                    UserTransactionType.Default,
                    true,
                    false))
                {
                    using (this.compositionDiagram.CreateTransaction())
                    {
                        if (this.compositionDiagram.compositionDiagramView.SelectedParts.Any())
                        {
                            // Selected parts whose data is not a SwComponentPrototypeViewModel,
                            // such as links, are dropped. If no selected part qualifies, the
                            // layouter gets an empty list; there is no fallback to all components.
                            var selectedComponents = this.compositionDiagram.compositionDiagramView.SelectedParts
                                                        .Where(x => x.Data is SwComponentPrototypeViewModel)
                                                        .Select(part => part.Data as DiagramBaseNodeViewModel)
                                                        .ToList();

                            var layouter = new PortPrototypeDistanceRearrangementLayouter(selectedComponents);
                            layouter.Layout();
                        }
                        else
                        {
                            // With nothing selected, every software component prototype in
                            // NodesSource is laid out.
                            var allComponents = this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Cast<DiagramBaseNodeViewModel>().ToList();
                            var layouter = new PortPrototypeDistanceRearrangementLayouter(allComponents);
                            layouter.Layout();
                        }
                    }
                }
            }
        }

        // <summary>
        /// Cleans up instances before the plugin is unloaded.
        /// </summary>
        public override void CleanUpInstances()
        {
            this.compositionDiagram = null;
        }
    }
}
