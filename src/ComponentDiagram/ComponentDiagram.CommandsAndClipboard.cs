/*
 * Part of the component diagram control that handles teardown of its toolbar commands, copy and
 * paste, Ctrl+wheel zoom, boundary nesting and the end of layout loading. RemoveCommands
 * unregisters each command from the shared BarKeeper, detaches the page-size click handlers and
 * stores the page-size sub-item in paperFormats, and CleanUpCommands then releases the command
 * instances. Copy and paste accept a selection of diagram parts or of ports but not both, and both
 * require the licence check for component diagrams to pass. UpdateCommands reads shared state
 * (grid, snap, print preview, paperSizeDefinition, paperFormats) to set the checked state of the
 * bar items. Layout events close any open reload progress bar.
 */
#region Using Directives

using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Northwoods.GoXam.Model;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Northwoods.GoXam.Tool;
using System.Threading;
using torneTec.SystemDesk.Core;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Media;
using Part = Northwoods.GoXam.Part;
using Diagram = Northwoods.GoXam.Diagram;
#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// UserControl of the class diagram.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    internal partial class ComponentDiagram : UserControl, ICleanup, IDiagram
    {
        /// <summary>
        /// Unregisters this diagram's commands from the application-wide BarKeeper, pairing each
        /// command with the bar item key it was bound to, and unhooks the page-size menu items. The
        /// command fields are left in place, so CleanUpCommands can still reach them afterwards.
        /// </summary>
        private void RemoveCommands()
        {
            // Empties only the local command collection; the BarKeeper registrations are undone
            // one by one by the calls below.
            commands.Clear();
            
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignBottomsCommand, BarItemKeys.DiagramAlignBottomBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignLeftsCommand, BarItemKeys.DiagramAlignLeftBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignRightsCommand, BarItemKeys.DiagramAlignRightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignTopsCommand, BarItemKeys.DiagramAlignTopBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(applyStyleCommand, BarItemKeys.DiagramApplyFormatBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(copyStyleCommand, BarItemKeys.DiagramCopyFormatBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(autoLayoutCommand, BarItemKeys.DiagramAutoLayoutBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(bringForwardCommand, BarItemKeys.DiagramBringForwardBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(bringToTopCommand, BarItemKeys.DiagramBringToFrontBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(clearSelectionCommand, BarItemKeys.DiagramClearSelectionBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(copyCommand, BarItemKeys.CopyBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(deleteCommand, BarItemKeys.DeleteBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(horizontalSpaceLayoutCommand, BarItemKeys.DiagramSpaceAcrossBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(inPlacePrintPreviewCommand, BarItemKeys.DiagramInplacePrintPreviewBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(makeSameHeightsCommand, BarItemKeys.DiagramMakeSameHeightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(makeSameSizeCommand, BarItemKeys.DiagramMakeSameSizeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(makeSameWidthsCommand, BarItemKeys.DiagramMakeSameWidthBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(saveAsPngCommand, BarItemKeys.ExportDiagramAsPngBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(saveAsXpsCommand, BarItemKeys.ExportDiagramAsXmlBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(selectAllCommand, BarItemKeys.DiagramSelectAllBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(sendBackCommand, BarItemKeys.DiagramSendBackBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(sendToBottomCommand, BarItemKeys.DiagramSendToBottomBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showGridCommand, BarItemKeys.DiagramShowGridBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(snapToGridCommand, BarItemKeys.DiagramSnapGridBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(verticalSpaceLayoutCommand, BarItemKeys.DiagramSpaceDownBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(zoomTo100PercentCommand, BarItemKeys.DiagramZoom100BarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(fitToSizeCommand, BarItemKeys.DiagramZoomFitWindowBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(zoomToSelectionCommand, BarItemKeys.DiagramZoomSelectionBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(zoomLevelConfigurationCommand, BarItemKeys.DiagramZoomTrackBarEditItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(pasteCommand, BarItemKeys.PasteBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(printCommand, BarItemKeys.DiagramPrintBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(printPreviewCommand, BarItemKeys.DiagramPrintPreviewBarButtonItem);
            
            // Landscape and portrait orientation are separate check items, each with its own
            // command.
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(landscapePageSetupCommand, BarItemKeys.DiagramPageOrientationLandscapeBarCheckItem);
            
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portraitPageSetupCommand, BarItemKeys.DiagramPageOrientationPortraitBarCheckItem);

            #region Remove UnsupporteCommands
            // One shared unsupportedCommand instance is paired with each of the following keys, so
            // a single RemoveCommand call is needed per key rather than per command.
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramConnectionModeBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramConnectPortsWizardBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramAutoLayoutConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramSelectByTypeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.ShowDiagramSearchBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramNavigateToParentBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramAutoLayoutConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.PasteAsLinkBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramRearrangePortPositionsBarSplitButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramShowHideAllAuxiliaryElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramShowHideAllDelegationPortsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramShowHideAllElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramShowHideAllComponentsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramOpenShowHideDialogBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramShowHideAllConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramHideSelectedElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramNavigateToParentBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramAutoHeightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramAutoWidthBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramAutoSizeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(unsupportedCommand, BarItemKeys.DiagramInvertSelectionBarButtonItem);
            
            #endregion Remove UnsupporteCommands

            // Validate Diagram
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(validateCommand, BarItemKeys.ValidateDiagramBarButtonItem);
            // Validation commands cover the whole diagram and the current selection separately.
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(validateSelectionCommand, BarItemKeys.ValidateSelectedDiagramElementBarButtonItem);
            #region Remove Page Size

            // The page-size sub-item is fetched from the BarKeeper and kept in the paperFormats
            // field that UpdateCommands also reads; the as-cast leaves it null when the item is
            // missing or of another type.
            paperFormats = (BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageSizeBarSubItem) as BarSubItem);

            if (paperFormats != null)
            {
                foreach (var barCheckItem in paperFormats.Items.OfType<BarCheckItem>())
                {
                    // Detaches PageSizeItemItemClick from each paper-size check item so that
                    // clicks on those items no longer reach this control; entries that are not
                    // BarCheckItem are skipped by OfType.
                    barCheckItem.ItemClick -= PageSizeItemItemClick;
                }
            }
            #endregion
        }

        /// <summary>
        /// Cleans up Commands
        /// </summary>
        private void CleanUpCommands()
        {
            // Each command is asked to release its instances; what CleanUpInstances frees is
            // defined by the command type.
            alignBottomsCommand.CleanUpInstances();
            alignLeftsCommand.CleanUpInstances();
            alignRightsCommand.CleanUpInstances();
            alignTopsCommand.CleanUpInstances();
            applyStyleCommand.CleanUpInstances();
            copyStyleCommand.CleanUpInstances();
            autoLayoutCommand.CleanUpInstances();
            bringForwardCommand.CleanUpInstances();
            bringToTopCommand.CleanUpInstances();
            clearSelectionCommand.CleanUpInstances();
            copyCommand.CleanUpInstances();
            deleteCommand.CleanUpInstances();
            horizontalSpaceLayoutCommand.CleanUpInstances();
            inPlacePrintPreviewCommand.CleanUpInstances();
            makeSameHeightsCommand.CleanUpInstances();
            makeSameSizeCommand.CleanUpInstances();
            makeSameWidthsCommand.CleanUpInstances();
            printCommand.CleanUpInstances();
            printPreviewCommand.CleanUpInstances();
            saveAsPngCommand.CleanUpInstances();
            saveAsXpsCommand.CleanUpInstances();
            selectAllCommand.CleanUpInstances();
            sendBackCommand.CleanUpInstances();
            sendToBottomCommand.CleanUpInstances();
            showGridCommand.CleanUpInstances();
            snapToGridCommand.CleanUpInstances();
            verticalSpaceLayoutCommand.CleanUpInstances();
            zoomTo100PercentCommand.CleanUpInstances();
            zoomToSelectionCommand.CleanUpInstances();
            zoomLevelConfigurationCommand.CleanUpInstances();
            pasteCommand.CleanUpInstances();
        }
        
        /// <summary>
        /// Reorganizes component node element and nests them.
        /// </summary>
        private void ReorganizeBoundaries()
        {
            // The nesting is rebuilt in two passes: first every node loses its boundary
            // membership, then each boundary collects its children again. Clearing first ensures
            // that no node keeps a stale SubGraphKey from a boundary it has been moved out of.
            if (componentDiagramView != null)
            {
                // Only DiagramBaseNodeViewModel nodes that currently belong to a group are
                // touched; other node types keep their SubGraphKey.
                foreach (var componentViewModel in componentDiagramView.NodesSource.OfType<DiagramBaseNodeViewModel>().Where(x => x.SubGraphKey != null))
                {
                    componentViewModel.SubGraphKey = null;
                }

                // Boundaries are visited from lowest to highest ZIndex, so the collection step for
                // a higher boundary always runs after those for the boundaries beneath it.
                foreach (var boundaryViewModel in componentDiagramView.NodesSource.OfType<BoundaryViewModel>().OrderBy(x => x.ZIndex))
                {
                    CollectBoundaryChildElements(boundaryViewModel);
                }
            }
        }

        /// <summary>
        /// Zoom with control and mousewheel
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseWheelEventArgs"/> instance containing the event data.</param>
        private void ComponentDiagramViewOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // An exact comparison is used, so Ctrl combined with another modifier such as Shift
            // does not zoom.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    // Zooming in snaps the scale onto a grid of twentieths and then adds two
                    // steps. For example, 1.0 gives 20, then 22, then 1.1. A scale of 0.97 gives
                    // 19.4, which truncates to 19, then 21, then 1.05.
                    var factor = (int)(componentDiagramView.Panel.Scale * 20);

                    factor += 2;

                    componentDiagramView.Panel.Scale = factor / 20.0;
                }
                else
                {
                    // Zooming out subtracts 0.02 before truncating, which usually lowers the scale
                    // by one twentieth. For example, 1.0 gives 0.98 × 20 = 19.6, which truncates
                    // to 19, so the new scale is 0.95. From 0.95 the same steps give 18.6, then
                    // 18, then 0.9.
                    int factor = (int)((componentDiagramView.Panel.Scale - 0.02) * 20);

                    componentDiagramView.Panel.Scale = factor / 20.0;
                }

                // Marking the preview event handled keeps the panel from also scrolling on the
                // same wheel notch.
                e.Handled = true;
            }

            // Shift alone turns off vertical scrolling on the panel; this method does not switch
            // it back on.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                componentDiagramView.Panel.CanVerticallyScroll = false;
            }
        }

        /// <summary>
        /// Determines whether copy operation is possible.
        /// </summary>
        /// <returns><c>true</c> if [can copy]; otherwise, <c>false</c>.</returns>
        public bool CanCopy()
        {
            // Copyable data is gathered from the selected parts, and ports count only when the
            // port object itself is ICopyable.
            var selectedElements = componentDiagramView.SelectedParts.Select(part => part.Data).OfType<ICopyable>().ToList();
            var selectedPorts = componentDiagramView.SelectedPorts.OfType<ICopyable>().ToList();

            // The exclusive or passes only when exactly one group is non-empty, so an empty
            // selection or a mix of parts and ports cannot be copied.
            if (selectedElements.Any() ^ selectedPorts.Any())
            {
                if (selectedElements.Any())
                {
                    // Every selected element must allow copying, and the licence must permit
                    // component-diagram operations.
                    if (selectedElements.All(x => x.CanCopy()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)) return true;
                }

                // Because of the exclusive or, this branch is reached with ports only when no
                // copyable parts are selected.
                if (selectedPorts.Any())
                {
                    if (selectedPorts.All(x => x.CanCopy()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the element which is currently selected in the diagram.
        /// </summary>
        public void Copy()
        {
            // Parts and ports are merged into one list, with the parts first, because only one of
            // the two groups can pass the check below.
            var selectedElements = componentDiagramView.SelectedParts.Select(part => part.Data).OfType<ICopyable>().ToList();
            selectedElements.AddRange(componentDiagramView.SelectedPorts.OfType<ICopyable>());

            // This repeats the parts-or-ports-but-not-both rule from CanCopy, derived directly
            // from the current selection.
            if (componentDiagramView.SelectedParts.Any(x => x.Data is ICopyable) ^ componentDiagramView.SelectedPorts.Any(x => x is ICopyable))
            {
                if (selectedElements.All(x => x.CanCopy()) && LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                {
                    // The copy runs inside a user transaction that is named from "Copy" and has a
                    // localized caption. The using block ends the transaction even on the early
                    // return below.
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Copy"),
                                                                    Resource.CopyTransaction))
                    {
                        var dialogModel = componentDiagramView.Model as ComponentDiagramModel;
                        // Copying is delegated to the model, so nothing is copied when the view's
                        // model is not a ComponentDiagramModel.
                        if (dialogModel == null)
                            return;
                        dialogModel.Copy(selectedElements.ToList());
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether paste operation is possible.
        /// </summary>
        /// <returns><c>true</c> if [can paste]; otherwise, <c>false</c>.</returns>
        public bool CanPaste()
        {
            // Any selected port disables paste, whatever parts are also selected.
            if (componentDiagramView.SelectedPorts.Any())
                return false;

            // With nothing selected, the decision is deferred to ComponentDiagramModel's own
            // CanPaste.
            if (!componentDiagramView.SelectedParts.Any())
                return ComponentDiagramModel.CanPaste();

            // Selected parts whose data is not IPastable are ignored here, provided at least one
            // pastable part is selected and all such parts agree.
            var list = componentDiagramView.SelectedParts.Where(x => x.Data is IPastable).Select(x => x.Data as IPastable).ToList();

            if (!list.Any())
                return false;

            return list.All(x => x.CanPaste());
        }

        /// <summary>
        /// Updates the state of the commands.
        /// </summary>
        public void UpdateCommands()
        {
            // Each check item mirrors its current source value: the grid and snap flags, the
            // print-preview flag and the paper orientation.
            showGridBarCheckItem.IsChecked = ComponentDiagramModel.ShowGrid;
            snapToGridBarCheckItem.IsChecked = Model.SnapToGrid;
            inPlacePrintPreviewBarCheckItem.IsChecked = PreviewingPrintManager.IsPreviewEnabled;
            landscapePageFormatBarCheckItem.IsChecked = (paperSizeDefinition.Orientation == PaperOrientation.Landscape);
            portraitPageFormatBarCheckItem.IsChecked = (paperSizeDefinition.Orientation == PaperOrientation.Portrait);
            // paperFormats must already be set, for example by RemoveCommands, before this loop
            // runs.
            foreach (var barCheckItem in paperFormats.Items.OfType<BarCheckItem>())
            {
                // Each paper-size item's Tag must hold a PaperSizeDefinition, and an item is
                // checked when its short name matches the current paper definition.
                barCheckItem.IsChecked = paperSizeDefinition.ShortName == ((PaperSizeDefinition)barCheckItem.Tag).ShortName;
            }
        }

        /// <summary>
        /// Pastes the element which is currently selected in the diagram.
        /// </summary>
        public void Paste()
        {
            // Both selected part data and selected ports go into one list of plain objects, so the
            // IPastable test below applies to both kinds.
            var selectedPastableCollection = componentDiagramView.SelectedParts.Select(part => part.Data).ToList();
            selectedPastableCollection.AddRange(componentDiagramView.SelectedPorts);

            // Without the component-diagram licence nothing happens at all, not even a model-level
            // paste.
            if (LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Paste"),
                                                                Resource.PasteTransaction))
                {
                    var dialogModel = componentDiagramView.Model as ComponentDiagramModel;

                    // When every selected object is IPastable, each one pastes in selection order
                    // and the method returns without reaching the model paste.
                    if (selectedPastableCollection.Any())
                    {
                        if (selectedPastableCollection.All(x => x is IPastable))
                        {
                            foreach (var pastable in selectedPastableCollection.OfType<IPastable>())
                            {
                                pastable.Paste();
                            }
                            return;
                        }
                    }
                    // The model pastes only when nothing is selected, at the last mouse position
                    // in model coordinates. A non-empty selection that contains any non-pastable
                    // object therefore pastes nothing.
                    if (dialogModel != null && !selectedPastableCollection.Any() && dialogModel.CanPaste())
                    {
                        dialogModel.Paste(componentDiagramView.LastMousePointInModel);
                    }
                }
            }
        }
        /// <summary>
        /// A finished layout ends the loading phase through the shared FinnishLayoutProcess.
        /// </summary>
        private void OnLayoutCompleted(object sender, DiagramEventArgs e)
        {
            FinnishLayoutProcess();
        }

        /// <summary>
        /// Marks the diagram as fully loaded and closes the reload progress bar if one is open.
        /// Clearing the field after closing lets both layout handlers call this repeatedly while
        /// the bar is closed only once.
        /// </summary>
        private void FinnishLayoutProcess()
        {
            isCompletelyLoaded = true;

            if (reloadingProgressBarSet != null)
            {
                ProgressDialogManager.CloseProgressBar(reloadingProgressBarSet);
              
                reloadingProgressBarSet = null;
            }
        }

        /// <summary>
        /// Any layout update also ends the loading phase, so loading can complete even if the
        /// layout-completed event is not raised.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            FinnishLayoutProcess();
        }

        /// <summary>
        /// Creates a new, unsignaled manual reset event and keeps track of it.
        /// </summary>
        public ManualResetEventSlim CreateNewManualResetEventSlimInstance()
        {
            // The event starts unsignaled and is recorded in manualResetEventSlimList, so the
            // control keeps a reference to every instance it hands out.
            var newManualResetSlim = new ManualResetEventSlim(false);
            manualResetEventSlimList.Add(newManualResetSlim);

            return newManualResetSlim;
        }

        /// <summary>
        /// Asks the GoXam part manager to rebuild the node elements of the diagram view.
        /// </summary>
        public void TriggerRefresh()
        {
            componentDiagramView.PartManager.RebuildNodeElements();
        }

        /// <summary>
        /// The zoom control is refreshed on every visibility change, both when the view is shown
        /// and when it is hidden.
        /// </summary>
        private void OnComponentDiagramViewIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateZoomLevelConfigurationControl();
        }
    }
}
