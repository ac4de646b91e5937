/*
 * Adds the component diagram's entries to the application's main menu. Create first checks that
 * the owning part, its bar keeper, the bar keeper's menu, the item collection and the part's
 * command set are all present. It then asks the item collection to create or get each main menu,
 * drop-down and command item by a string key and a numeric value. Each command item is bound to
 * one command from the part's ComponentDiagramGuiCommands. The grid, snap and auto-layout items
 * are kept in fields for callers, so Create must run after the part has its bar keeper and
 * commands.
 */
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
    /// <summary>
    /// Besides the owning part, an instance holds only the three item references that Create fills
    /// in.
    /// </summary>
    internal class ComponentDiagramMenu
    {
        #region Construction and Initialization

        /// <summary>
        /// Provides this persisted menu to the main menu.
        /// </summary>
        internal ComponentDiagramMenu(DiagramManagerPart diagramManagerPart)
        {
            // The part is stored without a check, so a null part does not throw here. Create then
            // returns at its first guard and builds nothing.
            this.diagramManagerPart = diagramManagerPart;
        }

        private readonly DiagramManagerPart diagramManagerPart;

        #endregion

        #region Properties

        /// <summary>
        /// Create reads the bar keeper and the command set through this property on every access,
        /// rather than through the field.
        /// </summary>
        internal DiagramManagerPart DiagramManagerPart
        {
            get { return diagramManagerPart; }
        }

        /// <summary>
        /// This is null until Create has run past both guards. Callers that read it earlier, or
        /// after an early return, get null.
        /// </summary>
        internal IStandardMenuItem ShowGridMenuItem
        {
            get { return showGridMenuItem; }
        }

        internal IStandardMenuItem SnapToGridMenuItem
        {
            get { return snapToGridMenuItem; }
        }

        internal IStandardMenuItem AutoLayoutMenuItem
        {
            get { return autoLayoutMenuItem; }
        }

        #endregion

        #region Menu

        /// <summary>
        /// Create the effective menu.
        /// </summary>
        internal void Create()
        {
            // Every dependency is checked before the first item is made. If any link is missing,
            // no item is created at all, rather than leaving a half-built menu.
            if (DiagramManagerPart == null || DiagramManagerPart.RpBarKeeper == null ||
                DiagramManagerPart.ComponentDiagramGuiCommands == null ||
                DiagramManagerPart.RpBarKeeper.Menu == null)
            {
                return;
            }

            IMenuItems menuItems = DiagramManagerPart.RpBarKeeper.Menu.MenuItems;
            // This is a second guard, still before any item exists. It keeps a menu without an
            // item collection from producing a partial menu.
            if (menuItems == null)
            {
                return;
            }

            // "File" main menu
            menuItems.CreateOrGetMainMenuItem("FileMenuItem", ComponentDiagramResources.FileCaption, 10000);

            // The shown values follow a nesting pattern. A main menu owns the range up to the next
            // main menu: File is 10000, Edit 40000, View 70000 and Diagram 200000. Its items take
            // values inside that range, here 15800 to 16400 for File. A new item should keep to
            // its parent's range.
            IStandardMenuItem pageSetupMenuItem =
                menuItems.CreateOrGetStandardMenuItem("FilePageSetupMenuItem", 15800,
                                                      DiagramManagerPart.ComponentDiagramGuiCommands.
                                                          PageSetupGuiCommand);
            // Page setup starts a new group inside File. Print preview and print follow it in the
            // same group.
            pageSetupMenuItem.BeginGroup = true;
            menuItems.CreateOrGetStandardMenuItem("FilePrintPreviewMenuItem", 16000,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      PrintPreviewGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("FilePrintMenuItem", 16400,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      PrintGuiCommand);
            // "Edit" main menu
            menuItems.CreateOrGetMainMenuItem("EditMenuItem", ComponentDiagramResources.EditCaption, 40000);

            // Copy is created before Cut but has the higher value, 42400 against 42000. The call
            // order therefore does not match the numeric order.
            menuItems.CreateOrGetStandardMenuItem("EditCopyMenuItem", 42400,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      CopyGuiCommand);
            IStandardMenuItem cutMenuItem = menuItems.CreateOrGetStandardMenuItem("EditCutMenuItem", 42000,
                                                                                  DiagramManagerPart.
                                                                                      ComponentDiagramGuiCommands.
                                                                                      CutGuiCommand);
            // Cut has the lowest value in Edit at 42000, and it is the Edit item marked to begin a
            // group.
            cutMenuItem.BeginGroup = true;
            menuItems.CreateOrGetStandardMenuItem("EditPasteMenuItem", 42800,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      PasteGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("EditDeleteMenuItem", 43200,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      DeleteGuiCommand);
            // Select all, at 46000, sits well above delete at 43200.
            IStandardMenuItem selectAllMenuItem = menuItems.CreateOrGetStandardMenuItem("EditSelectAllMenuItem", 46000,
                                                                                        DiagramManagerPart.
                                                                                            ComponentDiagramGuiCommands
                                                                                            .SelectAllGuiCommand);
            // Marking select all as a new group sets it apart from the clipboard and delete items
            // above it.
            selectAllMenuItem.BeginGroup = true;
            // "View" main menu
            menuItems.CreateOrGetMainMenuItem("ViewMenuItem", ComponentDiagramResources.ViewCaption, 70000);

            // A drop-down's items take values just above its own. Zoom is 73000, and its four
            // items use 73010 to 73040 in steps of ten.
            menuItems.CreateOrGetDropDownMenuItem("ViewZoomMenuItem", ComponentDiagramResources.ZoomCaption, 73000);
            menuItems.CreateOrGetStandardMenuItem("ViewZoomInMenuItem", 73010,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      ZoomInGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("ViewZoomOutMenuItem", 73020,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      ZoomOutGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("ViewZoomTo100MenuItem", 73030,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      ZoomTo100GuiCommand);
            menuItems.CreateOrGetStandardMenuItem("ViewZoomFitToWindow", 73040,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      FitToWindowGuiCommand);
            // "Diagram" main menu
            menuItems.CreateOrGetMainMenuItem("DiagramMenuItem", ComponentDiagramResources.DiagramMenuCaption,
                                              200000);

            // Save-as follows the same pattern. Its bitmap and SVG items use 201010 and 201020
            // under 201000.
            menuItems.CreateOrGetDropDownMenuItem("DiagramSaveDiagramAsMenuItem",
                                                  ComponentDiagramResources.SaveDiagramAsCaption, 201000);
            menuItems.CreateOrGetStandardMenuItem("DiagramSaveDiagramAsBitmapMenuItem", 201010,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      SaveDiagramAsBitmapGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramSaveDiagramAsSVGMenuItem", 201020,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      SaveDiagramAsSvgGuiCommand);
            // The returned align drop-down is kept only long enough to mark it as the start of a
            // group. Its four items use 204010 to 204040.
            IDropDownMenuItem alignElementsMenuItem = menuItems.CreateOrGetDropDownMenuItem("DiagramAlignMenuItem",
                                                                                            ComponentDiagramResources.
                                                                                                AlignCaption, 204000);
            alignElementsMenuItem.BeginGroup = true;
            menuItems.CreateOrGetStandardMenuItem("DiagramAlignLeftsMenuItem", 204010,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      AlignLeftsGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramAlignRightsMenuItem", 204020,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      AlignRightsGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramAlignTopsMenuItem", 204030,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      AlignTopsGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramAlignBottomsMenuItem", 204040,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      AlignBottomsGuiCommand);

            // The make-same drop-down at 204500 owns the values 204510 to 204530.
            menuItems.CreateOrGetDropDownMenuItem("DiagramMakeSameMenuItem", ComponentDiagramResources.MakeSameCaption,
                                                  204500);
            // Height is created first but uses 204520, while width, created next, uses 204510.
            // Both stay inside the parent's range regardless of call order.
            menuItems.CreateOrGetStandardMenuItem("DiagramMakeSameHeightMenuItem", 204520,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      MakeSameHeightsGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramMakeSameWidthMenuItem", 204510,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      MakeSameWidthsGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramMakeSameBoth", 204530,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      MakeSameSizeGuiCommand);

            // Space-between at 205000 holds across at 205010 and down at 205020.
            menuItems.CreateOrGetDropDownMenuItem("DiagramSpaceBetweenMenuItem",
                                                  ComponentDiagramResources.SpaceBetweenCaption, 205000);
            menuItems.CreateOrGetStandardMenuItem("DiagramSpaceBetweenAcrossMenuItem", 205010,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      SpaceBetweenAcrossGuiCommand);
            menuItems.CreateOrGetStandardMenuItem("DiagramSpaceBetweenDownMenuItem", 205020,
                                                  DiagramManagerPart.ComponentDiagramGuiCommands.
                                                      SpaceBetweenDownGuiCommand);
            // Auto layout has no drop-down parent, at 206000. It is stored in a field so that
            // AutoLayoutMenuItem can hand it to callers.
            autoLayoutMenuItem = menuItems.CreateOrGetStandardMenuItem("DiagramAutoLayoutMenuItem", 206000,
                                                                       DiagramManagerPart.ComponentDiagramGuiCommands
                                                                           .AutoLayoutGuiCommand);

            // The show-grid item is stored for ShowGridMenuItem.
            showGridMenuItem = menuItems.CreateOrGetStandardMenuItem("DiagramShowGridMenuItem", 206500,
                                                                     DiagramManagerPart.ComponentDiagramGuiCommands.
                                                                         ShowGridGuiCommand);
            // Marking show grid as a new group separates the grid items from the layout items
            // before them.
            showGridMenuItem.BeginGroup = true;
            // Snap to grid, at 206900, is the last item created. It is stored for
            // SnapToGridMenuItem.
            snapToGridMenuItem = menuItems.CreateOrGetStandardMenuItem("DiagramSnapToGridMenuItem", 206900,
                                                                       DiagramManagerPart.ComponentDiagramGuiCommands.
                                                                           SnapToGridGuiCommand);
        }

        #endregion

        #region Members

        /// <summary>
        /// These three fields are assigned only near the end of Create. They stay null when either
        /// guard returns early.
        /// </summary>
        private IStandardMenuItem showGridMenuItem;
        private IStandardMenuItem snapToGridMenuItem;
        private IStandardMenuItem autoLayoutMenuItem;

        #endregion
    }
}
