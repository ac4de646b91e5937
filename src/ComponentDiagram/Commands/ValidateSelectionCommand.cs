#nullable enable

using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
	/// <summary>
	/// 	Implements the validation command.
	/// </summary>
	internal class ValidateSelectionCommand : AbstractCleanableCommand
	{
		/// <summary>
		/// 	Creates a new instance of type <see cref="ValidateSelectionCommand"/>.
		/// </summary>
		public ValidateSelectionCommand(IDiagram diagram)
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

			// Enabled when a selected part carries IValidateable data or when any port is
			// selected. A selected port enables the command even if it is not IValidateable.
			canExecute = diagram?.Window != null &&
			             diagram.Window.IsActive &&
			             (diagram.PortSupportingDiagramView.SelectedParts.Any(x => x.Data is IValidateable) ||
			              diagram.PortSupportingDiagramView.SelectedPorts.Any());
			// Execute relies on this cached value rather than checking the selection again.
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
			if (diagram != null && canExecute)
			{
				// Part elements come first and port elements follow. Duplicates are not removed.
				List<IBaseElement> elementsForValidation = [];

				// Parts whose Data is not IValidateable are skipped.
				foreach (IValidateable validateable in
				         diagram.PortSupportingDiagramView.SelectedParts.Select(x => x.Data).OfType<IValidateable>())
				{
					elementsForValidation.AddRange(validateable.GetBaseElementListForValidation());
				}

				// Ports that are not IValidateable are skipped, so the list can end up empty when
				// only such ports are selected.
				foreach (IValidateable validateable in diagram.PortSupportingDiagramView.SelectedPorts.OfType<IValidateable>())
				{
					elementsForValidation.AddRange(validateable.GetBaseElementListForValidation());
				}

				// The list is passed on even when it is empty.
				ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(elementsForValidation, diagram.Model.ContextObject);
			}
		}

		/// <summary>
		/// Cleared by CleanUpInstances. After that, CanExecute is false.
		/// </summary>
		private IDiagram? diagram;
	}
}
