/*
 * This command applies the diagram's same-height layout by calling MakeSameLayout with
 * DimensionLayoutMode.Height. After checking that the diagram and its window are active,
 * CanMakeSameLayout for the same mode decides whether it is allowed. Execute uses the value
 * CanExecute stored in canExecute.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.Layout;

    internal class MakeSameHeightsCommand : AbstractCleanableCommand
    {
        private CompositionDiagram compositionDiagram;

        public MakeSameHeightsCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // The mode checked here is the same one Execute applies, so availability and action
            // stay in step.
            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.IsActive) ? ((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) ? this.compositionDiagram.CanMakeSameLayout(DimensionLayoutMode.Height) : false : false);
            return this.canExecute;
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;

        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                this.compositionDiagram.MakeSameLayout(DimensionLayoutMode.Height);
            }
        }
    }
}
