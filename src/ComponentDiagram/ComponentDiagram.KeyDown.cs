/*
 * Keyboard shortcuts for the component diagram are handled here. A preview key-down handler reads
 * the current selection (the data of selected parts plus the selected ports) once, then runs a
 * chain of key tests that covers validation, property dialogs, deleting and removing, text
 * editing, copying and pasting, copying and applying styles, and help. Once that chain is done,
 * Ctrl+arrow resizing, plain arrow moving, and Ctrl+Z/Ctrl+Y are checked separately. Most actions
 * that change the model first pass a licence check and run inside a user transaction and a
 * graphical undo/redo transaction, both opened with using so they end when their block exits.
 * Resizing is done by a helper that changes the size of a single selected node by 10 in one
 * direction.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using Northwoods.GoXam.Layout;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    internal partial class ComponentDiagram : UserControl, ICleanup, IDiagram
    {
        /// <summary>
        /// Invoked when a key is pressed while the diagram has the focus.
        /// </summary>
        /// <param name="sender">The object which initiates the event</param>
        /// <param name="e">The key event arguments</param>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Without a licence for component diagram operations, F2 is swallowed before anything
            // else runs. Marking the event handled keeps it from reaching later handlers.
            if (e.Key == Key.F2 && !LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
            {
                e.Handled = true;
                return;
            }

            // CTRL + X. Disable cutting.
            if (e.Key == Key.X)
            {
                // Modifiers is compared for equality, so only a pure Ctrl+X is blocked.
                // Ctrl+Shift+X does not match and passes on.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    e.Handled = true;
                    return;
                }
            }


            // While in-place text editing is active, every key returns here unhandled so the
            // editor receives it. The exception is F2, which is marked handled so it is not
            // processed further.
            if (componentDiagramView.TextEditingTool.Active)
            {
                if (e.Key == Key.F2)
                {
                    e.Handled = true;
                }

                return;
            }

            // Keys typed into a TextBox are left to that TextBox, so none of the shortcuts below
            // apply to them.
            if (e.OriginalSource is TextBox)
            {
                return;
            }

            // Tab is consumed in every case, so it is not processed further by default handling.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }

            // The list mixes the data objects of selected nodes and links with the selected ports.
            // When nothing is selected, every All(...) test below is true on the empty list. For
            // example, plain Delete then enters the IRemoveable branch and opens its transactions,
            // but the loop runs zero times.
            List<object> selectedParts = componentDiagramView.SelectedParts.Select(part => part.Data).ToList();
            selectedParts.AddRange(componentDiagramView.SelectedPorts);

            // Part selection and port selection are kept separately, so Escape has to clear both.
            if (e.Key == Key.Escape)
            {
                componentDiagramView.ClearSelection();
                componentDiagramView.RemovePortSelection();
            }
            // Does not work as expected without system key. It behaves like the focus is not on the ComponentDiagram.
            else if (e.Key == Key.F7)
            {
                // With a selection, each IValidateable item adds its own element list, and other
                // items add nothing. A selection with no validateable items therefore validates an
                // empty list. With no selection, the whole diagram model's list is validated.
                if (selectedParts.Any())
                {
                    List<IBaseElement> elementListToValidate = new List<IBaseElement>();
                    foreach (IValidateable selectedElement in selectedParts.OfType<IValidateable>())
                    {
                        elementListToValidate.AddRange(selectedElement.GetBaseElementListForValidation());
                    }
                    ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(elementListToValidate, Model.ContextObject);
                }
                else
                {
                    ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(this.ComponentDiagramModel.GetBaseElementListForValidation(), Model.ContextObject);
                }
            }
            else if (e.Key == Key.System && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                // WPF reports Alt combinations as Key.System. Instead of reading the real key, the
                // code asks whether Enter is currently held. The Down flag is masked out because
                // KeyStates can also carry Toggled.
                KeyStates enterKeyState = Keyboard.GetKeyStates(Key.Enter);
                if ((enterKeyState & KeyStates.Down) == KeyStates.Down)
                {
                    // Exactly one selected property-dialog entry point opens its own dialog. No
                    // selection opens the diagram model's dialog, if the model supports it. Two or
                    // more selected items open nothing.
                    if (selectedParts.Count == 1
                        && selectedParts.First() is IPropertyDialogEntryPoint
                        && (selectedParts.First() as IPropertyDialogEntryPoint) is IPropertyDialogEntryPoint entityModel
                        && entityModel != null)
                    {
                        entityModel.OpenAssociatedPropertyDialog();
                    }
                    else if (selectedParts.Count == 0
                        && componentDiagramView.Model is IPropertyDialogEntryPoint diagramElementsModel
                        && diagramElementsModel != null)
                    {
                        diagramElementsModel.OpenAssociatedPropertyDialog();
                    }
                    // Alt+Enter is consumed even when no dialog was opened.
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Delete)
            {

                // Shift+Delete removes elements from the project. It needs every selected item to
                // be IDeleteable, each CanDelete() to be true, and the licence check to pass. A
                // single item that fails any of these leaves everything untouched.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    if (selectedParts.All(x => x is IDeleteable))
                    {
                        if (selectedParts.OfType<IDeleteable>().All(x => x.CanDelete()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                        {
                            // using var keeps both transactions open until the end of this
                            // if-block. The project deletion and the clearing of the selection
                            // therefore fall inside them.
                            using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), Properties.Resource.DeleteTransaction, UserTransactionType.OwnDataChange, true, false);
                            using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                            List<IBaseElement> elementsForDeletion = new List<IBaseElement>();
                            foreach (IDeleteable selectedElement in selectedParts.OfType<IDeleteable>())
                            {
                                elementsForDeletion.AddRange(selectedElement.GetElementsForDeletion());
                            }

                            // The deletion runs with a user prompt. Selection is cleared only when
                            // the call returns true; otherwise the selection stays as it was.
                            if (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DeleteElementsForComfortableAccess(elementsForDeletion, DeletionConfirmationMode.PromptUser))
                            {
                                componentDiagramView.SelectedParts.Clear();
                                componentDiagramView.SelectedPorts.Clear();
                            }
                        }
                    }
                    // Shift+Delete is consumed whether or not anything was deleted.
                    e.Handled = true;
                }
                else
                {
                    // Plain Delete removes the selected items from the diagram through
                    // IRemoveable.Remove. A selection with items that pass neither this test nor
                    // the port-interface test below changes nothing.
                    if (selectedParts.All(x => x is IRemoveable ) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                    {
                        using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), Properties.Resource.RemoveTransaction, UserTransactionType.OwnDataChange, true, false);
                        using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                        foreach (IRemoveable selectedElement in selectedParts.OfType<IRemoveable>())
                        {
                            selectedElement.Remove();
                        }
                    }
                    // Support the user to remove port interfaces also with the delete key
                    else if (selectedParts.All(x => x is PortInterfaceViewModel) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                    {
                        // This branch passes false for showDialogWhenAborted, where the two
                        // branches above pass true in that position. The block form ends the user
                        // transaction right after the loop.
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), Properties.Resource.RemoveInterfaceTransaction, UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false))
                        {
                            using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                            foreach (PortInterfaceViewModel selectedElement in selectedParts.OfType<PortInterfaceViewModel>())
                            {
                                // A port interface is removed through the view model of the
                                // assembly port that owns it, not through the interface itself.
                                selectedElement.AssemblyPortPrototypeViewModel.RemovePortInterface();
                            }
                        }
                    }
                    // Plain Delete is always consumed, even when neither branch ran.
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.F2)
            {
                // F2 on a single assembly port switches the view into port edit mode at the port's
                // remote position, without opening any transaction. In this branch the event is
                // not marked handled.
                if (selectedParts.Count == 1
                    && selectedParts.All(x => x is AssemblyPortPrototypeViewModelInComponentDiagram)
                    && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                {
                    if (selectedParts.First() is AssemblyPortPrototypeViewModelInComponentDiagram selectedPort)
                    {
                        componentDiagramView.ActivatePortEditMode(selectedPort.RemotePositionAccessor);
                    }
                }
                else if (selectedParts.Count == 1)
                {
                    if (selectedParts.All(x => x is IEditable))
                    {
                        IEditable element = selectedParts.FirstOrDefault() as IEditable;
                        // Both transactions stay open until the text editor has been opened, so
                        // the edit session starts inside them.
                        using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.EditingDiagramElementTextTransaction, this), UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false);
                        {
                            using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                            {
                                // If OpenTextEditor returns false, the graphical transaction is
                                // aborted before disposal instead of ending normally.
                                if (element != null && !element.OpenTextEditor())
                                    graphicalTransaction.Abort();
                            }
                        }
                        // F2 is consumed only for a single IEditable item. Other selections leave
                        // F2 to the diagram's default handling.
                        e.Handled = true;
                    }
                }
            }
            // Does not work as expected without system key. It behaves like the focus is not on the ComponentDiagram.
            else if (e.Key == Key.C)
            {
                // Ctrl+Shift+C records one style source with StyleManager. It takes the first
                // style-capable selected part, and falls back to the first style-capable selected
                // port. A port is used only when no part qualifies.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // Styling of port only is possible within the view element, not from the comp diag perspective 
                        IStyleApplieable selectedElement = componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().FirstOrDefault();
                        if (selectedElement != null)
                        {
                            StyleManager.Set(selectedElement);
                        }
                        else
                        {
                            selectedElement = componentDiagramView.SelectedPorts.OfType<IStyleApplieable>().FirstOrDefault();
                            if (selectedElement != null)
                                StyleManager.Set(selectedElement);
                        }
                    }
                }

                // Ctrl+C without Shift copies when every selected item is ICopyable and the
                // licence check passes. If the view's model is not a ComponentDiagramModel, the
                // null-conditional call skips the copy. An empty selection passes an empty list.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyUp(Key.LeftShift) && Keyboard.IsKeyUp(Key.RightShift))
                    {
                        if (selectedParts.All(x => x is ICopyable) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                        {
                            ComponentDiagramModel currentComponentDiagramModel = componentDiagramView.Model as ComponentDiagramModel;
                            currentComponentDiagramModel?.Copy(selectedParts.OfType<ICopyable>().ToList());
                        }
                    }
                }

                // Every C press is consumed, with or without Ctrl or Shift.
                e.Handled = true;
            }
            // Does not work as expected without system key. It behaves like the focus is not on the ComponentDiagram.
            else if (e.Key == Key.V)
            {
                // Ctrl+Shift+V applies the recorded style's graphical properties. Selected parts
                // and selected ports are two separate groups, each in its own transactions. A
                // group is styled only when all its style-capable members accept
                // StyleManager.Element, so one refusing member leaves the whole group unchanged.
                // An empty group still opens its transactions.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        if (componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().All(x => x.CanApplyStyleFrom(StyleManager.Element)))
                        {
                            using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ApplyingStyleToDiagramElementTransaction, this), UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false);
                            using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                            {
                                foreach (IStyleApplieable selectedElement in componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().ToList())
                                {
                                    if (selectedElement.CanApplyStyleFrom(StyleManager.Element))
                                    {
                                        selectedElement.ApplyStyleFrom(StyleManager.GraphicalProperties);
                                    }
                                }
                            }
                        }

                        // Styling of port only is possible within the view element, not from the comp diag perspective 
                        if (componentDiagramView.SelectedPorts.OfType<IStyleApplieable>().All(x => x.CanApplyStyleFrom(StyleManager.Element)))
                        {
                            using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ApplyingStyleToDiagramElementTransaction, this), UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false);
                            using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                            {
                                foreach (IStyleApplieable selectedElement in componentDiagramView.SelectedPorts.OfType<IStyleApplieable>().ToList())
                                {
                                    if (selectedElement.CanApplyStyleFrom(StyleManager.Element))
                                    {
                                        selectedElement.ApplyStyleFrom(StyleManager.GraphicalProperties);
                                    }
                                }
                            }
                        }
                    }
                }

                // Ctrl+V without Shift pastes. The paste transaction is opened before CanPaste is
                // checked, so it exists even when nothing is pasted. Ctrl+Shift+V is not marked
                // handled, and a V without Ctrl is not consumed.
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && (Keyboard.IsKeyUp(Key.LeftShift) && Keyboard.IsKeyUp(Key.RightShift)))
                {
                    // Without the licence no paste happens, but the key is still consumed below.
                    if (LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                    {
                        //_ if there are models in the clipboard -> paste
                        using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), Properties.Resource.PasteTransaction, UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false);
                        if (CanPaste())
                        {
                            Paste();
                        }
                    }
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Insert)
            {
                // Ctrl is tested first, so Ctrl+Shift+Insert copies. These branches call the
                // control's Copy and Paste directly, without the selection test, licence check,
                // transaction and CanPaste check of the Ctrl+C/Ctrl+V branches.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    Copy();
                    e.Handled = true;
                }
                else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    Paste();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.F1)
            {
                // The help page follows the same choice as Alt+Enter. One selected help entry
                // point opens its own page, no selection opens the diagram model's page, and
                // anything else opens nothing.
                if (selectedParts.Count == 1
                        && selectedParts.First() is IHelpdeskEntryPoint
                        && (selectedParts.First() as IHelpdeskEntryPoint) is IHelpdeskEntryPoint entityModel
                        && entityModel != null)
                {
                    entityModel.OpenAssociatedHelpDeskPage();
                }
                else if (selectedParts.Count == 0
                        && componentDiagramView.Model is IHelpdeskEntryPoint diagramElementsModel
                        && diagramElementsModel != null)
                {
                    diagramElementsModel.OpenAssociatedHelpDeskPage();
                }
                // F1 is always consumed.
                e.Handled = true;
            }

            // Resize the selected element by 10 pixels in x/y-direction

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) )
            {
                if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
                {
                    // Prevents unwanted resizing of a not resizable part because forwarder compo are resizable, even if they cannot resize, but can pan
                    if (componentDiagramView.SelectedParts.Any(x => !x.CanResize()))
                    {
                        e.Handled = true;
                        return;
                    }

                    // Only a first, non-repeated press is wrapped in a user transaction and a
                    // graphical transaction. Auto-repeat presses call the helper without opening
                    // new ones.
                    if (e.IsRepeat)
                    {
                        e.Handled = HandleResizeElements(e);
                    }
                    else
                    {
                        using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ResizingDiagramElementTransaction, this), UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false);
                        using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));

                        e.Handled = HandleResizeElements(e);
                    }
                    // Returning here keeps Ctrl+arrow from also moving the element or reaching the
                    // undo/redo checks.
                    return;
                }
            }

            // Pan (move) the selected element by 10 pixels in x/y-direction
            if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
            {
                if (e.IsRepeat)
                {
                    e.Handled = HandleMoveElements(e);
                }
                else
                {
                    using var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.PanningDiagramElementTransaction, this), UserTransactionType.OwnDataChange, showDialogWhenAborted: false, false);
                    using var graphicalTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown));
                    e.Handled = HandleMoveElements(e);
                }
                // Returning keeps an arrow press from reaching the undo/redo checks below.
                return;
            }

            // Undo 
            if (e.Key == Key.Z)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    var command = (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.UndoBarSplitButtonItem) as BarSplitButtonItem)?.Command;
                    if (command != null && command.CanExecute(null))
                    {
                        command.Execute(null);
                    }
                    e.Handled = true;
                }
            }

            // Redo 
            if (e.Key == Key.Y)
            {
                // Ctrl+Y mirrors Ctrl+Z, using the redo split button's command.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    var command = (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.RedoBarSplitButtonItem) as BarSplitButtonItem)?.Command;
                    if (command != null && command.CanExecute(null))
                    {
                        command.Execute(null);
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles resizing of the elements.
        /// </summary>
        /// <param name="e">The keyboard event argument.</param>
        /// <returns>True, if elements could be resized.</returns>
        private bool HandleResizeElements(KeyEventArgs e)
        {
            // The result stays false unless one of the four arrow directions below matches.
            bool elementsResized = false;

            // Resizing needs exactly one selected part. With none or several selected, nothing
            // changes and false is returned.
            if (componentDiagramView.SelectedParts.Count == 1)
            {
                // The selected node is used first, and the selected group is the fallback when no
                // plain node is selected.
                Node selectedNode = componentDiagramView.SelectedNode ?? componentDiagramView.SelectedGroup;

                if (!selectedNode.CanResize())
                {
                    return false;  
                }

                // Only a DiagramBaseNodeViewModel has its Width and Height changed. Other data
                // types leave the size alone and return false.
                DiagramBaseNodeViewModel selectedNodeToMove = selectedNode?.Data as DiagramBaseNodeViewModel;

                if (selectedNodeToMove != null)
                {
                    // The view's own "Resize selection" transaction brackets the size change and
                    // is committed below. This happens for repeat presses too, which have no outer
                    // user transaction.
                    componentDiagramView.StartTransaction("Resize selection");

                    // Left and Up shrink, Right and Down grow, each by 10. For example, a node 120
                    // wide and 80 high becomes 110 wide after Left, 130 wide after Right, 90 high
                    // after Down, or 70 high after Up.
                    if (e.Key == Key.Left)
                    {
                        selectedNodeToMove.Width = selectedNodeToMove.Width - 10;
                        elementsResized = true;
                    }
                    else if (e.Key == Key.Right)
                    {
                        selectedNodeToMove.Width = selectedNodeToMove.Width + 10;
                        elementsResized = true;
                    }
                    else if (e.Key == Key.Down)
                    {
                        selectedNodeToMove.Height = selectedNodeToMove.Height + 10;
                        elementsResized = true;
                    }
                    else if (e.Key == Key.Up)
                    {
                        selectedNodeToMove.Height = selectedNodeToMove.Height - 10;
                        elementsResized = true;
                    }

                    // The view transaction is committed even when no direction matched. In that
                    // case nothing changed inside it.
                    componentDiagramView.CommitTransaction("Resize selection");
                }
            }
            // The result becomes the event's Handled flag. A non-arrow e.Key therefore leaves the
            // event unhandled.
            return elementsResized;
        }
    }
}
