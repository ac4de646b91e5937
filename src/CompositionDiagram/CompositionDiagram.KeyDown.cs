/*
 * Routes key presses in the composition diagram to diagram actions: toggling temporarily shown
 * elements, validation, delete and remove, text and port editing, style copy and paste, clipboard,
 * search, selection commands, help, arrow-key resizing and moving, and undo/redo. Guard checks run
 * first and return early, so some keys never reach the later branches. The handler then builds one
 * list of selected data from part data and selected ports, and most branches act on that list.
 * Actions that change the model run inside a user transaction with a graphical undo/redo
 * transaction nested in it. Shift plus arrows resize through HandleResizeElements, and plain
 * arrows move through HandleMoveElements.
 */
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using Northwoods.GoXam.Tool;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram {
    /// <summary>
    /// Implements the composition diagram.
    /// </summary>
    internal partial class CompositionDiagram : UserControl, ICleanup, IDiagram {
        #region Event Handling

        /// <summary>
        /// The order of the early branches matters. Space, unlicensed F2, Ctrl+X, an active
        /// text-editing tool and Tab are all resolved before the selection is read, so for example
        /// Tab typed during text editing reaches the editor rather than being swallowed.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e) {
            // this blocks keys from being handled as shortcuts while editing texts
            // e.g. while typing ctrl-c inside a formula editor
            if (e.OriginalSource is TextBox) {
                // Returning without setting Handled lets the TextBox process the key itself,
                // including shortcut combinations it supports.
                return;
            }
            // In Move mode, pressing Shift on a licensed diagram shows the link cursor as a hint
            // that Shift-based linking is available.
            if (LicenceManager.AllowOperation(DiagramKind)) {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift) {
                    if (this.actionMode == ActionMode.Move) {
                        this.Cursor = DiagramManagerImages.LinkCursor;
                    }
                }
            }
            // Shift+Delete resets the cursor to the arrow, overriding the link cursor that the
            // Shift check just above may have set in this same event.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                if (Keyboard.IsKeyDown(Key.Delete)) {
                    this.Cursor = Cursors.Arrow;
                }
            }
            // Space toggles the temporarily shown elements. The IsRepeat check keeps a held Space
            // bar from flipping the state on every auto-repeat.
            if (e.Key == Key.Space && !e.IsRepeat && this.showsCurrentlyTemporarilyDigramElements) {
                RemoveTemporarilyDigramElements();
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.Space && !e.IsRepeat && !this.showsCurrentlyTemporarilyDigramElements) {
                ShowTemporarilyDigramElements();
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.F2 && !LicenceManager.AllowOperation(this.DiagramKind)) {
                e.Handled = true;
                return;
            }
            else if (e.Key == Key.X && Keyboard.Modifiers == ModifierKeys.Control) {
                e.Handled = true;
                return;
            }
            else if (this.compositionDiagramView.TextEditingTool.Active) {
                if (e.Key == Key.F2) {
                    e.Handled = true;
                }
                return;
            }
            else if (e.Key == Key.Tab) {
                e.Handled = true;
                return;
            }
            // Part data comes first, followed by the selected ports, which are tracked separately
            // from parts. For example, two selected nodes plus one selected port give a count of
            // 3, so the single-selection branches below do not apply.
            List<object> selectedData = this.compositionDiagramView.SelectedParts.Select(part => part.Data).ToList();
            selectedData.AddRange(this.compositionDiagramView.SelectedPorts);
            // Both selections are cleared because ports are not part of SelectedParts.
            if (e.Key == Key.Escape) {
                this.compositionDiagramView.ClearSelection();
                this.compositionDiagramView.RemovePortSelection();
            }
            else if (e.Key == Key.F3) {
                this.diagramToolbar.SearchNextElement();
            }
            else if (e.Key == Key.Enter) {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                    this.diagramToolbar.SearchPreviousElement();
                }
            }
            else if (e.Key == Key.F7) {
                // With a selection, validation covers only the base elements that the
                // IValidateable items report, and OfType skips the rest. If nothing in the
                // selection is validateable, Validate receives an empty list rather than
                // validating the whole model.
                if (this.compositionDiagramView.SelectedPorts.Any() || this.compositionDiagramView.SelectedParts.Any()) {
                    List<IBaseElement> baseElementsForValidation = new List<IBaseElement>();
                    foreach (IValidateable validateableObject in this.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IValidateable>().ToList()) {
                        baseElementsForValidation.AddRange(validateableObject.GetBaseElementListForValidation());
                    }
                    foreach (IValidateable validateableObject in this.compositionDiagramView.SelectedPorts.OfType<IValidateable>().ToList()) {
                        baseElementsForValidation.AddRange(validateableObject.GetBaseElementListForValidation());
                    }

                    this.CompositionDiagramModel.Validate(baseElementsForValidation);
                }
                else {
                    this.CompositionDiagramModel.Validate();
                }
            }
            else if (e.Key == Key.System && Keyboard.Modifiers == ModifierKeys.Alt) {
                KeyStates enterKeyState = Keyboard.GetKeyStates(Key.Enter);
                bool isEnterKeyPressed = (enterKeyState & KeyStates.Down) == KeyStates.Down;
                if (isEnterKeyPressed) {
                    // One selected entry point opens its own property dialog, and an empty
                    // selection opens the model's dialog. Two or more selected items open nothing,
                    // but the event is still consumed.
                    if (selectedData.Count == 1 && selectedData.First() is IPropertyDialogEntryPoint) {
                        IPropertyDialogEntryPoint singleSelectedEntryPoint = selectedData.First() as IPropertyDialogEntryPoint;
                        if (singleSelectedEntryPoint != null) {
                            singleSelectedEntryPoint.OpenAssociatedPropertyDialog();
                        }
                    }
                    else if (selectedData.Count == 0) {
                        IPropertyDialogEntryPoint multiSelectedEntryPoint = this.compositionDiagramView.Model as IPropertyDialogEntryPoint;
                        if (multiSelectedEntryPoint != null) {
                            multiSelectedEntryPoint.OpenAssociatedPropertyDialog();
                        }
                    }
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Delete) {
                // Shift+Delete deletes elements from the project, while plain Delete only removes
                // them from the diagram.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                    // The outer transaction is opened before the checks. Every selected item must
                    // be IDeleteable and report CanDelete, otherwise nothing is deleted at all.
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DeleteTransaction, this), UserTransactionType.StronglyConnected, true)) {
                        if (selectedData.All(x => x is IDeleteable)) {
                            if (selectedData.OfType<IDeleteable>().All(x => x.CanDelete()) && LicenceManager.AllowOperation(this.DiagramKind)) {
                                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(this.OnPreviewKeyDown))) {
                                    List<IBaseElement> elementsForDeletion = new List<IBaseElement>();
                                    foreach (IDeleteable deleteableElement in selectedData.OfType<IDeleteable>()) {
                                        elementsForDeletion.AddRange(deleteableElement.GetElementsForDeletion());
                                    }
                                    // Port prototype connection information is refreshed only when
                                    // the project reports that the deletion succeeded.
                                    if (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DeleteElementsForComfortableAccess(elementsForDeletion, DeletionConfirmationMode.WithoutConfirmationDialog)) {
                                        UpdatePortPrototypeConnectedInformation();
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // A mixed selection containing any item that is not IRemoveable removes
                    // nothing. An empty selection passes the All check but loops over nothing.
                    if (selectedData.All(x => x is IRemoveable) && LicenceManager.AllowOperation(this.DiagramKind)) {
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.RemoveTransaction, this), UserTransactionType.StronglyConnected)) {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(this.OnPreviewKeyDown))) {
                                foreach (IRemoveable removeableElement in selectedData.OfType<IRemoveable>()) {
                                    removeableElement.Remove();
                                }
                            }
                        }
                    }
                }
                // Delete is always consumed, whether or not anything was deleted or removed.
                e.Handled = true;
            }
            else if (e.Key == Key.F2) {
                // A single selected assembly port prototype enters port edit mode at the position
                // given by its RemotePositionAccessor, instead of opening a text editor.
                if (selectedData.Count == 1 &&
                    selectedData.All(x => x is AssemblyPortPrototypeViewModel) && LicenceManager.AllowOperation(this.DiagramKind)) {
                    AssemblyPortPrototypeViewModel firstSelectedPortViewModel = selectedData.First() as AssemblyPortPrototypeViewModel;
                    if (firstSelectedPortViewModel != null) {
                        this.compositionDiagramView.ActivatePortEditMode(firstSelectedPortViewModel.RemotePositionAccessor);
                    }
                }
                else if (selectedData.Count == 1) {
                    if (selectedData.All(x => x is IEditable)) {
                        IEditable singleSelectedElement = selectedData.FirstOrDefault() as IEditable;
                        // Both transactions wrap the editor opening. When OpenTextEditor returns
                        // false, the graphical transaction is aborted so no empty edit step is
                        // recorded.
                        using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.EditingDiagramElementTextTransaction, this), UserTransactionType.StronglyConnected)) {
                            using (GraphicalUndoRedoManagerTransaction transaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(this.OnPreviewKeyDown))) {
                                if (singleSelectedElement != null && !singleSelectedElement.OpenTextEditor()) {
                                    transaction.Abort();
                                }
                            }
                        }
                        // The event is consumed only when a single editable item was found. Any
                        // other selection lets F2 pass on to the view.
                        e.Handled = true;
                    }
                }
            }
            else if (e.Key == Key.V) {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        // For Ctrl+Shift+V, selected parts take precedence over ports. The style
                        // goes to the parts only when at least one part is selected and every
                        // style-applicable part accepts it. Otherwise the ports are tried, and
                        // that check is vacuously true when no style-applicable port is selected.
                        // The Ctrl+Shift+V combination is not marked handled.
                        if (this.compositionDiagramView.SelectedParts.Any() && this.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().All(x => x.CanApplyStyleFrom(StyleManager.Element))) {
                            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ApplyingStyleToDiagramElementTransaction, this), UserTransactionType.StronglyConnected)) {
                                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(this.OnPreviewKeyDown))) {
                                    foreach (IStyleApplieable styleApplieableElement in this.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().ToList()) {
                                        // Each element is checked again before the stored
                                        // graphical properties are applied to it.
                                        if (styleApplieableElement.CanApplyStyleFrom(StyleManager.Element)) {
                                            styleApplieableElement.ApplyStyleFrom(StyleManager.GraphicalProperties);
                                        }
                                    }
                                }
                            }
                        }
                        else if (this.compositionDiagramView.SelectedPorts.OfType<IStyleApplieable>().All(x => x.CanApplyStyleFrom(StyleManager.Element))) {
                            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ApplyingStyleToDiagramElementTransaction, this), UserTransactionType.StronglyConnected)) {
                                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(this.OnPreviewKeyDown))) {
                                    foreach (IStyleApplieable styleApplieablePort in this.compositionDiagramView.SelectedPorts.OfType<IStyleApplieable>().ToList()) {
                                        if (styleApplieablePort.CanApplyStyleFrom(StyleManager.Element)) {
                                            styleApplieablePort.ApplyStyleFrom(StyleManager.GraphicalProperties);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Plain Ctrl+V pastes. Requiring both Shift keys to be up keeps this separate from
                // the style paste above.
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && (Keyboard.IsKeyUp(Key.LeftShift) && Keyboard.IsKeyUp(Key.RightShift))) {
                    this.Paste();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.C) {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        // Ctrl+Shift+C stores the style of the first style-applicable selected
                        // part, falling back to the first style-applicable port. When neither
                        // exists, the stored style is left unchanged.
                        IStyleApplieable firstSelectedData = this.compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().FirstOrDefault();
                        if (firstSelectedData != null) {
                            StyleManager.Set(firstSelectedData);
                        }
                        else {
                            firstSelectedData = this.compositionDiagramView.SelectedPorts.OfType<IStyleApplieable>().FirstOrDefault();
                            if (firstSelectedData != null) {
                                StyleManager.Set(firstSelectedData);
                            }
                        }
                        e.Handled = true;
                    }
                }
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                    if (Keyboard.IsKeyUp(Key.LeftShift) && Keyboard.IsKeyUp(Key.RightShift)) {
                        this.Copy();
                        e.Handled = true;
                    }
                }
                // Shift+C without Ctrl switches between Link and Move action modes. Any other mode
                // stays as it is, but the key is still consumed.
                if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && (Keyboard.IsKeyUp(Key.LeftCtrl) && Keyboard.IsKeyUp(Key.RightCtrl))) {
                    switch (this.actionMode) {
                        case ActionMode.Link:
                            this.ActivateMoveActionMode();
                            break;
                        case ActionMode.Move:
                            this.ActivateLinkActionMode();
                            break;
                    }
                    e.Handled = true;
                }
            }
            else {
                if (e.Key == Key.Insert) {
                    // Ctrl is tested first, so Ctrl+Shift+Insert copies rather than pastes.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        this.Copy();
                        e.Handled = true;
                    }
                    else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                        this.Paste();
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.L) {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        // Paste-as-link works only with an empty selection and places the result
                        // at the last mouse position in model coordinates. The transactions open
                        // even when CanPasteAsLink is false, and Ctrl+L is consumed either way.
                        if (!selectedData.Any() && LicenceManager.AllowOperation(this.DiagramKind)) {
                            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteAsLinkTransaction, this), UserTransactionType.StronglyConnected)) {
                                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(this.OnPreviewKeyDown))) {
                                    CompositionDiagramModel compositionDiagramModel = this.compositionDiagramView.Model as CompositionDiagramModel;
                                    if (compositionDiagramModel != null && compositionDiagramModel.CanPasteAsLink()) {
                                        compositionDiagramModel.PasteAsLink(this.compositionDiagramView.LastMousePointInModel);
                                    }
                                }
                            }
                        }
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.F) {
                    // Ctrl+F toggles the search toolbar and keeps the menu check item in sync with
                    // it. Focus moves into the search editor only when the toolbar is being shown.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        if (this.diagramToolbar.Visibility == Visibility.Visible) {
                            this.diagramToolbar.Visibility = Visibility.Collapsed;
                            this.showDiagramSearchBarCheckItem.IsChecked = false;
                        }
                        else {
                            this.diagramToolbar.Visibility = Visibility.Visible;
                            this.showDiagramSearchBarCheckItem.IsChecked = true;
                            this.diagramToolbar.FocusEditor();
                        }
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.I) {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        this.InvertSelection();
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.T) {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                        this.OpenSelectByTypeDialog();
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.F1) {
                    // F1 follows the same selection rule as Alt+Enter: one item opens its own help
                    // page, and no selection opens the model's help page.
                    if (selectedData.Count == 1 && selectedData.First() is IHelpdeskEntryPoint) {
                        IHelpdeskEntryPoint singleSelectedEntryPoint = selectedData.First() as IHelpdeskEntryPoint;

                        if (singleSelectedEntryPoint != null) {
                            singleSelectedEntryPoint.OpenAssociatedHelpDeskPage();
                        }
                    }
                    else if (selectedData.Count == 0) {
                        IHelpdeskEntryPoint multiSelectedEntryPoint = this.compositionDiagramView.Model as IHelpdeskEntryPoint;

                        if (multiSelectedEntryPoint != null) {
                            multiSelectedEntryPoint.OpenAssociatedHelpDeskPage();
                        }
                    }
                    e.Handled = true;
                }
            }
            // This block runs after the key chain for every key that did not return earlier,
            // because it tests live keyboard state rather than e.Key.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) {
                if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down)) {
                    // When any selected part cannot be resized, the arrow key is consumed so the
                    // selection is neither resized nor moved.
                    if (this.compositionDiagramView.SelectedParts.Any(x => !x.CanResize()))
                    {
                        e.Handled = true;
                        return;
                    }
                    // Auto-repeat events call the resize directly without opening new outer
                    // transactions. Only the first press of a held key creates them.
                    if (e.IsRepeat) {
                        e.Handled = HandleResizeElements(e);
                        return;
                    }
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ResizingDiagramElementTransaction, this), UserTransactionType.StronglyConnected)) {
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown))) {
                            e.Handled = HandleResizeElements(e);
                            return;
                        }
                    }
                }
            }
            // Shift with an arrow never reaches this point because the block above always returns.
            // Since held keys are tested, any key event that arrives while an arrow is down also
            // enters this block.
            if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down)) {
                if (e.IsRepeat) {
                    e.Handled = HandleMoveElements(e);
                    return;
                }
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OnPreviewKeyDown)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PanningDiagramElementTransaction, this), UserTransactionType.StronglyConnected)) {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(OnPreviewKeyDown))) {
                        e.Handled = HandleMoveElements(e);
                        return;
                    }
                }
            }
            if (e.Key == Key.Z) {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                    // Undo and redo run the command bound to the toolbar split button, so the
                    // keyboard and the toolbar share one path. The key is consumed even when no
                    // command is available or it cannot execute.
                    ICommand undoCommand = ((BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.UndoBarSplitButtonItem) as BarSplitButtonItem) as BarItem)?.Command;

                    if (undoCommand != null) {
                        if (undoCommand.CanExecute(null)) {
                            undoCommand.Execute(null);
                        }
                    }
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Y) {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) {
                    ICommand redoCommand = ((BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.RedoBarSplitButtonItem) as BarSplitButtonItem) as BarItem)?.Command;

                    if (redoCommand != null) {
                        if (redoCommand.CanExecute(null)) {
                            redoCommand.Execute(null);
                        }
                    }
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// Resizes only when exactly one part is selected, taking it as the selected node or else
        /// the selected group. Each event changes width or height by 10: Left shrinks and Right
        /// grows the width, Down grows and Up shrinks the height. For example, a width of 120
        /// becomes 110 after one Left press. There is no lower bound on the size in this method.
        /// </summary>
        private bool HandleResizeElements(KeyEventArgs e) {
            bool updateNode = false;
            if (this.compositionDiagramView.SelectedParts.Count == 1) {
                // The cast to Node lets a selected group stand in when no plain node is selected.
                Node node = this.compositionDiagramView.SelectedNode ?? (Node)this.compositionDiagramView.SelectedGroup;
                DiagramBaseNodeViewModel viewmodel = node?.Data as DiagramBaseNodeViewModel;
                if (viewmodel != null) {
                    // The view's own transaction groups the size change for the diagram. It is
                    // started and committed even when e.Key is not an arrow, for example when
                    // Shift itself repeats while an arrow is held. In that case the method returns
                    // false and the event stays unhandled.
                    this.compositionDiagramView.StartTransaction("Resize selection");
                    if (e.Key == Key.Left) {
                        viewmodel.Width -= 10;
                        updateNode = true;
                    }
                    else if (e.Key == Key.Right) {
                        viewmodel.Width += 10;
                        updateNode = true;
                    }
                    else if (e.Key == Key.Down) {
                        viewmodel.Height += 10;
                        updateNode = true;
                    }
                    else if (e.Key == Key.Up) {
                        viewmodel.Height -= 10;
                        updateNode = true;
                    }
                    this.compositionDiagramView.CommitTransaction("Resize selection");
                }
            }
            // Returns true only when an arrow key actually changed the size, and the caller uses
            // this value as e.Handled.
            return updateNode;
        }
        #endregion


    }
}
