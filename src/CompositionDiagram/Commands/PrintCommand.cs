namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.Messages;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using Northwoods.GoXam;
    using System.Collections.Generic;
    using System.Linq;
    using System.Printing;
    using System.Windows.Controls;

    /// <summary>
    ///     A command to print the contents of the active CompositionDiagram.
    /// </summary>
    internal class PrintCommand : AbstractCleanableCommand
    {
        /// <summary>
        ///     The composition diagram to which this command is bound.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="PrintCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public PrintCommand(CompositionDiagram compositionDiagram) : base()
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

            // Also requires the view's own print command to be executable, because Execute hands
            // the actual printing to it.
            return this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && this.compositionDiagram.compositionDiagramView != null && this.compositionDiagram.compositionDiagramView.CommandHandler.PrintCommand.CanExecute(null) ? this.compositionDiagram.compositionDiagramView.AllowPrint : false;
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
                PrintDialog dlg = new PrintDialog();
                // A null PrintQueue means no printer is available, so the user gets a message and
                // nothing is printed.
                if (dlg.PrintQueue != null)
                {
                    dlg.PrintQueue.GetPrintCapabilities(dlg.PrintTicket);
                    // The ticket's media size and the paginator's page size both come from
                    // PageWidth and PageHeight, so the printed pages match the page the diagram
                    // was set up for.
                    dlg.PrintTicket.PageMediaSize = new PageMediaSize(this.compositionDiagram.PageWidth, this.compositionDiagram.PageHeight);
                    // Only nodes carrying DiagramBaseNodeViewModel data, plus all links, determine
                    // the printed bounds. Other nodes do not widen the area.
                    List<Part> partsToBePrinted = this.compositionDiagram.compositionDiagramView.Nodes.Where(x => x.Data is DiagramBaseNodeViewModel).Cast<Part>().ToList();
                    partsToBePrinted.AddRange(this.compositionDiagram.compositionDiagramView.Links);
                    // The printed area is the bounding box of those parts, enlarged by the default
                    // extra page margin.
                    this.compositionDiagram.compositionDiagramView.PrintManager.Bounds = DefaultLayoutFactory.SetDefaultExtraPageMargin(this.compositionDiagram.compositionDiagramView.Panel.ComputeBounds(partsToBePrinted));
                    this.compositionDiagram.compositionDiagramView.PrintManager.DocumentPaginator.PageSize = new System.Windows.Size(this.compositionDiagram.PageWidth, this.compositionDiagram.PageHeight);
                    // Printing itself is done by the view's command handler, using the bounds and
                    // page size set above.
                    this.compositionDiagram.compositionDiagramView.CommandHandler.PrintCommand.Execute(null);
                }
                else
                {
                    DiagramManagerMessages.PrinterNotFoundMessage().Submit().Display();
                }
            }
        }
    }
}
