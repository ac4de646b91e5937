/*
 * Opens the port-connector wizard for a composition diagram as one undoable step. CanExecute
 * checks that the diagram and its window are active and that the system configurator permits the
 * port connector for the diagram's composition, and stores the answer in canExecute. Execute acts
 * only when a CanExecute call has left that flag true. It passes the wizard either the elements
 * collected from the selection or, when no selected part qualifies, the whole graphical diagram,
 * and aborts the graphical undo/redo transaction when the wizard does not report true.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;

    /// <summary>
    /// This command launches the Connect Ports wizard.
    /// </summary>
    internal class ConnectPortsWizardCommand : AbstractCleanableCommand
    {
        /// <summary>
        /// Owning diagram; once CleanUpInstances sets it to null, CanExecute yields false and
        /// Execute does nothing.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        /// <summary>
        /// Initializes a new instance of the torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.ConnectPortsWizardCommand class.
        /// </summary>
        /// <param name="compositionDiagram">The <see cref="CompositionDiagram"/> to which this command belongs.</param>
        public ConnectPortsWizardCommand(CompositionDiagram compositionDiagram)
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

            // Execute reads the flag stored here rather than rechecking these conditions.
            this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive && SystemConfiguratorComponentAccess.SystemConfigurator.MayOpenPortConnector(this.compositionDiagram.GraphicalCompositionDiagram.Composition);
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
                // The graphical transaction is nested inside the user transaction and kept in a
                // variable so that it alone can be aborted when the wizard does not succeed.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreatingPortsWithPortConnectorTransaction, this.compositionDiagram), UserTransactionType.Default, true))
                using (var graphicalUndoRedoManagerTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram))
                {
                    // Only selected parts whose data implements ISupportsPortConnector count and
                    // other parts are ignored, so a selection made up only of unsupported parts
                    // falls back to the whole diagram below.
                    var selection = this.compositionDiagram.compositionDiagramView.SelectedParts.Select(x => x.Data).OfType<ISupportsPortConnector>().ToList();

                    if (selection.Any())
                    {
                        var graphicalObjects = new List<ISwComponentPrototype>();

                        foreach (ISupportsPortConnector supportsPortConnector in selection)
                        {
                            // Each selected element may contribute several component prototypes;
                            // they are appended in selection order and duplicates are not removed.
                            graphicalObjects.AddRange(supportsPortConnector.GetPortConnectorElements());
                        }

                        // Any result other than true aborts the graphical transaction, while the
                        // user transaction is still disposed normally.
                        if (SystemConfiguratorComponentAccess.SystemConfigurator.OpenPortConnectorWizard(graphicalObjects) != true)
                        {
                            graphicalUndoRedoManagerTransaction.Abort();
                        }
                    }
                    else
                    {
                        if (SystemConfiguratorComponentAccess.SystemConfigurator.OpenPortConnectorWizard(this.compositionDiagram.GraphicalCompositionDiagram) != true)
                        {
                            graphicalUndoRedoManagerTransaction.Abort();
                        }
                    }
                }
            }
        }
    }
}
