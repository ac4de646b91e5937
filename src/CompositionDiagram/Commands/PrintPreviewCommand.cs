namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using Northwoods.GoXam;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Windows.Documents;
    using System.Windows.Xps.Packaging;

    /// <summary>
    ///     A command to preview the contents of the active CompositionDiagram.
    /// </summary>
    internal class PrintPreviewCommand : AbstractCleanableCommand
    {
        /// <summary>
        ///     The composition diagram to which this command is bound.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="PrintPreviewCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public PrintPreviewCommand(CompositionDiagram compositionDiagram) : base()
        {
            this.compositionDiagram = compositionDiagram;
        }

        // <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// Returns a value indicating whether the command can execute in its current state.
        /// </returns>
        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            return this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive ? this.compositionDiagram.compositionDiagramView.AllowPrint : false;
        }

        // <summary>
        /// Cleans up instances before the plugin is unloaded.
        /// </summary>
        public override void CleanUpInstances()
        {
            this.compositionDiagram = null;
        }

        // <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                // The XPS document for the preview is built in memory only; nothing is written to
                // disk.
                MemoryStream ms = new MemoryStream(2048);
                // A new GUID in the pack URI gives each preview its own key in the process-wide
                // PackageStore, so repeated previews do not collide.
                Uri packageUri = new Uri("pack://TemporaryPackageUri" + Guid.NewGuid().ToString() + ".xps");
                using (Package package = Package.Open(ms, FileMode.Create, FileAccess.ReadWrite))
                {
                    // Registration lets the XpsDocument resolve its content through the pack URI.
                    PackageStore.AddPackage(packageUri, package);
                    XpsDocument doc = new XpsDocument(package, CompressionOption.NotCompressed, packageUri.AbsoluteUri);
                    // Everything below runs inside the pagination callback. Because the preview
                    // dialog is modal, the document is closed only after the user dismisses it.
                    this.compositionDiagram.compositionDiagramView.PrintManager.Paginate(pager =>
                        {
                            List<Part> partsToBePrinted = this.compositionDiagram.compositionDiagramView.Nodes.Where(x => x.Data is DiagramBaseNodeViewModel).Cast<Part>().ToList();
                            partsToBePrinted.AddRange(this.compositionDiagram.compositionDiagramView.Links);
                            // Uses the same bounds rule as printing: DiagramBaseNodeViewModel
                            // nodes plus links, with the default extra margin.
                            this.compositionDiagram.compositionDiagramView.PrintManager.Bounds = DefaultLayoutFactory.SetDefaultExtraPageMargin(this.compositionDiagram.compositionDiagramView.Panel.ComputeBounds(partsToBePrinted));
                            System.Printing.PrintTicket printTicket = new System.Printing.PrintTicket();
                            var window = new PrintPreviewDialog();
                            // Page size and ticket media size are set from the same width and
                            // height, so previewed pages match printed ones.
                            pager.PageSize = new System.Windows.Size(this.compositionDiagram.PageWidth, this.compositionDiagram.PageHeight);
                            printTicket.PageMediaSize = new System.Printing.PageMediaSize(this.compositionDiagram.PageWidth, this.compositionDiagram.PageHeight);
                            XpsDocument.CreateXpsDocumentWriter(doc).Write(pager, printTicket);
                            window.Document = doc.GetFixedDocumentSequence();
                            window.ShowDialog();
                            doc.Close();
                        });
                    // Unregistered after pagination returns and before the package is disposed, so
                    // the PackageStore entry does not outlive the package.
                    PackageStore.RemovePackage(packageUri);
                }

                // Closed only after the package's using block has ended, so the package is never
                // left over a closed stream.
                ms.Close();
            }
        }
    }
}
