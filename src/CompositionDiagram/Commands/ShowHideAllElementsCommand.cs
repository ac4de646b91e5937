using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show/hide all elements such as port prototype, connections ans sw component prototypes within a <see cref="CompositionDiagram"/>.
    /// </summary>
    internal class ShowHideAllElementsCommand : ShowHideBaseCommand
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideAllElementsCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The owning composition diagram.</param>
        /// <param name="barItem">Bar item.</param>
        public ShowHideAllElementsCommand(CompositionDiagram compositionDiagram, BarItem barItem)
        : base(compositionDiagram, barItem)
        {
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            // Toggles ports, connections and component prototypes together in the diagram. This
            // call is unguarded, so run it only after CanExecute returned true, because cleanup
            // nulls the diagram.
            compositionDiagram.ShowHideAllElements();
        }
        #endregion
    }
}
