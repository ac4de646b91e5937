/*
 * Applies the vertical space layout to the composition diagram. CanExecute adds the diagram's
 * CanMakeSpaceLayout check for the vertical mode to the active-diagram and active-window test, and
 * stores the result. Execute calls MakeSpaceLayout with the same mode only when that stored result
 * is true and the diagram has not been cleaned up.
 */
using torneTec.SystemDesk.Components.DiagramManager.Layout;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to make vertical space layout.
    /// </summary>
    internal class VerticalSpaceLayoutCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalSpaceLayoutCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public VerticalSpaceLayoutCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }
        #endregion
        #region AbstractCommand
        /// <inheritdoc />
        public override bool CanExecute()
        {
            // While paused, false is returned but the stored canExecute value is kept.
            if (PauseCommand)
            {
                return false;
            }
            // Both CanMakeSpaceLayout here and MakeSpaceLayout in Execute take
            // SpaceLayoutMode.Vertial. Changing the mode in only one place would let the command
            // be enabled under one layout's condition and then run another layout.
            canExecute = compositionDiagram != null && compositionDiagram.IsActive && compositionDiagram?.Window != null && compositionDiagram.Window.IsActive && compositionDiagram.CanMakeSpaceLayout(SpaceLayoutMode.Vertial);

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
            if (compositionDiagram != null && canExecute)
            {
                compositionDiagram.MakeSpaceLayout(SpaceLayoutMode.Vertial);
            }
        }
        #endregion
    }
}
