using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show the dialog in which the filter can be configured.
    /// </summary>
    internal class ShowFilterDialogCommand : ShowHideBaseCommand
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowFilterDialogCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        public ShowFilterDialogCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        : base(compositionDiagram, barItem)
        {
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // There is no guard here. Run this only after CanExecute returned true, because
            // CleanUpInstances sets the diagram reference to null.
            compositionDiagram.ShowFilterDialog();
        }
        #endregion
    }
}
