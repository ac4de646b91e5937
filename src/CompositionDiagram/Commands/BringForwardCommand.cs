namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using Northwoods.GoXam;
    using DevExpress.Xpf.Bars;
    using System.Collections.Generic;
    using System.Linq;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using Properties;

    /// <summary>
    /// This command changes the z-index of selected elements in a way that they are rendered one step further in front.
    /// </summary>
    internal class BringForwardCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// The diagram this command acts on. CanExecute returns false once CleanUpInstances has set
        /// it to null.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// This is the bar item at which this command is attached.
        /// </summary>
        private BarItem barItem;

        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.BringForwardCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public BringForwardCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }

        /// <summary>
        /// Gets or sets the bar item at which this command is attached.
        /// </summary>
        public BarItem BarItem
        {
            get { return this.barItem; }
            set { this.barItem = value; }
        }

        /// <summary>
        /// Determines whether this command can be executed in its current state.
        /// </summary>
        /// <returns>
        /// True, if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute()
        {
            // While commands are paused, the cached canExecute flag keeps its last value; only the
            // return value is forced to false.
            if (PauseCommand)
            {
                return false;
            }

            // The result is cached because Execute tests this flag instead of re-evaluating. A
            // single selected part whose data is not IZOrderable disables the command, and so does
            // an empty selection.
            this.canExecute = compositionDiagram != null &&
                              compositionDiagram.IsActive &&
                              compositionDiagram?.Window != null &&
                              compositionDiagram.Window.IsActive &&
                              compositionDiagram.compositionDiagramView != null &&
                              compositionDiagram.compositionDiagramView.SelectedParts.Count > 0 &&
                              compositionDiagram.compositionDiagramView.SelectedParts.All(x => x.Data is IZOrderable);

            return this.canExecute;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (compositionDiagram?.compositionDiagramView != null && this.canExecute)
            {
                // Both transactions wrap the whole loop, so the moves of all selected elements are
                // recorded under one named transaction.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.BringingDiagramElementForwardTransaction, this.compositionDiagram), UserTransactionType.Default))
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                {
                    List<Part> newSelectionParts = new List<Part>();
                    // The selected data is captured before reordering so the same elements can be
                    // found and reselected afterwards.
                    List<object> selectedElements = this.compositionDiagram.compositionDiagramView.SelectedParts.Select(x =>  x.Data).ToList();
                    // ToList takes a snapshot, so the loop does not enumerate SelectedParts while
                    // BringForward is running.
                    foreach (IZOrderable zOrderble in this.compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IZOrderable>().ToList())
                    {
                        zOrderble.BringForward();
                    }

                    foreach (DiagramBaseNodeViewModel nodeViewModel in selectedElements)
                    {
                        // Each element is looked up again in the view's model to get the part that
                        // now represents it.
                        newSelectionParts.Add((Part)this.compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(nodeViewModel, this.compositionDiagram.compositionDiagramView.Model));
                    }

                    // Afterwards the same elements are selected as before the command.
                    this.compositionDiagram.compositionDiagramView.Select(newSelectionParts);
                }
            }
        }

        /// <summary>
        /// Cleans the instance of this command.
        /// </summary>
        public override void CleanUpInstances()
        {
            this.compositionDiagram = null;
        }
    }
}
