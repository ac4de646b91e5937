#nullable enable

using torneTec.SystemDesk.Components.DiagramManager.Layout;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
	/// <summary>
	///		Command for making vertical space layout.
	/// </summary>
	internal class VerticalSpaceLayoutCommand : AbstractCleanableCommand
	{
		/// <summary>
		/// Creates a new instance of the <see cref="VerticalSpaceLayoutCommand"/> class.
		/// </summary>
		public VerticalSpaceLayoutCommand(ComponentDiagram componentDiagram)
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

			// The diagram must also accept a SpaceLayoutMode.Vertial layout. The combined result
			// is cached for Execute.
			canExecute = componentDiagram?.Window != null &&
			             componentDiagram.Window.IsActive &&
			             componentDiagram.CanMakeSpaceLayout(SpaceLayoutMode.Vertial);
			return canExecute;
		}

		/// <summary>
		/// 	Cleans up all additional expensive instances.
		/// </summary>
		public override void CleanUpInstances() => componentDiagram = null;

		/// <summary>
		/// Makes vertical space layout.
		/// </summary>
		public override void Execute()
		{
			// CanMakeSpaceLayout is not checked again here. Execute relies on the value cached by
			// the last CanExecute call.
			if (this.componentDiagram != null && canExecute)
				this.componentDiagram.MakeSpaceLayout(SpaceLayoutMode.Vertial);
		}

		/// <summary>
		/// Cleared by CleanUpInstances. After that, CanExecute is false.
		/// </summary>
		private ComponentDiagram? componentDiagram;
	}
}
