/*
 * Opens the composition diagrams of the compositions that use this diagram's composition as a
 * component type. CanExecute runs a fresh query over all composition types on each call. It
 * enables the command only if some such parent owns at least one composition diagram. Execute
 * repeats the query inside a graphical user transaction and gathers diagrams from parents that
 * have a default diagram. It opens a single result directly and shows any other result in a
 * dialog. Execute relies on the canExecute value stored by the last CanExecute call.
 */
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

using System.Collections.Generic;
using System.Linq;
using cSwComponentType = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.ICompositionSwComponentType;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    /// <summary>
    /// Command to show parent diagrams.
    /// </summary>
    internal class ShowParentDiagramsCommand : AbstractCleanableCommand
    {
        #region Member
        /// <summary>
        /// Instance of the compostion diagram.
        /// </summary>
        private CompositionDiagram compositionDiagram;
        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowParentDiagramsCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public ShowParentDiagramsCommand(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
        }
        #endregion
        #region AbstractCommand
        /// <inheritdoc />
        public override bool CanExecute()
        {
            // When paused, false is returned and the stored canExecute value is left as it was.
            if (PauseCommand)
            {
                return false;
            }
            // The && chain short-circuits, so the model query runs only when the diagram and its
            // window are active. A composition type counts as a parent when any of its components
            // has a TypeTref.Value equal to this diagram's composition.
            canExecute = compositionDiagram != null && compositionDiagram.IsActive && compositionDiagram?.Window != null &&
                         compositionDiagram.Window.IsActive
                         && DialogManagerComponentAccess.DialogManager.QueryElements<cSwComponentType>().Where(rc => rc.Components.Any(x => x.TypeTref.Value == compositionDiagram.CompositionDiagramModel.GraphicalCompositionDiagram.Composition)).ToList().Any(x => x.CompositionDiagrams.Any());

            return canExecute;
        }
        #endregion
        #region AbstractCleanableCommand
        /// <inheritdoc />
        public override void CleanUpInstances()
        {
            compositionDiagram = null;
        }
        #endregion
        #region ICommand Members
        /// <inheritdoc />
        public override void Execute()
        {
            if (compositionDiagram != null && canExecute)
            {
                // The transaction is disposed whenever the block is left, including through the
                // early return after opening a single diagram.
                using (var trans = UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName(nameof(Execute)),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ShowParentDiagramsTransaction, compositionDiagram),
                    UserTransactionType.Graphical,
                    false,
                    false))
                {
                    var diagrams = new List<IGraphicalCompositionDiagram>();
                    var pCompositions = DialogManagerComponentAccess.DialogManager.QueryElements<cSwComponentType>().Where(rc => rc.Components.Any(x => x.TypeTref.Value == compositionDiagram.CompositionDiagramModel.GraphicalCompositionDiagram.Composition)).ToList();

                    foreach (var pc in pCompositions)
                    {
                        // Parents whose DefaultDiagram.Value is null add nothing here, even when
                        // they own composition diagrams. The list can therefore end up empty
                        // although CanExecute returned true.
                        if (pc.DefaultDiagram.Value != null)
                        {
                            foreach (var diagram in pc.CompositionDiagrams)
                            {
                                diagrams.Add(diagram);
                            }
                        }

                    }

                    // Exactly one diagram opens without asking. Zero diagrams, or two or more,
                    // fall through to the dialog, which receives that empty or multi-item list.
                    // Example: two parents with one diagram each give a count of 2 and show the
                    // dialog.
                    if (diagrams.Count() == 1)
                    {
                        ProvidedPorts.DiagramManager.OpenGraphicalCompositionDiagram(diagrams.First());
                        return;
                    }

                    DialogManagerComponentAccess.DialogManager.ShowDialog(new ShowParentDiagramsViewModel(diagrams, ProvidedPorts.DiagramManager));
                }
            }
        }
        #endregion
    }
}
