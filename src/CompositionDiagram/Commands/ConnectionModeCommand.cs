namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// This command toggles the connection mode of the editor.
    /// </summary>
    internal class ConnectionModeCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// The diagram this command acts on. It is null after CleanUpInstances.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.ConnectionModeCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public ConnectionModeCommand(CompositionDiagram compositionDiagram)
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
            else
            {
                // The licence must also allow operations for this diagram's kind.
                this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && LicenceManager.AllowOperation(this.compositionDiagram.DiagramKind);
                return this.canExecute;
            }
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
                // The state of the bar check item picks the mode. Checked selects link mode;
                // unchecked or null selects move mode.
                if (this.compositionDiagram.ConnectionModeBarCheckItem.IsChecked.GetValueOrDefault() == true)
                {
                    this.compositionDiagram.ActivateLinkActionMode();
                }
                else
                {
                    this.compositionDiagram.ActivateMoveActionMode();
                }
            }
        }
    }
}
