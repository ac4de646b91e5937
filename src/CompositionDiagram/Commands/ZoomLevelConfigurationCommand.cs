namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to configure the zoom level including the possibility to edit the zoom level preset.
    /// </summary>
    internal class ZoomLevelConfigurationCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ZoomLevelConfigurationCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public ZoomLevelConfigurationCommand(CompositionDiagram compositionDiagram)
        {
            // The diagram reference is dropped again in CleanUpInstances.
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
            // Enabled whenever the diagram and its window are active, with no further condition.
            canExecute = compositionDiagram != null && compositionDiagram.IsActive && compositionDiagram?.Window != null && compositionDiagram.Window.IsActive;

            return canExecute;
        }
        #endregion
        #region AbstractCleanableCommand
        /// <inheritdoc />
        public override void CleanUpInstances()
        {
            // Once this runs, the null check makes CanExecute return false for the rest of the
            // command's life.
            compositionDiagram = null;
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
        }
        #endregion
    }
}
