/*
 * This command calls the composition model's PasteAsLink at the last mouse position in model
 * coordinates, inside a user transaction and a graphical undo/redo transaction for the diagram. It
 * applies only to composition diagram models. It also requires that no parts or ports are
 * selected, that the model reports it can paste as a link, and that LicenceManager allows the
 * operation for the diagram kind.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Linq;
    using SystemDesk.Components.DiagramManager.Properties;
    using SystemDesk.Core;
    using SystemDesk.Core.Enumerations;

    internal class PasteAsLinkCommand : AbstractCleanableCommand
    {
        private CompositionDiagram compositionDiagram;

        public PasteAsLinkCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // A missing or inactive diagram resets the stored flag to false before returning.
            if (this.compositionDiagram == null || !this.compositionDiagram.IsActive)
            {
                this.canExecute = false;
                return false;
            }

            // This stays null unless the view exists and its model is a CompositionDiagramModel,
            // and a null here makes canExecute false below.
            CompositionDiagramModel compositionDiagramModel = null;
            if (this.compositionDiagram?.DiagramView != null)
            {
                compositionDiagramModel = this.compositionDiagram.compositionDiagramView.Model as CompositionDiagramModel;
            }

            // The conditions are checked left to right with short-circuiting. CanPasteAsLink and
            // the licence check therefore run only once the window is active, the model has been
            // found and nothing is selected.
            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) && (compositionDiagramModel != null) && (this.compositionDiagram.compositionDiagramView != null) && !this.compositionDiagram.compositionDiagramView.SelectedParts.Any() && !this.compositionDiagram.compositionDiagramView.SelectedPorts.Any() && compositionDiagramModel.CanPasteAsLink() && LicenceManager.AllowOperation(this.compositionDiagram.DiagramKind);
            return this.canExecute;
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;

        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Execute"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteAsLinkTransaction, this.compositionDiagram), UserTransactionType.Modification))
                {
                    // The graphical transaction is nested inside the user transaction, so it is
                    // disposed first.
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                    {
                        // If the model is no longer a CompositionDiagramModel, return leaves
                        // through both using blocks and disposes both transactions without
                        // pasting.
                        if (!(this.compositionDiagram.compositionDiagramView.Model is CompositionDiagramModel model))
                        {
                            return;
                        }

                        model.PasteAsLink(this.compositionDiagram.compositionDiagramView.LastMousePointInModel);
                    }
                }
            }
        }
    }
}
