/*
 * Calls SendBack on the selected diagram elements as one undoable step, then restores the
 * selection. CanExecute stores whether the window is active, a view exists, at least one part is
 * selected and every selected part has IZOrderable data; Execute returns unless that was true.
 * Inside nested user and graphical undo transactions, Execute records the selected data objects
 * and calls SendBack on each IZOrderable. It then looks up the node that now shows each recorded
 * data object and selects those nodes. BarItem only stores a value; no shown code reads it.
 */
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="SendBackCommand"/>.
  /// </summary>
  internal class SendBackCommand : AbstractCleanableCommand
  {
    /// <summary>
    /// Backing field for the BarItem property.
    /// </summary>
    private BarItem barItem;
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="SendBackCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public SendBackCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// Gets or sets the bar item this command should be applied to.
    /// </summary>
    public BarItem BarItem
    {
      get => this.barItem;
      set => this.barItem = value;
    }

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      // The count check is needed because All returns true for an empty selection.
      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && (this.componentDiagram.componentDiagramView != null)
        && (this.componentDiagram.componentDiagramView.SelectedParts.Count != 0) && this.componentDiagram.componentDiagramView.SelectedParts.All(x => x.Data is IZOrderable);
      return this.canExecute;
    }

    /// <summary>
    /// Executes the command.
    /// </summary>
    public override void Execute()
    {
      if (this.componentDiagram == null || !this.canExecute)
        return;

      // The user transaction groups the graphical undo steps under the send-back transaction name.
      using (IUserTransaction testDesk7Transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(Execute)),
        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.SendingBackDiagramElement, this.componentDiagram), UserTransactionType.NullUndoRedoGroupWithUndoableParts))
      {
        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.componentDiagram, nameof(Execute)))
        {
          List<Northwoods.GoXam.Part> newSelectedParts = new List<Northwoods.GoXam.Part>();
          // Data objects are recorded rather than Part objects, so the selection can be rebuilt
          // from the nodes the view holds after reordering.
          List<object> currentSelectedParts = this.componentDiagram.componentDiagramView.SelectedParts.Select(x => x.Data).ToList();

          // ToList copies the selection before SendBack runs on each element.
          foreach (IZOrderable diagramBaseNodeViewModel in this.componentDiagram.componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IZOrderable>().ToList())
            diagramBaseNodeViewModel.SendBack();

          foreach (DiagramBaseNodeViewModel node in currentSelectedParts)
            newSelectedParts.Add((Northwoods.GoXam.Part)this.componentDiagram.componentDiagramView.PartManager.FindNodeForData(node, this.componentDiagram.componentDiagramView.Model));

          // Reselecting the looked-up nodes restores the selection that was in place before the
          // reorder.
          this.componentDiagram.componentDiagramView.Select(newSelectedParts);
        }
      }
    }

    /// <inheritdoc cref="ICleanableCommand.CleanUpInstances" />
    public override void CleanUpInstances() => this.componentDiagram = null;
  }
}
