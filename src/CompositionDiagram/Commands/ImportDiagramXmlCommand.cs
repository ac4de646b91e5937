/*
 * For the active diagram in an active window, this command re-imports the graphical diagram behind
 * the view's model and then reopens it, both inside one user transaction of type Modification.
 * CanExecute stores its answer in canExecute, and Execute acts only on that stored value, so
 * CanExecute must have run first. CleanUpInstances drops the diagram reference, and after that
 * Execute does nothing. DiagramKind picks the branch: composition diagrams and service connection
 * diagrams each call their own open method on the diagram manager.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using SystemDesk.Core;
    using SystemDesk.Core.Enumerations;
    using SystemDesk.DomainModel.Diagram;

    internal class ImportDiagramXmlCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// This is the diagram the command works on. The constructor sets it and CanExecute,
        /// Execute and CleanUpInstances read or clear it.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        public ImportDiagramXmlCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // This is true only when the diagram exists, is active, and has a non-null window that
            // is itself active. A null at any step yields false instead of throwing.
            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.IsActive) ? ((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) : false);
            return this.canExecute;
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;

        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                // The import and the reopen are grouped under one user transaction. Its name is
                // built from the import resource text and the diagram.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Execute"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ImportDiagramTransaction, this.compositionDiagram), UserTransactionType.Modification))
                {
                    // The diagram reference is read before ImportDiagram runs, so the reopen below
                    // uses the reference the diagram held beforehand.
                    var raw = this.compositionDiagram.GraphicalCompositionDiagram;

                    if (this.compositionDiagram.DiagramKind == DiagramKind.CompositionDiagram)
                    {
                        // If the view's model is not the type that matches DiagramKind, nothing is
                        // imported or opened.
                        if (this.compositionDiagram.compositionDiagramView.Model is CompositionDiagramModel compositonDiagramModel)
                        {
                            ProvidedPorts.DiagramManager.ImportDiagram(compositonDiagramModel.GraphicalCompositionDiagram, true);
                            ProvidedPorts.DiagramManager.OpenGraphicalCompositionDiagram(raw, compositonDiagramModel.ContextObject, true);
                        }
                    }
                    else if (this.compositionDiagram.DiagramKind == DiagramKind.ServiceConnectionDiagram)
                    {
                        if (this.compositionDiagram.compositionDiagramView.Model is ServiceConnectionDiagramModel serviceConnectionDiagramModel)
                        {
                            ProvidedPorts.DiagramManager.ImportDiagram(serviceConnectionDiagramModel.GraphicalCompositionDiagram, true);
                            // The raw diagram is cast with as, so if it is not a service
                            // connection diagram, null is passed on as the diagram argument.
                            ProvidedPorts.DiagramManager.OpenGraphicalServiceConnectionDiagram(raw as IGraphicalServiceConnectionDiagram, serviceConnectionDiagramModel.EcuConfiguration, serviceConnectionDiagramModel.ContextObject, true);
                        }
                    }
                }
            }
        }
    }
}
