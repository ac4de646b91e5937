#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
	/// <summary>
	/// 	Implementation of a unsupported command.
	/// </summary>
	internal class UnsupportedCommand : AbstractCleanableCommand
	{
		/// <summary>
		/// 	Determines whether the command can execute in its current state.
		/// </summary>
		/// <returns> <see langword="true"/> if this command can be executed; otherwise, <see langword="false"/>. </returns>
		public override bool CanExecute() => false;

		/// <summary>
		/// 	Cleans up all additional expensive instances.
		/// </summary>
		public override void CleanUpInstances()
		{
		}

		/// <summary>
		/// 	Defines the method to be called when the command is invoked.
		/// </summary>
		public override void Execute()
		{
		}
	}
}
