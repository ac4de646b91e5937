/*
 * Shows a print preview of the component diagram in a modal dialog. Execute writes the paginated
 * diagram into an XPS package held in memory and registered under a unique pack URI. It loads the
 * resulting fixed document into a PrintPreviewDialog and blocks until the dialog closes, then
 * unregisters the package. CanExecute stores whether the window is active and printing is allowed,
 * and Execute runs only after it returned true.
 */
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Packaging;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="PrintPreviewCommand"/>.
  /// </summary>
  internal class PrintPreviewCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="PrintPreviewCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public PrintPreviewCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && this.componentDiagram.componentDiagramView.AllowPrint;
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

      // The stream holds the whole XPS package in memory; 2048 is only its starting capacity, and
      // it grows as pages are written.
      MemoryStream memoryStream = new MemoryStream(2048);
      // A new GUID in each URI means repeated previews never reuse a URI in the process-wide
      // PackageStore.
      Uri uri = new Uri("pack://TemporaryPackageUri" + Guid.NewGuid().ToString() + ".xps");

      using (Package package = Package.Open(memoryStream, FileMode.Create, FileAccess.ReadWrite))
      {
        // The package is registered before the XpsDocument is created with the same URI, so the
        // document's content resolves through that PackageStore entry.
        PackageStore.AddPackage(uri, package);
        XpsDocument xpsDocument = new XpsDocument(package, System.IO.Packaging.CompressionOption.NotCompressed, uri.AbsoluteUri);

        // All measuring, writing and showing happens inside this callback, which receives the
        // paginator that Paginate supplies.
        this.componentDiagram.componentDiagramView.PrintManager.Paginate((pager) =>
          {
            // The bounds cover nodes with DiagramBaseNodeViewModel data plus all links, widened by
            // the default margin, which is the same area PrintCommand prints.
            System.Collections.Generic.List<Northwoods.GoXam.Part> diagramParts = this.componentDiagram.componentDiagramView.Nodes.Where(x => (x as Northwoods.GoXam.Part).Data is DiagramBaseNodeViewModel).Cast<Northwoods.GoXam.Part>().ToList();
            diagramParts.AddRange(this.componentDiagram.componentDiagramView.Links);
            this.componentDiagram.componentDiagramView.PrintManager.Bounds
              = DefaultLayoutFactory.SetDefaultExtraPageMargin(this.componentDiagram.componentDiagramView.Panel.ComputeBounds(diagramParts));

            System.Printing.PrintTicket printTicket = new System.Printing.PrintTicket();
            PrintPreviewDialog previewWindow = new PrintPreviewDialog();

            // The paginator page size and the ticket media size both come from PageWidth and
            // PageHeight, so preview pages match printed ones.
            pager.PageSize = new Size(this.componentDiagram.PageWidth, this.componentDiagram.PageHeight);
            printTicket.PageMediaSize = new PageMediaSize(this.componentDiagram.PageWidth, this.componentDiagram.PageHeight);

            XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(pager, printTicket);
            previewWindow.Document = xpsDocument.GetFixedDocumentSequence();
            // ShowDialog blocks, so the XPS document is closed only after the user dismisses the
            // preview.
            previewWindow.ShowDialog();
            xpsDocument.Close();
          }
        );
        // The URI is unregistered after Paginate returns and before the package is disposed at the
        // end of the using block.
        PackageStore.RemovePackage(uri);
      }
      memoryStream.Close();
    }
  }
}
