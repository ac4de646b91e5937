#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
	/// <summary>
	///	Opens the show grid command.
	/// </summary>
	internal class ShowGridCommand : AbstractCleanableCommand
	{
		/// <summary>
		/// 	Instantiates a new <see cref="ShowGridCommand"/>.
		/// </summary>
		public ShowGridCommand(ComponentDiagram componentDiagram)
			=> _ = (this.componentDiagram = componentDiagram);

		/// <summary>
		/// 	Determines whether the command can execute in its current state.
		/// </summary>
		/// <returns> <see langword="true"/> if this command can be executed; otherwise, <see langword="false"/>. </returns>
		public override bool CanExecute()
		{
			// While paused, the command reports false and leaves canExecute at its previous value.
			if (PauseCommand)
				return false;

			// The result is cached in canExecute, and Execute reads this cached value rather than
			// checking the window again.
			canExecute = componentDiagram?.Window != null && componentDiagram.Window.IsActive;
			return canExecute;
		}

		/// <summary>
		///		Cleans up the instances.
		/// </summary>
		public override void CleanUpInstances()
			=> componentDiagram = null;

		/// <summary>
		/// 	Defines the method to be called when the command is invoked.
		/// </summary>
		public override void Execute()
		{
			// Copies the toolbar item's check state into the model. A null (indeterminate) state
			// counts as false.
			if (this.componentDiagram != null && canExecute)
				this.componentDiagram.ComponentDiagramModel.ShowGrid = this.componentDiagram.ShowGridBarCheckItem.IsChecked.GetValueOrDefault();
		}

		/// <summary>
		/// Cleared by CleanUpInstances. After that, CanExecute is false.
		/// </summary>
		private ComponentDiagram? componentDiagram;
	}
}
