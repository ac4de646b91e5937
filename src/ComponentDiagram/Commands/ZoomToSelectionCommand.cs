#nullable enable

using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
	/// <summary>
	///	Opens the zoom to selection command.
	/// </summary>
	internal class ZoomToSelectionCommand : AbstractCleanableCommand
	{
		/// <summary>
		/// 	Instantiates a new <see cref="ZoomToSelectionCommand"/>.
		/// </summary>
		public ZoomToSelectionCommand(ComponentDiagram componentDiagram)
			=> this.componentDiagram = componentDiagram;

		/// <summary>
		/// 	Determines whether the command can execute in its current state.
		/// </summary>
		/// <returns> <see langword="true"/> if this command can be executed; otherwise, <see langword="false"/>. </returns>
		public override bool CanExecute()
		{
			// While paused, the command reports false and leaves canExecute at its previous value.
			if (PauseCommand)
				return false;

			// At least one part must be selected in the view, so an empty selection disables the
			// command.
			canExecute = componentDiagram?.Window != null &&
			             componentDiagram.Window.IsActive && componentDiagram.componentDiagramView.SelectedParts.Any();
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
			// Relies on the cached selection check from the last CanExecute call.
			if (this.componentDiagram != null && canExecute)
				this.componentDiagram.SizeToSelection();
		}

		/// <summary>
		/// Cleared by CleanUpInstances. After that, CanExecute is false.
		/// </summary>
		private ComponentDiagram? componentDiagram;
	}
}
