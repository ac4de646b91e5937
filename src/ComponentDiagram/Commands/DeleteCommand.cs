/*
 * Deletes the selected parts and ports of a component diagram as one undoable step. CanExecute
 * stores its result in canExecute, and Execute returns at once unless that stored value is true,
 * so CanExecute must run before Execute. Execute collects the elements that each selected part's
 * data and each selected port supply for deletion. It passes them to the active project for a
 * delete that asks for confirmation by name, inside nested user and graphical undo transactions,
 * and clears the selection only when the delete reports success. After CleanUpInstances drops the
 * diagram, CanExecute returns false and Execute does nothing.
 */
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="DeleteCommand"/>
  /// </summary>
  internal class DeleteCommand : AbstractCleanableCommand
  {
    /// <summary>
    /// Diagram whose window, view and selection both methods read; CleanUpInstances sets it to
    /// null.
    /// </summary>
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram"></param>
    public DeleteCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      // True only when the window exists and is active, a view exists and the licence allows
      // component diagram operations. The selection must also qualify: either at least one part is
      // selected and every selected part has IDeleteable data, or at least one port is selected.
      // For example, two parts where one lacks IDeleteable data are refused unless a port is also
      // selected.
      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && (this.componentDiagram.componentDiagramView != null)
        && ((this.componentDiagram.componentDiagramView.SelectedParts.Count != 0 && this.componentDiagram.componentDiagramView.SelectedParts.All(x => x.Data is IDeleteable)) 
        || this.componentDiagram.componentDiagramView.SelectedPorts.Count != 0) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram);
      return this.canExecute;
    }

    /// <inheritdoc cref="ICleanableCommand"/>
    public override void CleanUpInstances() => this.componentDiagram = null;

    /// <summary>
    /// The execute.
    /// </summary>
    public override void Execute()
    {
      // Relies on the value CanExecute stored, so a call without a prior successful CanExecute
      // does nothing.
      if (this.componentDiagram == null || !this.canExecute)
        return;

      // The outer user transaction and the inner graphical undo transaction wrap the whole delete
      // so it is recorded as one step; the inner one is disposed first.
      using (IUserTransaction testDesk7Transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(Execute)),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DeleteTransaction, this.componentDiagram), UserTransactionType.NullUndoRedoGroupWithUndoableParts, true, false))
      {
        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.componentDiagram, nameof(Execute)))
        {
          List<IBaseElement> baseElements = new List<IBaseElement>();

          // ToList copies the selection before the loop, and the elements of all parts and ports
          // are gathered into one list for a single delete call.
          foreach (IDeleteable deleteable in componentDiagram.componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IDeleteable>().ToList())
            baseElements.AddRange(deleteable.GetElementsForDeletion());

          foreach (IDeleteable deleteable in componentDiagram.componentDiagramView.SelectedPorts.OfType<IDeleteable>().ToList())
            baseElements.AddRange(deleteable.GetElementsForDeletion());

          // The selection is cleared only when the project reports the deletion as done, so a
          // delete that does not complete leaves the selection unchanged.
          if (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DeleteElementsForComfortableAccess(baseElements, DeletionConfirmationMode.ByName))
          {
            componentDiagram.componentDiagramView.SelectedParts.Clear();
            componentDiagram.componentDiagramView.RemovePortSelection();
          }
        }
      }
    }
  }
}
