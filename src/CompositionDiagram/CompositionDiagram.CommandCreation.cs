/*
 * Builds the diagram's command set. Each command is constructed around this diagram, registered
 * with the shared BarKeeper under a BarItemKeys entry, and sometimes linked back to the bar item
 * that key resolves to. Check items, the page-size sub item and several bar item references are
 * cached in fields of this partial class. After registration, the page-size menu entries are wired
 * to a click handler. Then every diagram-bound command is appended to the `commands` list in one
 * block. Registering with BarKeeper and adding to `commands` are separate steps, so a command can
 * be in one and not the other.
 */
using System.Linq;
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    ///     Interaction logic for CompositionDiagram.xaml
    /// </summary>
    internal partial class CompositionDiagram : IDiagram
    {
        /// <summary>
        /// Creates, registers and collects every command, reaching the bar system only through
        /// BarKeeperComponentAccess.BarKeeper. Most commands follow the same pattern: construct,
        /// call AddCommand, then optionally call GetBarItem. Adding a command means repeating its
        /// registration here and also appending it in the list block at the end. If the second step
        /// is skipped, the command is registered but absent from `commands`.
        /// </summary>
        private void CreateCommands()
        {
            // Clearing first means a second run rebuilds `commands` from the new instances instead
            // of appending a second copy of every entry.
            commands.Clear();

            // Every command except the always-supported one near the end is handed this diagram in
            // its constructor.
            alignBottomsCommand = new AlignBottomsCommand(this);
            // AddCommand pairs a command instance with a BarItemKeys entry, and that key chooses
            // which bar item the command is bound to. The alignment, style and sizing commands
            // keep no bar item reference of their own.
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignBottomsCommand,
                BarItemKeys.DiagramAlignBottomBarButtonItem);

            alignLeftsCommand = new AlignLeftsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignLeftsCommand,
                BarItemKeys.DiagramAlignLeftBarButtonItem);

            alignRightsCommand = new AlignRightsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignRightsCommand,
                BarItemKeys.DiagramAlignRightBarButtonItem);

            alignTopsCommand = new AlignTopsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(alignTopsCommand,
                BarItemKeys.DiagramAlignTopBarButtonItem);

            applyStyleCommand = new ApplyStyleCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(applyStyleCommand,
                BarItemKeys.DiagramApplyFormatBarButtonItem);

            autoHeightCommand = new AutoHeightCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(autoHeightCommand,
                BarItemKeys.DiagramAutoHeightBarButtonItem);

            // Element layout and connection layout are two separate commands bound to two separate
            // keys.
            autoLayoutCommand = new AutoLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(autoLayoutCommand,
                BarItemKeys.DiagramAutoLayoutBarButtonItem);

            connectionAutoLayoutCommand = new ConnectionAutoLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(connectionAutoLayoutCommand,
                BarItemKeys.DiagramAutoLayoutConnectionsBarButtonItem);

            // The port rearrangement command is registered twice, once under the plain button key
            // and once under the split button key, so both items resolve to the same instance.
            portPrototypeDistanceRearrangementLayouterCommand =
                new PortPrototypeDistanceRearrangementLayouterCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(
                portPrototypeDistanceRearrangementLayouterCommand,
                BarItemKeys.DiagramRearrangePortPositionsBarButtonItem);
            BarKeeperComponentAccess.BarKeeper.AddCommand(
                portPrototypeDistanceRearrangementLayouterCommand,
                BarItemKeys.DiagramRearrangePortPositionsBarSplitButtonItem);
            // Only the plain button item is stored in BarItem, and it is fetched after AddCommand
            // has run for that key. The split button is bound through AddCommand alone.
            portPrototypeDistanceRearrangementLayouterCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramRearrangePortPositionsBarButtonItem);

            // The three port reorganization commands (by type, by name, by connector) each follow
            // the same construct, register and fetch steps, and each keeps its own button as
            // BarItem.
            portPrototypeByTypeReorganizationLayouterCommand =
                new PortPrototypeByTypeReorganizationLayouterCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(portPrototypeByTypeReorganizationLayouterCommand,
                BarItemKeys.DiagramReorganizePortsByTypeBarButtonItem);
            portPrototypeByTypeReorganizationLayouterCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramReorganizePortsByTypeBarButtonItem);

            portPrototypeByNameReorganizationLayouterCommand =
                new PortPrototypeByNameReorganizationLayouterCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(portPrototypeByNameReorganizationLayouterCommand,
                BarItemKeys.DiagramReorganizePortsByNameBarButtonItem);
            portPrototypeByNameReorganizationLayouterCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramReorganizePortsByNameBarButtonItem);

            portPrototypeByConnectorReorganizationLayouterCommand =
                new PortPrototypeByConnectorReorganizationLayouterCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(portPrototypeByConnectorReorganizationLayouterCommand,
                BarItemKeys.DiagramReorganizePortsByConnectionBarButtonItem);
            portPrototypeByConnectorReorganizationLayouterCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramReorganizePortsByConnectionBarButtonItem);

            autoSizeCommand = new AutoSizeCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(autoSizeCommand,
                BarItemKeys.DiagramAutoSizeBarButtonItem);

            autoWidthCommand = new AutoWidthCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(autoWidthCommand,
                BarItemKeys.DiagramAutoWidthBarButtonItem);

            // The z-order commands (forward, to top, back, to bottom) keep a reference to their
            // bar item in BarItem, unlike the alignment and sizing commands above.
            bringForwardCommand = new BringForwardCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(bringForwardCommand,
                BarItemKeys.DiagramBringForwardBarButtonItem);
            bringForwardCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramBringForwardBarButtonItem);

            // This command is bound to the BringToFront key. The key passed here decides the bar
            // item, whatever the field is called.
            bringToTopCommand = new BringToTopCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(bringToTopCommand,
                BarItemKeys.DiagramBringToFrontBarButtonItem);
            bringToTopCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramBringToFrontBarButtonItem);

            clearSelectionCommand = new ClearSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(clearSelectionCommand,
                BarItemKeys.DiagramClearSelectionBarButtonItem);

            // Copy is bound to the general CopyBarButtonItem key rather than a Diagram-prefixed
            // one, and the same holds for delete, paste and paste-as-link below.
            copyCommand = new CopyCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(copyCommand, BarItemKeys.CopyBarButtonItem);

            copyStyleCommand = new CopyStyleCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(copyStyleCommand,
                BarItemKeys.DiagramCopyFormatBarButtonItem);

            deleteCommand = new DeleteCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(deleteCommand, BarItemKeys.DeleteBarButtonItem);

            horizontalSpaceLayoutCommand = new HorizontalSpaceLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(horizontalSpaceLayoutCommand,
                BarItemKeys.DiagramSpaceAcrossBarButtonItem);

            importDiagramXmlCommand = new ImportDiagramXmlCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(importDiagramXmlCommand,
                BarItemKeys.ImportDiagramBarButtonItem);

            // For check items, the command is registered first. The item is then cast to
            // BarCheckItem and cached in a field of the diagram, instead of being assigned to the
            // command's BarItem.
            inPlacePrintPreviewCommand = new InPlacePrintPreviewCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(inPlacePrintPreviewCommand,
                BarItemKeys.DiagramInplacePrintPreviewBarCheckItem);
            // `as` yields null when the returned item is null or is not a BarCheckItem, so this
            // field can be null and no cast exception is raised here.
            inPlacePrintPreviewBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramInplacePrintPreviewBarCheckItem)
                as BarCheckItem;

            invertSelectionCommand = new InvertSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(invertSelectionCommand,
                BarItemKeys.DiagramInvertSelectionBarButtonItem);

            makeSameHeightsCommand = new MakeSameHeightsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(makeSameHeightsCommand,
                BarItemKeys.DiagramMakeSameHeightBarButtonItem);

            makeSameSizeCommand = new MakeSameSizeCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(makeSameSizeCommand,
                BarItemKeys.DiagramMakeSameSizeBarButtonItem);

            makeSameWidthsCommand = new MakeSameWidthsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(makeSameWidthsCommand,
                BarItemKeys.DiagramMakeSameWidthBarButtonItem);

            pasteAsLinkCommand = new PasteAsLinkCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(pasteAsLinkCommand,
                BarItemKeys.PasteAsLinkBarButtonItem);

            pasteCommand = new PasteCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(pasteCommand, BarItemKeys.PasteBarButtonItem);

            printCommand = new PrintCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(printCommand, BarItemKeys.DiagramPrintBarButtonItem);

            printPreviewCommand = new PrintPreviewCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(printPreviewCommand,
                BarItemKeys.DiagramPrintPreviewBarButtonItem);

            // The three export commands are registered without keeping any bar item reference.
            saveAsPngCommand = new SaveAsPngCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(saveAsPngCommand,
                BarItemKeys.ExportDiagramAsPngBarButtonItem);

            saveAsXmlCommand = new SaveAsXmlCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(saveAsXmlCommand,
                BarItemKeys.ExportDiagramBarButtonItem);

            saveAsXpsCommand = new SaveAsXpsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(saveAsXpsCommand,
                BarItemKeys.ExportDiagramAsXmlBarButtonItem);

            selectAllCommand = new SelectAllCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(selectAllCommand,
                BarItemKeys.DiagramSelectAllBarButtonItem);

            selectByTypeCommand = new SelectByTypeCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(selectByTypeCommand,
                BarItemKeys.DiagramSelectByTypeBarButtonItem);

            sendBackCommand = new SendBackCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(sendBackCommand,
                BarItemKeys.DiagramSendBackBarButtonItem);
            sendBackCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSendBackBarButtonItem);

            sendToBottomCommand = new SendToBottomCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(sendToBottomCommand,
                BarItemKeys.DiagramSendToBottomBarButtonItem);
            sendToBottomCommand.BarItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(
                    BarItemKeys.DiagramSendToBottomBarButtonItem);

            // Grid visibility is a check item and is cached in showGridCheckBarCheckItem. The cast
            // follows the same null rule as the print preview item.
            showGridCommand = new ShowGridCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(showGridCommand,
                BarItemKeys.DiagramShowGridBarCheckItem);
            showGridCheckBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramShowGridBarCheckItem) as
                    BarCheckItem;

            // Snapping is handled the same way, with its item cached in snapToGridBarCheckItem.
            snapToGridCommand = new SnapToGridCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(snapToGridCommand,
                BarItemKeys.DiagramSnapGridBarCheckItem);
            snapToGridBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSnapGridBarCheckItem) as
                    BarCheckItem;

            verticalSpaceLayoutCommand = new VerticalSpaceLayoutCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(verticalSpaceLayoutCommand,
                BarItemKeys.DiagramSpaceDownBarButtonItem);

            zoomToSelectionCommand = new ZoomToSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(zoomToSelectionCommand,
                BarItemKeys.DiagramZoomSelectionBarButtonItem);

            zoomTo100PercentCommand = new ZoomTo100PercentCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(zoomTo100PercentCommand,
                BarItemKeys.DiagramZoom100BarButtonItem);

            // The zoom level command is bound to a track bar edit item key rather than a button,
            // and no item reference is kept for it here.
            zoomLevelConfigurationCommand = new ZoomLevelConfigurationCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(zoomLevelConfigurationCommand,
                BarItemKeys.DiagramZoomTrackBarEditItem);

            fitToWindowCommand = new FitToWindowCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(fitToWindowCommand,
                BarItemKeys.DiagramZoomFitWindowBarButtonItem);

            // Connection mode is a check item, cached in connectionModeBarCheckItem, and that
            // field is null if the cast fails.
            connectionModeCommand = new ConnectionModeCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(connectionModeCommand,
                BarItemKeys.DiagramConnectionModeBarCheckItem);
            connectionModeBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramConnectionModeBarCheckItem)
                as BarCheckItem;

            connectPortsWizardCommand = new ConnectPortsWizardCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(connectPortsWizardCommand,
                BarItemKeys.DiagramConnectPortsWizardBarButtonItem);

            // diagram filter commands
            showHideAllAuxiliaryElementsCommand = new ShowHideAllAuxiliaryElementsCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramShowHideAllAuxiliaryElementsBarButtonItem));
            // The filter commands reverse the usual order. The bar item is looked up first and
            // passed to the constructor, and only then is the command registered under that same
            // key, so the constructor receives whatever GetBarItem returns before AddCommand runs
            // for that key.
            BarKeeperComponentAccess.BarKeeper.AddCommand(showHideAllAuxiliaryElementsCommand,
                BarItemKeys.DiagramShowHideAllAuxiliaryElementsBarButtonItem);

            // Delegation ports, all elements, components, the filter dialog, connections and
            // hide-selected all follow this lookup-then-register order.
            showHideAllDelegationPortPrototypesCommand = new ShowHideAllDelegationPortPrototypesCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramShowHideAllDelegationPortsBarButtonItem));
            BarKeeperComponentAccess.BarKeeper.AddCommand(showHideAllDelegationPortPrototypesCommand,
                BarItemKeys.DiagramShowHideAllDelegationPortsBarButtonItem);

            showHideAllElementsCommand = new ShowHideAllElementsCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramShowHideAllElementsBarButtonItem));
            BarKeeperComponentAccess.BarKeeper.AddCommand(showHideAllElementsCommand,
                BarItemKeys.DiagramShowHideAllElementsBarButtonItem);

            showHideAllSwComponentPrototypesCommand = new ShowHideAllSwComponentPrototypesCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramShowHideAllComponentsBarButtonItem));
            BarKeeperComponentAccess.BarKeeper.AddCommand(showHideAllSwComponentPrototypesCommand,
                BarItemKeys.DiagramShowHideAllComponentsBarButtonItem);

            showFilterDialogCommand = new ShowFilterDialogCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramOpenShowHideDialogBarButtonItem));
            BarKeeperComponentAccess.BarKeeper.AddCommand(showFilterDialogCommand,
                BarItemKeys.DiagramOpenShowHideDialogBarButtonItem);

            showHideAllConnectionsCommand = new ShowHideAllConnectionsCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramShowHideAllConnectionsBarButtonItem));
            BarKeeperComponentAccess.BarKeeper.AddCommand(showHideAllConnectionsCommand,
                BarItemKeys.DiagramShowHideAllConnectionsBarButtonItem);
            
            // Unlike the show/hide-all commands, hiding acts on the current selection, yet it is
            // wired identically through its own key.
            hideSelectedElementsCommand = new HideSelectedElementsCommand(this,
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys
                    .DiagramHideSelectedElementsBarButtonItem));
            BarKeeperComponentAccess.BarKeeper.AddCommand(hideSelectedElementsCommand,
                BarItemKeys.DiagramHideSelectedElementsBarButtonItem);
            
            // / diagram filter commands

            showDiagramToolbarCommand = new ShowDiagramToolbarCommand(this);
            // The search toolbar command is bound to ShowDiagramSearchBarCheckItem, and that check
            // item is cached in showDiagramSearchBarCheckItem after registration.
            BarKeeperComponentAccess.BarKeeper.AddCommand(showDiagramToolbarCommand,
                BarItemKeys.ShowDiagramSearchBarCheckItem);
            showDiagramSearchBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.ShowDiagramSearchBarCheckItem) as
                    BarCheckItem;

            // Navigation to parent diagrams is a plain button binding with no cached item.
            showParentDiagramsCommand = new ShowParentDiagramsCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(showParentDiagramsCommand,
                BarItemKeys.DiagramNavigateToParentBarButtonItem);

            // Validating the whole diagram and validating the selection are separate commands
            // bound to separate keys.
            validateCommand = new ValidateCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(validateCommand,
                BarItemKeys.ValidateDiagramBarButtonItem);

            validateSelectionCommand = new ValidateSelectionCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(validateSelectionCommand,
                BarItemKeys.ValidateSelectedDiagramElementBarButtonItem);

            // Both orientation commands are registered before either check item is fetched. The
            // two fetches that follow then cache the landscape and portrait items, each of which
            // may be null after the cast.
            landscapePageSetupCommand = new LandscapePageSetupCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(landscapePageSetupCommand,
                BarItemKeys.DiagramPageOrientationLandscapeBarCheckItem);

            portraitPageSetupCommand = new PortraitPageSetupCommand(this);
            BarKeeperComponentAccess.BarKeeper.AddCommand(portraitPageSetupCommand,
                BarItemKeys.DiagramPageOrientationPortraitBarCheckItem);

            landscapePageFormatBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageOrientationLandscapeBarCheckItem)
                as BarCheckItem;

            portraitPageFormatBarCheckItem =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageOrientationPortraitBarCheckItem)
                as BarCheckItem;

            // The page-size sub item is fetched with `as BarSubItem`, so paperFormats is null when
            // the item is missing or of another type. The null check below keeps the handler loop
            // from running in that case.
            paperFormats =
                BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramPageSizeBarSubItem) as BarSubItem;

            // This command is built without the diagram and is registered for the show/hide sub
            // item, but it is never added to `commands`. Anything that walks that list does not
            // see it.
            alwaysSupportedCommand = new AlwaysSupportedCommand();
            BarKeeperComponentAccess.BarKeeper.AddCommand(alwaysSupportedCommand,
                BarItemKeys.DiagramShowHideBarSubItem);

            // With paperFormats null, no page-size entry gets a click handler, and command
            // creation continues to the list block.
            if (paperFormats != null)
            {
                // OfType, from the System.Linq import, keeps only the BarCheckItem entries of the
                // sub item and skips entries of any other type.
                foreach (var paperFormat in paperFormats.Items.OfType<BarCheckItem>())
                {
                    // `+=` adds one subscription per run. If this method runs more than once, each
                    // page-size item gets PageSizeItemItemClick attached again and raises it once
                    // per subscription on every click.
                    paperFormat.ItemClick += PageSizeItemItemClick;
                }
            }

            // The list receives 60 commands in the same order they were created above. The
            // always-supported command is the only registered command left out.
            commands.Add(alignBottomsCommand);
            commands.Add(alignLeftsCommand);
            commands.Add(alignRightsCommand);
            commands.Add(alignTopsCommand);
            commands.Add(applyStyleCommand);
            commands.Add(autoHeightCommand);
            commands.Add(autoLayoutCommand);
            commands.Add(connectionAutoLayoutCommand);
            // All four port layouter commands enter the list once, even though the rearrangement
            // command was registered under two keys.
            commands.Add(portPrototypeDistanceRearrangementLayouterCommand);
            commands.Add(portPrototypeByTypeReorganizationLayouterCommand);
            commands.Add(portPrototypeByNameReorganizationLayouterCommand);
            commands.Add(portPrototypeByConnectorReorganizationLayouterCommand);
            commands.Add(autoSizeCommand);
            commands.Add(autoWidthCommand);
            // The z-order commands enter the list like the rest. Their BarItem references live on
            // the command objects, not in `commands`.
            commands.Add(bringForwardCommand);
            commands.Add(bringToTopCommand);
            commands.Add(clearSelectionCommand);
            commands.Add(copyCommand);
            commands.Add(copyStyleCommand);
            commands.Add(deleteCommand);
            commands.Add(horizontalSpaceLayoutCommand);
            commands.Add(importDiagramXmlCommand);
            commands.Add(inPlacePrintPreviewCommand);
            commands.Add(invertSelectionCommand);
            commands.Add(makeSameHeightsCommand);
            commands.Add(makeSameSizeCommand);
            commands.Add(makeSameWidthsCommand);
            commands.Add(pasteAsLinkCommand);
            commands.Add(pasteCommand);
            commands.Add(printCommand);
            commands.Add(printPreviewCommand);
            commands.Add(saveAsPngCommand);
            commands.Add(saveAsXmlCommand);
            commands.Add(saveAsXpsCommand);
            commands.Add(selectAllCommand);
            commands.Add(selectByTypeCommand);
            commands.Add(sendBackCommand);
            commands.Add(sendToBottomCommand);
            commands.Add(showGridCommand);
            commands.Add(snapToGridCommand);
            commands.Add(verticalSpaceLayoutCommand);
            commands.Add(zoomToSelectionCommand);
            commands.Add(zoomTo100PercentCommand);
            commands.Add(zoomLevelConfigurationCommand);
            commands.Add(fitToWindowCommand);
            commands.Add(connectionModeCommand);
            commands.Add(connectPortsWizardCommand);
            // The filter commands follow the connection wizard in the list, in the same order they
            // were registered.
            commands.Add(showHideAllAuxiliaryElementsCommand);
            commands.Add(showHideAllDelegationPortPrototypesCommand);
            commands.Add(showHideAllElementsCommand);
            commands.Add(showHideAllSwComponentPrototypesCommand);
            commands.Add(showFilterDialogCommand);
            commands.Add(showHideAllConnectionsCommand);
            commands.Add(hideSelectedElementsCommand);
            // The search toolbar command is listed here, but its cached check item is held only in
            // its field.
            commands.Add(showDiagramToolbarCommand);
            commands.Add(showParentDiagramsCommand);
            commands.Add(validateCommand);
            commands.Add(validateSelectionCommand);
            // The orientation commands close the list. Their check items and the paper format sub
            // item are cached in fields and are not list entries.
            commands.Add(landscapePageSetupCommand);
            commands.Add(portraitPageSetupCommand);
        }
    }
}
