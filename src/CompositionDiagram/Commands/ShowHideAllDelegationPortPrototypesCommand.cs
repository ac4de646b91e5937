using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show/hide all delegation port prototypes within a <see cref="CompositionDiagram"/>.
    /// </summary>
    internal class ShowHideAllDelegationPortPrototypesCommand : ShowHideBaseCommand
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideAllDelegationPortPrototypesCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        public ShowHideAllDelegationPortPrototypesCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        : base(compositionDiagram, barItem)
        {
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // Enabling comes from the base CanExecute, and the toggle logic lives in the diagram.
            // There is no null check here, so run it only after CanExecute returned true.
            compositionDiagram.ShowHideAllDelegationPortPrototypes();
        }
        #endregion
    }
}
