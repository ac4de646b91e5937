using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show/hide all auxiliary elements within a <see cref="CompositionDiagram"/>.
    /// </summary>
    internal class ShowHideAllAuxiliaryElementsCommand : ShowHideBaseCommand
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideAllAuxiliaryElementsCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        public ShowHideAllAuxiliaryElementsCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        : base(compositionDiagram, barItem)
        {
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // Enabling comes from the base CanExecute, and the show/hide logic lives in the
            // diagram. This call is unguarded, so run it only while CanExecute holds.
            compositionDiagram.ShowHideAllAuxiliaryElements();
        }
        #endregion
    }
}
