/*
 * Deletes the selected diagram elements and selected ports through the active project as one
 * undoable step. CanExecute gathers the selected ports and the data of the selected parts. It
 * allows deletion only when there is at least one, each is IDeleteable and reports CanDelete, the
 * window is active and the licence allows the diagram kind, and it caches that answer in
 * canExecute. Execute, guarded by the flag, expands each element into its underlying base
 * elements, deletes them without confirmation and clears the selection on success.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using Northwoods.GoXam;

    /// <summary>
    /// This command deletes the selected elements.
    /// </summary>
    internal class DeleteCommand : AbstractCleanableCommand
    {
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DeleteCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public DeleteCommand(CompositionDiagram compositionDiagram)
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

            // This early return leaves canExecute untouched, unlike the checks below, which reset
            // it to false.
            if (this.compositionDiagram == null || !this.compositionDiagram.IsActive)
            {
                return false;
            }

            if (this.compositionDiagram.compositionDiagramView == null)
            {
                this.canExecute = false;
                return false;
            }

            // Ports and part data are combined so one rule covers both: for example, a deletable
            // component plus a port whose CanDelete is false makes the whole command unavailable.
            var selectedElements = new List<object>();

            if (this.compositionDiagram.compositionDiagramView.SelectedPorts.Any())
            {
                selectedElements.AddRange(this.compositionDiagram.compositionDiagramView.SelectedPorts);
            }

            if (this.compositionDiagram.compositionDiagramView.SelectedParts.Any())
            {
                selectedElements.AddRange(this.compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data));
            }

            // With nothing selected the command is disabled before the window and licence checks
            // run.
            if (!selectedElements.Any())
            {
                this.canExecute = false;
                return false;
            }

            // Every element must pass; an element that is not IDeleteable fails the lambda and
            // disables the command.
            this.canExecute = this.compositionDiagram?.Window != null &&
                              this.compositionDiagram.Window.IsActive &&
                              this.compositionDiagram.compositionDiagramView != null &&
                              selectedElements.All(x => { return x is IDeleteable control && control.CanDelete(); }) &&
                              LicenceManager.AllowOperation(this.compositionDiagram.DiagramKind);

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
            if (this.compositionDiagram != null && this.canExecute)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DeleteTransaction, this.compositionDiagram), UserTransactionType.Default, true))
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                {
                    // Each view model maps to the model elements it represents, and all of them
                    // are deleted in a single call below.
                    var elementsToDelete = new List<IBaseElement>();

                    // The selection is copied with ToList before iterating, and parts whose data
                    // is not IDeleteable are skipped.
                    foreach (IDeleteable elementViewModel in this.compositionDiagram.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IDeleteable>().ToList())
                    {
                        elementsToDelete.AddRange(elementViewModel.GetElementsForDeletion());
                    }

                    foreach (IDeleteable port in this.compositionDiagram.compositionDiagramView.SelectedPorts.OfType<IDeleteable>().ToList())
                    {
                        elementsToDelete.AddRange(port.GetElementsForDeletion());
                    }

                    // The deletion is requested with DeletionConfirmationMode.None; on a false
                    // result the selection and port information are left unchanged.
                    if (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DeleteElementsForComfortableAccess(elementsToDelete, DeletionConfirmationMode.None))
                    {
                        // After a successful deletion the port connection information is refreshed
                        // before the part and port selections are cleared.
                        this.compositionDiagram.UpdatePortPrototypeConnectedInformation();
                        this.compositionDiagram.compositionDiagramView.SelectedParts.Clear();
                        this.compositionDiagram.compositionDiagramView.RemovePortSelection();
                    }
                }
            }
        }
    }
}
