namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Linq;
    using Northwoods.GoXam;

    /// <summary>
    /// This command copies the style inforamtion of the selected (single) element into the <see cref="StyleManager"/>.
    /// </summary>
    internal class CopyStyleCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// The diagram this command acts on. It is null after CleanUpInstances.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.CopyStyleCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public CopyStyleCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }

        /// <summary>
        /// Determines whether this command can be executed in its current state.
        /// </summary>
        /// <returns>
        /// <c>True</c> if this command can be executed; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute()
        {
            if (PauseCommand)
            {
                return false;
            }

            // Enabled for exactly one selected part whose data accepts styles, or for exactly one
            // selected port. With one port selected, the part condition does not matter.
            this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && this.compositionDiagram.compositionDiagramView != null && ((this.compositionDiagram.compositionDiagramView.SelectedParts.Count == 1 && this.compositionDiagram.compositionDiagramView.SelectedParts.All(x => x.Data is IStyleApplieable)) || this.compositionDiagram.compositionDiagramView.SelectedPorts.Count == 1);

            return this.canExecute;
        }

        /// <summary>
        /// Cleans the instance of this command.
        /// </summary>
        public override void CleanUpInstances()
        {
            this.compositionDiagram = null;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                // Parts take precedence: when any part is selected, a selected port is ignored.
                if (this.compositionDiagram.compositionDiagramView.SelectedParts.Any())
                {
                    IStyleApplieable element = this.compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().FirstOrDefault();

                    // If the selected part's data does not accept styles, nothing is stored.
                    if (element != null)
                    {
                        StyleManager.Set(element);
                    }
                }
                else if (this.compositionDiagram.compositionDiagramView.SelectedPorts.Any())
                {
                    // For ports, the port object itself is tested for IStyleApplieable, not its
                    // data.
                    IStyleApplieable element = this.compositionDiagram.compositionDiagramView.SelectedPorts.OfType<IStyleApplieable>().FirstOrDefault();

                    if (element != null)
                    {
                        StyleManager.Set(element);
                    }
                }
            }
        }
    }
}
