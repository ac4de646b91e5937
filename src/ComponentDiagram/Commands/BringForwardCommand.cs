using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

using DevExpress.Xpf.Bars;

using Northwoods.GoXam;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;

internal class BringForwardCommand : AbstractCleanableCommand
{
    /// <summary>
    /// Gets or sets the bar item of this command
    /// </summary>
    private BarItem? barItem;

    /// <summary>
    /// Gets or sets the component diagram
    /// </summary>
    private ComponentDiagram? componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="BringForwardCommand"/> class
    /// </summary>
    /// <param name="componentDiagram">Owning diagram of the command.</param>
    public BringForwardCommand(ComponentDiagram? componentDiagram)
    {
        this.componentDiagram = componentDiagram;
    }

    /// <summary>
    /// Gets or sets the bar item.
    /// This can be a
    /// <see cref="!:DevExpress.Xpf.Bars.BarButtonItem" />
    /// or a
    /// <see cref="!:DevExpress.Xpf.Bars.BarToggleButtonItem" />.
    /// It is used to retrieve parameters from(e.g.caption, glyph)
    /// </summary>
    /// <value>The bar item.</value>
    public BarItem? BarItem { get => this.barItem; set => this.barItem = value; }

    /// <summary>
    /// The CanExecute method is invoked before an Execute method.
    /// </summary>
    /// <returns> A boolean value indicating if the command can be executed.</returns>
    public override bool CanExecute()
    {
        if (this.PauseCommand)
        {
            return false;
        }

        // Every selected part must hold IZOrderable data, and an empty selection disables the
        // command. The result is cached for Execute.
        this.canExecute = this.componentDiagram?.Window != null && 
                                                   this.componentDiagram.Window.IsActive &&
                                                   this.componentDiagram.componentDiagramView is not null && 
                                                   this.componentDiagram.componentDiagramView.SelectedParts.Count != 0 &&
                                                   this.componentDiagram.componentDiagramView.SelectedParts.All(x => x.Data is IZOrderable);
        return this.canExecute;
    }

    /// <summary>
    /// The Execute method is invoked if the user wants to execute this command.
    /// </summary>
    public override void Execute()
    {
        if (this.componentDiagram != null && this.canExecute)
        {
            // The graphical undo transaction sits inside the user transaction, so the reordering
            // and the reselection happen within both.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Execute"),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.BringingDiagramElementForwardTransaction, this.componentDiagram),
                       torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Implicit))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.componentDiagram, "Execute"))
                {
                    var parts = new List<Part>();
                    // The data behind the selection is captured before reordering. The same
                    // elements can then be looked up and reselected afterwards.
                    var selectedItems = this.componentDiagram.componentDiagramView.SelectedParts.Select(x => x.Data).ToList();

                    // Materialised into a list so that changing the z-order cannot affect the
                    // sequence being iterated.
                    foreach (var item in this.componentDiagram.componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IZOrderable>().ToList())
                    {
                        item.BringForward();
                    }

                    // The foreach casts each selected data object to DiagramBaseNodeViewModel, so
                    // every selected part must carry that type.
                    foreach (DiagramBaseNodeViewModel item in selectedItems)
                    {
                        // The node is resolved again from its data through the part manager and
                        // model, rather than reusing the Part objects captured earlier.
                        parts.Add(this.componentDiagram.componentDiagramView.PartManager.FindNodeForData(item, this.componentDiagram.componentDiagramView.Model));
                    }

                    // Restores the selection to the same elements once their order has changed.
                    this.componentDiagram.componentDiagramView.Select(parts);
                }
            }
        }
    }

    /// <summary>
    /// The CleanUpInstances method usually is invoked if this instance should be dereferenced.
    /// </summary>
    /// <remarks> Use this method to set all instances of this object to null.</remarks>
    public override void CleanUpInstances()
    {
        this.componentDiagram = null;
    }
}
