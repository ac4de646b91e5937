/*
 * This command asks the composition diagram to invert its selection. It is allowed only when the
 * current selection is of exactly one kind, and Execute depends on the canExecute value stored by
 * CanExecute.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Linq;

    internal class InvertSelectionCommand : AbstractCleanableCommand
    {
        private CompositionDiagram compositionDiagram;

        public InvertSelectionCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // The XOR passes when only parts are selected, or when only ports are selected and
            // they all share the first port's parent. For example, two parts plus ports on one
            // parent give true ^ true = false, and an empty selection gives false ^ false = false.
            // First() is only reached after Any() has proved there is a port.
            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.IsActive) ? ((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) ? (this.compositionDiagram.compositionDiagramView.SelectedParts.Any() ^ (this.compositionDiagram.compositionDiagramView.SelectedPorts.Any() && this.compositionDiagram.compositionDiagramView.SelectedPorts.All((IGraphicalAssemblyPortPrototypeViewModel x) => x.ParentViewModel == this.compositionDiagram.compositionDiagramView.SelectedPorts.First().ParentViewModel))) : false : false);
            return this.canExecute;
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;

        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                this.compositionDiagram.InvertSelection();
            }
        }
    }
}
