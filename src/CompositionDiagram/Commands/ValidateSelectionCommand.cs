/*
 * Validates only the elements behind the current selection in the composition diagram view.
 * CanExecute enables the command when some selected part carries IValidateable data or any port is
 * selected. Execute gathers base elements from both sources into one list and passes that list to
 * the model's Validate.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

using Northwoods.GoXam;

using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to validate the selected diagram elements.
    /// </summary>
    internal class ValidateSelectionCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateSelectionCommand" /> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public ValidateSelectionCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }
        #endregion
        #region AbstractCommand
        /// <inheritdoc />
        public override bool CanExecute()
        {
            if (PauseCommand)
            {
                return false;
            }

            // Any selected port enables the command, whether or not it implements IValidateable.
            // Execute can therefore end up calling Validate with an empty list.
            canExecute = compositionDiagram != null && compositionDiagram.IsActive && compositionDiagram?.Window != null && compositionDiagram.Window.IsActive && compositionDiagram.compositionDiagramView != null && (compositionDiagram.compositionDiagramView.SelectedParts.Any(x => x.Data is IValidateable) || compositionDiagram.compositionDiagramView.SelectedPorts.Any());

            return canExecute;
        }
        #endregion
        #region AbstractCleanableCommand
        /// <inheritdoc />
        public override void CleanUpInstances()
        {
            compositionDiagram = null;
        }
        #endregion
        #region ICommand Members

        /// <inheritdoc />
        public override void Execute()
        {
            if (compositionDiagram != null && canExecute)
            {
                // Entries from parts come first, then entries from ports. An element returned by
                // several selected items stays in the list once per occurrence.
                var validationList = new List<IBaseElement>();

                // For parts, the Data object is tested for IValidateable. ToList takes a snapshot
                // of the selection before the loop runs.
                foreach (var validateable in compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IValidateable>().ToList())
                {
                    validationList.AddRange(validateable.GetBaseElementListForValidation());
                }

                // Ports are tested themselves rather than through a Data property as parts are.
                // Ports that do not implement IValidateable are skipped.
                foreach (var validateable in compositionDiagram.compositionDiagramView.SelectedPorts.OfType<IValidateable>().ToList())
                {
                    validationList.AddRange(validateable.GetBaseElementListForValidation());
                }

                compositionDiagram.CompositionDiagramModel.Validate(validationList);
            }
        }
        #endregion
    }
}
