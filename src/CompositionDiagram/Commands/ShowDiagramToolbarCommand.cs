/*
 * Shows or hides the composition diagram's toolbar to match a bar check item taken from the shared
 * bar keeper. CanExecute checks whether the diagram and its window are both active and stores that
 * answer. Execute acts only when the stored answer is true, so CanExecute must have run first.
 */
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show/hide the toolbar of the composition diagram.
    /// </summary>
    internal class ShowDiagramToolbarCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowDiagramToolbarCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public ShowDiagramToolbarCommand(CompositionDiagram compositionDiagram)
        {
            // The diagram stays referenced until CleanUpInstances clears it. After that,
            // CanExecute and Execute both see null and do nothing.
            this.compositionDiagram = compositionDiagram;
        }
        #endregion
        #region AbstractCommand
        /// <inheritdoc />
        public override bool CanExecute()
        {
            // While commands are paused, false is returned without updating the stored canExecute
            // value. An Execute call during a pause therefore still follows the last unpaused
            // check.
            if (PauseCommand)
            {
                return false;
            }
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
            if (compositionDiagram != null && canExecute)
            {
                // The item is looked up by key on each run. If it is missing or is not a
                // BarCheckItem, the cast yields null and nothing changes.
                var barCheckItem = BarKeeperComponentAccess.BarKeeper.GetBarItem(
                    BarItemKeys.ShowDiagramSearchBarCheckItem) as BarCheckItem;

                if (barCheckItem != null)
                {
                    // A null check state counts as unchecked. For example, IsChecked null gives
                    // Collapsed, and the next line then writes false back, so the item and the
                    // toolbar agree afterwards.
                    compositionDiagram.diagramToolbar.Visibility = barCheckItem.IsChecked.GetValueOrDefault() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    barCheckItem.IsChecked = compositionDiagram.diagramToolbar.Visibility == System.Windows.Visibility.Visible;
                }
            }
        }
        #endregion
    }
}
