namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Implementation of a command that is always supported, for ribbon items that only open a sub menu.
    /// </summary>
    internal class AlwaysSupportedCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// Determines whether this command can be executed in its current state.
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        public override bool CanExecute() => true;

        /// <summary>
        /// Cleans the instance of this command.
        /// </summary>
        public override void CleanUpInstances()
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
