namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.Layout;

    /// <summary>
    /// This command aligns the bottom edges of the selected parts with the first selected part.
    /// </summary>
    internal class AlignBottomsCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// Set to null by CleanUpInstances. Every later use checks for null, so the command does
        /// nothing once it has been cleaned up.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlignBottomsCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public AlignBottomsCommand(CompositionDiagram compositionDiagram)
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

            // The && chain short-circuits from left to right, so the diagram and its Window are
            // checked for null before their IsActive is read. The result is cached in canExecute
            // for Execute.
            this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && this.compositionDiagram.CanMakeAlignmentLayout(AlignmentLayoutMode.Bottom);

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
            // Execute relies on the result cached by the last CanExecute call and does not
            // re-evaluate the diagram state.
            if (this.compositionDiagram != null && this.canExecute)
            {
                this.compositionDiagram.MakeAlignmentLayout(AlignmentLayoutMode.Bottom);
            }
        }
    }
}
