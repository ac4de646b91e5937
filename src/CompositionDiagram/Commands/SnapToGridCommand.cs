namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to switch snapping to the grid on or off within a <see cref="CompositionDiagram"/>.
    /// </summary>
    internal class SnapToGridCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapToGridCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public SnapToGridCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }
        #endregion
        #region AbstractCommand
        /// <inheritdoc />
        public override bool CanExecute()
        {
            if (PauseCommand)
            {
                return false;
            }
            // Enabled only while the diagram and its window are both active. The value is cached
            // for Execute.
            canExecute = compositionDiagram != null && compositionDiagram.IsActive && compositionDiagram?.Window != null && compositionDiagram.Window.IsActive;

            return canExecute;
        }
        #endregion
        #region AbstractCleanableCommand
        /// <inheritdoc />
        public override void CleanUpInstances()
        {
            compositionDiagram = null;
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // Skips the update after cleanup or when the last CanExecute failed.
            if (compositionDiagram != null && canExecute)
            {
                // Sets Model, not CompositionDiagramModel, from the check item's state instead of
                // toggling it. A null check state disables snapping.
                compositionDiagram.Model.SnapToGrid = compositionDiagram.SnapToGridBarCheckItem.IsChecked.GetValueOrDefault();
            }
        }
        #endregion
    }
}
