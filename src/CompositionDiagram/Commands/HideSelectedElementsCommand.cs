namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using DevExpress.Xpf.Bars;

    /// <summary>
    /// This command hides the selected elements.
    /// </summary>
    internal class HideSelectedElementsCommand : ShowHideBaseCommand
    {
        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.HideSelectedElementsCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        /// <param name="barItem">The <see cref="BarItem"/> that represents the GUI visualization of the <see cref="HideSelectedElementsCommand"/>.</param>
        public HideSelectedElementsCommand(CompositionDiagram compositionDiagram, BarItem barItem) : base(compositionDiagram, barItem)
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            // This hides whatever is selected when the call is made; neither the diagram nor
            // canExecute is checked here.
            this.compositionDiagram.HideSelectedElements();
        }
    }
}
