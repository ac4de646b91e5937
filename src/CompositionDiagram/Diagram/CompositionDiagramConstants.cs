/*
 * Defines the fixed string keys and integer IDs that name the composition diagram's GUI commands,
 * menu items and toolbar items, plus a few other diagram settings. Commands, menu items and
 * toolbar items each get their own string set, so a menu entry, a toolbar button and the command
 * behind them are told apart by separate keys. The integer categories and menu IDs form nested
 * numeric ranges, with each top-level menu ID equal to its category value. The last members hold a
 * help ID, a file-dialog filter for diagram export and a connection-point minimum.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram
{
    /// <summary>
    /// All members are const, so each value is copied into every using site when that code is
    /// compiled; code built against an older value keeps it until it is recompiled.
    /// </summary>
    internal class CompositionDiagramConstants
    {
        /// <summary>
        /// Anything matching a command by name uses the string value, not the constant's
        /// identifier, so the comparison must reproduce the value exactly, including case.
        /// </summary>
        internal const string FilePrintPreviewGuiCommand = "FilePrintPreviewGuiCommand";
        internal const string FilePrintGuiCommand = "FilePrintGuiCommand";
        internal const string FilePageSetupGuiCommand = "FilePageSetupGuiCommand";
        internal const string EditCutGuiCommand = "EditCutGuiCommand";
        internal const string EditCopyGuiCommand = "EditCopyGuiCommand";
        internal const string EditPasteGuiCommand = "EditPasteGuiCommand";
        internal const string EditDeleteGuiCommand = "EditDeleteGuiCommand";
        internal const string EditSelectAllGuiCommand = "EditSelectAllGuiCommand";
        internal const string EditPasteAsLinkGuiCommand = "EditPasteAsLinkGuiCommand";
        internal const string ViewZoomInGuiCommand = "ViewZoomInGuiCommand";
        internal const string ViewZoomOutGuiCommand = "ViewZoomOutGuiCommand";
        internal const string ViewZoomTo100GuiCommand = "ViewZoomTo100GuiCommand";
        internal const string ViewZoomFitToWindowGuiCommand = "ViewZoomFitToWindowGuiCommand";
        internal const string DiagramSaveDiagramAsBitmapGuiCommand = "DiagramSaveDiagramAsBitmapGuiCommand";
        /// <summary>
        /// The value spells the format as "SVG" in upper case while the identifier uses "Svg"; only
        /// the value matters to a string match.
        /// </summary>
        internal const string DiagramSaveDiagramAsSvgGuiCommand = "DiagramSaveDiagramAsSVGGuiCommand";
        internal const string DiagramSaveDiagramAsXmlGuiCommand = "DiagramSaveDiagramAsXmlGuiCommand";
        /// <summary>
        /// The value puts "Import" first ("ImportDiagramGuiCommand") and does not begin with
        /// "Diagram" as its neighbours do, so a prefix search on "Diagram" would not find it.
        /// </summary>
        internal const string DiagramImportDiagram = "ImportDiagramGuiCommand";
        internal const string DiagramLocateInProjectExplorerGuiCommand = "DiagramLocateInProjectExplorerGuiCommand";
        internal const string DiagramElementsAddNewGuiCommand = "DiagramElementsAddNewGuiCommand";
        internal const string DiagramElementsAddFromLibraryGuiCommand = "DiagramElementsAddFromLibraryGuiCommand";
        internal const string DiagramElementsLocateInProjectExplorerGuiCommand = "DiagramElementsLocateInProjectExplorerGuiCommand";
        internal const string DiagramElementsPropertiesGuiCommand = "DiagramElementsPropertiesGuiCommand";
        internal const string DiagramAlignLeftsGuiCommand = "DiagramAlignLeftsGuiCommand";
        internal const string DiagramAlignRightsGuiCommand = "DiagramAlignRightsGuiCommand";
        internal const string DiagramAlignTopsGuiCommand = "DiagramAlignTopsGuiCommand";
        internal const string DiagramAlignBottomsGuiCommand = "DiagramAlignBottomsGuiCommand";
        internal const string DiagramMakeSameWidthGuiCommand = "DiagramMakeSameWidthGuiCommand";
        internal const string DiagramMakeSameHeightGuiCommand = "DiagramMakeSameHeightGuiCommand";
        internal const string DiagramMakeSameBothGuiCommand = "DiagramMakeSameBothGuiCommand";
        internal const string DiagramSpaceBetweenAcrossGuiCommand = "DiagramSpaceBetweenAcrossGuiCommand";
        internal const string DiagramSpaceBetweenDownGuiCommand = "DiagramSpaceBetweenDownGuiCommand";
        internal const string DiagramPropertiesGuiCommand = "DiagramPropertiesGuiCommand";
        internal const string DiagramAutoLayoutGuiCommand = "DiagramAutoLayoutGuiCommand";
        internal const string DiagramShowGridGuiCommand = "DiagramShowGridGuiCommand";
        internal const string DiagramSnapToGridGuiCommand = "DiagramSnapToGridGuiCommand";
        internal const string DiagramEdgeRoutingGuiCommand = "DiagramEdgeRoutingGuiCommand";
        internal const string TypePropertiesGuiCommand = "TypePropertiesGuiCommand";

        /// <summary>
        /// Category values leave wide gaps (10000, 40000, 70000, 200000), so IDs built inside one
        /// category stay below the next. For example, every File menu ID below lies between 10000
        /// and 40000.
        /// </summary>
        internal const int FileCategory = 10000;
        internal const int EditCategory = 40000;
        internal const int ViewCategory = 70000;
        internal const int DiagramCategory = 200000;


        /// <summary>
        /// Menu item keys are a separate namespace from the GUI command keys above. Parent entries
        /// such as FileMenuItem, ViewZoomMenuItem or DiagramAlignMenuItem have no command key of
        /// their own.
        /// </summary>
        internal const string FileMenuItem = "FileMenuItem";
        internal const string FilePrintPreviewMenuItem = "FilePrintPreviewMenuItem";
        internal const string FilePrintMenuItem = "FilePrintMenuItem";
        internal const string FilePageSetupMenuItem = "FilePageSetupMenuItem";

        internal const string EditMenuItem = "EditMenuItem";
        internal const string EditCutMenuItem = "EditCutMenuItem";
        internal const string EditCopyMenuItem = "EditCopyMenuItem";
        internal const string EditPasteMenuItem = "EditPasteMenuItem";
        internal const string EditDeleteMenuItem = "EditDeleteMenuItem";
        internal const string EditSelectAllMenuItem = "EditSelectAllMenuItem";

        internal const string ViewMenuItem = "ViewMenuItem";
        internal const string ViewZoomMenuItem = "ViewZoomMenuItem";
        internal const string ViewZoomInMenuItem = "ViewZoomInMenuItem";
        internal const string ViewZoomOutMenuItem = "ViewZoomOutMenuItem";
        internal const string ViewZoomTo100MenuItem = "ViewZoomTo100MenuItem";
        /// <summary>
        /// This value drops the "MenuItem" suffix, so it is "ViewZoomFitToWindow", not
        /// "ViewZoomFitToWindowMenuItem"; a lookup must use the value as written.
        /// </summary>
        internal const string ViewZoomFitToWindowMenuItem = "ViewZoomFitToWindow";

        internal const string DiagramMenuItem = "DiagramMenuItem";
        internal const string DiagramSaveDiagramAsMenuItem = "DiagramSaveDiagramAsMenuItem";
        internal const string DiagramSaveDiagramAsBitmapMenuItem = "DiagramSaveDiagramAsBitmapMenuItem";
        internal const string DiagramSaveDiagramAsSvgMenuItem = "DiagramSaveDiagramAsSVGMenuItem";
        internal const string DiagramLocateInProjectExplorerMenuItem = "DiagramLocateInProjectExplorerMenuItem";
        internal const string DiagramElementsMenuItem = "DiagramElementsMenuItem";
        internal const string DiagramElementsAddNewMenuItem = "DiagramElementsAddNewMenuItem";
        internal const string DiagramElementsAddFromLibraryMenuItem = "DiagramElementsAddFromLibraryMenuItem";
        internal const string DiagramElementsLocateInProjectExplorerMenuItem = "DiagramElementsLocateInProjectExplorerMenuItem";
        /// <summary>
        /// Like the fit-to-window entry, this value has no "MenuItem" suffix:
        /// "DiagramElementsProperties".
        /// </summary>
        internal const string DiagramElementsPropertiesMenuItem = "DiagramElementsProperties";
        internal const string DiagramAlignMenuItem = "DiagramAlignMenuItem";
        internal const string DiagramAlignLeftsMenuItem = "DiagramAlignLeftsMenuItem";
        internal const string DiagramAlignRightsMenuItem = "DiagramAlignRightsMenuItem";
        internal const string DiagramAlignTopsMenuItem = "DiagramAlignTopsMenuItem";
        internal const string DiagramAlignBottomsMenuItem = "DiagramAlignBottomsMenuItem";
        internal const string DiagramMakeSameMenuItem = "DiagramMakeSameMenuItem";
        internal const string DiagramMakeSameWidthMenuItem = "DiagramMakeSameWidthMenuItem";
        internal const string DiagramMakeSameHeightMenuItem = "DiagramMakeSameHeightMenuItem";
        /// <summary>
        /// The value is "DiagramMakeSameBoth" with no suffix. Its matching menu ID below is named
        /// DiagramMakeSameSizeMenuID, not "Both".
        /// </summary>
        internal const string DiagramMakeSameBothMenuItem = "DiagramMakeSameBoth";
        internal const string DiagramSpaceBetweenMenuItem = "DiagramSpaceBetweenMenuItem";
        internal const string DiagramSpaceBetweenAcrossMenuItem = "DiagramSpaceBetweenAcrossMenuItem";
        internal const string DiagramSpaceBetweenDownMenuItem = "DiagramSpaceBetweenDownMenuItem";
        internal const string DiagramEdgeRoutingMenuItem = "DiagramEdgeRoutingMenuItem";
        internal const string DiagramAutoLayoutMenuItem = "DiagramAutoLayoutMenuItem";
        internal const string DiagramShowGridMenuItem = "DiagramShowGridMenuItem";
        internal const string DiagramSnapToGridMenuItem = "DiagramSnapToGridMenuItem";

        /// <summary>
        /// FileMenuID equals FileCategory (10000). Its children rise in the order page setup, print
        /// preview, print (15800, 16000, 16400), all within the File range.
        /// </summary>
        internal const int FileMenuID = 10000;
        internal const int FilePageSetupMenuID = 15800;
        internal const int FilePrintPreviewMenuID = 16000;
        internal const int FilePrintMenuID = 16400;

        /// <summary>
        /// ViewMenuID equals ViewCategory (70000). Zoom commands sit in a sub-block: ViewZoomMenuID
        /// is 73000 and its four children count up from it in steps of 10 (73010 to 73040).
        /// </summary>
        internal const int ViewMenuID = 70000;
        internal const int ViewZoomMenuID = 73000;
        internal const int ViewZoomInMenuID = 73010;
        internal const int ViewZoomOutMenuID = 73020;
        internal const int ViewZoomTo100MenuID = 73030;
        internal const int ViewZoomFitToWindowMenuID = 73040;


        /// <summary>
        /// DiagramMenuID equals DiagramCategory (200000). Each sub-menu takes a thousand block,
        /// such as 201000 for Save As or 203000 for Elements, and its leaves step by 10 inside it.
        /// </summary>
        internal const int DiagramMenuID = 200000;
        /// <summary>
        /// For example, Save As Bitmap is 201010 and Save As SVG is 201020, both under the 201000
        /// Save As entry, which is under 200000.
        /// </summary>
        internal const int DiagramSaveAsMenuID = 201000;
        internal const int DiagramSaveDiagramAsBitmapMenuID = 201010;
        internal const int DiagramSaveDiagramAsSvgMenuID = 201020;
        internal const int DiagramLocateInProjectExplorerMenuID = 202000;
        internal const int DiagramElementsMenuID = 203000;
        internal const int DiagramElementsAddNewMenuID = 203010;
        internal const int DiagramElementsAddFromLibraryMenuID = 203020;
        internal const int DiagramElementsLocateInProjectExplorerMenuID = 203030;
        internal const int DiagramElementsPropertiesMenuID = 203040;
        internal const int DiagramAlignMenuID = 204000;
        internal const int DiagramAlignLeftsMenuID = 204010;
        internal const int DiagramAlignRightsMenuID = 204020;
        internal const int DiagramAlignTopsMenuID = 204030;
        internal const int DiagramAlignBottomsMenuID = 204040;
        /// <summary>
        /// Make Same uses the half-block 204500 inside the Align thousand (204000), so its children
        /// 204510 to 204530 stay clear of the align leaves 204010 to 204040.
        /// </summary>
        internal const int DiagramMakeSameMenuID = 204500;
        internal const int DiagramMakeSameWidthsMenuID = 204510;
        internal const int DiagramMakeSameHeightsMenuID = 204520;
        internal const int DiagramMakeSameSizeMenuID = 204530;
        internal const int DiagramSpaceBetweenMenuID = 205000;
        internal const int DiagramSpaceBetweenAcrossMenuID = 205010;
        internal const int DiagramSpaceBetweenDownMenuID = 205020;
        /// <summary>
        /// Auto layout, edge routing, show grid and snap to grid are single entries with no
        /// children, spaced at 206000, 206100, 206500 and 206900. Properties closes the Diagram
        /// range at 209000.
        /// </summary>
        internal const int DiagramAutoLayoutMenuID = 206000;
        internal const int DiagramEdgeRoutingMenuID = 206100;
        internal const int DiagramShowGridMenuID = 206500;
        internal const int DiagramSnapToGridMenuID = 206900;
        internal const int DiagramPropertiesMenuID = 209000;

        /// <summary>
        /// Toolbar names identify whole toolbars, and the item constants that follow identify
        /// buttons on them. Like the menu keys, these strings are kept apart from the command keys.
        /// </summary>
        internal const string FileToolbarName = "FileToolbar";
        /// <summary>
        /// These two File values write "ToolBarItem" with a capital B, while the Edit and View
        /// items below use "ToolbarItem". A case-sensitive match must use each value exactly as
        /// written.
        /// </summary>
        internal const string FilePrintPreviewToolbarItem = "FilePrintPreviewToolBarItem";
        internal const string FilePrintToolbarItem = "FilePrintToolBarItem";

        internal const string EditToolbarName = "EditToolbar";
        internal const string EditCopyToolbarItem = "EditCopyToolbarItem";
        internal const string EditCutToolbarItem = "EditCutToolbarItem";
        internal const string EditPasteToolbarItem = "EditPasteToolbarItem";
        internal const string EditDeleteToolbarItem = "EditDeleteToolbarItem";
        internal const string EditSelectAllToolbarItem = "EditSelectAllToolbarItem";

        internal const string ViewToolbarName = "ViewToolbar";
        internal const string ViewZoomInToolbarItem = "ViewZoomInToolbarItem";
        internal const string ViewZoomOutToolbarItem = "ViewZoomOutToolbarItem";
        internal const string ViewZoomTo100ToolbarItem = "ViewZoomTo100ToolbarItem";
        internal const string ViewZoomFitToWindowToolbarItem = "ViewZoomFitToWindowToolbarItem";

        internal const string DiagramToolbarName = "DiagramToolbar";
        /// <summary>
        /// All Diagram toolbar values use "ToolBarItem" with a capital B, even though most of the
        /// identifiers spell it "ToolbarItem".
        /// </summary>
        internal const string DiagramAlignLeftsToolbarItem = "DiagramAlignLeftsToolBarItem";
        internal const string DiagramAlignRightsToolbarItem = "DiagramAlignRightsToolBarItem";
        internal const string DiagramAlignBottomsToolbarItem = "DiagramAlignBottomsToolBarItem";
        internal const string DiagramAlignTopsToolbarItem = "DiagramAlignTopsToolBarItem";
        /// <summary>
        /// Both and Size are two separate toolbar keys with different values, though the Make Same
        /// menu has just one such entry (DiagramMakeSameBoth / DiagramMakeSameSizeMenuID).
        /// </summary>
        internal const string DiagramMakeSameBothToolbarItem = "DiagramMakeSameBothToolBarItem";
        internal const string DiagramMakeSameWidthToolbarItem = "DiagramMakeSameWidthToolBarItem";
        internal const string DiagramMakeSameHeightToolbarItem = "DiagramMakeSameHeightToolBarItem";
        internal const string DiagramMakeSameSizeToolbarItem = "DiagramMakeSameSizeToolBarItem";
        internal const string DiagramSpaceBetweenAcrossToolbarItem = "DiagramSpaceBetweenAcrossToolBarItem";
        internal const string DiagramSpaceBetweenDownToolbarItem = "DiagramSpaceBetweenDownToolBarItem";
        internal const string DiagramEdgeRoutingToolbarItem = "DiagramEdgeRoutingToolBarItem";
        internal const string DiagramAutoLayoutToolBarItem = "DiagramAutoLayoutToolBarItem";

        /// <summary>
        /// At 100 this help ID lies far below the lowest category value (10000), so it cannot
        /// coincide with any menu ID defined here.
        /// </summary>
        internal const int OpenCompositionDiagramHelpID = 100;

        /// <summary>
        /// Standard file-dialog filter format: description and pattern alternate, separated by '|'.
        /// This gives two choices: "Diagram XML file (*.diagram)" matching *.diagram, and "All
        /// files (*.*)" matching *.*.
        /// </summary>
        public const String DiagramExportDialogFilter = "Diagram XML file (*.diagram)|*.diagram|All files (*.*)|*.*";

        /// <summary>
        /// Int32 is the same type as int. The value is a fixed lower bound that any change must
        /// keep consistent with the code that reads it.
        /// </summary>
        internal const Int32 MinConnectionPoints = 6;
    }
}
