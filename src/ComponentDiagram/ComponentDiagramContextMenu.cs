/*
 * Builds the right-click menu for a component diagram and runs the command the user picks from it.
 * The constructor captures the selected elements, the diagram model, the GoXam diagram, the owning
 * component diagram and the mouse position in model coordinates. GenerateContextMenu then picks
 * menu items by testing which capability interfaces the selected elements implement, and it wires
 * each item's Click to a private handler in this class. The handlers act on the same captured
 * element list. Most of them wrap their work in a user transaction with a graphical undo/redo
 * transaction nested inside. Separators are added only after a non-separator item, and any
 * separator left at either end is trimmed when the menu is finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// All fields are readonly and set once in the constructor. The menu builder and every Click
    /// handler therefore see the selection and mouse position as they were when the instance was
    /// created, even if the live diagram selection or pointer has changed by the time an item is
    /// clicked.
    /// </summary>
    internal class ComponentDiagramContextMenu
    {
        /// <summary>
        /// Owning component diagram. It keys and names the graphical undo/redo transactions,
        /// answers CanPaste for the selection paste item, opens the show/hide filter dialog, and
        /// its view's AllowPrint decides whether XPS export is enabled.
        /// </summary>
        private readonly ComponentDiagram componentDiagram;
        /// <summary>
        /// GoXam diagram the menu was opened on. Handlers use it to read and rebuild the selection,
        /// to map view models back to nodes through PartManager, to update bounds, and to run the
        /// built-in edit command for renaming.
        /// </summary>
        private readonly Diagram diagram;
        /// <summary>
        /// Model behind the diagram. It supplies the context object for dialogs and validation,
        /// background creation (text, notes, boundary), clipboard paste, graphical property
        /// descriptors, help and properties, and ReorganizeZIndex after new elements are added.
        /// </summary>
        private readonly ComponentDiagramModel diagramModel;
        /// <summary>
        /// Selected elements as untyped objects. Every menu decision is a type test against this
        /// list: an empty list produces the background menu, and a non-empty list produces items
        /// whose capability every element (or the single element) implements.
        /// </summary>
        private readonly List<object> elements;
        /// <summary>
        /// Mouse position in model coordinates at construction time. Items that create or paste at
        /// a location use this stored Point, so new content lands where the right-click happened
        /// rather than where the pointer is when the item is finally clicked.
        /// </summary>
        private readonly Point lastInputPosition;

        /// <summary>
        /// Each argument is null-checked and throws ArgumentNullException. diagram is assigned
        /// first because its LastMousePointInModel is read before componentDiagram is checked. A
        /// null componentDiagram still throws, only after the position has already been read.
        /// </summary>
        public ComponentDiagramContextMenu(List<object> elements, ComponentDiagramModel diagramModel, Diagram diagram, ComponentDiagram componentDiagram)
        {
            this.diagram = diagram ?? throw new ArgumentNullException(nameof(diagram));
            this.elements = elements ?? throw new ArgumentNullException(nameof(elements));
            this.diagramModel = diagramModel ?? throw new ArgumentNullException(nameof(diagramModel));
            // Point is a WPF value type, so this stores a copy of the position. Later pointer
            // movement over the diagram does not change the value the handlers use.
            lastInputPosition = diagram.LastMousePointInModel;
            this.componentDiagram = componentDiagram ?? throw new ArgumentNullException(nameof(componentDiagram));
        }

        /// <summary>
        /// Builds the whole menu inside an invisible user transaction, so the Can... queries and
        /// property reads made while choosing items all run within it. A non-empty selection gets
        /// the top section (creation, selection functions, formatting) followed by the bottom
        /// section (clipboard, delete, rename, validate, help, properties). An empty selection gets
        /// only the diagram-level items. The result always passes through CleanUpSeparators before
        /// it is returned.
        /// </summary>
        public ContextMenu GenerateContextMenu()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(GenerateContextMenu)), Properties.Resource.GenerateContextMenuTransaction, UserTransactionType.Invisible))
            {
                var contextMenu = new ContextMenu();

                // Elements.Count is the only switch between the two menu shapes. The all-elements
                // checks used further down would be true for an empty list, so this branch keeps
                // them from ever running on an empty selection.
                if (elements.Count != 0)
                {
                    GenerateTopFunctionContextMenuItems(contextMenu);
                    GenerateBottomFunctionContextMenuItems(contextMenu);
                }
                else
                {
                    GenerateNoSelectedElementsContextMenuItems(contextMenu);
                }

                // Trimming runs once at the end because the sections add separators between groups
                // without knowing whether anything will follow them.
                return CleanUpSeparators(contextMenu);
            }
        }

        /// <summary>
        /// Removes at most one leading and one trailing separator from the top-level items. One of
        /// each is enough because both TryAddSeparator overloads refuse to add a separator directly
        /// after another one. For example, [Separator, Copy, Separator] becomes [Copy]. A menu
        /// holding only one separator loses it in the first check, and the second check then sees
        /// zero items. Separators inside submenus are not touched here.
        /// </summary>
        private static ContextMenu CleanUpSeparators(ContextMenu contextMenu)
        {
            if (contextMenu.Items.Count != 0 && contextMenu.Items[0] is Separator)
            {
                contextMenu.Items.RemoveAt(0);
            }
            if (contextMenu.Items.Count != 0 && contextMenu.Items[contextMenu.Items.Count - 1] is Separator)
            {
                contextMenu.Items.RemoveAt(contextMenu.Items.Count - 1);
            }
            return contextMenu;
        }

        /// <summary>
        /// Attaches an already existing port interface to the single selected element. The menu
        /// offers this only for exactly one IPortInterfaceAddable. The selection dialog is scoped
        /// to the model's context object and filtered by that element's
        /// CanAddExistingPortInterface, so only acceptable interfaces can be picked. Only the first
        /// picked element is used, and nothing happens if it is not an IPortInterface. This handler
        /// runs in a hidden user transaction without a graphical undo/redo transaction.
        /// </summary>
        private void AddExistingPortInterfaceClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(AddExistingPortInterfaceClick)), Properties.Resource.AddExistingPortInterfaceTransaction, UserTransactionType.Hidden))
            {
                if (elements.First() is IPortInterfaceAddable adds)
                {
                    var selectionDialogConfiguration = new SelectionDialogConfiguration<DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface>
                    {
                        ContextElement = diagramModel.ContextObject,
                        ElementFilter = adds.CanAddExistingPortInterface,
                    };

                    // The dialog result is tested as a boolean. Selected elements are read from it
                    // only when that test is true, so a cancelled dialog leaves the model
                    // unchanged.
                    var dialogResult = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);
                    if (dialogResult)
                    {
                        if (dialogResult.GetSelectedElements().FirstOrDefault() is DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface addExistingInterface)
                        {
                            adds.AddExistingPortInterface(addExistingInterface);
                            // Z-order is reorganized after the interface is added, so the newly
                            // shown interface node gets its place among the existing layers.
                            diagramModel.ReorganizeZIndex();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pastes the style previously captured by CopyElementStyleClick into StyleManager. Each
        /// IStyleApplieable is asked separately whether it accepts the source element, and any that
        /// refuse are skipped silently. A mixed selection is therefore partly restyled within one
        /// undo step.
        /// </summary>
        private void ApplyElementStyleClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ApplyElementStyleClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ApplyingStyleToDiagramElementTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(ApplyElementStyleClick)))
                {
                    // The matching menu item is enabled only when every element accepts the style.
                    // This per-element check still guards against the stored style changing
                    // between opening the menu and clicking the item.
                    foreach (var x in elements.OfType<IStyleApplieable>())
                    {
                        if (x.CanApplyStyleFrom(StyleManager.Element))
                        {
                            x.ApplyStyleFrom(StyleManager.GraphicalProperties);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves each selected IZOrderable one step forward, then restores the selection. The data
        /// objects behind the selected parts are listed before the z-order changes, and their nodes
        /// are looked up again afterwards, so the selection is rebuilt from the nodes that exist
        /// after the change. Every selected part's Data must be a DiagramBaseNodeViewModel, because
        /// the foreach casts each item to that type and throws on anything else.
        /// </summary>
        private void BringForwardClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(BringForwardClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.BringingDiagramElementForwardTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(BringForwardClick)))
                {
                    var parts = new List<Part>();
                    // ToList takes a snapshot of the selection. The selection itself is replaced
                    // by diagram.Select at the end, so it is not enumerated lazily while z-order
                    // changes run.
                    var selectedDataList = diagram.SelectedParts
                        .Select(x => x.Data)
                        .ToList();

                    foreach (var x in elements.OfType<IZOrderable>())
                    {
                        x.BringForward();
                    }

                    foreach (DiagramBaseNodeViewModel item in selectedDataList)
                    {
                        parts.Add((Part)diagram.PartManager.FindNodeForData(item, diagram.Model));
                    }

                    diagram.Select(parts);
                }
            }
        }

        /// <summary>
        /// Same pattern as BringForwardClick, but each IZOrderable goes straight to the top of the
        /// stacking order. The selection is captured first, the elements are moved, and the nodes
        /// are then reselected through PartManager in one undo step.
        /// </summary>
        private void BringToTopClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(BringToTopClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.BringingDiagramElementToTopTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(BringToTopClick)))
                {
                    var parts = new List<Part>();
                    var selectedDataList = diagram.SelectedParts
                        .Select(x => x.Data)
                        .ToList();

                    foreach (var x in elements.OfType<IZOrderable>())
                    {
                        x.BringToTop();
                    }

                    foreach (DiagramBaseNodeViewModel item in selectedDataList)
                    {
                        parts.Add((Part)diagram.PartManager.FindNodeForData(item, diagram.Model));
                    }

                    diagram.Select(parts);
                }
            }
        }

        /// <summary>
        /// Collapses only the selected IExpandable elements. CollapsePortInterfacesMenuItemClick
        /// below does the same for every expandable node on the diagram.
        /// </summary>
        private void CollapsePortInterfaceElementsMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(CollapsePortInterfaceElementsMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.CollapsingPortInterfaceElementsTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(CollapsePortInterfaceElementsMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Collapse();
                    }
                }
            }
        }

        /// <summary>
        /// Diagram-wide variant offered on the background menu. It walks every node data object in
        /// NodesSource, not the selection, and collapses each one that is IExpandable, all in one
        /// undo step.
        /// </summary>
        private void CollapsePortInterfacesMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(CollapsePortInterfacesMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.CollapsingPortInterfaceElementsTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(CollapsePortInterfacesMenuItemClick)))
                {
                    foreach (var x in diagram.NodesSource.OfType<IExpandable>())
                    {
                        x.Collapse();
                    }
                }
            }
        }

        /// <summary>
        /// Copying to the clipboard runs without any transaction. The menu shows Copy only when
        /// every element is ICopyable, so the filtered list handed to the model is the whole
        /// selection.
        /// </summary>
        private void CopyMenuItemClick(object sender, RoutedEventArgs e)
        {
            diagramModel.Copy(elements.OfType<ICopyable>().ToList());
        }

        /// <summary>
        /// Copies a bitmap of the diagram to the clipboard. A progress bar from 0 to 100 with step
        /// 1 is opened around the copy step, which runs synchronously on this call, and it is
        /// closed right after. No transaction is involved because the model is not changed.
        /// </summary>
        private void CopyAsImageMenuItemClick(object sender, RoutedEventArgs e)
        {
            var imageExport = new BitmapClipboardPaste(diagram);
            var progressBarSettings = ProgressBarSettings.Create(Properties.Resource.CopyingCaption, 0, 100, 1, false);

            var progressBarSet = ProgressDialogManager.OpenProgressBar(progressBarSettings);
            imageExport.ExecuteCopyStep();
            ProgressDialogManager.CloseProgressBar(progressBarSet);
        }

        /// <summary>
        /// Background paste places the clipboard content at the stored right-click position, not at
        /// the current pointer position.
        /// </summary>
        private void PasteWithoutSelectionMenuItemClick(object sender, RoutedEventArgs e)
        {
            diagramModel.Paste(lastInputPosition);
        }

        /// <summary>
        /// Paste on a selection: each IPastable element handles the paste into itself. All elements
        /// run inside one graphical undo step, whose display name comes from the paste-as-link
        /// resource.
        /// </summary>
        private void PasteWithSelectionMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(PasteWithSelectionMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.PasteAsLinkTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(PasteWithSelectionMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPastable>())
                    {
                        x.Paste();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the first IStyleApplieable's style in StyleManager for a later
        /// ApplyElementStyleClick. The menu offers this only for a single element, so first means
        /// that element. If it is not IStyleApplieable, the stored style is left unchanged.
        /// </summary>
        private void CopyElementStyleClick(object sender, RoutedEventArgs e)
        {
            if (elements.OfType<IStyleApplieable>().FirstOrDefault() is IStyleApplieable style)
            {
                StyleManager.Set(style);
            }
        }

        /// <summary>
        /// Deletes model elements rather than only diagram parts. Each IDeleteable contributes the
        /// base elements it wants deleted, and the combined list goes to the active project in one
        /// call. No duplicates are removed here, so two view models returning the same element both
        /// add it. The selection is cleared only when the project reports the deletion as done. A
        /// refusal leaves the selection intact.
        /// </summary>
        private void DeleteMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(DeleteMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DeleteTransaction, componentDiagram), UserTransactionType.Hidden, true))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(DeleteMenuItemClick)))
                {
                    var deleteList = new List<IBaseElement>();
                    foreach (var x in elements.OfType<IDeleteable>())
                    {
                        deleteList.AddRange(x.GetElementsForDeletion());
                    }

                    if (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DeleteElementsForComfortableAccess(deleteList))
                    {
                        diagram.SelectedParts.Clear();
                        // Port selection is kept separately from SelectedParts on a
                        // PortSupportingDiagram, so it has to be cleared on its own. On other
                        // diagram types only the part selection is cleared.
                        if (diagram is PortSupportingDiagram portSupportingDiagram)
                        {
                            portSupportingDiagram.SelectedPorts.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the inline text editor of the first element. If OpenTextEditor returns false, the
        /// graphical undo/redo transaction is aborted instead of ending normally with the using
        /// block. If the first element is not IEditable, nothing is opened and the transaction ends
        /// without changes.
        /// </summary>
        private void EditMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(EditMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.EditingDiagramElementTextTransaction, componentDiagram), UserTransactionType.Hidden))
            {
                using (var g = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(EditMenuItemClick)))
                {
                    if (elements.FirstOrDefault() is IEditable c && !c.OpenTextEditor())
                    {
                        g.Abort();
                    }
                }
            }
        }

        /// <summary>
        /// Expands only the selected IExpandable elements, in one undo step.
        /// ExpandPortInterfacesMenuItemClick below expands every expandable node instead.
        /// </summary>
        private void ExpandPortInterfaceElementsMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ExpandPortInterfaceElementsMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ExpandingPortInterfaceElementsTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(ExpandPortInterfaceElementsMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Diagram-wide counterpart from the background menu. It expands every IExpandable found in
        /// NodesSource, whether or not it is selected.
        /// </summary>
        private void ExpandPortInterfacesMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ExpandPortInterfacesMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ExpandingPortInterfaceElementsTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(ExpandPortInterfacesMenuItemClick)))
                {
                    foreach (var x in diagram.NodesSource.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Exports the diagram as a PNG file. The exporter is created up front, but Export runs
        /// only when the save dialog is confirmed, using the chosen file name. The filter text
        /// comes from resources, and no persistent dialog category is used, so no last-used folder
        /// category is passed.
        /// </summary>
        private void ExportAsPngMenuItemClick(object sender, RoutedEventArgs e)
        {
            var imageExport = new BitmapExport(diagram);
            var saveFileDialogConfiguration = new SaveFileDialogConfiguration
            {
                Filter = Properties.Resource.ExportAsPngImageSaveFileDialogFilterText
            };
            var dialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.None, saveFileDialogConfiguration);
            if (dialogResult)
            {
                imageExport.Export(dialogResult.FileName);
            }
        }

        /// <summary>
        /// Exports the diagram as XPS with the target file, width and height entered in
        /// XpsExportViewModel. ShowDialog returns a nullable bool, and a null result counts as
        /// cancel. Any exception thrown inside the try block, from building the exporter to writing
        /// the file, is caught and shown as an unspecified-error message carrying the exception
        /// text.
        /// </summary>
        private void ExportAsXpsMenuItemClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var xpsExport = new XpsExport(diagram);
                var exportViewModel = new XpsExportViewModel();
                if (DialogManagerComponentAccess.DialogManager.ShowDialog(exportViewModel, null) ?? false)
                {
                    var progressBarSettings = ProgressBarSettings.Create(Properties.Resource.ExportingCaption, 0, 100, 1, false);

                    var progressBarSet = ProgressDialogManager.OpenProgressBar(progressBarSettings);
                    xpsExport.Export(exportViewModel.ExportTargetFile, exportViewModel.Width, exportViewModel.Height);
                    ProgressDialogManager.CloseProgressBar(progressBarSet);
                }
            }
            catch (Exception ex)
            {
                DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit().Display();
            }
        }

        /// <summary>
        /// Appends the general commands after the top section. Most items need every selected
        /// element to implement a capability. Rename, edit, reference browser, help and properties
        /// need exactly one element. Removing an interface from a port needs exactly one
        /// PortInterfaceViewModel. Groups are split by TryAddSeparator, so an empty group leaves no
        /// extra separator behind. This method runs only for a non-empty selection.
        /// </summary>
        private void GenerateBottomFunctionContextMenuItems(ContextMenu contextMenu)
        {
            // Splits the bottom section from the top one. If the top section added nothing, or
            // already ends with a separator, no separator is added here.
            TryAddSeparator(contextMenu);

            // Copy
            if (elements.All(x => x is ICopyable))
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.CopyCaption,
                    Icon = DiagramManagerImages.Copy,
                    InputGestureText = Properties.Resource.CopyGesture,
                    IsEnabled = LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)
                };

                mnuItem.Click += CopyMenuItemClick;

                // The enabled state set in the initializer is replaced here. Copy is enabled only
                // when every element's CanCopy is true and the licence allows operations on
                // component diagrams. For example, two elements where one returns false from
                // CanCopy leave Copy visible but disabled.
                mnuItem.IsEnabled = elements.All(x => ((ICopyable)x).CanCopy()) &&
                                    LicenceManager.AllowOperation(DiagramKind.ComponentDiagram);

                contextMenu.Items.Add(mnuItem);
            }

            // Paste
            if (elements.All(x => x is IPastable))
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.PasteCaption,
                    Icon = DiagramManagerImages.Paste,
                    InputGestureText = Properties.Resource.PasteGesture
                };

                mnuItem.Click += PasteWithSelectionMenuItemClick;

                // Paste with a selection is enabled by the component diagram's CanPaste and the
                // licence, not by the elements themselves. The handler then lets each IPastable
                // take the paste.
                mnuItem.IsEnabled = componentDiagram.CanPaste() &&
                                    LicenceManager.AllowOperation(DiagramKind.ComponentDiagram);

                contextMenu.Items.Add(mnuItem);
            }

            // Delete
            if (elements.All(x => x is IDeleteable))
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.DeleteCaption,
                    InputGestureText = Properties.Resource.DeleteInputGesture,
                    Icon = DiagramManagerImages.Delete
                };

                mnuItem.Click += DeleteMenuItemClick;

                // Delete is shown when all elements are IDeleteable and enabled only when each
                // one's CanDelete is true and the licence allows it.
                mnuItem.IsEnabled = elements.All(x => x is IDeleteable deleteable && deleteable.CanDelete()) &&
                                    LicenceManager.AllowOperation(DiagramKind.ComponentDiagram);

                contextMenu.Items.Add(mnuItem);
            }

            // Remove
            if (elements.All(x => x is IRemoveable))
            {
                // No enabled condition is set for Remove, so the item is enabled whenever it is
                // shown.
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.RemoveCaption,
                    InputGestureText = Properties.Resource.RemoveInputGesture
                };

                mnuItem.Click += RemoveMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Remove Interface from Port
            if (elements.Count == 1 && elements.FirstOrDefault() is PortInterfaceViewModel)
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.RemoveFromPortPrototypeCaption,
                    IsEnabled = LicenceManager.AllowOperation(DiagramKind.ComponentDiagram),
                    InputGestureText = Properties.Resource.RemoveInputGesture
                };

                mnuItem.Click += RemoveInterfaceFromPortMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Remove Interface
            if (elements.All(x => x is IPortInterfaceAddable))
            {
                // Shown when all elements are IPortInterfaceAddable. It is enabled only when every
                // one reports CanRemovePortInterface and the licence allows it.
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.RemovePortInterfaceCaption,
                    IsEnabled =
                        elements.OfType<IPortInterfaceAddable>().All(x => x.CanRemovePortInterface()) &&
                        LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)
                };

                mnuItem.Click += RemovePortInterfaceMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Rename
            if(elements.Count == 1 && elements.FirstOrDefault() is IRenameable)
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.RenameCaption,
                    InputGestureText = Properties.Resource.RenameInputGesture,
                    IsEnabled = LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)
                };

                mnuItem.Click += RenameMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Edit Text
            if (elements.Count == 1 && elements.FirstOrDefault() is IEditable)
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.EditTextCaption,
                    InputGestureText = Properties.Resource.RenameInputGesture,
                    FontWeight = FontWeights.Bold
                };

                mnuItem.Click += EditMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Add Separator
            TryAddSeparator(contextMenu);

            // Open in Reference Browser
            if (elements.Count == 1 && elements.FirstOrDefault() is IReferenceBrowsable)
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.OpenInReferenceBrowserCaption,
                    Icon = DiagramManagerImages.ReferenceBrowser
                };

                mnuItem.Click += OpenInReferenceBrowserClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Validate
            if (elements.All(x => x is IValidateable))
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.ValidateCaption,
                    Icon = DiagramManagerImages.Validate,
                    InputGestureText = Properties.Resource.ValidateGesture
                };

                mnuItem.Click += ValidateSelectedDiagramElementsMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Help
            if (elements.Count == 1 && elements.FirstOrDefault() is IHelpdeskEntryPoint)
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.HelpCaption,
                    InputGestureText = Properties.Resource.HelpInputGesture,
                    Icon = DiagramManagerImages.Help
                };

                mnuItem.Click += ShowHelpMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // Add Separator
            TryAddSeparator(contextMenu);

            // Properties
            if (elements.Count == 1 && elements.FirstOrDefault() is IPropertyDialogEntryPoint)
            {
                if (elements.FirstOrDefault() is IPropertyDialogEntryPoint i)
                {
                    var mnuItem = new MenuItem
                    {
                        Header = Properties.Resource.PropertiesCaption,
                        InputGestureText = Properties.Resource.PropertyInputGesture
                    };

                    // Bold marks the properties item when the element reports that its property
                    // dialog is its default action.
                    if (i.OpenPropertyDialogAsDefault())
                    {
                        mnuItem.FontWeight = FontWeights.Bold;
                    }

                    mnuItem.Click += ShowPropertyDialogMenuItemClick;
                    contextMenu.Items.Add(mnuItem);
                }
            }
        }

        /// <summary>
        /// Diagram-level menu for an empty selection. It contains a New submenu with text, text
        /// note, diagram note and boundary (each enabled by the matching diagramModel.CanAdd...).
        /// It then adds show/hide and background formatting, expand and collapse for all
        /// interfaces, PNG and XPS export, copy as image, paste at the right-click point,
        /// whole-model validation, help and bold Properties. Everything here acts on the model or
        /// the whole diagram, never on elements.
        /// </summary>
        private void GenerateNoSelectedElementsContextMenuItems(ContextMenu contextMenu)
        {
            #region New

            var newMenuItem = new MenuItem
            {
                Header = Properties.Resource.NewCaption
            };

            if (diagramModel != null)
            {
                var txtMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TextCaption,
                    Icon = DiagramManagerImages.DiagramText,
                    IsEnabled = diagramModel.CanAddDiagramText()
                };

                txtMenuItem.Click += NewDiagramTextMenuItemClick;
                newMenuItem.Items.Add(txtMenuItem);

                var freeTextNoteMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TextNoteCaption,
                    Icon = DiagramManagerImages.FreeTextNote,
                    IsEnabled = diagramModel.CanAddFreeTextNotice()
                };

                freeTextNoteMenuItem.Click += NewFreeTextNoteMenuItemClick;
                newMenuItem.Items.Add(freeTextNoteMenuItem);

                var ctrMenuItem = new MenuItem
                {
                    Header = Properties.Resource.DiagramNoteCaption,
                    Icon = DiagramManagerImages.DiagramNote,
                    IsEnabled = diagramModel.CanAddDiagramNote()
                };

                ctrMenuItem.Click += NewDiagramNoteMenuItemClick;
                newMenuItem.Items.Add(ctrMenuItem);

                var boundaryMenuItem = new MenuItem
                {
                    Header = Properties.Resource.BoundaryCaption,
                    Icon = DiagramManagerImages.Boundary,
                    IsEnabled = diagramModel.CanAddBoundary()
                };

                boundaryMenuItem.Click += NewBoundaryMenuItemClick;
                newMenuItem.Items.Add(boundaryMenuItem);
            }

            // The New submenu is attached only when it holds at least one item, so an empty
            // submenu never appears.
            if (newMenuItem.Items.Count != 0)
            {
                contextMenu.Items.Add(newMenuItem);
            }

            #endregion

            #region Function without selection

            // With the New submenu present this separates it from the diagram functions. Without
            // it, nothing is added, because the menu is still empty.
            TryAddSeparator(contextMenu);

            // Show Hide
            var showHideMenuItem = new MenuItem
            {
                Header = Properties.Resource.ShowHideCaption
            };

            showHideMenuItem.Click += ShowHideAuxilaryAndInterfaceElementsDialogMenuItemClick;
            contextMenu.Items.Add(showHideMenuItem);

            // Format Background
            var graphicalPropertiesDiagramMenuItem = new MenuItem
            {
                Header = Properties.Resource.FormatBackgroundCaption
            };

            graphicalPropertiesDiagramMenuItem.Click += GraphicalPropertiesOfComponentDiagramMenuItemClick;
            contextMenu.Items.Add(graphicalPropertiesDiagramMenuItem);

            // Expand Interfaces
            var expandAllPortsMenuItem = new MenuItem
            {
                Header = Properties.Resource.ExpandInterfacesCaption
            };

            var collapseAllPortsMenuItem = new MenuItem
            {
                Header = Properties.Resource.CollapseInterfacesCaption
            };

            expandAllPortsMenuItem.Click += ExpandPortInterfacesMenuItemClick;
            collapseAllPortsMenuItem.Click += CollapsePortInterfacesMenuItemClick;

            contextMenu.Items.Add(expandAllPortsMenuItem);
            contextMenu.Items.Add(collapseAllPortsMenuItem);

            TryAddSeparator(contextMenu);

            // Export
            var exportMenuItem = new MenuItem
            {
                Header = Properties.Resource.ExportCaption
            };

            var exportAsPngMenuItem = new MenuItem
            {
                Header = Properties.Resource.AsPngCaption
            };

            // PNG export is always enabled. XPS export follows the component diagram view's
            // AllowPrint flag.
            var exportAsXpsMenuItem = new MenuItem
            {
                Header = Properties.Resource.AsXpsCaption,
                IsEnabled = componentDiagram.componentDiagramView.AllowPrint
            };

            exportAsPngMenuItem.Click += ExportAsPngMenuItemClick;
            exportAsXpsMenuItem.Click += ExportAsXpsMenuItemClick;

            exportMenuItem.Items.Add(exportAsPngMenuItem);
            exportMenuItem.Items.Add(exportAsXpsMenuItem);
            contextMenu.Items.Add(exportMenuItem);

            TryAddSeparator(contextMenu);

            // Copy as image
            var copyAsImageMenuItem = new MenuItem
            {
                Header = Properties.Resource.CopyAsImageCaption
            };

            copyAsImageMenuItem.Click += CopyAsImageMenuItemClick;
            contextMenu.Items.Add(copyAsImageMenuItem);

            // Paste
            var pasteMenuItem = new MenuItem
            {
                Header = Properties.Resource.PasteCaption,
                Icon = DiagramManagerImages.Paste,
                InputGestureText = Properties.Resource.PasteGesture,
                IsEnabled = diagramModel.CanPaste() &&
                            LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)
            };

            pasteMenuItem.Click += PasteWithoutSelectionMenuItemClick;
            contextMenu.Items.Add(pasteMenuItem);

            TryAddSeparator(contextMenu);

            // Validate
            var validateMenuItem = new MenuItem
            {
                Header = Properties.Resource.ValidateCaption,
                Icon = DiagramManagerImages.Validate,
                InputGestureText = Properties.Resource.ValidateGesture
            };

            // Validates the whole diagram. The model supplies the full base-element list together
            // with its context object.
            validateMenuItem.Click += ValidateMenuItemClick;
            contextMenu.Items.Add(validateMenuItem);

            // Help
            var helpMenuItem = new MenuItem
            {
                Header = Properties.Resource.HelpCaption,
                InputGestureText = Properties.Resource.HelpInputGesture,
                Icon = DiagramManagerImages.Help
            };

            helpMenuItem.Click += ShowModelHelpMenuItemClick;
            contextMenu.Items.Add(helpMenuItem);

            TryAddSeparator(contextMenu);

            // Properties
            var propertiesMenuItem = new MenuItem
            {
                Header = Properties.Resource.PropertiesCaption,
                InputGestureText = Properties.Resource.PropertyInputGesture,
                FontWeight = FontWeights.Bold
            };

            propertiesMenuItem.Click += ShowModelPropertiesDialogMenuItemClick;
            contextMenu.Items.Add(propertiesMenuItem);

            #endregion
        }

        /// <summary>
        /// Builds the selection-specific top section. The New submenu is filled from four
        /// capability groups: port prototypes (single element only), port interfaces split into
        /// classic and adaptive kinds, interface elements, and text notes that reference the
        /// selection. Next come add existing interface, update, open composition diagram and
        /// locate. Then come formatting items: show interface, hide, show/hide ports, z-order, copy
        /// and apply style, appearance, and expand or collapse. Menu order in each group follows
        /// the order of the Add calls, not the order the items are built in.
        /// </summary>
        private void GenerateTopFunctionContextMenuItems(ContextMenu contextMenu)
        {
            #region New

            var newMenuItem = new MenuItem
            {
                Header = Properties.Resource.NewCaption
            };

            // Only one element selected
            if (elements.Count == 1)
            {
                // All selected elements are signed with IPortPrototypeAddable
                if (elements.All(x => x is IPortPrototypeAddable))
                {
                    var pMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.PPortPrototyeCaption,
                        Icon = DomainModel.Properties.DomainImages.PPortPrototype,
                        IsEnabled = elements.Cast<IPortPrototypeAddable>().All(x => x.CanAddPPortPrototype() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                    };

                    var rMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.RPortPrototyeCaption,
                        Icon = DomainModel.Properties.DomainImages.RPortPrototype,
                        IsEnabled = elements.Cast<IPortPrototypeAddable>().All(x => x.CanAddRPortPrototype() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                    };

                    var prMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.PRPortPrototyeCaption,
                        Icon = DomainModel.Properties.DomainImages.PRPortPrototype,
                        IsEnabled = elements.Cast<IPortPrototypeAddable>().All(x => x.CanAddPrPortPrototype() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                    };

                    // Bulk creation is enabled when at least one of the three single-kind items is
                    // enabled. For example, if only R ports are allowed, this item stays enabled,
                    // and its dialog then permits R counts only.
                    var multipleRapidMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.MultiplePortPrototypeCreationCaption,
                        IsEnabled = (pMenuItem.IsEnabled || rMenuItem.IsEnabled || prMenuItem.IsEnabled) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)
                    };

                    pMenuItem.Click += NewPPortPrototypeMenuItemClick;
                    rMenuItem.Click += NewRPortPrototypeMenuItemClick;
                    prMenuItem.Click += NewPrPortPrototypeMenuItemClick;
                    multipleRapidMenuItem.Click += MultiplePortPrototypeCreationMenuItemClick;

                    newMenuItem.Items.Add(pMenuItem);
                    newMenuItem.Items.Add(rMenuItem);
                    newMenuItem.Items.Add(prMenuItem);
                    newMenuItem.Items.Add(multipleRapidMenuItem);
                }
            }

            // All selected elements are signed with IPortInterfaceAddable
            if (elements.All(x => x is IPortInterfaceAddable))
            {
                var svMenuItem = new MenuItem
                {
                    Header = Properties.Resource.SenderReceiverInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.SenderReceiverInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddSenderReceiverInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var csMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ClientServerInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.ClientServerInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddClientServerInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var pmsMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ParameterInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.ParameterInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddParameterInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var mmsMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ModeSwitchInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.ModeSwitchInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddModeSwitchInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var trsMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TriggerInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.TriggerInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddTriggerInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var nvdMenuItem = new MenuItem
                {
                    Header = Properties.Resource.NvDataInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.NvDataInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddNvDataInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var ssMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ServiceInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.ServiceInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddServiceInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var pfsMenuItem = new MenuItem
                {
                    Header = Properties.Resource.PersistencyFileProxyInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.PersistencyFileStorageInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddPersistencyFileStorageInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var pksMenuItem = new MenuItem
                {
                    Header = Properties.Resource.PersistencyKeyValueDatabaseInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.PersistencyKeyValueStorageInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddPersistencyKeyValueStorageInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var tsMsMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TimeSynchronizationMasterInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.SynchronizedTimeBaseProviderInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddSynchronizedTimeBaseProviderInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var tsSsMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TimeSynchronizationSlaveInterfaceCaption,
                    Icon = DomainModel.Properties.DomainImages.SynchronizedTimeBaseConsumerInterface,
                    IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddSynchronizedTimeBaseConsumerInterface() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                svMenuItem.Click += NewSenderReceiverInterfaceMenuItemClick;
                csMenuItem.Click += NewClientServerInterfaceMenuItemClick;
                pmsMenuItem.Click += NewParameterInterfaceMenuItemClick;
                mmsMenuItem.Click += NewModeSwitchInterfaceMenuItemClick;
                trsMenuItem.Click += NewTriggerInterfaceMenuItemClick;
                nvdMenuItem.Click += NewNvDataInterfaceMenuItemClick;
                ssMenuItem.Click += NewServiceInterfaceMenuItemClick;
                pfsMenuItem.Click += NewPersistencyFileProxyInterfaceMenuItemClick;
                pksMenuItem.Click += NewPersistencyKeyValueDatabaseInterfaceMenuItemClick;
                tsMsMenuItem.Click += NewTimeSynchronizationMasterInterfaceMenuItemClick;
                tsSsMenuItem.Click += NewTimeSynchronizationSlaveInterfaceMenuItemClick;

                // The classic kinds are added in this order: sender-receiver, client-server, mode
                // switch, parameter, NV data, trigger. This differs from the order the items were
                // built. If not every element has classic support, none of the six appear.
                if (elements.All(x => ((IPortInterfaceAddable)x).ElementContainsClassicSupport))
                {
                    newMenuItem.Items.Add(svMenuItem);
                    newMenuItem.Items.Add(csMenuItem);
                    newMenuItem.Items.Add(mmsMenuItem);
                    newMenuItem.Items.Add(pmsMenuItem);
                    newMenuItem.Items.Add(nvdMenuItem);
                    newMenuItem.Items.Add(trsMenuItem);
                }

                // The adaptive kinds go after a separator only if something precedes them. When
                // only adaptive support holds, TryAddSeparator sees an empty Items collection and
                // adds nothing, so the submenu starts with the service interface. When neither
                // flag holds, no interface item is added.
                if (elements.All(x => ((IPortInterfaceAddable)x).ElementContainsAdaptiveSupport))
                {
                    TryAddSeparator(newMenuItem.Items);

                    newMenuItem.Items.Add(ssMenuItem);
                    newMenuItem.Items.Add(pfsMenuItem);
                    newMenuItem.Items.Add(pksMenuItem);
                    newMenuItem.Items.Add(tsMsMenuItem);
                    newMenuItem.Items.Add(tsSsMenuItem);
                }
            }

            // All selected elements sign with IPortInterfaceElementAddedable
            if (elements.All(x => x is IPortInterfaceElementAddedable))
            {
                var dataElementMenuItem = new MenuItem
                {
                    Header = Properties.Resource.DataElementCaption,
                    Icon = DomainModel.Properties.DomainImages.VariableDataPrototype,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddDataElement()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                var operationMenuItem = new MenuItem
                {
                    Header = Properties.Resource.OperationCaption,
                    Icon = DomainModel.Properties.DomainImages.ClientServerOperation,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddOperation()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                // The mode declaration group item has two conditions. CanAddModeDeclarationGroup
                // decides whether it is shown, and AddModeDeclarationGroupIsAllowed with the
                // licence decides whether it can be clicked. It can therefore appear greyed out
                // while the other element kinds stay hidden.
                var modeDeclarationGroupPrototypeMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ModeDeclarationGroupCaption,
                    Icon = DomainModel.Properties.DomainImages.ModeDeclarationGroupPrototype,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddModeDeclarationGroup()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed,
                    IsEnabled = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.AddModeDeclarationGroupIsAllowed() && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                };

                var parameterMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ParameterCaption,
                    Icon = DomainModel.Properties.DomainImages.ParameterDataPrototype,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddParameter()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                var nvDataMenuItem = new MenuItem
                {
                    Header = Properties.Resource.NvDataCaption,
                    Icon = DomainModel.Properties.DomainImages.VariableDataPrototype,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddNvData()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                var fieldMenuItem = new MenuItem
                {
                    Header = Properties.Resource.FieldCaption,
                    Icon = DomainModel.Properties.DomainImages.Field,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddField()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                var eventMenuItem = new MenuItem
                {
                    Header = Properties.Resource.EventCaption,
                    Icon = DomainModel.Properties.DomainImages.VariableDataPrototype,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddEvent()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                var methodMenuItem = new MenuItem
                {
                    Header = Properties.Resource.MethodCaption,
                    Icon = DomainModel.Properties.DomainImages.ClientServerOperation,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddMethod()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                var triggerMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TriggerCaption,
                    Icon = DomainModel.Properties.DomainImages.Trigger,
                    Visibility = elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddTrigger()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram) ? Visibility.Visible : Visibility.Collapsed
                };

                dataElementMenuItem.Click += NewDataElementMenuItemMenuItemClick;
                operationMenuItem.Click += NewOperationMenuItemMenuItemClick;
                modeDeclarationGroupPrototypeMenuItem.Click += NewModeDeclarationGroupMenuItemMenuItemClick;
                parameterMenuItem.Click += NewParameterMenuItemMenuItemClick;
                nvDataMenuItem.Click += NewNvDataMenuItemMenuItemClick;
                fieldMenuItem.Click += NewFieldMenuItemMenuItemClick;
                eventMenuItem.Click += NewEventMenuItemMenuItemClick;
                methodMenuItem.Click += NewMethodMenuItemMenuItemClick;
                triggerMenuItem.Click += NewTriggerMenuItemMenuItemClick;

                // Adding only when something is visible avoids a submenu filled solely with
                // collapsed entries. If it contained only those, it would look empty, but
                // Items.Count would still be nonzero and the New menu would be attached.
                if (dataElementMenuItem.Visibility == Visibility.Visible || operationMenuItem.Visibility == Visibility.Visible ||
                    modeDeclarationGroupPrototypeMenuItem.Visibility == Visibility.Visible || parameterMenuItem.Visibility == Visibility.Visible ||
                    nvDataMenuItem.Visibility == Visibility.Visible || fieldMenuItem.Visibility == Visibility.Visible ||
                    eventMenuItem.Visibility == Visibility.Visible || methodMenuItem.Visibility == Visibility.Visible ||
                    triggerMenuItem.Visibility == Visibility.Visible)
                {
                    newMenuItem.Items.Add(dataElementMenuItem);
                    newMenuItem.Items.Add(operationMenuItem);
                    newMenuItem.Items.Add(modeDeclarationGroupPrototypeMenuItem);
                    newMenuItem.Items.Add(parameterMenuItem);
                    newMenuItem.Items.Add(nvDataMenuItem);
                    newMenuItem.Items.Add(fieldMenuItem);
                    newMenuItem.Items.Add(eventMenuItem);
                    newMenuItem.Items.Add(methodMenuItem);
                    newMenuItem.Items.Add(triggerMenuItem);
                }
            }

            // All selected element are signed with IFreeTextNoticeAddable
            if (elements.All(x => x is IFreeTextNoticeAddable))
            {
                var freeTextNoteMenuItem = new MenuItem
                {
                    Header = Properties.Resource.TextNoteCaption,
                    Icon = DiagramManagerImages.FreeTextNote,
                    IsEnabled = elements.OfType<IFreeTextNoticeAddable>().All(x => x.CanAddFreeTextNotice())
                };

                // The separator is inserted inline because the last item may be a collapsed
                // interface element entry. Such an entry is not a Separator, so a separator is
                // added even though the visible part of the submenu may seem to end differently.
                if (newMenuItem.Items.Count != 0 && !(newMenuItem.Items[newMenuItem.Items.Count - 1] is Separator))
                {
                    newMenuItem.Items.Add(new Separator());
                }

                freeTextNoteMenuItem.Click += NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick;
                newMenuItem.Items.Add(freeTextNoteMenuItem);
            }

            // The New submenu is attached to the menu only when one of the groups above put
            // something into it.
            if (newMenuItem.Items.Count != 0)
            {
                contextMenu.Items.Add(newMenuItem);
            }
            #endregion

            #region Selected Functions

            // Add Existing Interface
            if (elements.Count == 1)
            {
                if (elements.All(x => x is IPortInterfaceAddable) && elements.First() is IPortInterfaceAddable)
                {
                    var addExistingInterfaceMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.AddExistingPortInterfaceCaption,
                        IsEnabled = LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)
                    };
                    addExistingInterfaceMenuItem.Click += AddExistingPortInterfaceClick;
                    contextMenu.Items.Add(addExistingInterfaceMenuItem);
                }
            }

            // Update
            if (elements.All(x => x is IUpdatable))
            {
                var mnuItem = new MenuItem
                {
                    Header = Properties.Resource.UpdateCaption,
                    Icon = DiagramManagerImages.Refresh
                };

                mnuItem.Click += UpdateMenuItemClick;
                contextMenu.Items.Add(mnuItem);
            }

            // OpenInCompositionDiagram
            if (elements.Count == 1 && elements.FirstOrDefault() is ICompositionDiagramEntryPoint)
            {
                if (elements.FirstOrDefault() is ICompositionDiagramEntryPoint i)
                {
                    var mnuItem = new MenuItem
                    {
                        Header = Properties.Resource.OpenDefaultCompositionDiagramCaption,
                        Icon = DiagramManagerImages.CompositionDiagram,
                        IsEnabled = i.SupportsOpenAssociatedDefaultCompositionDiagram()
                    };

                    // Bold marks opening the composition diagram as the element's default action.
                    // The item itself is enabled only when the element supports opening its
                    // associated default composition diagram.
                    if (i.OpenCompositionDiagramAsDefault())
                    {
                        mnuItem.FontWeight = FontWeights.Bold;
                    }

                    mnuItem.Click += OpenCompositionDiagramMenuItemMenuItemClick;
                    contextMenu.Items.Add(mnuItem);
                }
            }

            //Locate
            if (elements.Count == 1 && elements.FirstOrDefault() is ILocateable)
            {
                if (elements.FirstOrDefault() is ILocateable locateableObject)
                {
                    var locateMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.LocateCaption
                    };

                    var locateInProjectManagerMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.LocateInProjectManager
                    };

                    var locateTypeInProjectManagerMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.LocateTypeInProjectManagerCaption
                    };

                    var locateInAutosarProjectFilesMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.LocateInAutosarProjectFiles
                    };

                    var locateTypeInAutosarProjectFilesMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.LocateTypeInAutosarProjectFilesCaption
                    };

                    locateMenuItem.Items.Add(locateInProjectManagerMenuItem);
                    locateMenuItem.Items.Add(locateTypeInProjectManagerMenuItem);
                    locateMenuItem.Items.Add(locateInAutosarProjectFilesMenuItem);
                    locateMenuItem.Items.Add(locateTypeInAutosarProjectFilesMenuItem);

                    locateTypeInProjectManagerMenuItem.IsEnabled = locateableObject.CanLocateTypeInProjectManager();
                    locateInProjectManagerMenuItem.IsEnabled = locateableObject.CanLocateInProjectManager();
                    locateInAutosarProjectFilesMenuItem.IsEnabled = locateableObject.CanLocateInAutosarProjectFiles();
                    locateTypeInAutosarProjectFilesMenuItem.IsEnabled = locateableObject.CanLocateTypeInAutosarProjectFiles();

                    locateTypeInProjectManagerMenuItem.Click += LocateTypeInProjectManagerMenuItemClick;
                    locateInProjectManagerMenuItem.Click += LocateInProjectManagerMenuItemClick;
                    locateInAutosarProjectFilesMenuItem.Click += LocateInAutosarProjectFilesMenuItemClick;
                    locateTypeInAutosarProjectFilesMenuItem.Click += LocateTypeInAutosarProjectFilesMenuItemClick;

                    contextMenu.Items.Add(locateMenuItem);
                }
            }

            // Separates the selection functions from the formatting group. It is skipped if
            // nothing came before it.
            TryAddSeparator(contextMenu);

            // Format
            if (elements.All(x => x is IPortInterfaceShowable))
            {
                // Show interface is enabled only when every element can show its port prototype
                // interface. The handler still checks each element again.
                var showPortInterfaceMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ShowportInterfaceCaption,
                    IsEnabled = elements.Cast<IPortInterfaceShowable>().All(x => x.CanShowPortPrototypeInterface())
                };

                showPortInterfaceMenuItem.Click += ShowPortInterfaceMenuItemClick;
                contextMenu.Items.Add(showPortInterfaceMenuItem);
            }

            // Hide
            if (elements.All(x => x is IHideable))
            {
                var hideMenuItem = new MenuItem
                {
                    Header = Properties.Resource.HideCaption
                };

                hideMenuItem.Click += HideMenuItemClick;
                contextMenu.Items.Add(hideMenuItem);
            }

            // Show/hide for ports is offered only when the single selected element is a
            // SwComponentTypeViewModel. It opens the component diagram's filter dialog in port
            // prototype mode.
            if (elements.Count is 1)
            {
                // Show Hide
                if (elements.All(x => x is SwComponentTypeViewModel))
                {
                    var showHideMenuItem = new MenuItem
                    {
                        Header = Properties.Resource.ShowHideCaption
                    };

                    showHideMenuItem.Click += ShowHidePortPrototypesDialogMenuItemClick;
                    contextMenu.Items.Add(showHideMenuItem);
                }
            }

            // OrderZ
            if (elements.All(x => x is IZOrderable))
            {
                var zOrderMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ZOrderCaption
                };

                var sendToBottomMenuItem = new MenuItem
                {
                    Header = Properties.Resource.SendToBottomCaption,
                    Icon = DiagramManagerImages.SendToBottom
                };

                var bringToTopMenuItem = new MenuItem
                {
                    Header = Properties.Resource.BringToTopCaption,
                    Icon = DiagramManagerImages.BringToTop
                };

                var sendBackMenuItem = new MenuItem
                {
                    Header = Properties.Resource.SendBackCaption,
                    Icon = DiagramManagerImages.SendBack
                };

                var moveForMenuItem = new MenuItem
                {
                    Header = Properties.Resource.BringForwardCaption,
                    Icon = DiagramManagerImages.BringForward
                };

                sendToBottomMenuItem.Click += SendToBottomClick;
                bringToTopMenuItem.Click += BringToTopClick;
                sendBackMenuItem.Click += SendBackClick;
                moveForMenuItem.Click += BringForwardClick;

                zOrderMenuItem.Items.Add(bringToTopMenuItem);
                zOrderMenuItem.Items.Add(sendToBottomMenuItem);
                zOrderMenuItem.Items.Add(moveForMenuItem);
                zOrderMenuItem.Items.Add(sendBackMenuItem);

                contextMenu.Items.Add(zOrderMenuItem);
            }

            // Copy Diagram Element Style
            if (elements.Count == 1 && elements.FirstOrDefault() is IStyleApplieable)
            {
                var copyElementStyle = new MenuItem
                {
                    Header = Properties.Resource.CopyElementStyleCaption,
                    Icon = DiagramManagerImages.CopyStyle,
                    InputGestureText = Properties.Resource.CopyStyleGesture
                };

                copyElementStyle.Click += CopyElementStyleClick;
                contextMenu.Items.Add(copyElementStyle);
            }

            // Paste Diagram Element Style
            if (elements.All(x => x is IStyleApplieable))
            {
                var pasteElementStyle = new MenuItem
                {
                    Header = Properties.Resource.ApplyElementStyleCaption,
                    Icon = DiagramManagerImages.ApplyStyle,
                    IsEnabled = elements.OfType<IStyleApplieable>().All(x => x.CanApplyStyleFrom(StyleManager.Element)),
                    InputGestureText = Properties.Resource.PasteStyleGesture
                };

                pasteElementStyle.Click += ApplyElementStyleClick;
                contextMenu.Items.Add(pasteElementStyle);
            }

            // Diagram Element Properties
            if (elements.Count == 1 && elements.FirstOrDefault() is IGraphicalPropertyEditable)
            {
                var propMenuItem = new MenuItem
                {
                    Header = Properties.Resource.AppearanceCaption
                };

                propMenuItem.Click += GraphicalPropertiesMenuItemClick;
                contextMenu.Items.Add(propMenuItem);
            }

            // Portinterface Expand
            if (elements.All(x => x is IExpandable))
            {
                var expandMenuItem = new MenuItem
                {
                    Header = Properties.Resource.ExpandCaption
                };

                var collapseMenuItem = new MenuItem
                {
                    Header = Properties.Resource.CollapseCaption
                };

                // Enabled states follow the mix of IsExpanded values. If all are expanded, only
                // Collapse is enabled. If none are expanded, only Expand is enabled. A mixed
                // selection enables both; for example, three interfaces with one expanded get both
                // items enabled.
                if (elements.OfType<IExpandable>().All(x => x.IsExpanded))
                {
                    expandMenuItem.IsEnabled = false;
                    collapseMenuItem.IsEnabled = true;
                }
                else if (elements.OfType<IExpandable>().All(x => !x.IsExpanded))
                {
                    expandMenuItem.IsEnabled = true;
                    collapseMenuItem.IsEnabled = false;
                }
                else
                {
                    expandMenuItem.IsEnabled = true;
                    collapseMenuItem.IsEnabled = true;
                }

                expandMenuItem.Click += ExpandPortInterfaceElementsMenuItemClick;
                collapseMenuItem.Click += CollapsePortInterfaceElementsMenuItemClick;

                contextMenu.Items.Add(expandMenuItem);
                contextMenu.Items.Add(collapseMenuItem);

                // Closes the formatting group. If the bottom section then adds nothing after it,
                // CleanUpSeparators removes it as the trailing separator.
                TryAddSeparator(contextMenu);
            }
            #endregion
        }

        /// <summary>
        /// Edits the graphical properties of the first element in a modal dialog. Its descriptors
        /// are assigned before InitControls is called. A cancelled dialog, whether ShowDialog
        /// returns false or null, aborts the graphical undo/redo transaction. Either way, the
        /// selection is reset to that element's node and the diagram bounds are recomputed
        /// afterwards. If the first element is not IGraphicalPropertyEditable, the dialog is
        /// created but never shown.
        /// </summary>
        private void GraphicalPropertiesMenuItemClick(object sender, RoutedEventArgs e)
        {
            var dialog = new GraphicalProperties();

            if (elements.FirstOrDefault() is IGraphicalPropertyEditable x)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(GraphicalPropertiesMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.FormatingDiagramElementTransaction, componentDiagram)))
                {
                    using (var g = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(GraphicalPropertiesMenuItemClick)))
                    {
                        dialog.GraphicalPropertyDescriptors = x.GraphicalPropertyDescriptors;
                        dialog.InitControls();

                        if (!dialog.ShowDialog().GetValueOrDefault())
                        {
                            g.Abort();
                        }

                        diagram.SelectedParts.Clear();
                        // The node is looked up again from the element's data, so the element is
                        // reselected alone after the dialog. Any other parts that were selected
                        // are dropped by the Clear before it.
                        diagram.Select((Part)diagram.PartManager.FindNodeForData(elements.FirstOrDefault(), diagram.Model));

                        diagram.Panel.UpdateDiagramBounds();
                    }
                }
            }
        }

        /// <summary>
        /// Same dialog as for elements, but it edits the model's own descriptors under a background
        /// title. Cancelling aborts the graphical undo/redo transaction, and nothing about the
        /// selection changes.
        /// </summary>
        private void GraphicalPropertiesOfComponentDiagramMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(GraphicalPropertiesOfComponentDiagramMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.FormatingDiagramBackgroundTransaction, componentDiagram)))
            {
                using (var g = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(GraphicalPropertiesOfComponentDiagramMenuItemClick)))
                {
                    var dialog = new GraphicalProperties
                    {
                        GraphicalPropertyDescriptors = diagramModel.GraphicalPropertyDescriptors,
                        Title = Properties.Resource.FormatBackground,
                    };
                    dialog.InitControls();

                    if (!dialog.ShowDialog().GetValueOrDefault())
                    {
                        g.Abort();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the selected IHideable elements by setting their visibility to Hidden, then
        /// empties the diagram selection within the same undo step. The user transaction is created
        /// as hidden, with the additional true flag.
        /// </summary>
        private void HideMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(HideMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ChangingVisibilityOfDiagramElementsTransaction, componentDiagram), UserTransactionType.Hidden, true))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(HideMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IHideable>())
                    {
                        x.IsVisible = Visibility.Hidden;
                    }

                    diagram.SelectedParts.Clear();
                }
            }
        }

        /// <summary>
        /// Locates the first element in the project manager. The Can... check is repeated here, so
        /// the action is skipped if the answer changed after the menu was built. It runs in a user
        /// transaction only, without a graphical undo/redo transaction.
        /// </summary>
        private void LocateInProjectManagerMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateInProjectManagerMenuItemClick)), Properties.Resource.LocateInProjectManagerTransaction))
            {
                if (elements.FirstOrDefault() is ILocateable locateableObject && locateableObject.CanLocateInProjectManager())
                {
                    locateableObject.LocateInProjectManager();
                }
            }
        }

        /// <summary>
        /// Locates the first element's type in the project manager, after the same repeated
        /// capability check.
        /// </summary>
        private void LocateTypeInProjectManagerMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateTypeInProjectManagerMenuItemClick)), Properties.Resource.LocateTypeInProjectManagerTransaction))
            {
                if (elements.FirstOrDefault() is ILocateable locateableObject && locateableObject.CanLocateTypeInProjectManager())
                {
                    locateableObject.LocateTypeInProjectManager();
                }
            }
        }

        /// <summary>
        /// Locates the first element in the AUTOSAR project files, only if it still reports that it
        /// can.
        /// </summary>
        private void LocateInAutosarProjectFilesMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateInAutosarProjectFilesMenuItemClick)), Properties.Resource.LocateInAutosarProjectFilesTransaction))
            {
                if (elements.FirstOrDefault() is ILocateable locateableObject && locateableObject.CanLocateInAutosarProjectFiles())
                {
                    locateableObject.LocateInAutosarProjectFiles();
                }
            }
        }

        /// <summary>
        /// Locates the first element's type in the AUTOSAR project files, only if it still reports
        /// that it can.
        /// </summary>
        private void LocateTypeInAutosarProjectFilesMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateTypeInAutosarProjectFilesMenuItemClick)), Properties.Resource.LocateTypeInAutosarProjectFilesTransaction))
            {
                if (elements.FirstOrDefault() is ILocateable locateableObject && locateableObject.CanLocateTypeInAutosarProjectFiles())
                {
                    locateableObject.LocateTypeInAutosarProjectFiles();
                }
            }
        }

        /// <summary>
        /// Creates many port prototypes at once. The dialog is told which kinds every element
        /// allows and returns a count for each kind. Nothing runs if the dialog is cancelled or all
        /// three counts are zero. For each element, the three loops add ports one by one without a
        /// position. Each add is checked with Can... first, so a kind whose limit is reached
        /// partway through stops silently; for example, asking for 3 P ports when only 2 are
        /// allowed adds 2.
        /// </summary>
        private void MultiplePortPrototypeCreationMenuItemClick(object sender, RoutedEventArgs e)
        {
            // These flags only control what the dialog lets the user enter. The loops below still
            // check each element before every single add.
            var dialog = new MultiplePortPrototypeCreationDialog
            {
                CanAddPPortPrototypes = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPPortPrototype()),
                CanAddRPortPrototypes = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddRPortPrototype()),
                CanAddPrPortPrototypes = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPrPortPrototype()),
            };

            dialog.Init();

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                if (dialog.NumberOfPPortPrototypes > 0 || dialog.NumberOfRPortPrototypes > 0 || dialog.NumberOfPrPortPrototypes > 0)
                {
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(MultiplePortPrototypeCreationMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewMultiplePortPrototypeTransaction, componentDiagram), UserTransactionType.Hidden, true))
                    {
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(MultiplePortPrototypeCreationMenuItemClick)))
                        {
                            foreach (var x in elements.OfType<IPortPrototypeAddable>())
                            {
                                //p-Ports
                                for (var i = 0; i < dialog.NumberOfPPortPrototypes; i++)
                                {
                                    if (x.CanAddPPortPrototype())
                                    {
                                        x.AddPPortPrototype();
                                    }
                                }

                                //r-Ports
                                for (var i = 0; i < dialog.NumberOfRPortPrototypes; i++)
                                {
                                    if (x.CanAddRPortPrototype())
                                    {
                                        x.AddRPortPrototype();
                                    }
                                }

                                //pr-Ports
                                for (var i = 0; i < dialog.NumberOfPrPortPrototypes; i++)
                                {
                                    if (x.CanAddPrPortPrototype())
                                    {
                                        x.AddPrPortPrototype();
                                    }
                                }
                            }

                            diagram.Panel.DiagramBounds = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
                        }
                    }
                }
            }
        }

        private void NewBoundaryMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewBoundaryMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewBoundaryElementToDiagramTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewBoundaryMenuItemClick)))
                {
                    // Adds a boundary at the stored right-click position and selects its node,
                    // found through PartManager from the returned view model. The z-order is
                    // reorganized afterwards so the new node gets its place in the stacking order.
                    diagram.Select((Part)diagram.PartManager.FindNodeForData(diagramModel.AddBoundary(lastInputPosition), diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds one client-server interface to each selected IPortInterfaceAddable and reorganizes
        /// the z-order once after all of them, inside one undo step.
        /// </summary>
        private void NewClientServerInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewClientServerInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewClientServerInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewClientServerInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddClientServerInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a data element to each selected IPortInterfaceElementAddedable, then expands each
        /// selected IExpandable, so collapsed interfaces end up expanded after the add. This runs
        /// in a user transaction only, without a graphical undo/redo transaction.
        /// </summary>
        private void NewDataElementMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDataElementMenuItemMenuItemClick)), Properties.Resource.NewDataElementTransaction))
            {
                foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                {
                    x.AddDataElement();
                }

                foreach (var x in elements.OfType<IExpandable>())
                {
                    x.Expand();
                }
            }
        }

        /// <summary>
        /// Adds a diagram note at the stored right-click position, selects its node, and
        /// reorganizes the z-order, all in one undo step.
        /// </summary>
        private void NewDiagramNoteMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDiagramNoteMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewDiagramNoteElementToDiagramTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewDiagramNoteMenuItemClick)))
                {
                    diagram.Select((Part)diagram.PartManager.FindNodeForData(diagramModel.AddDiagramNote(lastInputPosition), diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a text element at the stored right-click position, selects it, and reorganizes the
        /// z-order in one undo step.
        /// </summary>
        private void NewDiagramTextMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewDiagramTextMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewTextElementToDiagramTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewDiagramTextMenuItemClick)))
                {
                    diagram.Select((Part)diagram.PartManager.FindNodeForData(diagramModel.AddDiagramText(lastInputPosition), diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Each selected IFreeTextNoticeAddable creates its own note. Nodes for the new notes are
        /// looked up before layout. The LineUpLayouter then arranges only the new notes, and only
        /// if it reports that it can. After the z-order is reorganized, all the created nodes
        /// become the new selection.
        /// </summary>
        private void NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewTextNoteElementToDiagramTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick)))
                {
                    var createdElements = new List<Part>();
                    var newFreeTextNotices = new List<FreeTextNoticeViewModel>();

                    foreach (var x in elements.OfType<IFreeTextNoticeAddable>())
                    {
                        newFreeTextNotices.Add(x.AddFreeTextNotice());
                    }

                    foreach (var x in newFreeTextNotices)
                    {
                        createdElements.Add((Part)diagram.PartManager.FindNodeForData(x, diagramModel));
                    }

                    var layOutElements = new LineUpLayouter(newFreeTextNotices.Cast<DiagramBaseNodeViewModel>().ToList());

                    if (layOutElements.CanLayout())
                    {
                        layOutElements.Layout();
                    }
                    diagramModel.ReorganizeZIndex();

                    diagram.Select(createdElements);
                }
            }
        }

        /// <summary>
        /// Background variant: a single free text note is placed at the stored right-click position
        /// rather than attached to selected elements.
        /// </summary>
        private void NewFreeTextNoteMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewFreeTextNoteMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.AddingNewTextNoteElementToDiagramTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewFreeTextNoteMenuItemClick)))
                {
                    diagram.Select((Part)diagram.PartManager.FindNodeForData(diagramModel.AddFreeTextNotice(lastInputPosition), diagram.Model));
                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a mode declaration group to each selected element and expands the expandable ones.
        /// The graphical undo/redo transaction is nested inside a user transaction named with the
        /// mode declaration group resource.
        /// </summary>
        private void NewModeDeclarationGroupMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewModeDeclarationGroupMenuItemMenuItemClick)), Properties.Resource.NewModeDeclarationGroupTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewModeDeclarationGroupMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddModeDeclarationGroup();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a mode switch interface to each selected IPortInterfaceAddable, then reorganizes
        /// the z-order once.
        /// </summary>
        private void NewModeSwitchInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewModeSwitchInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewModeSwitchInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewModeSwitchInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddModeSwitchInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds an NV data interface to each selected element and reorganizes the z-order. This
        /// handler uses a user transaction only.
        /// </summary>
        private void NewNvDataInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewNvDataInterfaceMenuItemClick)), Properties.Resource.NewNvDataInterfaceTransaction))
            {
                foreach (var x in elements.OfType<IPortInterfaceAddable>())
                {
                    x.AddNvDataInterface();
                }

                diagramModel.ReorganizeZIndex();
            }
        }

        /// <summary>
        /// Adds a service interface (one of the adaptive kinds) to each selected element, then
        /// reorganizes the z-order.
        /// </summary>
        private void NewServiceInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewServiceInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewServiceInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewServiceInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddServiceInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// The time-synchronization master menu entry maps to a synchronized time base provider
        /// interface on each selected element.
        /// </summary>
        private void NewTimeSynchronizationMasterInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewTimeSynchronizationMasterInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewSynchronizedTimeBaseProviderInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewTimeSynchronizationMasterInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddSynchronizedTimeBaseProviderInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// The time-synchronization slave menu entry maps to a synchronized time base consumer
        /// interface on each selected element.
        /// </summary>
        private void NewTimeSynchronizationSlaveInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewTimeSynchronizationSlaveInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewSynchronizedTimeBaseConsumerInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewTimeSynchronizationSlaveInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddSynchronizedTimeBaseConsumerInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// The key-value database menu entry maps to AddPersistencyKeyValueStorageInterface on each
        /// selected element, followed by a z-order reorganization.
        /// </summary>
        private void NewPersistencyKeyValueDatabaseInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPersistencyKeyValueDatabaseInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewPersistencyKeyValueDatabaseInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewPersistencyKeyValueDatabaseInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddPersistencyKeyValueStorageInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// The file proxy menu entry maps to AddPersistencyFileStorageInterface on each selected
        /// element, followed by a z-order reorganization.
        /// </summary>
        private void NewPersistencyFileProxyInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPersistencyFileProxyInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewPersistencyFileProxyTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewPersistencyFileProxyInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddPersistencyFileStorageInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds NV data to each selected element, then expands the expandable ones so the new entry
        /// is in an expanded interface.
        /// </summary>
        private void NewNvDataMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewNvDataMenuItemMenuItemClick)), Properties.Resource.NewNvDataTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewNvDataMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddNvData();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds an operation to each selected element and expands the expandable ones, in one undo
        /// step.
        /// </summary>
        private void NewOperationMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewOperationMenuItemMenuItemClick)), Properties.Resource.NewOperationTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewOperationMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddOperation();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a parameter interface to each selected IPortInterfaceAddable, then reorganizes the
        /// z-order once.
        /// </summary>
        private void NewParameterInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewParameterInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewParameterInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewParameterInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddParameterInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a parameter to each selected element and expands the expandable ones, in one undo
        /// step.
        /// </summary>
        private void NewParameterMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewParameterMenuItemMenuItemClick)), Properties.Resource.NewParameterTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewParameterMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddParameter();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a P port prototype at the stored right-click position. The menu offers this only
        /// for one element. The loop would give every element a port at the same point.
        /// </summary>
        private void NewPPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewPPortPrototypeTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewPPortPrototypeMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortPrototypeAddable>())
                    {
                        x.AddPPortPrototype(lastInputPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a PR port prototype at the stored right-click position, in one undo step.
        /// </summary>
        private void NewPrPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewPrPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewPrPortPrototypeTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewPrPortPrototypeMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortPrototypeAddable>())
                    {
                        x.AddPrPortPrototype(lastInputPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an R port prototype at the stored right-click position, in one undo step.
        /// </summary>
        private void NewRPortPrototypeMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewRPortPrototypeMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewRPortPrototypeTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewRPortPrototypeMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortPrototypeAddable>())
                    {
                        x.AddRPortPrototype(lastInputPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a sender-receiver interface to each selected IPortInterfaceAddable, then
        /// reorganizes the z-order once.
        /// </summary>
        private void NewSenderReceiverInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewSenderReceiverInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewSenderReceiverInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewSenderReceiverInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddSenderReceiverInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a trigger interface to each selected element, then reorganizes the z-order once.
        /// </summary>
        private void NewTriggerInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewTriggerInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.NewTriggerInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewTriggerInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.AddTriggerInterface();
                    }

                    diagramModel.ReorganizeZIndex();
                }
            }
        }

        /// <summary>
        /// Adds a trigger to each selected element and expands the expandable ones, in one undo
        /// step.
        /// </summary>
        private void NewTriggerMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewTriggerMenuItemMenuItemClick)), Properties.Resource.NewTriggerTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewTriggerMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddTrigger();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a field to each selected element and expands the expandable ones, in one undo step.
        /// </summary>
        private void NewFieldMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewFieldMenuItemMenuItemClick)), Properties.Resource.NewFieldTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewFieldMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddField();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a method to each selected element and expands the expandable ones, in one undo
        /// step.
        /// </summary>
        private void NewMethodMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewMethodMenuItemMenuItemClick)), Properties.Resource.NewMethodTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewMethodMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddMethod();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Adds an event to each selected element and expands the expandable ones, in one undo
        /// step.
        /// </summary>
        private void NewEventMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(NewEventMenuItemMenuItemClick)), Properties.Resource.NewEventTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(NewEventMenuItemMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceElementAddedable>())
                    {
                        x.AddEvent();
                    }

                    foreach (var x in elements.OfType<IExpandable>())
                    {
                        x.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the first element's associated default composition diagram. Support is checked
        /// again here, although the menu item was already disabled when it was unsupported.
        /// </summary>
        private void OpenCompositionDiagramMenuItemMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(OpenCompositionDiagramMenuItemMenuItemClick)), Properties.Resource.OpenDiagramTransaction))
            {
                if (elements.FirstOrDefault() is ICompositionDiagramEntryPoint ipnt && ipnt.SupportsOpenAssociatedDefaultCompositionDiagram())
                {
                    ipnt.OpenAssociatedDefaultCompositionDiagram();
                }
            }
        }

        /// <summary>
        /// Calls Remove on each selected IRemoveable and then clears the diagram selection, all in
        /// one graphical undo step.
        /// </summary>
        private void RemoveMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(RemoveMenuItemClick)), Properties.Resource.RemoveTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(RemoveMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IRemoveable>())
                    {
                        x.Remove();
                    }

                    diagram.SelectedParts.Clear();
                }
            }
        }

        /// <summary>
        /// Shows the port prototype interface of each selected element that still reports it can.
        /// Elements that cannot are skipped without any message.
        /// </summary>
        private void ShowPortInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ShowPortInterfaceMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ShowInterfaceTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(ShowPortInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceShowable>())
                    {
                        if (x.CanShowPortPrototypeInterface())
                        {
                            x.ShowPortPrototypeInterface();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the port interface of each selected IPortInterfaceAddable in one undo step.
        /// </summary>
        private void RemovePortInterfaceMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(RemovePortInterfaceMenuItemClick)), Properties.Resource.RemoveInterfaceTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(RemovePortInterfaceMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IPortInterfaceAddable>())
                    {
                        x.RemovePortInterface();
                    }
                }
            }
        }

        private void RemoveInterfaceFromPortMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(RemoveInterfaceFromPortMenuItemClick)), Properties.Resource.RemoveInterfaceTransaction))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(RemoveInterfaceFromPortMenuItemClick)))
                {
                    // Works from the live diagram selection rather than the captured elements. The
                    // snapshot keeps the loop from enumerating SelectedParts while removals may
                    // change it. Each PortInterfaceViewModel removes the interface through its
                    // assembly port prototype.
                    var selectedDataList = diagram.SelectedParts
                        .Select(x => x.Data)
                        .ToList();
                    foreach (var x in selectedDataList.OfType<PortInterfaceViewModel>())
                    {
                        x.AssemblyPortPrototypeViewModel.RemovePortInterface();
                    }
                }
            }
        }

        /// <summary>
        /// Renaming depends on the live selection. If exactly one port is selected on a
        /// PortSupportingDiagram, port edit mode starts at the stored position. Otherwise GoXam's
        /// edit command runs on the selected part, but only when CanExecute allows it. The captured
        /// elements are not consulted.
        /// </summary>
        private void RenameMenuItemClick(object sender, RoutedEventArgs e)
        {
            if (diagram is PortSupportingDiagram diagramWithPorts && diagramWithPorts.SelectedPorts.Count == 1)
            {
                diagramWithPorts.ActivatePortEditMode(lastInputPosition);
            }
            else
            {
                if (diagram.CommandHandler.EditCommand.CanExecute(diagram.SelectedPart))
                {
                    diagram.CommandHandler.EditCommand.Execute(diagram.SelectedPart);
                }
            }
        }

        /// <summary>
        /// Moves each selected IZOrderable one step back, then rebuilds the selection from the
        /// captured data objects, with the same DiagramBaseNodeViewModel cast rule as
        /// BringForwardClick.
        /// </summary>
        private void SendBackClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(SendBackClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.SendingBackDiagramElement, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(SendBackClick)))
                {
                    var parts = new List<Part>();
                    var selectedDataList = diagram.SelectedParts
                        .Select(x => x.Data)
                        .ToList();

                    foreach (var x in elements.OfType<IZOrderable>())
                    {
                        x.SendBack();
                    }

                    foreach (DiagramBaseNodeViewModel item in selectedDataList)
                    {
                        parts.Add((Part)diagram.PartManager.FindNodeForData(item, diagram.Model));
                    }

                    diagram.Select(parts);
                }
            }
        }

        /// <summary>
        /// Sends each selected IZOrderable to the bottom, then reselects the same data objects'
        /// nodes in one undo step.
        /// </summary>
        private void SendToBottomClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(SendToBottomClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.SendingDiagramElementToBottomTransaction, componentDiagram)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(SendToBottomClick)))
                {
                    var parts = new List<Part>();
                    var selectedDataList = diagram.SelectedParts
                        .Select(x => x.Data)
                        .ToList();

                    foreach (var x in elements.OfType<IZOrderable>())
                    {
                        x.SendToBottom();
                    }

                    foreach (DiagramBaseNodeViewModel item in selectedDataList)
                    {
                        parts.Add((Part)diagram.PartManager.FindNodeForData(item, diagram.Model));
                    }

                    diagram.Select(parts);
                }
            }
        }

        /// <summary>
        /// Opens the help page of the first element when it is an IHelpdeskEntryPoint. Otherwise it
        /// does nothing.
        /// </summary>
        private void ShowHelpMenuItemClick(object sender, RoutedEventArgs e)
        {
            if (elements.FirstOrDefault() is IHelpdeskEntryPoint ent)
            {
                ent.OpenAssociatedHelpDeskPage();
            }
        }

        /// <summary>
        /// Background help opens the page associated with the diagram model itself.
        /// </summary>
        private void ShowModelHelpMenuItemClick(object sender, RoutedEventArgs e)
        {
            diagramModel.OpenAssociatedHelpDeskPage();
        }

        /// <summary>
        /// Background Properties opens the diagram model's own property dialog.
        /// </summary>
        private void ShowModelPropertiesDialogMenuItemClick(object sender, RoutedEventArgs e)
        {
            diagramModel.OpenAssociatedPropertyDialog();
        }

        /// <summary>
        /// Opens the first element's property dialog. The menu offers this only for a single
        /// IPropertyDialogEntryPoint.
        /// </summary>
        private void ShowPropertyDialogMenuItemClick(object sender, RoutedEventArgs e)
        {
            if (elements.FirstOrDefault() is IPropertyDialogEntryPoint ent)
            {
                ent.OpenAssociatedPropertyDialog();
            }
        }

        /// <summary>
        /// Adds a separator only after a non-separator item. An empty menu gets none, and a menu
        /// already ending in a separator gets no second one. For example, [Copy] becomes [Copy,
        /// Separator], while [] and [Copy, Separator] stay unchanged. This guarantee is what lets
        /// CleanUpSeparators trim just one item at each end.
        /// </summary>
        private void TryAddSeparator(ContextMenu contextMenu)
        {
            if (contextMenu.Items.Count != 0 && !(contextMenu.Items[contextMenu.Items.Count - 1] is Separator))
            {
                contextMenu.Items.Add(new Separator());
            }
        }

        /// <summary>
        /// Same rule for a submenu's Items collection, used to split classic from adaptive
        /// interface kinds inside New.
        /// </summary>
        private void TryAddSeparator(ItemCollection items)
        {
            if (items.Count != 0 && !(items[items.Count - 1] is Separator))
            {
                items.Add(new Separator());
            }
        }

        /// <summary>
        /// Updates each selected IUpdatable with false as the argument, in one graphical undo step.
        /// The user transaction is created as hidden, with the additional true flag.
        /// </summary>
        private void UpdateMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(UpdateMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.UpdatingDiagramNoteTransaction, componentDiagram), UserTransactionType.Hidden, true))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram, nameof(UpdateMenuItemClick)))
                {
                    foreach (var x in elements.OfType<IUpdatable>())
                    {
                        x.Update(false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the first element's entity in the reference browser. A non-browsable element and a
        /// null entity both leave the browser untouched.
        /// </summary>
        private void OpenInReferenceBrowserClick(object sender, RoutedEventArgs e)
        {
            var item = elements.FirstOrDefault() as IReferenceBrowsable;
            var reference = item?.GetEntityForReferenceBrowser();
            if (reference != null)
            {
                ARViewComponentAccess.ARView.ShowReferenceInformation(reference);
            }
        }

        /// <summary>
        /// Validates every base element the model reports, in the model's context.
        /// </summary>
        private void ValidateMenuItemClick(object sender, RoutedEventArgs e)
        {
            ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(diagramModel.GetBaseElementListForValidation(), diagramModel.ContextObject);
        }

        /// <summary>
        /// The per-element base-element lists are collected inside an invisible transaction, and
        /// validation starts only after that transaction has been disposed. Lists are concatenated
        /// without removing duplicates, so an element reported by two view models is passed twice.
        /// </summary>
        private void ValidateSelectedDiagramElementsMenuItemClick(object sender, RoutedEventArgs e)
        {
            var liBaseElements = new List<IBaseElement>();
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ValidateSelectedDiagramElementsMenuItemClick)), Properties.Resource.ValidateTransaction, UserTransactionType.Invisible))
            {
                foreach (var x in elements.OfType<IValidateable>())
                {
                    liBaseElements.AddRange(x.GetBaseElementListForValidation());
                }
            }

            ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(liBaseElements, diagramModel.ContextObject);
        }

        /// <summary>
        /// Opens the component diagram's filter dialog in port prototype mode, for the single
        /// selected component type.
        /// </summary>
        private void ShowHidePortPrototypesDialogMenuItemClick(object sender, RoutedEventArgs e)
        {
            componentDiagram.ShowFilterDialog(ShowHideDialogSelectionViewModelMode.PortPrototypeMode);
        }

        /// <summary>
        /// Background show/hide opens the same filter dialog in the mode for auxiliary and
        /// interface elements.
        /// </summary>
        private void ShowHideAuxilaryAndInterfaceElementsDialogMenuItemClick(object sender, RoutedEventArgs e)
        {
            componentDiagram.ShowFilterDialog(ShowHideDialogSelectionViewModelMode.AuxilaryAndInterfaceMode);
        }
    }
}
