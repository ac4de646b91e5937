using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Native;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show/hide all sw connectors within a <see cref="CompositionDiagram"/>.
    /// </summary>
    internal class ShowHideAllSwConnectorsCommand : ShowHideBaseCommand
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideAllSwConnectorsCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        /// <inheritdoc />
        public ShowHideAllSwConnectorsCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        : base(compositionDiagram, barItem)
        {
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // Calls the same diagram method as ShowHideAllConnectionsCommand. This call is
            // unguarded, so run it only after CanExecute returned true, because cleanup nulls the
            // diagram.
            compositionDiagram.ShowHideAllSwConnectors();
        }
        #endregion
    }
}
