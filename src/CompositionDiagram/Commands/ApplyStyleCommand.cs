namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Linq;

    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Core;

    /// <summary>
    /// This command applies the copied style to the selected parts and ports.
    /// </summary>
    internal class ApplyStyleCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// Released by CleanUpInstances; Execute and CanExecute both treat null as "not available".
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyStyleCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public ApplyStyleCommand(CompositionDiagram compositionDiagram)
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

            // Enabled when every selected part's Data, or every selected port itself, can take the
            // style from StyleManager.Element. The Count checks are needed because All is true for
            // an empty sequence; without them an empty selection would enable the command.
            this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && this.compositionDiagram.compositionDiagramView != null &&
                ((this.compositionDiagram.compositionDiagramView.SelectedParts.Count != 0 && this.compositionDiagram.compositionDiagramView.SelectedParts.All(x => x.Data is IStyleApplieable style && style.CanApplyStyleFrom(StyleManager.Element))) ||
                 (this.compositionDiagram.compositionDiagramView.SelectedPorts.Count != 0 && this.compositionDiagram.compositionDiagramView.SelectedPorts.All(x => x is IStyleApplieable style && style.CanApplyStyleFrom(StyleManager.Element))));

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
            // Acts on the canExecute cached by the last CanExecute call.
            if (this.compositionDiagram != null && this.canExecute)
            {
                // The graphical undo/redo transaction is nested inside the user transaction. Both
                // are disposed in reverse order when the block ends.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Execute"),
                           GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ApplyingStyleToDiagramElementTransaction, this.compositionDiagram),
                           torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Implicit))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, "Execute"))
                    {
                        // Parts contribute their Data and ports contribute themselves. ToList
                        // snapshots the selection before any style is applied.
                        var targets = this.compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>()
                            .Concat(this.compositionDiagram.compositionDiagramView.SelectedPorts.OfType<IStyleApplieable>()).ToList();
                        // Checked again per item because CanExecute only required one group to
                        // qualify as a whole. In a mixed selection, items of the other group that
                        // cannot take the style are skipped.
                        foreach (var item in targets.Where(item => item.CanApplyStyleFrom(StyleManager.Element)))
                        {
                            item.ApplyStyleFrom(StyleManager.GraphicalProperties);
                        }
                    }
                }
            }
        }
    }
}
