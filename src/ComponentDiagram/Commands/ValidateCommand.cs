#nullable enable

using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
	/// <summary>
	/// 	Implements the validation command.
	/// </summary>
	internal class ValidateCommand : AbstractCleanableCommand
	{
		/// <summary>
		/// 	Creates a new instance of type <see cref="ValidateCommand"/>.
		/// </summary>
		public ValidateCommand(IDiagram diagram)
			=> _ = (this.diagram = diagram);

		/// <summary>
		/// 	Determines whether the command can execute in its current state.
		/// </summary>
		/// <returns> <see langword="true"/> if this command can be executed; otherwise, <see langword="false"/>. </returns>
		public override bool CanExecute()
		{
			// While paused, the command reports false and leaves canExecute at its previous value.
			if (PauseCommand)
				return false;

			// The result is cached in canExecute and read again by Execute.
			canExecute = diagram?.Window != null && diagram.Window.IsActive;
			return canExecute;
		}

		/// <summary>
		/// 	Cleans up all additional expensive instances.
		/// </summary>
		public override void CleanUpInstances() => diagram = null;

		/// <summary>
		/// 	Defines the method to be called when the command is invoked.
		/// </summary>
		public override void Execute()
		{
			// The model must implement IValidateable, because the direct cast throws
			// InvalidCastException otherwise. The whole model is validated, whatever is selected.
			if (diagram != null && canExecute)
				ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(((IValidateable)diagram.Model).GetBaseElementListForValidation(), diagram.Model.ContextObject);
		}

		/// <summary>
		/// Cleared by CleanUpInstances. After that, CanExecute is false.
		/// </summary>
		private IDiagram? diagram;
	}
}
