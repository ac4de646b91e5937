namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command of the composition diagram to show the grid.
    /// </summary>
    internal class ShowGridCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowGridCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public ShowGridCommand(CompositionDiagram compositionDiagram)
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
            // Enabled only while the diagram and its window are both active. The result is cached
            // in canExecute for Execute.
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
                // Copies the bar check item's state into the model rather than toggling it, so the
                // model follows the item. A null check state turns the grid off.
                compositionDiagram.CompositionDiagramModel.ShowGrid = compositionDiagram.ShowGridCheckBarCheckItem.IsChecked.GetValueOrDefault();
            }
        }
        #endregion
    }
}
