/*
 * Re-routes connector links of a composition diagram with ConnectionLayouter and writes the
 * resulting routes back into the connector view models, all inside one user transaction and one
 * graphical undo/redo transaction. CanExecute combines diagram and window activity with the
 * diagram's own CanConnectionAutoLayout check and stores the result in canExecute, which Execute
 * requires to be true. Execute chooses the links to route from the selection: every link when no
 * connector is selected, otherwise the selected links plus those attached to selected components.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout;
    using Northwoods.GoXam;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;

    /// <summary>
    /// This command autmatically layouts all connections in the diagram.
    /// </summary>
    internal class ConnectionAutoLayoutCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// Owning diagram; CleanUpInstances sets it to null, which disables both CanExecute and
        /// Execute.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.ConnectionAutoLayoutCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public ConnectionAutoLayoutCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }

        /// <summary>
        /// Determines whether this command can be executed in its current state.
        /// </summary>
        /// <returns>
        /// <c>True</c> if this command can be executed; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute()
        {
            if (PauseCommand)
            {
                return false;
            }

            // Execute does not repeat these checks and relies on the flag stored here.
            this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && this.compositionDiagram.CanConnectionAutoLayout();

            return this.canExecute;
        }

        /// <summary>
        /// Cleans the instance of this command.
        /// </summary>
        public override void CleanUpInstances()
        {
            this.compositionDiagram = null;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AutolayoutingConnectorsTransaction, this.compositionDiagram), UserTransactionType.Default, true))
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                {
                    // Only selected connector view models are collected; this list decides which
                    // branch runs below but is not passed to the layouter itself.
                    var connectors = this.compositionDiagram.compositionDiagramView.SelectedParts.Where(x => x.Data is SwConnectorViewModel).Select(part => part.Data as SwConnectorViewModel).ToList();

                    // For any other model type the transactions are opened and closed without any
                    // layout change.
                    if (this.compositionDiagram.compositionDiagramView.Model is CompositionDiagramModel)
                    {
                        // The test counts selected connectors only, so a selection of components
                        // without any connector also takes this branch and lays out every link in
                        // the view.
                        if (connectors.Count == 0)
                        {
                            // The layouter receives every component view model in the diagram
                            // together with every link.
                            var connectionLayouter = new ConnectionLayouter(this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().ToList(), this.compositionDiagram.compositionDiagramView.Links.ToList());

                            if (connectionLayouter.CanLayout())
                            {
                                connectionLayouter.Layout();

                                foreach (Link link in this.compositionDiagram.compositionDiagramView.Links)
                                {
                                    if (link.Data is SwConnectorViewModel connectorViewModel)
                                    {
                                        // The route points are copied into a new list for the
                                        // connector view model; this loop walks all links in the
                                        // view, not only those that were laid out.
                                        connectorViewModel.Points = new List<System.Windows.Point>(link.Route.Points);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Gathers the connector view models attached to any selected
                            // component, found through the diagram model's links for that node.
                            var linksWithConnectedConnectors = new List<SwConnectorViewModel>();
                            // Starts from the links that are themselves selected; links connected
                            // to selected components are appended below.
                            var selectedLinks = new List<Link>(this.compositionDiagram.compositionDiagramView.SelectedParts.OfType<Link>());
                            IEnumerable<SwComponentPrototypeViewModel> components = this.compositionDiagram.compositionDiagramView.SelectedParts.Select(x => x.Data).OfType<SwComponentPrototypeViewModel>();

                            foreach (SwComponentPrototypeViewModel component in components)
                            {
                                linksWithConnectedConnectors.AddRange(this.compositionDiagram.Model.GetLinksForNode(component).OfType<SwConnectorViewModel>());
                            }

                            foreach (Link link in this.compositionDiagram.compositionDiagramView.Links)
                            {
                                // Contains<object> lets the typed connector list be searched with
                                // the untyped link.Data, using default equality.
                                if (linksWithConnectedConnectors.Contains<object>(link.Data))
                                {
                                    selectedLinks.Add(link);
                                }
                            }

                            // Unlike the branch above, only the chosen links are handed to the
                            // layouter, while all components are still supplied.
                            var connectionLayouter = new ConnectionLayouter(this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().ToList(), selectedLinks);

                            if (connectionLayouter.CanLayout())
                            {
                                connectionLayouter.Layout();

                                foreach (Link link in this.compositionDiagram.compositionDiagramView.Links)
                                {
                                    if (link.Data is SwConnectorViewModel connectorViewModel)
                                    {
                                        // As above, every link's current route is written back, so
                                        // links outside the chosen set also have their stored
                                        // points refreshed from their current routes.
                                        connectorViewModel.Points = new List<System.Windows.Point>(link.Route.Points);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
