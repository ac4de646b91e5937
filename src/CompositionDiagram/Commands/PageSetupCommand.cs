/*
 * The availability of this page setup command follows the print commands: an active diagram, an
 * active window, and a view that allows printing.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    internal class PageSetupCommand : AbstractCleanableCommand
    {
        private CompositionDiagram compositionDiagram;

        public PageSetupCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public override bool CanExecute()
        {
            // There is no PauseCommand check, so the result is recomputed and stored even while
            // commands are paused.
            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.IsActive) ? (((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) ? this.compositionDiagram.compositionDiagramView.AllowPrint : false) : false);
            return this.canExecute;
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;

        public override void Execute()
        {
        }
    }
}
