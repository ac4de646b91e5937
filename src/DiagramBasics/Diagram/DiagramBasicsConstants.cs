using System;
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------------------
  /// <summary>
  ///   Contains all constants used in DiagramBasics.
  /// </summary>
  ///-------------------------------------------------------------------------
  internal class DiagramBasicsConstants
  {
    #region DiagramNode Constants
    // The maxmimum number of searching objects.
    internal const Int32 MaxSearchingObjects = 50;

    // The alpha value setting for which objects are shown in a bold pen.
    internal const Int32 IsAliveAlphaValue = 255;

    // The alpha value setting which objects are shown in a shaded pen.
    internal const Int32 NotAliveAlphaValue = 60;

    // The size of the icons.
    internal static readonly Size IconSize = new Size (15, 15);
    #endregion

    #region DiagramBaseDocument Constants
    // Width of GoText objects link name part (including the following blank
    // character)
    internal const Int32 NoticeLinkPenWidth = 1;

    // The font used in the textual notices.
    internal static readonly Font DiagramNoticeFont =
                   new Font ("MS Sans Serif",
                             10);
    // The text color of a notice.
    internal static readonly Color DiagramNoticeTextColor = Color.Black;

    #endregion

    #region LinkFigure Constants
    /// <summary>
    /// Corner size of the notice figure. The note text inset below takes the larger of its width
    /// and height, which is 10 here.
    /// </summary>
    internal static readonly SizeF NoticeFigureCorner = new SizeF (10, 10);

    // The space between the note edge and the text within.
    internal static readonly Single SpaceBetweenEdgeAndNoteText
                   = NoticeFigureCorner.Width > NoticeFigureCorner.Height
                     ? NoticeFigureCorner.Width
                     : NoticeFigureCorner.Height;
    #endregion

    #region GoLink Constants
    /// <summary>
    /// Font family name used for link text.
    /// </summary>
    internal const String LinkTextFontFamily = "MS Sans Serif";

    // Maximum number of links, for which a textual notice is created.
    internal const Int32 MaxTextNoticeLinks = 1;

    /// <summary>
    /// Links are drawn with a pen width of 2 in the multi case and 1 in the single case.
    /// </summary>
    internal const Int32 MultiLinkPenWidth = 2;
    internal const Int32 SingleLinkPenWidth = 1;

    #endregion

    #region Port Constants
    /// <summary>
    /// A single port is drawn as a 10 by 10 square.
    /// </summary>
    internal static readonly Size SinglePortSize = new Size (10, 10);

    /// <summary>
    /// Font size for port text. A System.Drawing Font given only a size takes it in points.
    /// </summary>
    internal const Single PortTextFontSize = 8.25f;
    internal const String PortTextFontFamily = "MS Sans Serif";

    // Line width of the frame of compositions.
    internal const Int32 CompositionPenSize = 3;

    // Line width of the frame of components.
    internal const Int32 ComponentPenSize = 1;
    #endregion

    #region DiagramNode Constants
    /// <summary>
    /// Font size and family for node text.
    /// </summary>
    internal const Int32 NodeTextFontSize = 10;
    internal const String NodeTextFontFamily = "MS Sans Serif";

    // The space between the node edge and the text within.
    internal const Int32 SpaceBetweenEdgeAndBoundaryText = 5;

    // The minimum space left between node edge and icon.
    internal const Int32 SpaceBetweenEdgeAndIcon = 3;

    // The space between node edge and the software implementation icon.
    internal const Int32 SpaceBetweenLeftEdgeAndReferenceIcon = 1;
    /// <summary>
    /// Zero puts the reference icon directly on the bottom edge of the node.
    /// </summary>
    internal const Int32 SpaceBetweenBottomEdgeAndReferenceIcon = 0;

    // The minimum space left between icon and label.
    internal const Int32 SpaceBetweenIconAndLabel = 2;

    // The minimum space left between icons.
    internal const Int32 SpaceBetweenIcons = 2;

    // The minimum distance between two text elements above each other.
    internal const Int32 VerticalSpace = 5;

    // The minimum distance between port text element and the port.
    internal const Int32 SpaceBetweenPortAndPortLabel = 5;

    // The minimum distance between label and category text element.
    internal const Int32 SpaceBetweenLabelAndCategory = 2;

    // The minimum distance between two text elements next to each other.
    internal const Int32 SpaceBetweenTextAndText = 5;

    /// <summary>
    /// Image offset from the node edge: 3 plus the icon size on each axis, which gives 18 by 18
    /// with the 15 by 15 IconSize. Changing IconSize moves this offset as well.
    /// </summary>
    internal static readonly PointF SpaceBetweenEdgeAndImage
                   = new PointF (3 + IconSize.Width, 3 + IconSize.Height);

    // The space between the node edge and the label within after a resizing.
    internal static readonly Int32 SpaceBetweenEdgeAndLabel = 2;
    #endregion

    #region Help Constants
    /// <summary>
    /// Help topic identifiers numbered consecutively from 0 to 3.
    /// </summary>
    internal const Int32 DiagramHelpID                = 0;
    internal const Int32 VisibleAssemblyPortsHelpID   = 1;
    internal const Int32 VisiblePortConnectionsHelpID = 2;
    internal const Int32 VisibleInterfacesHelpID      = 3;
    #endregion

    #region InterfaceElementList
    internal const Single InterfaceSubstituteWidth  = 10;
    internal const Single InterfaceSubstituteHeight = 5;
    internal const Single InterfaceSubstituteGap    = 5;
    #endregion

    #region ToolTips
    /// <summary>
    /// Tooltip line counting starts here. The line that has this number gets no line feed in front
    /// of it, and every later line does.
    /// </summary>
    internal const Int32  FirstToolTipLineNumber    = 1;
    /// <summary>
    /// Separator placed between tooltip lines.
    /// </summary>
    internal const String LineFeed                  = "\n";
    #endregion
  }
}
