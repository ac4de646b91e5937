/*
 * Implements the composition diagram's clipboard, layout, navigation, select-by-type, temporary
 * port interface, rendering pause/resume and show/hide filter commands. Most commands read the
 * current selection from compositionDiagramView, where nodes and links arrive as parts carrying
 * view-model Data and ports are held in a separate SelectedPorts collection. They then open a user
 * transaction, and for layout and filtering also a graphical undo/redo transaction, before handing
 * the work to CompositionDiagramModel or to the view models. ShowTemporarilyDigramElements and
 * RemoveTemporarilyDigramElements share the showsCurrentlyTemporarilyDigramElements flag.
 * PauseRendering and ResumeRendering are meant to be used as a pair around periods when the
 * diagram is not drawn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.UndoRedo;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using Northwoods.GoXam.Tool;
using Resource = torneTec.SystemDesk.Components.DiagramManager.Properties.Resource;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagram : UserControl, ICleanup, IDiagram
    {
        public void Copy()
        {
            // Only part data implementing ICopyable is collected, so other selected parts are
            // dropped from the copy without any message.
            var selectedElements = compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<ICopyable>().ToList();
            selectedElements.AddRange(compositionDiagramView.SelectedPorts.OfType<ICopyable>());
            // The exclusive-or lets the copy run only when copyable data comes from nodes or from
            // ports, never from both at once; mixing them copies nothing. Because the exclusive-or
            // needs at least one copyable item, the All(CanCopy) check never passes on an empty
            // list alone. The licence check for this diagram kind must also pass.
            if (compositionDiagramView.SelectedParts.Any(x => x.Data is ICopyable) ^ compositionDiagramView.SelectedPorts.Any(x => x is ICopyable) && selectedElements.All(x => x.CanCopy()) && LicenceManager.AllowOperation(DiagramKind))
            {
                // Undo tracking is suppressed for the copy, so it adds no step to the undo
                // history.
                using (UndoRedoManager.IgnoreUndoRedoTracking())
                {
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Copy"),
                                                                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CopyTransaction, this)))
                    {
                        // A view model of any other type makes the method return inside both using
                        // blocks, which still dispose the transaction and the tracking scope.
                        if (compositionDiagramView.Model is not CompositionDiagramModel diagramModel)
                        {
                            return;
                        }

                        diagramModel.Copy(selectedElements.ToList());
                    }
                }
            }
        }

        public bool CanPaste()
        {
            // Any selected port disables paste outright, whatever else is selected.
            if (compositionDiagramView.SelectedPorts.Any())
            {
                return false;
            }

            if (!compositionDiagramView.SelectedParts.Any())
            {
                // With nothing selected, the answer comes from the diagram model, which pastes at
                // the mouse position.
                return CompositionDiagramModel.CanPaste();
            }

            // Selected parts whose data is not IPastable are ignored here; only the pastable ones
            // are asked.
            var pastableModel = compositionDiagramView.SelectedParts.Where(x => x.Data is IPastable)
                                           .Select(x => x.Data as IPastable).ToList();
            if (!pastableModel.Any())
            {
                return false;
            }

            // For example, two pastable nodes that answer true and false give false, because every
            // pastable target has to agree.
            return pastableModel.All(x => x.CanPaste());
        }

        public void Paste()
        {
            // Unlike CanPaste, this list keeps every selected item, including non-pastable data
            // and selected ports.
            var model = compositionDiagramView.SelectedParts.Select(part => part.Data).ToList();
            model.AddRange(compositionDiagramView.SelectedPorts);
            if (LicenceManager.AllowOperation(DiagramKind))
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Paste"),
                                                                        GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteTransaction, this)))
                {
                    var diagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                    // Each item pastes into itself only when the whole selection is pastable; with
                    // a mixed selection neither branch runs and nothing is pasted, although the
                    // transaction is still opened.
                    if (model.Any() && model.All(x => x is IPastable))
                    {
                        foreach (var pastableItem in model.OfType<IPastable>())
                        {
                            pastableItem.Paste();
                        }
                    }
                    else if (diagramModel != null && !model.Any() && diagramModel.CanPaste())
                    {
                        // With no selection, the model pastes at the last mouse position converted
                        // into model coordinates.
                        diagramModel.Paste(compositionDiagramView.LastMousePointInModel);
                    }
                }
            }
        }

        /// <summary>
        /// Makes alignment.
        /// </summary>
        /// <param name="layoutMode">The alignment layout mode.</param>
        public void MakeAlignmentLayout(AlignmentLayoutMode layoutMode)
        {
            // The user transaction is the outer scope and the graphical undo/redo transaction is
            // nested inside it, so the graphical one is disposed first. The same nesting is used
            // by the other layout commands.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MakeAlignmentLayout"),
                                                                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AligningDiagramElementsTransaction, this)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "MakeAlignmentLayout"))
                {
                    var diagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                    // Only node view models take part in the alignment; selected links and other
                    // data are filtered out. The list may be empty, and that case is left to the
                    // model.
                    var selectedNodes = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel).
                                                               Select(part => part.Data as DiagramBaseNodeViewModel).ToList();
                    if (diagramModel == null)
                    {
                        return;
                    }

                    diagramModel.MakeAlignmentLayout(layoutMode, selectedNodes);
                }
            }
        }

        /// <summary>
        /// Makes same layout.
        /// </summary>
        /// <param name="layoutMode">The layout mode.</param>
        public void MakeSameLayout(DimensionLayoutMode layoutMode)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MakeSameLayout"),
                                                                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.MakingSameSizeForDiagramElementsTransaction, this)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "MakeSameLayout"))
                {
                    var diagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                    // As with alignment, only DiagramBaseNodeViewModel data reaches the model,
                    // which sets the requested dimension on those nodes.
                    var selectedNodes = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel).
                                                               Select(part => part.Data as DiagramBaseNodeViewModel).ToList();
                    if (diagramModel == null)
                    {
                        return;
                    }

                    diagramModel.MakeSameLayout(layoutMode, selectedNodes);
                }
            }
        }

        /// <summary>
        /// Makes space.
        /// </summary>
        /// <param name="layoutMode">The space layout mode.</param>
        public void MakeSpaceLayout(SpaceLayoutMode layoutMode)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MakeSpaceLayout"),
                                                                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AdjustingSpaceBetweenDiagramElementsTransaction,this)))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "MakeSpaceLayout"))
                {
                    var diagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                    // The selected node view models are passed to the model, which adjusts the
                    // spacing between them according to the mode.
                    var selectedNodes = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel).
                                                               Select(part => part.Data as DiagramBaseNodeViewModel).ToList();
                    if (diagramModel == null)
                    {
                        return;
                    }

                    diagramModel.MakeSpaceLayout(layoutMode, selectedNodes);
                }
            }
        }

        /// <summary>
        /// Selects and, when needed, scrolls to the node, link or port named by a
        /// NavigationElement. The result is false only when the target cannot be found. Arguments
        /// of any other type, a missing view, or an element with a null Element all leave ret at
        /// true.
        /// </summary>
        private bool NavigateToElement(object o)
        {
            var ret = true;

            if (o is NavigationElement element && this.compositionDiagramView != null)
            {
                // The window is brought to the front and both selection kinds are cleared before
                // searching, so they are cleared even when the target is not found.
                this.window.BringToFront();

                this.compositionDiagramView.ClearSelection();
                this.compositionDiagramView.RemovePortSelection();

                if (element.Element != null && element.SubElement == null)
                {
                    // Links and nodes are both searched by SdId. A node match is tried first
                    // below, so a node wins if the same SdId also appears among the links.
                    var link = ((IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>)Model).LinksSource.OfType<IContainsSdId>().FirstOrDefault(x => x.SdId.Equals(element.Element));
                    var targetNodeViewModel = this.Model.NodesSource.OfType<IContainsSdId>().FirstOrDefault(x => x.SdId.Equals(element.Element)) as DiagramBaseNodeViewModel;

                    // Target element is a node
                    if (targetNodeViewModel != null)
                    {
                        var node = this.compositionDiagramView.PartManager.FindNodeForData(targetNodeViewModel, Model);
                        this.compositionDiagramView.Select(node);

                        // The view is re-centred only when the node's bounds lie completely
                        // outside the viewport. For example, a node at (100,100) sized 50x30
                        // covers 100–150 by 100–130; if any part of that is visible, the view
                        // stays where it is.
                        if (!this.compositionDiagramView.Panel.ViewportBounds.IntersectsWith(new Rect(targetNodeViewModel.Location, new Size(targetNodeViewModel.Width, targetNodeViewModel.Height))))
                        {
                            this.compositionDiagramView.CenteredNodeData = targetNodeViewModel;
                            this.compositionDiagramView.Panel.CenterPart(node);
                        }
                    }

                    // Target element is linkable
                    else if (link != null)
                    {
                        var targetLinkeViewModel = this.compositionDiagramView.PartManager.FindLinkForData(link, Model);
                        this.compositionDiagramView.Select(targetLinkeViewModel);
                        // Links are always centred, with no visibility test.
                        this.compositionDiagramView.Panel.CenterPart(targetLinkeViewModel);
                    }

                    // Can not select element - return false
                    else
                    {
                        ret = false;
                    }
                }

                // Element of node or link can be selected
                else if (element.Element != null && element.SubElement != null)
                {
                    // SubElement identifies a port, and Element is used as the node key. Only
                    // SwComponentPrototypeViewModel parents can hold such ports; any other node
                    // type gives false.
                    var parentNodeViewModel = this.Model.FindNodeByKey(element.Element) as SwComponentPrototypeViewModel;

                    // Target element is linkable with sub element
                    if (parentNodeViewModel != null)
                    {
                        // Ports on all four sides are searched. Union drops duplicates, and the
                        // comparison ignores case, so for example "Port1" matches "PORT1".
                        foreach (var port in parentNodeViewModel.PortPrototypesLeft.Union(parentNodeViewModel.PortPrototypesRight).Union(parentNodeViewModel.PortPrototypesTop).Union(parentNodeViewModel.PortPrototypesBottom))
                        {
                            if (port.SdId.Equals(element.SubElement, StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A port is selected by both setting its flag and adding it to
                                // SelectedPorts, because port selection is tracked apart from part
                                // selection. Only the first matching port is selected.
                                port.IsSelected = true;
                                this.compositionDiagramView.SelectedPorts.Add(port);
                                break;
                            }
                        }

                        // The parent node is centred if it is off-screen but is not itself
                        // selected. If no port matched, the method still returns true.
                        var node = this.compositionDiagramView.PartManager.FindNodeForData(parentNodeViewModel, Model);

                        if (!this.compositionDiagramView.Panel.ViewportBounds.IntersectsWith(new Rect(parentNodeViewModel.Location, new Size(parentNodeViewModel.Width, parentNodeViewModel.Height))))
                        {
                            this.compositionDiagramView.CenteredNodeData = parentNodeViewModel;
                            this.compositionDiagramView.Panel.CenterPart(node);
                        }
                    }

                    // Can not select element - return false
                    else
                    {
                        ret = false;
                    }
                }
            }

            return ret;
        }

        public void OpenSelectByTypeDialog()
        {
            var parts = new List<Northwoods.GoXam.Part>();
            var dialog = new torneTec.SystemDesk.Components.DiagramManager.Dialogs.SelectElementsByTypeDialog();
            // Cancelling the dialog leaves the current selection untouched; only confirming clears
            // both selection kinds and builds a new one.
            if (dialog.ShowDialog() == true)
            {
                compositionDiagramView.ClearSelection();
                compositionDiagramView.RemovePortSelection();

                // Each node view model is tested against every category enabled in the dialog, and
                // a matching node's part is added to the list. Nodes are handled in this loop and
                // links in a separate pass below.
                foreach (var viewModel in compositionDiagramView.NodesSource)
                {
                    if (dialog.SelectSwComponentPrototypes)
                    {
                        if (viewModel is SwComponentPrototypeViewModel swComponentPrototype)
                        {
                            parts.Add(compositionDiagramView.PartManager.FindNodeForData(viewModel, compositionDiagramView.Model));
                        }
                    }

                    // Delegation ports are told apart by the kind of port prototype they wrap:
                    // provided, required, or provided-required. Each kind has its own checkbox.
                    if (dialog.SelectDelegationProvidedPortPrototyes)
                    {
                        if (viewModel is DelegationPortPrototypeViewModel delegationPortPrototype)
                        {
                            if (delegationPortPrototype.PortPrototype is IPPortPrototype)
                            {
                                parts.Add(compositionDiagramView.PartManager.FindNodeForData(delegationPortPrototype, compositionDiagramView.Model));
                            }
                        }
                    }

                    if (dialog.SelectDelegationRequiredPortPrototyes)
                    {
                        if (viewModel is DelegationPortPrototypeViewModel delegationPortPrototype)
                        {
                            if (delegationPortPrototype.PortPrototype is IRPortPrototype)
                            {
                                parts.Add(compositionDiagramView.PartManager.FindNodeForData(delegationPortPrototype, compositionDiagramView.Model));
                            }
                        }
                    }

                    if (dialog.SelectDelegationProvidedRequiredPortPrototyes)
                    {
                        if (viewModel is DelegationPortPrototypeViewModel delegationPortPrototype)
                        {
                            if (delegationPortPrototype.PortPrototype is IPRPortPrototype)
                            {
                                parts.Add(compositionDiagramView.PartManager.FindNodeForData(delegationPortPrototype, compositionDiagramView.Model));
                            }
                        }
                    }

                    if (dialog.SelectTextNotes)
                    {
                        if (viewModel is FreeTextNoticeViewModel freeTextNotice)
                        {
                            parts.Add(compositionDiagramView.PartManager.FindNodeForData(viewModel, compositionDiagramView.Model));
                        }
                    }

                    if (dialog.SelectDiagramNotes)
                    {
                        if (viewModel is DiagramNoteViewModel diagramNote)
                        {
                            parts.Add(compositionDiagramView.PartManager.FindNodeForData(viewModel, compositionDiagramView.Model));
                        }
                    }

                    if (dialog.SelectTextElements)
                    {
                        if (viewModel is DiagramTextViewModel diagramText)
                        {
                            parts.Add(compositionDiagramView.PartManager.FindNodeForData(viewModel, compositionDiagramView.Model));
                        }
                    }

                    if (dialog.SelectBoundaryElements)
                    {
                        if (viewModel is BoundaryViewModel boundary)
                        {
                            parts.Add(compositionDiagramView.PartManager.FindNodeForData(viewModel, compositionDiagramView.Model));
                        }
                    }
                }

                // Connector links come from LinksSource, not NodesSource, so they need a pass of
                // their own.
                if (dialog.SelectSwConnectors)
                {
                    foreach (var link in compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>())
                    {
                        parts.Add(compositionDiagramView.PartManager.FindLinkForData(link, compositionDiagramView.Model));
                    }
                }
                // All matching parts are selected in one call after the scan.
                compositionDiagramView.Select(parts);
            }
        }

        /// <summary>
        /// Refreshes the type icons and Watermarks.
        /// </summary>
        public void RefreshTypeIconsAndWatermarks()
        {
            // The cached preference values make this a no-op unless ShowComponentIcons or
            // ShowWatermarks has changed since the last refresh. Calling it twice without a
            // settings change refreshes only once.
            if (this.showComponentIconsPreferencesCache != Settings.Default.ShowComponentIcons || this.showWatermarksPreferencesCache != Settings.Default.ShowWatermarks)
            {
                // The per-node refreshes are grouped into a single transaction on the view.
                this.compositionDiagramView.StartTransaction("RefreshTypeIconsAndWatermarks");
                foreach (var viewModel in compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>())
                {
                    viewModel.RefreshTypeIconsAndWatermarks();
                }

                // The caches are updated only after every component node has been refreshed, so
                // the next call compares against the values now shown.
                this.showComponentIconsPreferencesCache = Settings.Default.ShowComponentIcons;
                this.showWatermarksPreferencesCache = Settings.Default.ShowWatermarks;
                this.compositionDiagramView.CommitTransaction("RefreshTypeIconsAndWatermarks");
            }
        }

        /// <summary>
        /// Refresh the window icon.
        /// </summary>
        public void RefreshWindowIcon()
        {
            if ((this.window != null) && (this.GraphicalCompositionDiagram != null))
            {
                // The icon of the graphical composition diagram element becomes the hosting
                // window's icon. Nothing happens if either the window or the diagram element is
                // missing.
                this.window.WindowIcon = ((IContainsIcons)this.GraphicalCompositionDiagram).ActualWpfImage.Source;
            }
        }

        public void RemoveTemporarilyDigramElements()
        {
            // ToList takes a snapshot first, so removing nodes does not change the sequence being
            // enumerated.
            foreach (var viewModel in compositionDiagramView.NodesSource.OfType<TemporarilyPortInterfaceViewModel>().ToList())
            {
                compositionDiagramView.Model.RemoveNode(viewModel);
            }

            // The flag is cleared even when there were no temporary nodes to remove.
            showsCurrentlyTemporarilyDigramElements = false;
        }

        private void ShowTemporarilyDigramElements()
        {
            // Earlier temporary nodes are removed first, so only interfaces for the current
            // selection are shown.
            RemoveTemporarilyDigramElements();

            List<Northwoods.GoXam.Part> parts;

            var portInterfaceViewModels = new List<TemporarilyPortInterfaceViewModel>();

            foreach (var port in this.compositionDiagramView.SelectedPorts)
            {
                var parentViewModel = port.ParentViewModel;
                if (this.CompositionDiagramModel.CanAddTemporarilyPortInterface(port))
                {
                    // The interface is created at the centre of the port's parent node.
                    var rect = new Rect(parentViewModel.Location, new Size(parentViewModel.Width, parentViewModel.Height));
                    var center = rect.Center();
                    var portInterface = this.CompositionDiagramModel.AddTemporarilyPortInterface(center, port);
                    var newlocation = portInterface.Location;
                    // It is then shifted back by half its own size so that its centre, not its
                    // corner, sits on that point. For example, a parent at (0,0) sized 200x100 has
                    // its centre at (100,50), and a 40x20 interface ends at (80,40).
                    newlocation.Offset(-portInterface.Width / 2, -portInterface.Height / 2);
                    // Point is a value type, so the shifted copy has to be written back to
                    // Location.
                    portInterface.Location = newlocation;
                    portInterfaceViewModels.Add(portInterface);
                }
            }

            foreach (var part in this.compositionDiagramView.SelectedParts.Where(x => x.Data is DelegationPortPrototypeViewModel))
            {
                if (this.CompositionDiagramModel.CanAddTemporarilyPortInterface(part.Data as DelegationPortPrototypeViewModel))
                {
                    var portPrototype = part.Data as DelegationPortPrototypeViewModel;
                    if (portPrototype != null)
                    {
                        var point = portPrototype.Location;
                        // Delegation ports get their interface 50 units right of and below the
                        // port's location. Only the local copy is offset; the port itself does not
                        // move.
                        point.Offset(50, 50);
                        portInterfaceViewModels.Add(this.CompositionDiagramModel.AddTemporarilyPortInterface(point, portPrototype));
                    }
                }
            }

            parts = new List<Northwoods.GoXam.Part>();
            foreach (var viewModel in portInterfaceViewModels)
            {
                parts.Add(this.compositionDiagramView.PartManager.FindNodeForData(viewModel, this.compositionDiagramView.Model));
            }

            // The flag is set even when no interface could be added.
            showsCurrentlyTemporarilyDigramElements = true;
        }

        public void ResetTool()
        {
            if (compositionDiagramView.CurrentTool != null)
            {
                // The active tool is cancelled, deactivated and stopped in that order before being
                // detached, so an interrupted gesture ends before the view loses its current tool.
                compositionDiagramView.CurrentTool.DoCancel();
                compositionDiagramView.CurrentTool.DoDeactivate();
                compositionDiagramView.CurrentTool.DoStop();
                compositionDiagramView.CurrentTool = null;
            }
        }

        public void ResetTooltip()
        {
            this.compositionDiagramView.ToolTip = null;
            // Any existing tooltip is dropped and replaced with a new, empty ToolTip.
            this.compositionDiagramView.ToolTip = new ToolTip();
        }

        /// <summary>
        /// Stop rendering (and save diagram).
        /// </summary>
        /// <param name="saveDiagram">flag indicates if diagram should be saved.</param>
        public void PauseRendering(bool saveDiagram)
        {
            // When requested, saving happens before commands are paused and the diagram is cleaned
            // up.
            if (saveDiagram)
            {
                this.SaveDiagram();
            }

            this.PauseCommands();
            this.Cleanup(true);
        }

        /// <summary>
        /// Start rendering (and save diagram).
        /// </summary>
        /// <param name="saveDiagram">flag indicates if diagram should be saved.</param>
        /// <param name="transactionDisplayText">
        /// Display text for transaction which need to be applied during loading of diagram 
        /// Transaction title can be found in resource file. Null by default
        /// </param>
        public void ResumeRendering(bool saveDiagram, string transactionDisplayText = null)
        {
            if (saveDiagram)
            {
                this.SaveDiagram();
            }

            //// the unregister is used to ensure that the diagram is unregistered in all cases
            this.UnregisterEvents();
            this.RegisterEvents();

            // When no display text is given, the reload transaction uses the generic
            // refreshing-diagram text.
            this.ReloadDiagram(UndoRedoStep.Unspecified, transactionDisplayText ?? Resource.RefreshingDiagramTransaction);
            // The cursor is reset to the arrow after the reload finishes.
            this.ResetCursorToArrow();
        }

        public void SetAllSwConnectorViewModelSwConnectorRoutingKind(SwConnectorRoutingKind swConnectorRoutingKind)
        {
            // Every connector link in the diagram receives the same routing kind. No transaction
            // is opened here, so any grouping for undo is left to the caller.
            foreach (var viewModel in compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>())
            {
                viewModel.SwConnectorRoutingKind = swConnectorRoutingKind;
            }
        }

        public void ShowFilterDialog()
        {
            // The extra arguments select the default transaction type plus a flag for the user
            // transaction. The inner graphical transaction is kept in a variable so that it can be
            // aborted.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ShowFilterDialog"),
                                                                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this), UserTransactionType.Default, true))
            {
                using (var changeFilterTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "ShowFilterDialog"))
                {
                    var viewModel = new ShowHideDialogSelectionViewModel(this);
                    var config = new SelectionDialogConfiguration
                    {
                            DialogTitle = Resource.ShowHideElementsDialogTitle,
                            HeaderInfoText = Resource.ShowHideDialogSelectionViewModelHeader,
                            CategoryAreaWidth = 250
                    };
                    var result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(viewModel, config);
                    // The dialog result is cast straight to bool; a true value means the user
                    // confirmed.
                    if ((bool)result)
                    {
                        var numberOfHidedItems = 0;
                        // Only the direct children of each top-level tree element are examined.
                        foreach (var element in viewModel.FilteredTreeViewModel.Elements)
                        {
                            foreach (var filterElement in element.Children.OfType<ShowHideDialogTreeElementViewModel>())
                            {
                                // A null IsSelected counts as not selected, so that element is
                                // collapsed.
                                var visibility = filterElement.IsSelected ?? false ? Visibility.Visible : Visibility.Collapsed;
                                if (filterElement.HideableElement.IsVisible != visibility)
                                {
                                    // Despite its name, the counter counts every visibility
                                    // change, whether an element is shown or hidden.
                                    numberOfHidedItems++;
                                    filterElement.HideableElement.IsVisible = visibility;
                                }
                            }
                        }

                        if (numberOfHidedItems == 0)
                        {
                            // When nothing actually changed, the graphical transaction is aborted
                            // so no empty step is left in the undo history.
                            changeFilterTransaction.Abort();
                        }
                    }
                    else
                    {
                        // Cancelling the dialog also aborts the graphical transaction, and no
                        // element's visibility is changed.
                        changeFilterTransaction.Abort();
                    }
                }
            }
        }
    }
}
