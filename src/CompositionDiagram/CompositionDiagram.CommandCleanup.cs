/*
 * Detaches a composition diagram's commands from the shared bar items and keeps the ribbon check
 * states and node grouping in step with the diagram. RemoveCommands empties the local command
 * list, unbinds each command field from its bar item key through the BarKeeper and unhooks the
 * page-size click handlers; CleanUpCommands then has the command objects release their instances.
 * ReorganizeBoundaries rebuilds which boundary each node belongs to by collecting new SubGraphKey
 * values first and writing them back at the end. UpdateCommands reads grid, snap, print preview,
 * toolbar and paper settings back onto the check items, and it depends on paperFormats already
 * being set.
 */
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.GuiFoundation.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagram : UserControl, ICleanup, IDiagram
    {
        #region Private methods

        /// <summary>
        /// Unbinds this diagram from the bar items it shares with the rest of the application, so
        /// bar clicks no longer reach this instance's commands.
        /// </summary>
        private void RemoveCommands()
        {
            // The local command list is emptied before the BarKeeper calls, so nothing in this
            // class still refers to the commands while they are being unbound.
            commands.Clear();

            // Each call names the command field together with the bar item key it is bound to. The
            // BarKeeper needs both to remove that one binding.
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignBottomsCommand, BarItemKeys.DiagramAlignBottomBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignBottomsCommand, BarItemKeys.DiagramAlignBottomBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignLeftsCommand, BarItemKeys.DiagramAlignLeftBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignRightsCommand, BarItemKeys.DiagramAlignRightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alignTopsCommand, BarItemKeys.DiagramAlignTopBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(applyStyleCommand, BarItemKeys.DiagramApplyFormatBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(autoHeightCommand, BarItemKeys.DiagramAutoHeightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(autoLayoutCommand, BarItemKeys.DiagramAutoLayoutBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(connectionAutoLayoutCommand, BarItemKeys.DiagramAutoLayoutConnectionsBarButtonItem);
            // The distance rearrangement command is unbound from both the plain button and the
            // split button, because the same command object serves both items.
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portPrototypeDistanceRearrangementLayouterCommand, BarItemKeys.DiagramRearrangePortPositionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portPrototypeDistanceRearrangementLayouterCommand, BarItemKeys.DiagramRearrangePortPositionsBarSplitButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portPrototypeByTypeReorganizationLayouterCommand, BarItemKeys.DiagramReorganizePortsByTypeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portPrototypeByConnectorReorganizationLayouterCommand, BarItemKeys.DiagramReorganizePortsByConnectionBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(autoSizeCommand, BarItemKeys.DiagramAutoSizeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(autoWidthCommand, BarItemKeys.DiagramAutoWidthBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(bringForwardCommand, BarItemKeys.DiagramBringForwardBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(bringToTopCommand, BarItemKeys.DiagramBringToFrontBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(clearSelectionCommand, BarItemKeys.DiagramClearSelectionBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(copyCommand, BarItemKeys.CopyBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(copyStyleCommand, BarItemKeys.DiagramCopyFormatBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(deleteCommand, BarItemKeys.DeleteBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(horizontalSpaceLayoutCommand, BarItemKeys.DiagramSpaceAcrossBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(importDiagramXmlCommand, BarItemKeys.ImportDiagramBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(inPlacePrintPreviewCommand, BarItemKeys.DiagramInplacePrintPreviewBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(invertSelectionCommand, BarItemKeys.DiagramInvertSelectionBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(makeSameHeightsCommand, BarItemKeys.DiagramMakeSameHeightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(makeSameSizeCommand, BarItemKeys.DiagramMakeSameSizeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(makeSameWidthsCommand, BarItemKeys.DiagramMakeSameWidthBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(pasteAsLinkCommand, BarItemKeys.PasteAsLinkBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(pasteCommand, BarItemKeys.PasteBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(saveAsPngCommand, BarItemKeys.ExportDiagramAsPngBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(saveAsXmlCommand, BarItemKeys.ExportDiagramBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(saveAsXpsCommand, BarItemKeys.ExportDiagramAsXmlBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(selectAllCommand, BarItemKeys.DiagramSelectAllBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(selectByTypeCommand, BarItemKeys.DiagramSelectByTypeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(sendBackCommand, BarItemKeys.DiagramSendBackBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(sendToBottomCommand, BarItemKeys.DiagramSendToBottomBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showGridCommand, BarItemKeys.DiagramShowGridBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(snapToGridCommand, BarItemKeys.DiagramSnapGridBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(verticalSpaceLayoutCommand, BarItemKeys.DiagramSpaceDownBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(zoomToSelectionCommand, BarItemKeys.DiagramZoomSelectionBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(zoomTo100PercentCommand, BarItemKeys.DiagramZoom100BarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(zoomLevelConfigurationCommand, BarItemKeys.DiagramZoomTrackBarEditItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(fitToWindowCommand, BarItemKeys.DiagramZoomFitWindowBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(printCommand, BarItemKeys.DiagramPrintBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(printPreviewCommand, BarItemKeys.DiagramPrintPreviewBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(inPlacePrintPreviewCommand, BarItemKeys.DiagramInplacePrintPreviewBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(connectionModeCommand, BarItemKeys.DiagramConnectionModeBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showHideAllAuxiliaryElementsCommand, BarItemKeys.DiagramShowHideAllAuxiliaryElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showHideAllDelegationPortPrototypesCommand, BarItemKeys.DiagramShowHideAllDelegationPortsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showHideAllElementsCommand, BarItemKeys.DiagramShowHideAllElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showHideAllSwComponentPrototypesCommand, BarItemKeys.DiagramShowHideAllComponentsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showFilterDialogCommand, BarItemKeys.DiagramOpenShowHideDialogBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showHideAllConnectionsCommand, BarItemKeys.DiagramShowHideAllConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(hideSelectedElementsCommand, BarItemKeys.DiagramHideSelectedElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showDiagramToolbarCommand, BarItemKeys.ShowDiagramSearchBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(showParentDiagramsCommand, BarItemKeys.DiagramNavigateToParentBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portPrototypeByNameReorganizationLayouterCommand, BarItemKeys.DiagramReorganizePortsByNameBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(validateCommand, BarItemKeys.ValidateDiagramBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(validateSelectionCommand, BarItemKeys.ValidateSelectedDiagramElementBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(landscapePageSetupCommand, BarItemKeys.DiagramPageOrientationLandscapeBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(portraitPageSetupCommand, BarItemKeys.DiagramPageOrientationPortraitBarCheckItem);
            // alwaysSupportedCommand is unbound from the show/hide sub item, the menu that holds
            // the show/hide entries above.
            BarKeeperComponentAccess.BarKeeper.RemoveCommand(alwaysSupportedCommand, BarItemKeys.DiagramShowHideBarSubItem);

            // The page size sub item is looked up from the BarKeeper again and stored in
            // paperFormats, which UpdateCommands also reads. If the item is missing or is not a
            // BarSubItem, the field becomes null and no handlers are removed.
            paperFormats = BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageSizeBarSubItem) as BarSubItem;
            if (paperFormats != null)
            {
                // Only BarCheckItem entries get PageSizeItemItemClick removed. Any other item type
                // in the sub menu is skipped.
                foreach (var item in paperFormats.Items.OfType<BarCheckItem>())
                {
                    item.ItemClick -= PageSizeItemItemClick;
                }
            }
        }

        /// <summary>
        /// Calls CleanUpInstances on the listed command objects. This is separate from
        /// RemoveCommands, which only unbinds them from the bar items.
        /// </summary>
        private void CleanUpCommands()
        {
            alignBottomsCommand.CleanUpInstances();
            alignLeftsCommand.CleanUpInstances();
            alignRightsCommand.CleanUpInstances();
            alignTopsCommand.CleanUpInstances();
            applyStyleCommand.CleanUpInstances();
            autoHeightCommand.CleanUpInstances();
            autoLayoutCommand.CleanUpInstances();
            connectionAutoLayoutCommand.CleanUpInstances();
            connectPortsWizardCommand.CleanUpInstances();
            portPrototypeDistanceRearrangementLayouterCommand.CleanUpInstances();
            portPrototypeByTypeReorganizationLayouterCommand.CleanUpInstances();
            portPrototypeByConnectorReorganizationLayouterCommand.CleanUpInstances();
            autoSizeCommand.CleanUpInstances();
            autoWidthCommand.CleanUpInstances();
            bringForwardCommand.CleanUpInstances();
            bringToTopCommand.CleanUpInstances();
            clearSelectionCommand.CleanUpInstances();
            copyCommand.CleanUpInstances();
            copyStyleCommand.CleanUpInstances();
            deleteCommand.CleanUpInstances();
            horizontalSpaceLayoutCommand.CleanUpInstances();
            importDiagramXmlCommand.CleanUpInstances();
            inPlacePrintPreviewCommand.CleanUpInstances();
            invertSelectionCommand.CleanUpInstances();
            makeSameHeightsCommand.CleanUpInstances();
            makeSameSizeCommand.CleanUpInstances();
            makeSameWidthsCommand.CleanUpInstances();
            pasteAsLinkCommand.CleanUpInstances();
            pasteCommand.CleanUpInstances();
            printCommand.CleanUpInstances();
            printPreviewCommand.CleanUpInstances();
            saveAsPngCommand.CleanUpInstances();
            saveAsXmlCommand.CleanUpInstances();
            saveAsXpsCommand.CleanUpInstances();
            selectAllCommand.CleanUpInstances();
            selectByTypeCommand.CleanUpInstances();
            sendBackCommand.CleanUpInstances();
            sendToBottomCommand.CleanUpInstances();
            showGridCommand.CleanUpInstances();
            snapToGridCommand.CleanUpInstances();
            verticalSpaceLayoutCommand.CleanUpInstances();
            zoomToSelectionCommand.CleanUpInstances();
            zoomTo100PercentCommand.CleanUpInstances();
            zoomLevelConfigurationCommand.CleanUpInstances();
        }

        /// <summary>
        /// Recomputes the SubGraphKey of nodes from the boundaries that currently contain them. If
        /// no view is attached yet, there is nothing to regroup.
        /// </summary>
        private void ReorganizeBoundaries()
        {
            if (compositionDiagramView == null)
            {
                return;
            }

            // trans maps each node to the key it should end up with. A null value means the node
            // belongs to no boundary.
            var trans = new Dictionary<DiagramBaseNodeViewModel, string>();
            // Every node that currently has a key starts with null. Unless
            // CollectBoundaryChildElements changes or removes that entry, the node leaves its
            // boundary when the keys are written back.
            foreach (var seg in compositionDiagramView.NodesSource.OfType<DiagramBaseNodeViewModel>().Where(x => x.SubGraphKey != null))
            {
                trans[seg] = null;
            }

            // Boundaries are visited in ascending ZIndex order and all of them share the one
            // dictionary. For a node claimed by two boundaries, the one with the higher ZIndex is
            // handled last.
            foreach (var item in compositionDiagramView.NodesSource.OfType<BoundaryViewModel>().OrderBy(x => x.ZIndex))
            {
                CollectBoundaryChildElements(item, trans);
            }

            // Keys are applied only after every boundary has been visited. This method leaves each
            // node's old SubGraphKey in place during the collection loop.
            foreach (var v in trans)
            {
                var elm = v.Key;
                var value = v.Value;
                elm.SubGraphKey = value;
            }
        }

        /// <summary>
        /// With Ctrl held, the wheel changes the zoom in steps of one twentieth and the event is
        /// marked handled so the panel does not also scroll. With Shift held, vertical scrolling is
        /// switched off and the event is left unhandled.
        /// </summary>
        private void CompositionDiagramViewOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Delta > 0)
                {
                    // Zoom in converts the scale to twentieths, truncates and adds two. For
                    // example, scale 1.0 becomes 20, then 22, giving 1.1. From 1.07, the value
                    // 21.4 truncates to 21, then 23, giving 1.15.
                    var scaleFactor = (int)(compositionDiagramView.Panel.Scale * 20);
                    scaleFactor += 2;
                    compositionDiagramView.Panel.Scale = scaleFactor / 20.0;
                }
                else
                {
                    // Zoom out subtracts 0.02 before converting to twentieths and truncating, so
                    // the scale drops to the step below. For example, 1.0 becomes 19.6, truncated
                    // to 19, giving 0.95. From 1.1, the value 21.6 truncates to 21, giving 1.05.
                    var scaleFactor = (int)((compositionDiagramView.Panel.Scale - 0.02) * 20);
                    compositionDiagramView.Panel.Scale = scaleFactor / 20.0;
                }
                e.Handled = true;
            }

            // This check is separate from the Ctrl branch. It only matches when Shift is the sole
            // modifier, so Ctrl+Shift does neither.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                // CanVerticallyScroll is not set back to true in this handler.
                compositionDiagramView.Panel.CanVerticallyScroll = false;
            }
        }

        #endregion

        /// <summary>
        /// Pushes the current diagram and print settings onto the check items so the ribbon shows
        /// the active state. It only reads those settings and never changes them.
        /// </summary>
        public void UpdateCommands()
        {
            this.showGridCheckBarCheckItem.IsChecked = this.CompositionDiagramModel.ShowGrid;
            snapToGridBarCheckItem.IsChecked = Model.SnapToGrid;
            inPlacePrintPreviewBarCheckItem.IsChecked = PreviewingPrintManager.IsPreviewEnabled;
            // The search toolbar item counts as checked only when the toolbar is Visible. Hidden
            // and Collapsed both show as unchecked.
            showDiagramSearchBarCheckItem.IsChecked = diagramToolbar.Visibility == Visibility.Visible;
            // Landscape and portrait are set from the same Orientation value, so at most one of
            // the two is checked.
            landscapePageFormatBarCheckItem.IsChecked = paperSizeDefinition.Orientation == PaperOrientation.Landscape;
            portraitPageFormatBarCheckItem.IsChecked = paperSizeDefinition.Orientation == PaperOrientation.Portrait;
            // paperFormats must already be non-null here, since it is dereferenced without a
            // check. It is assigned in RemoveCommands.
            foreach (var item in paperFormats.Items.OfType<BarCheckItem>())
            {
                // Each page size item carries a PaperSizeDefinition in its Tag. An item is checked
                // when its ShortName equals the current definition's ShortName, so every item
                // sharing that name is checked. A Tag of another type makes the cast throw.
                item.IsChecked = paperSizeDefinition.ShortName == ((PaperSizeDefinition)item.Tag).ShortName;
            }
        }
    }
}
