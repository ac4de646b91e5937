/*
 * Prints the component diagram at the page size set on the diagram. CanExecute stores whether the
 * window is active, a view exists, the view's print command can run and printing is allowed, and
 * Execute does nothing unless that stored value is true. Execute creates a print dialog; when it
 * has a print queue, it sets the ticket's media size, fits the print bounds with an extra margin
 * around qualifying nodes and all links, sets the paginator page size, and runs the view's print
 * command. Without a queue it shows a printer-not-found message.
 */
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="PrintCommand"/>.
  /// </summary>
  internal class PrintCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="PrintCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The componentDiagram.</param>
    public PrintCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && (this.componentDiagram.componentDiagramView != null) && this.componentDiagram.componentDiagramView.CommandHandler.PrintCommand.CanExecute(null) && this.componentDiagram.componentDiagramView.AllowPrint;
      return this.canExecute;
    }

    /// <inheritdoc cref="ICleanableCommand.CleanUpInstances" />
    public override void CleanUpInstances() => this.componentDiagram = null;

    /// <summary>
    /// The execute.
    /// </summary>
    public override void Execute()
    {
      if (this.componentDiagram == null || !this.canExecute)
        return;

      // The dialog is created only to reach its queue and ticket; it is not shown here.
      PrintDialog printDialog = new PrintDialog();

      // A null PrintQueue sends control to the else branch, which shows the printer-not-found
      // message instead of printing.
      if (printDialog.PrintQueue != null)
      {
        printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);
        // Media size and paginator page size both take PageWidth and PageHeight, so the ticket and
        // the pages agree.
        printDialog.PrintTicket.PageMediaSize = new PageMediaSize(this.componentDiagram.PageWidth, this.componentDiagram.PageHeight);

        // Only nodes whose data is a DiagramBaseNodeViewModel are measured, so nodes with other
        // data do not widen the printed area; every link is added after them.
        List<Northwoods.GoXam.Part> componentDiagramParts = this.componentDiagram.componentDiagramView.Nodes.Where(x => x.Data is DiagramBaseNodeViewModel).Cast<Northwoods.GoXam.Part>().ToList();
        componentDiagramParts.AddRange(this.componentDiagram.componentDiagramView.Links);

        // The computed bounds are widened by the default extra margin before they become the
        // printed area.
        this.componentDiagram.componentDiagramView.PrintManager.Bounds
          = DefaultLayoutFactory.SetDefaultExtraPageMargin(this.componentDiagram.componentDiagramView.Panel.ComputeBounds(componentDiagramParts));
        this.componentDiagram.componentDiagramView.PrintManager.DocumentPaginator.PageSize = new Size(this.componentDiagram.PageWidth, this.componentDiagram.PageHeight);
        // The view's print command then prints with the bounds and page size set above.
        this.componentDiagram.componentDiagramView.CommandHandler.PrintCommand.Execute(null);
      }
      else
      {
        DiagramManagerMessages.PrinterNotFoundMessage().Submit().Display();
      }
    }
  }
}
