namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using Northwoods.GoXam;
    using System.Linq;

    /// <summary>
    /// The ClearSelection-Command clears selection of elements and ports.
    /// </summary>
    internal class ClearSelectionCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// The diagram this command acts on. It is null after CleanUpInstances.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of <see cref="ClearSelectionCommand"/>.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public ClearSelectionCommand(CompositionDiagram compositionDiagram)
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

            // Enabled only when there is something to clear: at least one selected part or at
            // least one selected port.
            this.canExecute = compositionDiagram != null &&
                              compositionDiagram.IsActive &&
                              compositionDiagram?.Window != null &&
                              compositionDiagram.Window.IsActive &&
                              (compositionDiagram.compositionDiagramView.SelectedParts.Any() ||
                               compositionDiagram.compositionDiagramView.SelectedPorts.Any());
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
                // Open editor instances are closed before the selection is removed.
                this.compositionDiagram.CloseEditorInstances();
                // Parts and ports are selected separately, so both selections are cleared.
                this.compositionDiagram.compositionDiagramView.ClearSelection();
                this.compositionDiagram.compositionDiagramView.RemovePortSelection();
            }
        }
    }
}
