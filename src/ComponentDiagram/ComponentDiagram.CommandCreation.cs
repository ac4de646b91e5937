/*
 * Connects the component diagram's view events to the application's shared bar commands. A right
 * mouse button release hit-tests the last mouse point and collects the selected ports and the
 * selected parts' data into one list. It then builds a context menu from that list and attaches
 * the menu to the view only if the menu has items. Changes to part or port selection push the new
 * state to the global selection and the history list. CreateCommands creates each diagram command,
 * registers it with the BarKeeper under a bar item key, caches several bar items in fields, and
 * refills the commands list.
 */
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;
using Northwoods.GoXam;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Interaction logic for ComponentDiagram.xaml
    /// </summary>
    internal partial class ComponentDiagram : UserControl, ICleanup, IDiagram
    {
        /// <summary>
        /// Handles the MouseRightButtonUp-event.
        /// </summary>
        private void ComponentDiagramViewOnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Holds the objects passed to the context menu, in this order: selected ports first,
            // then visible hideable part data, then part data that is not hideable.
            var selection = new List<object>();
            // Hit-tests at the last mouse point in model coordinates across all layers. The
            // identity selector and the always-true predicate accept any Visual, so the result is
            // null only when nothing at all is under the pointer.
            var visual = componentDiagramView.Panel
                                                .FindElementAt<Visual>(
                                                componentDiagramView.LastMousePointInModel,
                                                x => x,
                                                x => true,
                                                SearchLayers.All);

            // A right-click on empty canvas clears both the part selection and the port selection
            // before they are read below, so the menu is built from whatever selection remains
            // after clearing.
            if (visual == null)
            {
                componentDiagramView.ClearSelection();
                componentDiagramView.RemovePortSelection();
            }

            // Ports are added before part data, so port entries come first in the list the context
            // menu receives.
            if (componentDiagramView.SelectedPorts.Any())
            {
                selection.AddRange(componentDiagramView.SelectedPorts);
            }

            // Each selected part contributes its Data. An IHideable object is included only when
            // its IsVisible equals Visibility.Visible. Data that is not IHideable is always
            // included. For example, a visible hideable A, a collapsed hideable B and a plain
            // object C give [A, C]. All hideable entries are added before non-hideable ones,
            // whatever their order in the selection.
            if (componentDiagramView.SelectedParts.Any())
            {
                selection.AddRange(
                    componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IHideable>().Where(
                        x => x.IsVisible == Visibility.Visible));
                selection.AddRange(componentDiagramView.SelectedParts.Select(part => part.Data).Where(x => !(x is IHideable)));
            }
            // The model is cast with as, so the menu receives null if the view's model is not a
            // ComponentDiagramModel. The view and this diagram are passed as well.
            var contextMenu = new ComponentDiagramContextMenu(selection, componentDiagramView.Model as ComponentDiagramModel, componentDiagramView, this);
            var generateContextMenu = contextMenu.GenerateContextMenu();
            // The menu is rebuilt on every right-button release and replaces the previous one.
            // When it has no items, the view's ContextMenu is set to null so that no empty popup
            // appears.
            componentDiagramView.ContextMenu = generateContextMenu.Items.Count != 0 ? generateContextMenu : null;
        }

        /// <summary>
        /// Handles the PortSelectionChanged-event.
        /// </summary>
        private void ComponentDiagramViewOnPortSelectionChanged(object sender, EventArgs e)
        {
            // The global selection is updated before the history list.
            UpdateGlobalSelection();
            UpdateGlobalHistoryList();
        }

        /// <summary>
        /// Handles the SelectionChanged-event.
        /// </summary>
        private void ComponentDiagramViewOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Part selection changes trigger the same two updates, in the same order, as port
            // selection changes.
            UpdateGlobalSelection();
            UpdateGlobalHistoryList();
        }


        /// <summary>
        /// Creates and initializes the commands.
        /// </summary>
        private void CreateCommands()
        {
            // Empties the list before it is refilled at the end of the method, so a repeated call
            // does not leave the previous command instances in it.
            commands.Clear();

            // Each command receives this diagram and is then registered with the BarKeeper under
            // the key of the bar item it serves.
            alignBottomsCommand = new AlignBottomsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignBottomsCommand,
                BarItemKeys.DiagramAlignBottomBarButtonItem);
            alignLeftsCommand = new AlignLeftsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignLeftsCommand, BarItemKeys.DiagramAlignLeftBarButtonItem);
            alignRightsCommand = new AlignRightsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignRightsCommand,
                BarItemKeys.DiagramAlignRightBarButtonItem);
            alignTopsCommand = new AlignTopsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignTopsCommand, BarItemKeys.DiagramAlignTopBarButtonItem);
            applyStyleCommand = new ApplyStyleCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(applyStyleCommand,
                BarItemKeys.DiagramApplyFormatBarButtonItem);
            copyStyleCommand = new CopyStyleCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(copyStyleCommand, BarItemKeys.DiagramCopyFormatBarButtonItem);
            autoLayoutCommand = new AutoLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(autoLayoutCommand, BarItemKeys.DiagramAutoLayoutBarButtonItem);
            bringForwardCommand = new BringForwardCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(bringForwardCommand, BarItemKeys.DiagramBringForwardBarButtonItem);
            // The four z-order commands (bring forward, bring to top, send back, send to bottom)
            // also keep a reference to their own bar item, fetched with the same key they were
            // registered under.
            bringForwardCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramBringForwardBarButtonItem);
            bringToTopCommand = new BringToTopCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(bringToTopCommand, BarItemKeys.DiagramBringToFrontBarButtonItem);
            bringToTopCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramBringToFrontBarButtonItem);
            clearSelectionCommand = new ClearSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(clearSelectionCommand,
                BarItemKeys.DiagramClearSelectionBarButtonItem);
            copyCommand = new CopyCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(copyCommand, BarItemKeys.CopyBarButtonItem);
            deleteCommand = new DeleteCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(deleteCommand, BarItemKeys.DeleteBarButtonItem);
            horizontalSpaceLayoutCommand = new HorizontalSpaceLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(horizontalSpaceLayoutCommand,
                BarItemKeys.DiagramSpaceAcrossBarButtonItem);
            // The in-place print preview is registered under a check item key. Its BarCheckItem is
            // cached after the print commands.
            inPlacePrintPreviewCommand = new InPlacePrintPreviewCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(inPlacePrintPreviewCommand,
                BarItemKeys.DiagramInplacePrintPreviewBarCheckItem);
            makeSameHeightsCommand = new MakeSameHeightsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(makeSameHeightsCommand,
                BarItemKeys.DiagramMakeSameHeightBarButtonItem);
            makeSameSizeCommand = new MakeSameSizeCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(makeSameSizeCommand,
                BarItemKeys.DiagramMakeSameSizeBarButtonItem);
            makeSameWidthsCommand = new MakeSameWidthsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(makeSameWidthsCommand,
                BarItemKeys.DiagramMakeSameWidthBarButtonItem);
            printCommand = new PrintCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(printCommand, BarItemKeys.DiagramPrintBarButtonItem);
            printPreviewCommand = new PrintPreviewCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(printPreviewCommand,
                BarItemKeys.DiagramPrintPreviewBarButtonItem);
            // Cached as a BarCheckItem. The as cast yields null if no item exists for the key or
            // the item has another type.
            inPlacePrintPreviewBarCheckItem =
            BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramInplacePrintPreviewBarCheckItem) as
                BarCheckItem;
            // The XPS export command is registered under the ExportDiagramAsXmlBarButtonItem key.
            saveAsPngCommand = new SaveAsPngCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(saveAsPngCommand, BarItemKeys.ExportDiagramAsPngBarButtonItem);
            saveAsXpsCommand = new SaveAsXpsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(saveAsXpsCommand, BarItemKeys.ExportDiagramAsXmlBarButtonItem);
            selectAllCommand = new SelectAllCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(selectAllCommand, BarItemKeys.DiagramSelectAllBarButtonItem);
            sendBackCommand = new SendBackCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(sendBackCommand, BarItemKeys.DiagramSendBackBarButtonItem);
            sendBackCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSendBackBarButtonItem);
            sendToBottomCommand = new SendToBottomCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(sendToBottomCommand, BarItemKeys.DiagramSendToBottomBarButtonItem);
            sendToBottomCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSendToBottomBarButtonItem);
            // The show-grid check item is fetched after its command is registered and is cached in
            // a field.
            showGridCommand = new ShowGridCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(showGridCommand,
                BarItemKeys.DiagramShowGridBarCheckItem);
            showGridBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramShowGridBarCheckItem) as
                    BarCheckItem;
            // For snap-to-grid, the check item is fetched before the command is registered, the
            // reverse of the order used for show-grid.
            snapToGridCommand = new SnapToGridCommand(this);
            snapToGridBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSnapGridBarCheckItem) as
                    BarCheckItem;
            BarKeeperComponentAccess.BarKeeper.AddCommand(snapToGridCommand,
                BarItemKeys.DiagramSnapGridBarCheckItem);
            verticalSpaceLayoutCommand = new VerticalSpaceLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(verticalSpaceLayoutCommand,
                BarItemKeys.DiagramSpaceDownBarButtonItem);
            // The zoom commands: 100 percent, fit to window, zoom to selection, and the zoom level
            // configuration tied to the track bar edit item.
            zoomTo100PercentCommand = new ZoomTo100PercentCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(zoomTo100PercentCommand, BarItemKeys.DiagramZoom100BarButtonItem);
            fitToSizeCommand = new FitToSizeCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(fitToSizeCommand, BarItemKeys.DiagramZoomFitWindowBarButtonItem);
            zoomToSelectionCommand = new ZoomToSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(zoomToSelectionCommand,
                BarItemKeys.DiagramZoomSelectionBarButtonItem);
            zoomLevelConfigurationCommand = new ZoomLevelConfigurationCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(zoomLevelConfigurationCommand,
                BarItemKeys.DiagramZoomTrackBarEditItem);
            pasteCommand = new PasteCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(pasteCommand, BarItemKeys.PasteBarButtonItem);
            // The landscape and portrait commands are registered under separate check item keys.
            // Both check items are cached just below.
            landscapePageSetupCommand = new LandscapePageSetupCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(landscapePageSetupCommand,
                BarItemKeys.DiagramPageOrientationLandscapeBarCheckItem);
            portraitPageSetupCommand = new PortraitPageSetupCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(portraitPageSetupCommand,
                BarItemKeys.DiagramPageOrientationPortraitBarCheckItem);
            landscapePageFormatBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageOrientationLandscapeBarCheckItem) as
                    BarCheckItem;
            portraitPageFormatBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageOrientationPortraitBarCheckItem) as
                    BarCheckItem; 
            // Validate checks the whole diagram. Validate selection is registered under the key
            // for the selected diagram element.
            validateCommand = new ValidateCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(validateCommand,
                BarItemKeys.ValidateDiagramBarButtonItem);
            validateSelectionCommand = new ValidateSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(validateSelectionCommand,
                BarItemKeys.ValidateSelectedDiagramElementBarButtonItem);
            // The page size sub item is not bound to a command. Its child check items are wired to
            // a click handler further down.
            paperFormats =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageSizeBarSubItem) as
                    BarSubItem;
            // A single UnsupportedCommand instance, created without this diagram, is registered
            // under many bar item keys. It is never added to the commands list.
            unsupportedCommand = new UnsupportedCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramConnectionModeBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramConnectPortsWizardBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramAutoLayoutConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramSelectByTypeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.ShowDiagramSearchBarCheckItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramNavigateToParentBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
    BarItemKeys.DiagramAutoLayoutConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
    BarItemKeys.PasteAsLinkBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramRearrangePortPositionsBarSplitButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramShowHideAllAuxiliaryElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
              BarItemKeys.DiagramShowHideAllDelegationPortsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramShowHideAllElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramShowHideAllComponentsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramOpenShowHideDialogBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramShowHideAllConnectionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramHideSelectedElementsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramNavigateToParentBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramAutoHeightBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand, BarItemKeys.DiagramAutoWidthBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand, BarItemKeys.DiagramAutoSizeBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand, BarItemKeys.ImportDiagramBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand, BarItemKeys.ExportDiagramBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramShowHideBarSubItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(unsupportedCommand,
                BarItemKeys.DiagramInvertSelectionBarButtonItem);

            // Runs only if the sub item was found as a BarSubItem. Only children that are
            // BarCheckItems get the PageSizeItemItemClick handler; other child types are skipped.
            if (paperFormats != null)
            {
                foreach (BarCheckItem item in paperFormats.Items.OfType<BarCheckItem>())
                    item.ItemClick += PageSizeItemItemClick;
            }

            // The list holds the commands created above, in creation order, excluding the shared
            // unsupported command.
            commands.Add(alignBottomsCommand);
            commands.Add(alignLeftsCommand);
            commands.Add(alignRightsCommand);
            commands.Add(alignTopsCommand);
            commands.Add(applyStyleCommand);
            commands.Add(copyStyleCommand);
            commands.Add(autoLayoutCommand);
            commands.Add(bringForwardCommand);
            commands.Add(bringToTopCommand);
            commands.Add(clearSelectionCommand);
            commands.Add(copyCommand);
            commands.Add(deleteCommand);
            commands.Add(horizontalSpaceLayoutCommand);
            commands.Add(inPlacePrintPreviewCommand);
            commands.Add(makeSameHeightsCommand);
            commands.Add(makeSameSizeCommand);
            commands.Add(makeSameWidthsCommand);
            // The print and preview commands follow the sizing commands, matching the order in
            // which they were created and registered.
            commands.Add(printCommand);
            commands.Add(printPreviewCommand);
            commands.Add(saveAsPngCommand);
            commands.Add(saveAsXpsCommand);
            commands.Add(selectAllCommand);
            commands.Add(sendBackCommand);
            commands.Add(sendToBottomCommand);
            commands.Add(showGridCommand);
            commands.Add(snapToGridCommand);
            commands.Add(verticalSpaceLayoutCommand);
            commands.Add(zoomTo100PercentCommand);
            commands.Add(fitToSizeCommand);
            commands.Add(zoomToSelectionCommand);
            commands.Add(zoomLevelConfigurationCommand);
            // The paste and page orientation commands come after the zoom commands, as in the
            // registration order above.
            commands.Add(pasteCommand);
            commands.Add(landscapePageSetupCommand);
            commands.Add(portraitPageSetupCommand);
            // The two validation commands end the list.
            commands.Add(validateCommand);
            commands.Add(validateSelectionCommand);
        }
    }
}
