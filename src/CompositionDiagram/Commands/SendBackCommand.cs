namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using DevExpress.Xpf.Bars;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using System.Collections.Generic;
    using System.Linq;
    using Northwoods.GoXam;

    /// <summary>
    ///     A command to send back selected element from the active CompositionDiagram.
    /// </summary>
    internal class SendBackCommand : AbstractCleanableCommand
    {
        /// <summary>
        ///     The bar item.
        /// </summary>
        private BarItem barItem;

        /// <summary>
        ///     The composition diagram to which this command is bound.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="SendBackCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public SendBackCommand(CompositionDiagram compositionDiagram) : base()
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

            // Needs a non-empty selection in which every selected part's data is IZOrderable. A
            // single non-orderable part disables the command.
            return this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && this.compositionDiagram.compositionDiagramView != null && this.compositionDiagram.compositionDiagramView.SelectedParts.Count != 0 ? this.compositionDiagram.compositionDiagramView.SelectedParts.All(x => x.Data is IZOrderable) : false;
        }

        // <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                // The user transaction encloses the diagram transaction, so the z-order changes
                // and the reselection are finished before the outer transaction closes.
                using (torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName(),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.SendingBackDiagramElement, this.compositionDiagram)))
                {
                    using (this.compositionDiagram.CreateTransaction())
                    {
                        List<Part> selectedElements = new List<Part>();

                        // The data objects are captured before reordering. Afterwards the parts
                        // are looked up again from this data, so reselection does not depend on
                        // the Part objects from before the change.
                        var selectedParts = this.compositionDiagram.compositionDiagramView.SelectedParts.Select(x => x.Data).ToList();

                        // ToList takes a snapshot of the selection first, so the SendBack calls
                        // cannot change the sequence being iterated.
                        foreach (var func in this.compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IZOrderable>().ToList())
                        {
                            func.SendBack();
                        }

                        // Every selected data object must be a DiagramBaseNodeViewModel, because
                        // the foreach cast throws otherwise.
                        foreach (DiagramBaseNodeViewModel part in selectedParts)
                        {
                            selectedElements.Add((Part)this.compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(part, this.compositionDiagram.compositionDiagramView.Model));
                        }

                        // Restores the same elements as the selection after their z-order has
                        // changed.
                        this.compositionDiagram.compositionDiagramView.Select(selectedElements);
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
