namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Constants.
    /// </summary>
    internal class CommonDiagramConstants
    {
        /// <summary>
        /// The unique name of this component.
        /// </summary>
        public const string ModuleName = "DiagramManager";

        /// <summary>
        /// The main module number of the DiagramManager component.
        /// </summary>
        public const int MainModuleNumber = 94;

        /// <summary>
        /// The submodule number of the DiagramManager component.
        /// </summary>
        public const int SubModuleNumber = 200;

        /// <summary>
        /// The scale of the diagram overview document.
        /// </summary>
        public const float DiagramOverviewDocScale = .125f; // 12.5%

        /// <summary>
        /// The height of the tabs.
        /// </summary>
        public const int TabHeight = 25;

        #region Used for registration of the Appearance menu item.

        /// <summary>
        /// The GUI command name for showing the DiagramConfigurationStyleDialog.
        /// </summary>
        public const string AppearanceGuiCommandName = "AppearanceGuiCommand";

        /// <summary>
        /// The menu item name for showing the DiagramConfigurationStyleDialog.
        /// </summary>
        public const string AppearanceMenuItemName = "AppearanceMenuItem";

        /// <summary>
        /// The context menu item identifier of the menu item for showing the DiagramConfigurationStyleDialog.
        /// </summary>
        public const int AppearanceContextMenuItemID = 750000;

        #endregion

        #region Used for registration of the Find menu item.

        /// <summary>
        /// The menu item name of the search functionality.
        /// </summary>
        public const string FindMenuItemName = "FindMenuItem";

        /// <summary>
        /// The context menu item identifier of the search functionality.
        /// </summary>
        public const int FindContextMenuItemID = 780000;
        
        /// <summary>
        /// The GUI command name for showing the FindDiagramForm.
        /// </summary>
        public const string FindDiagramsGuiCommandName = "FindDiagramsGuiCommand";

        /// <summary>
        /// The menu item name for showing the FindDiagramForm.
        /// </summary>
        public const string FindDiagramsMenuItemName = "FindDiagramsMenuItem";

        /// <summary>
        /// The context menu item identifier of the menu item for showing the FindDiagramForm.
        /// </summary>
        public const int FindDiagramsContextMenuItemID = 780500;

        /// <summary>
        /// The GUI command name for showing the FindDiagramElementForm.
        /// </summary>
        public const string FindElementsGuiCommandName = "FindElementsGuiCommand";

        /// <summary>
        /// The menu item name for showing the FindDiagramElementForm.
        /// </summary>
        public const string FindElementsMenuItemName = "FindElementsMenuItem";

        /// <summary>
        /// The context menu item identifier of the menu item for showing the FindDiagramElementForm.
        /// </summary>
        public const int FindElementsContextMenuItemID = 781000;

        /// <summary>
        /// The GUI command name for showing the FindDiagramPortForm.
        /// </summary>
        public const string FindPortsGuiCommandName = "FindPortsGuiCommand";

        /// <summary>
        /// The menu item name for showing the FindDiagramPortForm.
        /// </summary>
        public const string FindPortsMenuItemName = "FindPortsMenuItem";

        /// <summary>
        /// The context menu item identifier of the menu item for showing the FindDiagramPortForm.
        /// </summary>
        public const int FindPortsContextMenuItemID = 781500;

        #endregion

        #region Used for registration of the Library menu item.

        /// <summary>
        /// The menu item name to create/enable/disable/break library links.
        /// </summary>
        public const string LibraryMenuItemName = "LibraryMenuItem";

        /// <summary>
        /// The context menu item identifier of the menu item for handling library links.
        /// </summary>
        public const int LibraryContextMenuItemID = 550000;

        /// <summary>
        /// The GUI command name for creating a library link.
        /// </summary>
        public const string CreateLibraryLinkGuiCommandName = "CreateLibraryLinkGuiCommand";

        /// <summary>
        /// The menu item name for creating a library link.
        /// </summary>
        public const string CreateLibraryLinkMenuItemName = "CreateLibraryLinkMenuItem";

        /// <summary>
        /// The context menu item identifier for creating a library link.
        /// </summary>
        public const int CreateLibraryLinkContextMenuItemID = 550100;

        /// <summary>
        /// The GUI command name for enabling a library link.
        /// </summary>
        public const string EnableLibraryLinkGuiCommandName = "EnableLibraryLinkGuiCommand";

        /// <summary>
        /// The menu item name for enabling a library link.
        /// </summary>
        public const string EnableLibraryLinkMenuItemName = "EnableLibraryLinkMenuItem";

        /// <summary>
        /// The context menu item identifier for enabling a library link.
        /// </summary>
        public const int EnableLibraryLinkContextMenuItemID = 550300;

        /// <summary>
        /// The GUI command name for disabling a library link.
        /// </summary>
        public const string DisableLibraryLinkGuiCommandName = "DisableLibraryLinkGuiCommand";

        /// <summary>
        /// The menu item name for disabling a library link.
        /// </summary>
        public const string DisableLibraryLinkMenuItemName = "DisableLibraryLinkMenuItem";

        /// <summary>
        /// The context menu item identifier for disabling a library link.
        /// </summary>
        public const int DisableLibraryLinkContextMenuItemID = 550500;

        /// <summary>
        /// The GUI command name for breaking a library link.
        /// </summary>
        public const string BreakLibraryLinkGuiCommandName = "BreakLibraryLinkGuiCommand";

        /// <summary>
        /// The menu item name for breaking a library link.
        /// </summary>
        public const string BreakLibraryLinkMenuItemName = "BreakLibraryLinkMenuItem";

        /// <summary>
        /// The context menu item identifier for breaking a library link.
        /// </summary>
        public const int BreakLibraryLinkContextMenuItemID = 551000;

        #endregion

        #region Used for registration of the Locate menu item.

        /// <summary>
        /// The menu item name used for various locate tasks.
        /// </summary>
        public const string LocateMenuItemName = "LocateMenuItem";

        /// <summary>
        /// The context menu item identifier used for various locate tasks.
        /// </summary>
        public const int LocateContextMenuItemID = 560000;

        /// <summary>
        /// The GUI command name for locating in the Project Manager.
        /// </summary>
        public const string LocateInProjectManagerGuiCommandName = "LocateInProjectManagerGuiCommand";

        /// <summary>
        /// The menu item name for locating in the Project Manager.
        /// </summary>
        public const string LocateInProjectManagerMenuItemName = "LocateInProjectManagerMenuItem";

        /// <summary>
        /// The context menu item identifier for locating in the Project Manager.
        /// </summary>
        public const int LocateInProjectManagerContextMenuItemID = 560500;

        /// <summary>
        /// The GUI command name for locating types (CompConnect only).
        /// </summary>
        public const string LocateTypeGuiCommandName = "LocateTypeGuiCommand";

        /// <summary>
        /// The menu item name for locating types (CompConnect only).
        /// </summary>
        public const string LocateTypeMenuItemName = "LocateTypeMenuItem";

        /// <summary>
        /// The context menu item identifier for locating types (CompConnect only).
        /// </summary>
        public const int LocateTypeContextMenuItemID = 561000;

        /// <summary>
        /// The GUI command name for locating parts (CompConnect only).
        /// </summary>
        public const string LocatePartGuiCommandName = "LocatePartGuiCommand";

        /// <summary>
        /// The menu item name for locating parts (CompConnect only).
        /// </summary>
        public const string LocatePartMenuItemName = "LocatePartMenuItem";

        /// <summary>
        /// The context menu item identifier for locating parts (CompConnect only).
        /// </summary>
        public const int LocatePartContextMenuItemID = 561500;

        /// <summary>
        /// The GUI command name for locating in the Package Manager.
        /// </summary>
        public const string LocateInPackageManagerGuiCommandName = "LocateInPackageManagerGuiCommand";

        /// <summary>
        /// The menu item name for locating in the Package Manager.
        /// </summary>
        public const string LocateInPackageManagerMenuItemName = "LocateInPackageManagerMenuItem";

        /// <summary>
        /// The context menu item identifier for locating in the Package Manager.
        /// </summary>
        public const int LocateInPackageManagerContextMenuItemID = 562000;

        #endregion

        #region Used for registration of the Help menu item.

        /// <summary>
        /// The GUI command name for showing the help.
        /// </summary>
        public const string HelpGuiCommandName = "HelpGuiCommand";

        /// <summary>
        /// The menu item name for showing the help.
        /// </summary>
        public const string HelpMenuItemName = "HelpMenuItem";

        /// <summary>
        /// The context menu item identifier of the menu item for showing the help.
        /// </summary>
        public const int HelpContextMenuItemID = 960000;

        #endregion

        #region Ranges of the input parameters of the dialogs.

        /// <summary>
        /// Defines a border style with a solid line.
        /// </summary>
        public const int BorderStyleSolid = 0;

        /// <summary>
        /// Defines a border style with a dashed line.
        /// </summary>
        public const int BorderStyleDashed = 1;

        /// <summary>
        /// Defines a border style with a dotted line.
        /// </summary>
        public const int BorderStyleDotted = 2;

        /// <summary>
        /// The label alignment label alignment delegation port right.
        /// </summary>
        public const int LabelAlignmentDelegationPortRight = 0;

        /// <summary>
        /// The label alignment delegation port left.
        /// </summary>
        public const int LabelAlignmentDelegationPortLeft = 1;

        /// <summary>
        /// The label alignment delegation port top.
        /// </summary>
        public const int LabelAlignmentDelegationPortTop = 2;

        /// <summary>
        /// The label alignment delegation port bottom.
        /// </summary>
        public const int LabelAlignmentDelegationPortBottom = 3;

        /// <summary>
        /// The label alignment component center.
        /// </summary>
        public const int LabelAlignmentComponentCenter = 0;

        /// <summary>
        /// The label alignment component right.
        /// </summary>
        public const int LabelAlignmentComponentRight = 1;

        /// <summary>
        /// The label alignment component left.
        /// </summary>
        public const int LabelAlignmentComponentLeft = 2;

        /// <summary>
        /// The label alignment component top.
        /// </summary>
        public const int LabelAlignmentComponentTop = 3;

        /// <summary>
        /// The label alignment component bottom.
        /// </summary>
        public const int LabelAlignmentComponentBottom = 4;

        #endregion

        #region Help IDs

        /// <summary>
        /// Help ID for diagram search.
        /// </summary>
        public const int FindDiagramsHelpID = 0;

        /// <summary>
        /// Help ID of element search.
        /// </summary>
        public const int FindElementsHelpID = 1;

        /// <summary>
        /// Help ID of port search.
        /// </summary>
        public const int FindPortsHelpID = 2;

        /// <summary>
        /// Help ID of general diagram appearance dialog.
        /// </summary>
        public const int DiagramAppearanceHelpID = 3;

        /// <summary>
        /// Help ID of element appearance dialog.
        /// </summary>
        public const int ElementAppearanceHelpID = 4;

        /// <summary>
        /// Help ID of diagram overview window.
        /// </summary>
        public const int DiagramOverviewHelpID = 5;

        /// <summary>
        /// Help ID of toolbox.
        /// </summary>
        public const int ToolboxHelpID = 6;

        #endregion

        /// <summary>
        /// The default x-coordinate of a new element.
        /// </summary>
        public const float DefaultComponentXCoordinate = 250;

        /// <summary>
        /// The default y-coordinate of a new element.
        /// </summary>
        public const float DefaultComponentYCoordinate = 100;

        /// <summary>
        /// The default x-coordinate of a text.
        /// </summary>
        public const float DefaultTextXCoordinate = 250;

        /// <summary>
        /// The default y-coordinate of a text.
        /// </summary>
        public const float DefaultYTextCoordinate = 100;

        #region Font Constants
        /// <summary>
        /// The default font name.
        /// </summary>
        public const string DefaultFontName = "Microsoft Sans Serif";

        /// <summary>
        /// The default font size.
        /// </summary>
        public const float DefaultFontSize = 8.25f;
        #endregion

        #region Component Constants

        /// <summary>
        /// The default component in composition diagram width.
        /// </summary>
        public const float DefaultComponentInCompositionDiagramWidth = 100;

        /// <summary>
        /// The default text node width.
        /// </summary>
        public const float DefaultTextNodeWidth = 100;

        /// <summary>
        /// The default text node height.
        /// </summary>
        public const float DefaultTextNodeHeight = 75;

        /// <summary>
        /// The default component in composition diagram width if ports are existing.
        /// </summary>
        public const float DefaultComponentInCompositionDiagramWidthWithPorts = 150;

        /// <summary>
        /// The default component in composition diagram height.
        /// </summary>
        public const float DefaultComponentInCompositionDiagramHeight = 75;

        /// <summary>
        /// The combined composition width.
        /// </summary>
        public const float CombinedCompositionWidth = 120;

        /// <summary>
        /// The combined composition height.
        /// </summary>
        public const float CombinedCompositionHeight = 90;

        /// <summary>
        /// The default component in component diagram width.
        /// </summary>
        public const float DefaultComponentInComponentDiagramWidth = 200;

        /// <summary>
        /// The default component in component diagram width with ports.
        /// </summary>
        public const float DefaultComponentInComponentDiagramWidthWithPorts = 300;

        /// <summary>
        /// The default component in component diagram height.
        /// </summary>
        public const float DefaultComponentInComponentDiagramHeight = 240;

        /// <summary>
        /// The space between the port and the last port.
        /// </summary>
        public const float SpaceBetweenPortAndCorner = 15;

        /// <summary>
        /// The space between the right border of a component and the component name.
        /// </summary>
        public const float SpaceForComponentLabel = 20;

        /// <summary>
        /// The minimal width of a component.
        /// </summary>
        public const float MinimumComponentWidth = 40;

        /// <summary>
        /// The minimal height of a component.
        /// </summary>
        public const float MinimumComponentHeight = 40;

        /// <summary>
        /// The maximal width of a component.
        /// </summary>
        public const float MaximumComponentWidth = 100000;

        /// <summary>
        /// The maximal height of a component.
        /// </summary>
        public const float MaximumComponentHeight = 100000;

        /// <summary>
        /// The minimal empty space between two ports.
        /// </summary>
        public const float MinimumPortSpace = 20;

        /// <summary>
        /// The maximal space between two ports.
        /// </summary>
        public const float MaximumPortSpace = 92;

        /// <summary>
        /// The size of the line which is used for drawing a component.
        /// </summary>
        public const int ComponentPenSize = 1;

        /// <summary>
        /// The additional instantiation size factor.
        /// </summary>
        public const float AdditionalInstantiationSizeFactor = 1.5f;

        /// <summary>
        /// The default distance between assembly port and delegation port.
        /// </summary>
        public const float DefaultDistanceBetweenAssemblyPortAndDelegationPort = 40;

        /// <summary>
        /// The width of a port.
        /// </summary>
        public const float PortWidth = 10;

        /// <summary>
        /// The height of a port.
        /// </summary>
        public const float PortHeight = 10;

        /// <summary>
        /// The default color of a component.
        /// </summary>
        public static readonly Color DefaultComponentColor = Color.FromArgb(217, 223, 255);

        /// <summary>
        /// The default color of an adapter.
        /// </summary>
        public static readonly Color DefaultAdapterColor = Color.FromArgb(217, 223, 255);

        /// <summary>
        /// The default color of a composition.
        /// </summary>
        public static readonly Color DefaultCompositionColor = Color.FromArgb(166, 186, 255);

        /// <summary>
        /// The default color of a boundary.
        /// </summary>
        public static readonly Color DefaultBoundaryColor = Color.FromArgb(255, 255, 255);

        /// <summary>
        /// The default color of the boundary pen.
        /// </summary>
        public static readonly Color DefaultBoundaryPenColor = Color.FromArgb(0, 0, 0);

        /// <summary>
        /// The color of a calibration component.
        /// </summary>
        public static readonly Color DefaultCalibrationComponentColor = Color.FromArgb(255, 192, 128);

        /// <summary>
        /// The color of the label text of a element.
        /// </summary>
        public static readonly Color DefaultTextColor = Color.Black;

        /// <summary>
        /// The default position of a software component.
        /// </summary>
        public static readonly PointF DefaultSoftwareComponentPosition = new PointF(DefaultComponentXCoordinate, DefaultComponentYCoordinate);

        /// <summary>
        /// The default position of a boundary.
        /// </summary>
        public static readonly PointF DefaultBoundaryPosition = new PointF(DefaultComponentXCoordinate, DefaultComponentYCoordinate);

        /// <summary>
        /// The default position of a text node.
        /// </summary>
        public static readonly PointF DefaultTextNodePosition = new PointF(DefaultComponentXCoordinate, DefaultComponentYCoordinate);

        /// <summary>
        /// The default size of the figure of a software component.
        /// </summary>
        public static readonly SizeF DefaultSoftwareComponentFigureSize = new SizeF(DefaultComponentInCompositionDiagramWidth, DefaultComponentInCompositionDiagramHeight);

        /// <summary>
        /// The default size of a software component.
        /// </summary>
        public static readonly SizeF DefaultSoftwareComponentBoundsSize = new SizeF(DefaultComponentInCompositionDiagramWidth + PortWidth, DefaultComponentInCompositionDiagramHeight + PortHeight);

        /// <summary>
        /// The default size of an interface.
        /// </summary>
        public static readonly SizeF DefaultInterfaceSize = new SizeF(DefaultInterfaceWidth, DefaultInterfaceHeight);

        /// <summary>
        /// The default size of a boundary.
        /// </summary>
        public static readonly SizeF DefaultBoundarySize = new SizeF(DefaultComponentInCompositionDiagramWidth, DefaultComponentInCompositionDiagramHeight);

        /// <summary>
        /// The default size of a text node.
        /// </summary>
        public static readonly SizeF DefaultTextNodeSize = new SizeF(DefaultComponentInCompositionDiagramWidth, DefaultComponentInCompositionDiagramHeight);

        /// <summary>
        /// The default rectangle of a software component.
        /// </summary>
        public static readonly RectangleF DefaultSoftwareComponentRect = new RectangleF(DefaultSoftwareComponentPosition, DefaultSoftwareComponentFigureSize);

        /// <summary>
        /// The default rectangle of a boundary.
        /// </summary>
        public static readonly RectangleF DefaultBoundaryRect = new RectangleF(DefaultBoundaryPosition, DefaultBoundarySize);

        /// <summary>
        /// The default rectangle of a text notice.
        /// </summary>
        public static readonly RectangleF DefaultNoticeRect = new RectangleF(DefaultBoundaryPosition, DefaultBoundarySize);

        /// <summary>
        /// The default rectangle of a text node.
        /// </summary>
        public static readonly RectangleF DefaultTextRect = new RectangleF(DefaultTextNodePosition, DefaultTextNodeSize);

        /// <summary>
        /// The brush which is used to draw a figure which represents an unresolved component.
        /// </summary>
        public static readonly HatchBrush UnresolvedComponentBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Red, Color.AliceBlue);

        /// <summary>
        /// The brush to draw an unresolved interfaces.
        /// </summary>
        public static readonly HatchBrush UnresolvedInterfaceBrush = new HatchBrush(HatchStyle.SmallGrid, Color.Black, Color.Red);

        /// <summary>
        /// The default brush for drawing the figure of a software component.
        /// </summary>
        public static readonly SolidBrush DefaultSoftwareComponentBrush = new SolidBrush(DefaultComponentColor);

        /// <summary>
        /// The default brush for drawing the figure of a boundary.
        /// </summary>
        public static readonly SolidBrush DefaultBoundaryBrush = new SolidBrush(DefaultBoundaryColor);

        /// <summary>
        /// The default brush for drawing the figure of a border.
        /// </summary>
        public static readonly SolidBrush DefaultBoundaryBorderBrush = new SolidBrush(DefaultBoundaryPenColor);

        /// <summary>
        /// The default pen for drawing a boundary.
        /// </summary>
        public static readonly Pen DefaultBoundaryPen = new Pen(DefaultBoundaryBorderBrush);

        /// <summary>
        /// The default pen which is used for drawing the outline of a software component.
        /// </summary>
        public static readonly Pen DefaultSoftwareComponentPen = new Pen(Color.Black, ComponentPenSize);

        #endregion

        #region Interface Constants

        /// <summary>
        /// The default width of an interface.
        /// </summary>
        public const float DefaultInterfaceWidth = 180;

        /// <summary>
        /// The minimal width of an interface.
        /// </summary>
        public const float MinimumInterfaceWidth = 70;

        /// <summary>
        /// The maximal width of an interface.
        /// </summary>
        public const float MaximumInterfaceWidth = 10000;

        /// <summary>
        /// The default height of an interface.
        /// </summary>
        public const float DefaultInterfaceHeight = 16;

        /// <summary>
        /// The default distance between the interface end point and the port.
        /// </summary>
        public const float InitialInterfaceToPortDistance = 30;

        /// <summary>
        /// The initial interface to port angle.
        /// </summary>
        public const float InitialInterfaceToPortAngle = 0;

        /// <summary>
        /// The default color of an interface.
        /// </summary>
        public static readonly Color DefaultInterfaceColor = Color.FromArgb(236, 233, 216);

        /// <summary>
        /// The default color of a interface element.
        /// </summary>
        public static readonly Color DefaultInterfaceElementColor = Color.FromArgb(200, 200, 200);

        /// <summary>
        /// The interface handles position are initial on the outer border of the interface figure,
        /// relative to the interface position.
        /// </summary>
        public static readonly PointF RelativeHandlePosition = new PointF(1, 1);

        /// <summary>
        /// The color of the interface port connection which is used for conjugated
        /// interfaces
        /// </summary>
        public static readonly Color InterfaceConnectionColor = Color.FromArgb(InterfaceConnectionTransparency, Color.Black);

        /// <summary>
        /// The dash style of the interface port connector.
        /// </summary>
        public static readonly DashStyle InterfaceConnectionDashStyle = DashStyle.Dot;

        /// <summary>
        /// The default width of an icon of an interface.
        /// </summary>
        public const float InterfaceIconWidth = 16;

        /// <summary>
        /// The default height of an icon of an interface.
        /// </summary>
        public const float InterfaceIconHeight = 16;

        /// <summary>
        /// The space between the icon of an interface and the handle node.
        /// </summary>
        public const float SpaceBetweenInterfaceHandleAndIcon = 4;

        /// <summary>
        /// The space between the icon and the label of an interface.
        /// </summary>
        public const float SpaceBetweenIconAndLabel = 6;

        /// <summary>
        /// The border color of the interface node.
        /// </summary>
        public static readonly Color InterfaceBorderColor = Color.Gray;

        /// <summary>
        /// Size restriction for the interface label.
        /// </summary>
        public const float InterfaceLabelSizeRestriction = 50;

        /// <summary>
        /// The transparency of the interface connections.
        /// </summary>
        public const int InterfaceConnectionTransparency = 150;

        /// <summary>
        /// The left margin of the interface element list.
        /// </summary>
        public static readonly int InterfaceElementListLeftMargin = 12;

        /// <summary>
        /// The right margin of the interface element list.
        /// </summary>
        public static readonly int InterfaceElementListRightMargin = 5;

        /// <summary>
        /// The top margin of the interface element list.
        /// </summary>
        public static readonly int InterfaceElementListTopMargin = 1;

        /// <summary>
        /// The bottom margin of the interface element list.
        /// </summary>
        public static readonly int InterfaceElementListBottomMargin = 1;

        /// <summary>
        /// The indentation of an interface element which is a child of another element.
        /// </summary>
        public const float InterfaceChildIndentation = 16;

        /// <summary>
        /// The color of the label text of an interface.
        /// </summary>
        public static readonly Color InterfaceTextColor = Color.Black;

        /// <summary>
        /// The name of the font family, which is used for displaying the interface label.
        /// </summary>
        public const string InterfaceFontFamilyName = "Microsoft Sans Serif";

        /// <summary>
        /// The height of the interface font.
        /// </summary>
        public const float InterfaceFontSize = 8.25f;

        #region Collapsing handle

        /// <summary>
        /// Width of the collapsing handle.
        /// </summary>
        public const float CollapsingHandleWidth = 8;

        /// <summary>
        /// Height of the collapsing handle.
        /// </summary>
        public const float CollapsingHandleHeigtht = 8;

        /// <summary>
        /// The pen color of the collapsing handle rectangle.
        /// </summary>
        public static readonly Color CollapsingHandlePenColor = Color.DarkGray;

        /// <summary>
        /// The color of the gradient which is used to draw the collapsing handle.
        /// </summary>
        public static readonly Color CollapsingHandlePrimaryGradientColor = Color.White;

        /// <summary>
        /// The color of the gradient which is used to draw the collapsing handle.
        /// </summary>
        public static readonly Color CollapsingHandleSecondaryGradientColor = Color.DarkGray;

        /// <summary>
        /// The gradient mode used to draw the collapsing handle.
        /// </summary>
        public static readonly LinearGradientMode CollapsingHandleGradientMode = LinearGradientMode.ForwardDiagonal;

        #endregion

        #region Interface element

        /// <summary>
        /// The transparency of the interface element.
        /// </summary>
        public const int InterfaceElementTransparency = 180;

        /// <summary>
        /// The color of the interface element (lower).
        /// </summary>
        public static readonly Color PrimaryInterfaceElementColor = Color.FromArgb(InterfaceElementTransparency, Color.LightSteelBlue);

        /// <summary>
        /// The color of the interface element (upper).
        /// </summary>
        public static readonly Color SecondaryInterfaceElementColor = Color.FromArgb(InterfaceElementTransparency, Color.White);

        /// <summary>
        /// The text color of the interface element.
        /// </summary>
        public static readonly Color InterfaceElementTextColor = Color.Black;

        /// <summary>
        /// The width of an element icon.
        /// </summary>
        public const float InterfaceElementIconWidth = 16;

        /// <summary>
        /// The height of an element icon.
        /// </summary>
        public const float InterfaceElementIconHeight = 16;

        /// <summary>
        /// The size restriction of the interface element.
        /// </summary>
        public const float InterfaceElementLabelSizeRestriction = 60;

        /// <summary>
        /// The name of the font family, which is used for displaying the label of the element.
        /// </summary>
        public const string InterfaceElementFontFamilyName = "Microsoft Sans Serif";

        /// <summary>
        /// The height of the element font.
        /// </summary>
        public const float InterfaceElementFontSize = 8.25f;
        #endregion

        #endregion

        #region Text notice

        /// <summary>
        /// The default distance the text notice will get away from the component
        /// it discribes.
        /// </summary>
        public const float DefaultTextNoticeDistance = 50;

        /// <summary>
        /// The default color of a text notice.
        /// </summary>
        public static readonly Color DefaultTextNoticeBackgroundColor = Color.LemonChiffon;

        /// <summary>
        /// The default brush of a text notice.
        /// </summary>
        public static readonly SolidBrush DefaultTextNoticeBrush = new SolidBrush(DefaultTextNoticeBackgroundColor);

        /// <summary>
        /// The default pen of a text notice.
        /// </summary>
        public static readonly Pen DefaultTextNoticePen = new Pen(DefaultTextNoticeBrush);

        /// <summary>
        /// The default color of a free text notice.
        /// </summary>
        public static readonly Color DefaultFreeNoticeBackgroundColor = Color.FromArgb(0, 220, 220, 220);

        /// <summary>
        /// The default brush of a free text notice.
        /// </summary>
        public static readonly SolidBrush DefaultFreeNoticeBrush = new SolidBrush(DefaultFreeNoticeBackgroundColor);

        #endregion

        #region Size Restrictions

        /// <summary>
        /// The minimal size of a text element.
        /// </summary>
        public static readonly SizeF MinimumTextElementSize = new SizeF(50, 50);

        /// <summary>
        /// The maximal size of a text element.
        /// </summary>
        public static readonly SizeF MaximumTextElementSize = new SizeF(10000, 10000);

        /// <summary>
        /// The minimal size of a boundary.
        /// </summary>
        public static readonly SizeF MinimumBoundarySize = new SizeF(50, 50);

        /// <summary>
        /// The maximal size of boundary.
        /// </summary>
        public static readonly SizeF MaximumBoundarySize = new SizeF(10000, 10000);

        #endregion

        #region Other constants for diagram edit mask

        /// <summary>
        /// The maximal text length which is allowed in diagram.
        /// </summary>
        public const int MaximumTextLength = 4000;

        #endregion

        #region Offset used for converting

        /// <summary>
        /// The x offset after convert.
        /// </summary>
        public const float XOffsetAfterConvert = 100;

        /// <summary>
        /// The y offset after convert.
        /// </summary>
        public const float YOffsetAfterConvert = 100;

        #endregion

        #region Boundary constants

        /// <summary>
        /// The default caption of a boundary.
        /// </summary>
        public const string DefaultBoundaryCaption = "New Boundary";

        /// <summary>
        /// The maximal caption length of a boundary.
        /// </summary>
        public const int MaximumBoundaryCaptionLength = 50;

        #endregion

        #region Constants for diagram appearance dialog

        /// <summary>
        /// The minimal grid size.
        /// </summary>
        public const float MinimumGridSize = 5;

        /// <summary>
        /// The maximal grid size.
        /// </summary>
        public const float MaximumGridSize = 100;

        /// <summary>
        /// The minimal zoom factor.
        /// </summary>
        public const float MinimumZoomFactor = 0.25f;

        /// <summary>
        /// The maximal zoom factor.
        /// </summary>
        public const float MaximumZoomFactor = 5;
        #endregion

        /// <summary>
        /// The Tooltip text of new objects after they have been dropped.
        /// </summary>
        public const string DefaultText = "Insert text here";

        #region Constants for placement of connected elements

        /// <summary>
        /// The default distance between the a software component and an element 
        /// connected to its interface.
        /// </summary>
        public const float ConnectedElementDistanceToSoftwareComponent = 60;

        /// <summary>
        /// The default distance between the a port and an element connected 
        /// to its interface.
        /// </summary>
        public const float ConnectedElementDistanceToDelegationPort = 80;

        /// <summary>
        /// The default distance between the connected elements.
        /// </summary>
        public const float ConnectedElementsDelta = 40;

        #endregion

        #region Constants for tooltip generation

        /// <summary>
        /// The first tooltip line counter.
        /// </summary>
        public const int FirstToolTipLineNumber = 1;

        /// <summary>
        /// The indentation used in tooltips.
        /// </summary>
        public const string TooltipIndentation = "   ";

        /// <summary>
        /// The line feed string used in the interface toolbox.
        /// </summary>
        public const string LineFeed = "\n";

        #endregion
    }
}
