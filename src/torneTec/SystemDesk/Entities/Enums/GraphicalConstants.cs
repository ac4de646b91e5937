using System.Drawing.Drawing2D;
using System.Drawing;

namespace torneTec.SystemDesk.Entities.Enums
{
  /// <summary>
  /// Shared layout, size, color and drawing defaults for diagrams, in float diagram units. The
  /// const fields are folded in at compile time, so their order in this file does not matter. The
  /// static readonly fields are initialized in textual order, though. DefaultSoftwareComponentRect,
  /// DefaultTextRect, DefaultBoundaryRect and DefaultNoticeRect must stay below the points and
  /// sizes they are built from; otherwise they would read default values (0, 0 and an empty size).
  /// The Pen and SolidBrush fields are single instances shared by every caller. Disposing or
  /// changing one, for example setting a pen's width, affects all later drawing that uses it.
  /// </summary>
  public static class GraphicalConstants
  {
    #region Element positions

    /// <summary>
    /// The default position (X) of graphical elements in diagrams.
    /// </summary>
    public const float DefaultComponentXCoordinate = 250;

    /// <summary>
    /// The default position (Y) of cgraphical elements in diagrams.
    /// </summary>
    public const float DefaultComponentYCoordinate = 100;

    /// <summary>
    /// The default position X of text elements in diagrams.
    /// </summary>
    public const float DefaultTextXCoordinate = 250;

    /// <summary>
    /// The default position Y of text elements in diagrams.
    /// </summary>
    public const float DefaultYTextCoordinate = 100;

    /// <summary>
    /// The default position of software components in diagrams.
    /// </summary>
    public static readonly PointF DefaultSoftwareComponentPosition = new PointF(DefaultComponentXCoordinate, DefaultComponentYCoordinate);

    /// <summary>
    /// The default position of text elements in diagrams.
    /// </summary>
    public static readonly PointF DefaultTextNodePosition = new PointF(DefaultTextXCoordinate, DefaultYTextCoordinate);

    #endregion Component positions

    #region Element sizes

    /// <summary>
    /// The default font name for labels.
    /// </summary>
    public const string DefaultFontName = "Microsoft Sans Serif";

    /// <summary>
    /// The default font size for labels.
    /// </summary>
    public const float DefaultFontSize = 8;

    /// <summary>
    /// The default width of software components in composition diagrams.
    /// </summary>
    public const float DefaultComponentInCompositionDiagramWidth = 100;

    /// <summary>
    /// The default width of text elements in Diagrams.
    /// </summary>
    public const float DefaultTextNodeWidth = 100;

    /// <summary>
    /// The default height of text elements in Diagrams.
    /// </summary>
    public const float DefaultTextNodeHeight = 75;

    /// <summary>
    /// Width variant named for components with ports in composition diagrams. It is 50 units wider
    /// than the plain default of 100 and keeps the same default height of 75.
    /// </summary>
    public const float DefaultComponentInCompositionDiagramWidthWithPorts = 150;

    /// <summary>
    /// The default height of software components in composition diagrams.
    /// </summary>
    public const float DefaultComponentInCompositionDiagramHeight = 75;

    /// <summary>
    /// The default width of combined composition in Diagrams.
    /// </summary>
    public const float CombinedCompositionWidth = 120;

    /// <summary>
    /// The default height of combined composition in Diagrams.
    /// </summary>
    public const float CombinedCompositionHeight = 90;

    /// <summary>
    /// The default width of software components in SwComponent diagrams.
    /// </summary>
    public const float DefaultComponentInSwComponentDiagramWidth = 200;

    /// <summary>
    /// Width variant named for components with ports in SwComponent diagrams. It is 100 units wider
    /// than the plain default of 200 and keeps the same default height of 240.
    /// </summary>
    public const float DefaultComponentInSwComponentDiagramWidthWithPorts = 300;

    /// <summary>
    /// The default height of software components in SwComponent diagrams.
    /// </summary>
    public const float DefaultComponentInSwComponentDiagramHeight = 240;

    /// <summary>
    /// The default distance between port and corner of a graphical component.
    /// </summary>
    public const float SpaceBetweenPortAndCorner = 15;

    /// <summary>
    /// The default distance between the component's top border and its label.
    /// </summary>
    public const float SpaceForComponentLabel = 20;

    /// <summary>
    /// The minimum component width.
    /// </summary>
    public const float MinimumComponentWidth = 40;

    /// <summary>
    /// The minimum component height.
    /// </summary>
    public const float MinimumComponentHeight = 40;

    /// <summary>
    /// The maximum component width.
    /// </summary>
    public const float MaximumComponentWidth = 100000;

    /// <summary>
    /// The maximum component height.
    /// </summary>
    public const float MaximumComponentHeight = 100000;

    /// <summary>
    /// The minimum port space to ensure that other ports don't overlapp each other.
    /// </summary>
    public const float MinimumPortSpace = 20;

    /// <summary>
    /// The maximum port space to ensure that other ports don't overlapp each other.
    /// </summary>
    public const float MaximumPortSpace = 92;

    /// <summary>
    /// The default size of software components in diagrams.
    /// </summary>
    public static readonly SizeF DefaultSoftwareComponentSize = new SizeF(DefaultComponentInCompositionDiagramWidth, DefaultComponentInCompositionDiagramHeight);

    /// <summary>
    /// The default size of text elements in diagrams.
    /// </summary>
    public static readonly SizeF DefaultTextNodeSize = new SizeF(DefaultTextNodeWidth, DefaultTextNodeHeight);

    /// <summary>
    /// The default rect of software components in diagrams.
    /// </summary>
    public static readonly RectangleF DefaultSoftwareComponentRect = new RectangleF(DefaultSoftwareComponentPosition, DefaultSoftwareComponentSize);

    /// <summary>
    /// The default rect of text elements in diagrams.
    /// </summary>
    public static readonly RectangleF DefaultTextRect = new RectangleF(DefaultTextNodePosition, DefaultTextNodeSize);

    #endregion Component sizes

    #region Component Pen Colors and Sizes

    /// <summary>
    /// The default color of software components in diagrams.
    /// </summary>
    public static readonly Color DefaultComponentColor = Color.FromArgb(217, 223, 255);

    /// <summary>
    /// The default color of compositions in diagrams.
    /// </summary>
    public static readonly Color DefaultCompositionColor = Color.FromArgb(166, 186, 255);

    /// <summary>
    /// The default color of calibration components in diagrams.
    /// </summary>
    public static readonly Color DefaultCalibrationComponentColor = Color.FromArgb(255, 192, 128);

    /// <summary>
    /// The default text color in diagrams.
    /// </summary>
    public static readonly Color DefaultTextColor = Color.Black;

    /// <summary>
    /// Default brush for software component drawing.
    /// </summary>
    public static readonly SolidBrush DefaultSoftwareComponentBrush = new SolidBrush(DefaultComponentColor);

    /// <summary>
    /// The default softwaresoftware component pen size.
    /// </summary>
    public const int ComponentPenSize = 1;

    /// <summary>
    /// Default pen for software component drawing.
    /// </summary>
    public static readonly Pen DefaultSoftwareComponentPen = new Pen(Color.Black, ComponentPenSize);

    #endregion Component Color sizes

    #region Defaults for instantiation view

    /// <summary>
    /// Artifical size factor for correct positioning of component.
    /// </summary>
    public const float AdditionalInstantiationSizeFactor = 1.5f;

    /// <summary>
    /// The distance between automatically placed delegation ports and assembly ports.
    /// </summary>
    public const float DefaultDistanceBetweenAssemblyPortAndDelegationPort = 40f;

    /// <summary>
    /// The width of delegation and assembly ports.
    /// </summary>
    public const float PortWidth = 10;

    /// <summary>
    /// The heigth of delegation and assembly ports.
    /// </summary>
    public const float PortHeight = 10;

    #endregion

    #region Interface Graphical Element

    /// <summary>
    /// The default color of graphical interfaces.
    /// </summary>
    public static readonly Color DefaultInterfaceColor = Color.FromArgb(236, 233, 216);

    /// <summary>
    /// The relative position of an interface's handle position.
    /// </summary>
    public static readonly PointF RelativeHandlePosition = new PointF(1, 1);

    /// <summary>
    /// The distance between an interface's handle position and the corresponding
    /// SoftwareComponent.
    /// </summary>
    public const float InitialInterfaceToPortDistance = 30;

    /// <summary>
    /// The angle between an interface's handle position and the corresponding
    /// Port.
    /// </summary>
    public const float InitialInterfaceToPortAngle = 0;

    /// <summary>
    /// The default width of an interface.
    /// </summary>
    public const float DefaultInterfaceWidth = 180;

    /// <summary>
    /// The minimum interface width.
    /// </summary>
    public const float MinimumInterfaceWidth = 70;

    /// <summary>
    /// The maximum interface width.
    /// </summary>
    public const float MaximumInterfaceWidth = 10000;

    /// <summary>
    /// The default height of an interface.
    /// </summary>
    public const float DefaultInterfaceHeight = 16;

    /// <summary>
    /// The default size of an interface.
    /// </summary>
    public static readonly SizeF DefaultInterfaceSize = new SizeF(DefaultInterfaceWidth, DefaultInterfaceHeight);

    /// <summary>
    /// The width of an interface's icon.
    /// </summary>
    public const float InterfaceIconWidth = 16;

    /// <summary>
    /// The height of an interface's icon.
    /// </summary>
    public const float InterfaceIconHeight = 16;

    /// <summary>
    /// The distance between an interface's handle and its icon.
    /// </summary>
    public const float SpaceBetweenInterfaceHandleAndIcon = 4;

    /// <summary>
    /// The distance between an interface's icon and its label.
    /// </summary>
    public const float SpaceBetweenIconAndLabel = 6;

    /// <summary>
    /// The maximum size of interface labels.
    /// </summary>
    public const float InterfaceLabelSizeRestriction = 50;

    /// <summary>
    /// The color of the connection between an interface and its ports.
    /// </summary>
    public static readonly Color InterfaceConnectionColor = Color.FromArgb(150, Color.Black);

    /// <summary>
    /// The dash style of the connection between an interface and its ports.
    /// </summary>
    public static readonly DashStyle InterfaceConnectionDashStyle = DashStyle.Dot;

    /// <summary>
    /// The transparency of the connection between an interface and its ports in GDI colors.
    /// </summary>
    public const int InterfaceConnectionTransparency = 150;

    /// <summary>
    /// The color of the border of an interface.
    /// </summary>
    public static readonly Color InterfaceBorderColor = Color.Gray;

    /// <summary>
    /// The offset of the interface's top and left margins (padding).
    /// </summary>
    public static readonly SizeF InterfaceTopLeftMargin = new SizeF(0, 0);

    /// <summary>
    /// The offset of the interface's bottom and right margin (padding).
    /// </summary>
    public static readonly SizeF InterfaceBottomRightMargin = new SizeF(0, 0);

    /// <summary>
    /// The indentation of an interface's children.
    /// </summary>
    public const float InterfaceChildIndentation = 16;

    /// <summary>
    /// The text color of interfaces.
    /// </summary>
    public static readonly Color InterfaceTextColor = Color.Black;

    /// <summary>
    /// The font family of interface texts.
    /// </summary>
    public const string InterfaceFontFamilyName = "Microsoft Sans Serif";

    /// <summary>
    /// The default font size of interface texts.
    /// </summary>
    public const float InterfaceFontSize = 8;

    /// <summary>
    /// The width of the collapsing handle.
    /// </summary>
    public const float CollapsingHandleWidth = 8f;

    /// <summary>
    /// The height of the collapsing handle.
    /// </summary>
    public const float CollapsingHandleHeigtht = 8f;
    /// <summary>
    /// The pen color of the collapsing handle.
    /// </summary>
    public static readonly Color CollapsingHandlePenColor = Color.Gray;

    /// <summary>
    /// The primary gradient color of the collapsing handle.
    /// </summary>
    public static readonly Color CollapsingHandlePrimaryGradientColor = Color.White;

    /// <summary>
    /// The secondary gradient color of the collapsing handle.
    /// </summary>
    public static readonly Color CollapsingHandleSecondaryGradientColor = Color.DarkGray;

    /// <summary>
    /// The gradient mode of the collapsing handle.
    /// </summary>
    public static readonly LinearGradientMode CollapsingHandleGradientMode = LinearGradientMode.ForwardDiagonal;

    #endregion

    #region Interface Element Graphical Element

    /// <summary>
    /// The primary element color of an interface element.
    /// </summary>
    public static readonly Color PrimaryInterfaceElementColor = Color.FromArgb(InterfaceElementTransparency, Color.LightSteelBlue);

    /// <summary>
    /// The secondary element color of an interface element.
    /// </summary>
    public static readonly Color SecondaryInterfaceElementColor = Color.FromArgb(InterfaceElementTransparency, Color.White);

    /// <summary>
    /// The transparency of interface elements in GDI colors.
    /// </summary>
    public const int InterfaceElementTransparency = 180;

    /// <summary>
    /// The width of an interface element's icon.
    /// </summary>
    public const float InterfaceElementIconWidth = 16;

    /// <summary>
    /// The height of an interface element's icon.
    /// </summary>
    public const float InterfaceElementIconHeight = 16;

    /// <summary>
    /// The maximum size of interface element's labels.
    /// </summary>
    public const float InterfaceElementLabelSizeRestriction = 60;

    /// <summary>
    /// The color of an interface element's text.
    /// </summary>
    public static readonly Color InterfaceElementTextColor = Color.Black;

    /// <summary>
    /// The font family of interface element texts.
    /// </summary>
    public const string InterfaceElementFontFamilyName = "Microsoft Sans Serif";

    /// <summary>
    /// The default font size of interface element texts.
    /// </summary>
    public const float InterfaceElementFontSize = 8;
    #endregion

    #region Text Element Graphical Element

    /// <summary>
    /// The default text background color.
    /// </summary>
    public static readonly Color DefaultTextNoticeBackgroundColor = Color.LemonChiffon;

    /// <summary>
    /// The default width of an existing text element in diagrams.
    /// </summary>
    public const float DefaultTextNoticeDistance = 50;

    /// <summary>
    /// Default brush for text background drawing.
    /// </summary>
    public static readonly SolidBrush DefaultTextNoticeBrush = new SolidBrush(DefaultTextNoticeBackgroundColor);

    /// <summary>
    /// Default pen for text background drawing.
    /// </summary>
    public static readonly Pen DefaultTextNoticePen = new Pen(DefaultTextNoticeBrush);

    /// <summary>
    /// The Minimum size of text elements in a diagram.
    /// </summary>
    public static readonly SizeF MinimumTextElementSize = new SizeF(20, 20);

    /// <summary>
    /// The Maximum size of text elements in a diagram.
    /// </summary>
    public static readonly SizeF MaximumTextElementSize = new SizeF(10000, 10000);

    /// <summary>
    /// The default text in text elements in diagrams.
    /// </summary>
    public const string DefaultText = "Insert text here";

    /// <summary>
    /// The maximum text lenght for text elements.
    /// </summary>
    public const int MaximumTextLength = 4000;
    #endregion

    #region Boundary Graphical Element

    /// <summary>
    /// The offset for graphical elements after converting them to composition.
    /// </summary>
    public const float XOffsetAfterConvert = 100;

    /// <summary>
    /// The offset for graphical elements after converting them to composition.
    /// </summary>
    public const float YOffsetAfterConvert = 100;

    /// <summary>
    /// The default color of boundaries in diagrams.
    /// </summary>
    public static readonly Color DefaultBoundaryColor = Color.FromArgb(255, 255, 255);

    /// <summary>
    /// The default size of boundaries in Diagrams.
    /// </summary>
    public static readonly SizeF DefaultBoundarySize = new SizeF(100, 75);

    /// <summary>
    /// The default point of boundaries in Diagrams.
    /// </summary>
    public static readonly PointF DefaultBoundaryPosition = new PointF(250, 100);

    /// <summary>
    /// The default caption of boundaries in Diagrams.
    /// </summary>
    public const string DefaultBoundaryCaption = "New Boundary";

    /// <summary>
    /// The maximum length of boundary captions.
    /// </summary>
    public const int MaximumBoundaryCaptionLength = 50;

    /// <summary>
    /// The default rect of boundaries in diagrams.
    /// </summary>
    public static readonly RectangleF DefaultBoundaryRect = new RectangleF(DefaultBoundaryPosition, DefaultBoundarySize);

    /// <summary>
    /// Built from the boundary default position and size, so it has the same value as
    /// DefaultBoundaryRect: (250, 100) with size 100 x 75. Changing DefaultBoundaryPosition or
    /// DefaultBoundarySize moves and resizes this rectangle too.
    /// </summary>
    public static readonly RectangleF DefaultNoticeRect = new RectangleF(DefaultBoundaryPosition, DefaultBoundarySize);

    /// <summary>
    /// Default brush for boundary drawing.
    /// </summary>
    public static readonly SolidBrush DefaultBoundaryBrush = new SolidBrush(DefaultBoundaryColor);

    /// <summary>
    /// Default Pen for boundary drawing.
    /// </summary>
    public static readonly Pen DefaultBoundaryPen = new Pen(DefaultBoundaryBrush);

    /// <summary>
    /// The Minimum size of boundaries in Diagrams.
    /// </summary>
    public static readonly SizeF MinimumBoundarySize = new SizeF(10, 10);

    /// <summary>
    /// The Maximum size of boundaries in Diagrams.
    /// </summary>
    public static readonly SizeF MaximumBoundarySize = new SizeF(10000, 10000);

    #endregion

    #region Misc

    /// <summary>
    /// Lower bound of the range allowed for the grid size, in diagram units. The range runs from 5
    /// to 100 units.
    /// </summary>
    public const float MinimumGridSize = 5f;
    /// <summary>
    /// Upper bound of the grid size range that starts at MinimumGridSize.
    /// </summary>
    public const float MaximumGridSize = 100f;
    /// <summary>
    /// Zoom factors are scale multipliers from 0.25 to 5, that is 25% to 500%. At 0.25 a component
    /// 100 units wide is drawn 25 units wide; at 5 it is drawn 500 units wide.
    /// </summary>
    public const float MinimumZoomFactor = 0.25f;
    /// <summary>
    /// Upper end of the zoom range. A factor of 1 shows the diagram at its unscaled size.
    /// </summary>
    public const float MaximumZoomFactor = 5f;
    /// <summary>
    /// Upper bound for a diagram coordinate value. It is well above the default element position of
    /// (250, 100).
    /// </summary>
    public const float MaximumDiagramCoordinate = 50000;

    /// <summary>
    /// Distance kept between a software component and an element connected to it. It is 20 units
    /// less than the distance used for delegation ports.
    /// </summary>
    public const float ConnectedElementDistanceToSoftwareComponent = 60;

    /// <summary>
    /// Distance kept between a delegation port and an element connected to it. It is 20 units more
    /// than the distance used for a software component.
    /// </summary>
    public const float ConnectedElementDistanceToDelegationPort = 80;

    /// <summary>
    /// Spacing step between connected elements. It equals
    /// DefaultDistanceBetweenAssemblyPortAndDelegationPort (40), so both kinds of spacing match
    /// unless one of them is changed.
    /// </summary>
    public const float ConnectedElementsDelta = 40;

    /// <summary>
    /// Tooltip line numbering starts at one, not zero.
    /// </summary>
    public const int FirstToolTipLineNumber = 1;
    /// <summary>
    /// Three spaces are put before indented tooltip lines.
    /// </summary>
    public const string TooltipIndentation = "   ";
    /// <summary>
    /// Only a line feed is used here, not Environment.NewLine. On Windows, Environment.NewLine is
    /// "\r\n", so text built with this constant differs from text built with that one.
    /// </summary>
    public const string LineFeed = "\n";

    #endregion

  }
}
