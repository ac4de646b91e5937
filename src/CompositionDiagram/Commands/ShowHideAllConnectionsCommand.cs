using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show/hide all connections within a <see cref="CompositionDiagram"/>.
    /// </summary>
    internal class ShowHideAllConnectionsCommand : ShowHideBaseCommand
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideAllConnectionsCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        public ShowHideAllConnectionsCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        : base(compositionDiagram, barItem)
        {
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // Calls the same diagram method as ShowHideAllSwConnectorsCommand. This call is
            // unguarded, so run it only after CanExecute returned true, because cleanup nulls the
            // diagram.
            compositionDiagram.ShowHideAllSwConnectors();
        }
        #endregion
    }
}
