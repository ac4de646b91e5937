/*
 * Draws a diagram port as a closed Northwoods Go polygon. Its outline depends on the port's class,
 * on whether the diagram element is an assembly or a delegation port, and on the element's
 * alignment. CreateNew builds the figure and runs Init, which sets black pen and fill and then
 * calls CreateGeometry. CreateGeometry picks a shape builder. Each builder forms a GeometryKey and
 * gives Create a delegate that lists outline points on a 0 to 100 grid, rotated by
 * CalculateRotatedPoint. Create skips work when the key matches the figure's last one, copies
 * cached points from the static Geometries dictionary when present, and otherwise lets
 * SaveGeometry scale new points by a tenth, cache them and copy them in.
 */
using System.Collections.Generic;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    /// <summary>
    /// Polygon figure for one port; CopyGeometry replaces all of its points whenever a different
    /// GeometryKey is chosen.
    /// </summary>
    internal class PortFigure : GoPolygon
    {
        /// <summary>
        /// Port model; it is only tested for IRPortPrototype, to choose between the two SinglePort
        /// outlines.
        /// </summary>
        private readonly IPortPrototype port;
        /// <summary>
        /// Diagram element that owns this figure. It supplies PortClass and Alignment for the shape
        /// choice, brushes for FillColor, and the context for suspending change events while points
        /// are replaced.
        /// </summary>
        private readonly DiagramBasePort portInDiagram;
        /// <summary>
        /// Key of the outline currently shown. It is null until the first Create call, and
        /// GeometryKey.Equals never matches null, so that first call always proceeds.
        /// </summary>
        private GeometryKey lastGeometryKey;
        /// <summary>
        /// Outline cache shared by every PortFigure, holding points already divided by ten. Each
        /// key is added once and only read afterwards, so one array can serve many figures;
        /// CopyGeometry adds the points by value, so no polygon holds a cached array itself.
        /// </summary>
        private static readonly Dictionary<GeometryKey, PointF[]> Geometries = new Dictionary<GeometryKey, PointF[]>();
        /// <summary>
        /// Signature of the anonymous methods the shape builders pass to Create; Create calls it
        /// only when the cache has no entry for the key.
        /// </summary>
        private delegate List<PointF> CreatePointsDelegate();

        /// <summary>
        /// Value key for the Geometries cache: two keys match when shape name, alignment and
        /// orientation are all equal, whatever the instance.
        /// </summary>
        private sealed class GeometryKey
        {
            /// <summary>
            /// Builder label such as CreateTriangle1; the numeric suffixes keep the two overloads
            /// of a builder in separate cache entries.
            /// </summary>
            private readonly string name;
            private readonly Orientation orientation;
            private readonly PortAlignmentInDiagram alignment;

            internal GeometryKey(string name, PortAlignmentInDiagram alignment, Orientation orientation)
            {
                this.name = name;
                this.orientation = orientation;
                this.alignment = alignment;
            }

            internal PortAlignmentInDiagram Alignment => alignment;

            internal Orientation Orientation => orientation;

            /// <summary>
            /// Equality by value. Null or any object that is not a GeometryKey never matches, which
            /// Create relies on while lastGeometryKey is still null. The string comparison is
            /// ordinal and case-sensitive.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                GeometryKey other = obj as GeometryKey;
                return (other != null) && (orientation == other.orientation) && (alignment == other.alignment) && (name.Equals(other.name));
            }

            /// <summary>
            /// Adds the three hash codes so that keys equal under Equals hash equally; it expects
            /// name to be non-null, which holds for every key built here from string literals.
            /// </summary>
            public override int GetHashCode()
            {
                return orientation.GetHashCode() + alignment.GetHashCode() + name.GetHashCode();
            }
        }

        /// <summary>
        /// Factory that runs Init after both fields are assigned. Init needs portInDiagram for the
        /// brush and for the shape choice, so the constructor alone does not give the figure its
        /// colors or outline.
        /// </summary>
        internal static PortFigure CreateNew(IPortPrototype port, DiagramBasePort portInDiagram)
        {
            PortFigure portFigure = new PortFigure(port, portInDiagram);
            portFigure.Init();
            return portFigure;
        }

        private PortFigure(IPortPrototype port, DiagramBasePort portInDiagram)
        {
            this.port = port;
            this.portInDiagram = portInDiagram;
        }

        /// <summary>
        /// Leaves port and portInDiagram null and does not call Init.
        /// </summary>
        private PortFigure()
        {
        }
        /// <summary>
        /// Applies the fixed appearance and builds the first outline inside an InitializeHelper
        /// scope, which the using block disposes even if a step throws.
        /// </summary>
        private void Init()
        {
            using (InitializeHelper helper = new InitializeHelper(this))
            {
                Deletable = false;
                // LineColor's setter acts only when the color differs from the current pen's, and
                // then also sets FillColor; the next line sets the fill either way.
                LineColor = Color.Black;
                FillColor = Color.Black;

                // Asks the Go polygon to rescale its points when its bounds change, so the
                // tenth-scale outlines stored in the cache can be drawn at the figure's size.
                AutoRescales = true;

                // Line style joins the points with straight segments, so the rounded parts of each
                // outline come only from the many points listed in the builders.
                Style = GoPolygonStyle.Line;
                CreateGeometry();
            }
        }

        /// <summary>
        /// Restores the standard black fill, obtained as a brush from portInDiagram; the pen is
        /// left unchanged.
        /// </summary>
        internal void UpdateFillColor()
        {
            FillColor = Color.Black;
        }

        /// <summary>
        /// Reading reports a color only for a SolidBrush; a null brush or any other brush type
        /// reads as Transparent.
        /// </summary>
        internal Color FillColor
        {
            get
            {
                if (Brush is SolidBrush)
                {
                    return ((SolidBrush)Brush).Color;
                }
                return Color.Transparent;
            }
            // The brush comes from portInDiagram.GetBrush on every assignment, including repeats
            // of the current color.
            set { Brush = portInDiagram.GetBrush(value); }
        }

        /// <summary>
        /// Pen color, or Color.Empty when no pen is set.
        /// </summary>
        internal Color LineColor
        {
            get
            {
                Color color = Color.Empty;
                if (Pen != null)
                {
                    color = Pen.Color;
                }
                return color;
            }
            set
            {
                // Assigning the current color changes nothing, so the fill is also left untouched;
                // a different color creates a new Pen and makes the fill match it.
                if (value != LineColor)
                {
                    Pen = new Pen(value);
                    FillColor = value;
                }
            }
        }

        /// <summary>
        /// Replaces every point of the polygon with the given ones, in order; clearing first is
        /// needed because AddPoint appends. The as-cast yields null when the figure is not in a
        /// DiagramBaseDocument, and the helper scope spans the clear and all additions.
        /// </summary>
        private void CopyGeometry(PointF[] points)
        {
            using (new SuspendChangedEventHelper(Document as DiagramBaseDocument, portInDiagram))
            {
                ClearPoints();
                foreach (PointF point in points)
                {
                    AddPoint(new PointF(point.X, point.Y));
                }
            }
        }

        /// <summary>
        /// Converts points from the 0 to 100 grid to a 0 to 10 grid, caches them under key and
        /// shows them. Example: (69.13, 3.81) becomes (6.913, 0.381), and a Right-aligned point
        /// rotated to (-100, -50) becomes (-10, -5). Dictionary.Add throws on a duplicate key, so
        /// this must only run after a failed lookup, as Create does.
        /// </summary>
        private void SaveGeometry(GeometryKey key, List<PointF> points)
        {
            PointF[] geometryPoints = new PointF[points.Count];

            for (int i = 0; i < points.Count; i++)
            {
                PointF point = points[i];
                // A new point is built from the source values, so the division below leaves the
                // caller's list unchanged.
                PointF newPoint = new PointF(point.X, points[i].Y);
                newPoint.X = newPoint.X / 10;
                newPoint.Y = newPoint.Y / 10;

                geometryPoints[i] = newPoint;
            }
            // Stored before the copy, so later figures with an equal key take the cached branch in
            // Create.
            Geometries.Add(key, geometryPoints);
            CopyGeometry(geometryPoints);
        }

        /// <summary>
        /// Chooses an outline from the element's runtime type and PortClass. Assembly ports rotate
        /// directional shapes by the element's own alignment and pick LeftToRight or RightToLeft
        /// per direction. Delegation ports pass Left and LeftToRight for every directional shape,
        /// so paired classes such as Sender and Receiver get identical outlines there. An Undefined
        /// class, an unlisted class or an element of neither type leaves the current points as they
        /// are.
        /// </summary>
        internal void CreateGeometry()
        {
            AssemblyPortInDiagramBasics assemblyPortInDiagram = portInDiagram as AssemblyPortInDiagramBasics;
            if (assemblyPortInDiagram != null)
            {
                // Paired sender and receiver classes share a builder and differ only in
                // orientation, which scales the X offsets.
                switch (portInDiagram.PortClass)
                {
                    case PortClassEnumInDiagram.Undefined:
                        break;
                    case PortClassEnumInDiagram.Client:
                        CreateRoundedRectangle(Orientation.LeftToRight);
                        break;
                    case PortClassEnumInDiagram.SinglePort:
                        // SinglePort splits on the port model: a port implementing IRPortPrototype
                        // gets the half-disc-and-square outline, and any other port gets the
                        // rounded-cap-and-bar outline.
                        if (port is IRPortPrototype)
                        {
                            CreateRectangleWithTriangleLeftToRight(Orientation.LeftToRight);
                        }
                        else
                        {
                            CreateRectangleWithTriangleRightToLeft(Orientation.LeftToRight);
                        }
                        break;
                    case PortClassEnumInDiagram.Receiver:
                        CreateTriangle(Orientation.LeftToRight);
                        break;
                    case PortClassEnumInDiagram.Sender:
                        CreateTriangle(Orientation.RightToLeft);
                        break;
                    case PortClassEnumInDiagram.Server:
                        CreateRoundedRectangle(Orientation.RightToLeft);
                        break;
                    case PortClassEnumInDiagram.ClientServer:
                        // Circle, rhombus, octagon and cross take no orientation and are never
                        // rotated, but their cache keys still carry the element's alignment.
                        CreateCircle();
                        break;
                    case PortClassEnumInDiagram.SenderReceiver:
                        CreateRhombus();
                        break;
                    case PortClassEnumInDiagram.ModeSwitch:
                        CreateOctagon();
                        break;
                    case PortClassEnumInDiagram.ModeSwitchReceiver:
                        CreateTrapezoid(Orientation.LeftToRight);
                        break;
                    case PortClassEnumInDiagram.ModeSwitchSender:
                        CreateTrapezoid(Orientation.RightToLeft);
                        break;
                    case PortClassEnumInDiagram.Calibration:
                        CreateCross();
                        break;
                    case PortClassEnumInDiagram.CalibrationReceiver:
                        CreateHalfCross(Orientation.LeftToRight);
                        break;
                    case PortClassEnumInDiagram.CalibrationSender:
                        CreateHalfCross(Orientation.RightToLeft);
                        break;
                    case PortClassEnumInDiagram.TriggerSender:
                        CreateRoundedRombus(Orientation.RightToLeft);
                        break;
                    case PortClassEnumInDiagram.TriggerReceiver:
                        CreateRoundedRombus(Orientation.LeftToRight);
                        break;
                    case PortClassEnumInDiagram.NvdataReceiver:
                        CreateTriangleWithRectangleEnding(Orientation.LeftToRight);
                        break;
                    case PortClassEnumInDiagram.NvdataSender:
                        CreateTriangleWithRectangleEnding(Orientation.RightToLeft);
                        break;
                }
            }
            else
            {
                DelegationPortInDiagramBasics delegationPortInDiagramBasics = portInDiagram as DelegationPortInDiagramBasics;
                if (delegationPortInDiagramBasics != null)
                {
                    // Every directional shape here uses the overload with an explicit alignment,
                    // always Left, which CalculateRotatedPoint maps to an angle of 0, so
                    // delegation outlines are never rotated.
                    switch (portInDiagram.PortClass)
                    {
                        case PortClassEnumInDiagram.Undefined:
                            break;
                        case PortClassEnumInDiagram.Client:
                            CreateRoundedRectangle(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.SinglePort:
                            if (port is IRPortPrototype)
                            {
                                CreateRectangleWithTriangleLeftToRight(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            }
                            else
                            {
                                CreateRectangleWithTriangleRightToLeft(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            }
                            break;
                        case PortClassEnumInDiagram.Receiver:
                            CreateTriangle(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.Sender:
                            CreateTriangle(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.Server:
                            CreateRoundedRectangle(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.ClientServer:
                            // These are the same builders assembly ports use, so they still key on
                            // the element's alignment and draw nothing while it is Undefined.
                            CreateCircle();
                            break;
                        case PortClassEnumInDiagram.SenderReceiver:
                            CreateRhombus();
                            break;
                        case PortClassEnumInDiagram.ModeSwitch:
                            CreateOctagon();
                            break;
                        case PortClassEnumInDiagram.ModeSwitchReceiver:
                            CreateTrapezoid(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.ModeSwitchSender:
                            CreateTrapezoid(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.Calibration:
                            CreateCross();
                            break;
                        case PortClassEnumInDiagram.CalibrationReceiver:
                            CreateHalfCross(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.CalibrationSender:
                            CreateHalfCross(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.TriggerSender:
                            CreateRoundedRombus(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.TriggerReceiver:
                            CreateRoundedRombus(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.NvdataReceiver:
                            CreateTriangleWithRectangleEnding(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        case PortClassEnumInDiagram.NvdataSender:
                            CreateTriangleWithRectangleEnding(PortAlignmentInDiagram.Left, Orientation.LeftToRight);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Central step for every builder. Nothing happens when the key's alignment is Undefined,
        /// so such a figure keeps whatever points it had. Nothing happens when the key equals
        /// lastGeometryKey either, so repeated CreateGeometry calls with unchanged inputs copy no
        /// points. Otherwise the key becomes current, and the outline comes from the static cache,
        /// with createPoints called only when the cache has no entry.
        /// </summary>
        private void Create(GeometryKey key, CreatePointsDelegate createPoints)
        {

            if (key.Alignment != PortAlignmentInDiagram.Undefined && !key.Equals(lastGeometryKey))
            {
                lastGeometryKey = key;
                PointF[] geometryPoints;
                // A cached array is already scaled to tenths and goes straight to CopyGeometry; on
                // a miss, SaveGeometry scales, caches and copies the fresh points.
                if (Geometries.TryGetValue(key, out geometryPoints))
                {
                    CopyGeometry(geometryPoints);
                }
                else
                    SaveGeometry(key, createPoints());
            }
        }

        /// <summary>
        /// Sixteen-sided polygon inscribed in the circle of radius 50 centred at (50, 50), with a
        /// vertex every 22.5 degrees and the start point repeated to close it. For example, (69.13,
        /// 3.81) lies 19.13 right of and 46.19 above the centre, and 19.13 squared plus 46.19
        /// squared is about 2500, which is 50 squared.
        /// </summary>
        private void CreateCircle()
        {
            // Orientation.Undefined marks a shape with no direction; the alignment in the key
            // still gives each alignment its own cache entry holding the same points.
            GeometryKey key = new GeometryKey("CreateCircle", portInDiagram.Alignment, Orientation.Undefined);
            Create(key, delegate
            {
                return new List<PointF>{
                    new PointF(50, 0),
                    new PointF(69.13f, 3.81f),
                    new PointF(85.36f, 14.64f),
                    new PointF(96.19f, 30.87f),
                    new PointF(100f, 50),
                    new PointF(96.19f, 69.13f),
                    new PointF(85.36f, 85.36f),
                    new PointF(69.13f, 96.19f),
                    new PointF(50, 100),
                    new PointF(30.87f, 96.19f),
                    new PointF(14.64f,85.36f),
                    new PointF(3.81f,69.13f),
                    new PointF(0,50),
                    new PointF(3.81f,30.87f),
                    new PointF(14.64f,14.64f),
                    new PointF(30.87f,3.81f),
                    new PointF(50,0)
                };
            });
        }

        /// <summary>
        /// Diamond with its corners at the midpoints of the sides of the 100 by 100 square, closed
        /// by repeating the start point.
        /// </summary>
        private void CreateRhombus()
        {
            GeometryKey key = new GeometryKey("CreateRhombus", portInDiagram.Alignment, Orientation.Undefined);
            Create(key, delegate
            {
                return new List<PointF>{
                    new PointF(50,0),
                    new PointF(100,50),
                    new PointF(50,100),
                    new PointF(0,50),
                    new PointF(50,0)
                };
            });
        }

        /// <summary>
        /// Assembly SinglePort outline for IRPortPrototype ports. A half-disc with its flat side on
        /// x = 0 bulges out to (50, 50) and meets there a square running from x = 50 to 100. The
        /// arc points lie on the radius-50 circle around (0, 50); for instance, 19.13 squared plus
        /// 46.19 squared is about 2500 for (19.13, 3.81).
        /// </summary>
        private void CreateRectangleWithTriangleLeftToRight(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRectangleWithTriangleLeftToRight", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                // X offsets are multiplied by the Orientation member's integer value, so that
                // value decides how the outline is mirrored before rotation; Y is never scaled.
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 19.13f * direction, 3.81f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 35.36f * direction, 14.64f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 46.19f * direction, 30.87f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction, 100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 46.19f * direction, 69.13f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 35.36f * direction, 85.36f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 19.13f * direction, 96.19f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 100)
                };
            });
        }

        /// <summary>
        /// Same points as the overload above, but rotated by the given alignment. Its cache key
        /// stores portInDiagram.Alignment, so Create's Undefined test follows the element, and the
        /// suffix 1 keeps its entries apart from the other overload's.
        /// </summary>
        private void CreateRectangleWithTriangleLeftToRight(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRectangleWithTriangleLeftToRight1", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 0 * direction, 0),
                    CalculateRotatedPoint(alignment, 0 * direction, 0),
                    CalculateRotatedPoint(alignment, 19.13f * direction, 3.81f),
                    CalculateRotatedPoint(alignment, 35.36f * direction, 14.64f),
                    CalculateRotatedPoint(alignment, 46.19f * direction, 30.87f),
                    CalculateRotatedPoint(alignment, 50 * direction, 50),
                    CalculateRotatedPoint(alignment, 50 * direction, 0),
                    CalculateRotatedPoint(alignment, 100 * direction, 0),
                    CalculateRotatedPoint(alignment, 100 * direction, 100),
                    CalculateRotatedPoint(alignment, 50 * direction, 100),
                    CalculateRotatedPoint(alignment, 50 * direction, 50),
                    CalculateRotatedPoint(alignment, 46.19f * direction, 69.13f),
                    CalculateRotatedPoint(alignment, 35.36f * direction, 85.36f),
                    CalculateRotatedPoint(alignment, 19.13f * direction, 96.19f),
                    CalculateRotatedPoint(alignment, 0 * direction, 100),
                    CalculateRotatedPoint(alignment, 0 * direction, 100)
                };
            });
        }

        /// <summary>
        /// Other assembly SinglePort outline: a rounded cap runs from (50, 0) through (100, 50) to
        /// (50, 100), then a bar runs from x = 50 back to x = 0 between y = 20 and y = 80, and the
        /// outline closes at (50, 0).
        /// </summary>
        private void CreateRectangleWithTriangleRightToLeft(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRectangleWithTriangleRightToLeft", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 79.13f * direction, 3.81f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 85.36f * direction, 14.64f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 96.19f * direction, 30.87f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction, 50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 96.19f * direction, 69.13f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 85.36f * direction, 85.36f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 79.13f * direction, 96.19f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 80),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 80),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 20),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 20),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 0)
                };
            });
        }

        /// <summary>
        /// Same points as the overload above, rotated by the given alignment; the key carries
        /// portInDiagram.Alignment, so Create's Undefined test follows the element.
        /// </summary>
        private void CreateRectangleWithTriangleRightToLeft(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRectangleWithTriangleRightToLeft1", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 50 * direction, 0),
                    CalculateRotatedPoint(alignment, 79.13f * direction, 3.81f),
                    CalculateRotatedPoint(alignment, 85.36f * direction, 14.64f),
                    CalculateRotatedPoint(alignment, 96.19f * direction, 30.87f),
                    CalculateRotatedPoint(alignment, 100 * direction, 50),
                    CalculateRotatedPoint(alignment, 96.19f * direction, 69.13f),
                    CalculateRotatedPoint(alignment, 85.36f * direction, 85.36f),
                    CalculateRotatedPoint(alignment, 79.13f * direction, 96.19f),
                    CalculateRotatedPoint(alignment, 50 * direction, 100),
                    CalculateRotatedPoint(alignment, 50 * direction, 100),
                    CalculateRotatedPoint(alignment, 50 * direction, 80),
                    CalculateRotatedPoint(alignment, 0 * direction, 80),
                    CalculateRotatedPoint(alignment, 0 * direction, 20),
                    CalculateRotatedPoint(alignment, 50 * direction, 20),
                    CalculateRotatedPoint(alignment, 50 * direction, 0)
                };
            });
        }

        /// <summary>
        /// Octagon formed by cutting each corner of the 100 by 100 square at 33 units.
        /// </summary>
        private void CreateOctagon()
        {
            GeometryKey key = new GeometryKey("CreateOctagon", portInDiagram.Alignment, Orientation.Undefined);
            Create(key, delegate
            {
                return new List<PointF>{
                    new PointF(33,0),
                    new PointF(67,0),
                    new PointF(100,33),
                    new PointF(100,67),
                    new PointF(67,100),
                    new PointF(33,100),
                    new PointF(0,67),
                    new PointF(0,33),
                    new PointF(33,0)
                };
            });
        }

        /// <summary>
        /// Block from x = 20 to 80 over the full height, with side tabs from y = 30 to 70 reaching
        /// out to x = 0 and x = 100.
        /// </summary>
        private void CreateCross()
        {
            GeometryKey key = new GeometryKey("CreateCross", portInDiagram.Alignment, Orientation.Undefined);
            Create(key, delegate
            {
                return new List<PointF>{
                    new PointF(0,30),
                    new PointF(20,30),
                    new PointF(20,0),
                    new PointF(80,0),
                    new PointF(80,30),
                    new PointF(100,30),
                    new PointF(100,70),
                    new PointF(80,70),
                    new PointF(80,100),
                    new PointF(20,100),
                    new PointF(20,70),
                    new PointF(0,70),
                    new PointF(0,30)
                };
            });
        }

        /// <summary>
        /// D-shaped outline: a straight back on x = 0 and a flat top and bottom out to x = 50, then
        /// half of the radius-50 circle around (50, 50), reaching out to (100, 50). This overload
        /// keys on the given alignment.
        /// </summary>
        private void CreateRoundedRectangle(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRoundedRectangle1", alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 0 * direction,0),
                    CalculateRotatedPoint(alignment, 50 * direction,0),
                    CalculateRotatedPoint(alignment, 69.13f * direction, 3.81f),
                    CalculateRotatedPoint(alignment, 85.36f * direction,14.64f),
                    CalculateRotatedPoint(alignment, 96.19f * direction,30.87f),
                    CalculateRotatedPoint(alignment, 100 * direction,50),
                    CalculateRotatedPoint(alignment, 96.19f * direction,69.13f),
                    CalculateRotatedPoint(alignment, 85.36f * direction,85.36f),
                    CalculateRotatedPoint(alignment, 69.13f * direction,96.19f),
                    CalculateRotatedPoint(alignment, 50 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Same D-shaped points, rotated by and keyed on the element's alignment; the different
        /// name keeps its cache entries apart from the other overload's.
        /// </summary>
        private void CreateRoundedRectangle(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRoundedRectangle2", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction, 0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 69.13f * direction, 3.81f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 85.36f * direction, 14.64f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 96.19f * direction,30.87f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 96.19f * direction, 69.13f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 85.36f * direction, 85.36f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 69.13f * direction, 96.19f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Rounded cap on the right from (60, 3.81) round to (60, 96.19), then a step down to (60,
        /// 85) and a pointed left side that narrows to the tip at (0, 50) and widens back out to
        /// (60, 15). The polygon closes from there to the start. Keyed on the given alignment.
        /// </summary>
        private void CreateRoundedRombus(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRoundedRombus1", alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 60 * direction, 3.81f),
                    CalculateRotatedPoint(alignment, 69.13f * direction,3.81f),
                    CalculateRotatedPoint(alignment, 85.36f * direction,14.64f),
                    CalculateRotatedPoint(alignment, 96.19f * direction,30.87f),
                    CalculateRotatedPoint(alignment, 100 * direction,50),
                    CalculateRotatedPoint(alignment, 96.19f * direction,69.13f),
                    CalculateRotatedPoint(alignment, 85.36f * direction, 85.36f),
                    CalculateRotatedPoint(alignment, 69.13f * direction,96.19f),
                    CalculateRotatedPoint(alignment, 60 * direction,96.19f),
                    CalculateRotatedPoint(alignment, 60 * direction,85),
                    CalculateRotatedPoint(alignment, 50 * direction,80),
                    CalculateRotatedPoint(alignment, 40 * direction,75),
                    CalculateRotatedPoint(alignment, 30 * direction,70),
                    CalculateRotatedPoint(alignment, 20 * direction,65),
                    CalculateRotatedPoint(alignment, 10 * direction,60),
                    CalculateRotatedPoint(alignment, 5 * direction,55),
                    CalculateRotatedPoint(alignment, 0 * direction,50),
                    CalculateRotatedPoint(alignment, 5 * direction,45),
                    CalculateRotatedPoint(alignment, 10 * direction,40),
                    CalculateRotatedPoint(alignment, 20 * direction,35),
                    CalculateRotatedPoint(alignment, 30 * direction,30),
                    CalculateRotatedPoint(alignment, 40 * direction,25),
                    CalculateRotatedPoint(alignment, 50 * direction,20),
                    CalculateRotatedPoint(alignment, 60 * direction,15)
                };
            });
        }

        /// <summary>
        /// Like the other overload but without the two x = 60 points at the cap ends. The cap
        /// therefore meets the pointed side directly, from (69.13, 96.19) to (60, 85), and on
        /// closing from (60, 15) to (69.13, 3.81).
        /// </summary>
        private void CreateRoundedRombus(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateRoundedRombus2", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 69.13f * direction, 3.81f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 85.36f * direction,14.64f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 96.19f * direction,30.87f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 96.19f * direction,69.13f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 85.36f * direction, 85.36f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 69.13f * direction,96.19f),
                    CalculateRotatedPoint(portInDiagram.Alignment, 60 * direction,85),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction,80),
                    CalculateRotatedPoint(portInDiagram.Alignment, 40 * direction,75),
                    CalculateRotatedPoint(portInDiagram.Alignment, 30 * direction,70),
                    CalculateRotatedPoint(portInDiagram.Alignment, 20 * direction,65),
                    CalculateRotatedPoint(portInDiagram.Alignment, 10 * direction,60),
                    CalculateRotatedPoint(portInDiagram.Alignment, 5 * direction,55),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 5 * direction,45),
                    CalculateRotatedPoint(portInDiagram.Alignment, 10 * direction,40),
                    CalculateRotatedPoint(portInDiagram.Alignment, 20 * direction,35),
                    CalculateRotatedPoint(portInDiagram.Alignment, 30 * direction,30),
                    CalculateRotatedPoint(portInDiagram.Alignment, 40 * direction,25),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction,20),
                    CalculateRotatedPoint(portInDiagram.Alignment, 60 * direction,15)
                };
            });
        }

        /// <summary>
        /// Isosceles triangle with its base on x = 0 and its tip at (100, 50) before mirroring and
        /// rotation, keyed on the given alignment; the repeated first point closes it.
        /// </summary>
        private void CreateTriangle(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateTriangle1", alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 0 * direction,0),
                    CalculateRotatedPoint(alignment, 100 * direction,50),
                    CalculateRotatedPoint(alignment, 0 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Same triangle, rotated by and keyed on the element's alignment; assembly Receiver and
        /// Sender ports reach it with opposite orientations.
        /// </summary>
        private void CreateTriangle(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateTriangle2", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Square from x = 0 to 50 extended by a point at (100, 50), giving a pentagon; keyed on
        /// the given alignment.
        /// </summary>
        private void CreateTriangleWithRectangleEnding(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateTriangleWithRectangleEnding1", alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 0 * direction,0),
                    CalculateRotatedPoint(alignment, 50 * direction,0),
                    CalculateRotatedPoint(alignment, 100 * direction,50),
                    CalculateRotatedPoint(alignment, 50 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Same pentagon for assembly ports, rotated by and keyed on the element's alignment.
        /// </summary>
        private void CreateTriangleWithRectangleEnding(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateTriangleWithRectangleEnding2", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction,0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,50),
                    CalculateRotatedPoint(portInDiagram.Alignment, 50 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Rectangle from x = 0 to 70 with a tab from x = 70 to 100 between y = 30 and y = 70;
        /// keyed on the given alignment.
        /// </summary>
        private void CreateHalfCross(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateHalfCross1", alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 0 * direction,0),
                    CalculateRotatedPoint(alignment, 70 * direction,0),
                    CalculateRotatedPoint(alignment, 70 * direction,30),
                    CalculateRotatedPoint(alignment, 100 * direction,30),
                    CalculateRotatedPoint(alignment, 100 * direction,70),
                    CalculateRotatedPoint(alignment, 70 * direction,70),
                    CalculateRotatedPoint(alignment, 70 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Same outline for assembly ports, rotated by and keyed on the element's alignment.
        /// </summary>
        private void CreateHalfCross(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateHalfCross2", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 70 * direction,0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 70 * direction,30),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,30),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,70),
                    CalculateRotatedPoint(portInDiagram.Alignment, 70 * direction,70),
                    CalculateRotatedPoint(portInDiagram.Alignment, 70 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Trapezoid with a full-height side on x = 0 that narrows to y = 20 through 80 at x = 100,
        /// rotated by and keyed on the element's alignment. Here the suffix 1 belongs to the
        /// element-alignment overload, the reverse of the other builders.
        /// </summary>
        private void CreateTrapezoid(Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateTrapezoid1", portInDiagram.Alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,20),
                    CalculateRotatedPoint(portInDiagram.Alignment, 100 * direction,80),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,100),
                    CalculateRotatedPoint(portInDiagram.Alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Same trapezoid, rotated by and keyed on the given alignment.
        /// </summary>
        private void CreateTrapezoid(PortAlignmentInDiagram alignment, Orientation orientation)
        {
            GeometryKey key = new GeometryKey("CreateTrapezoid2", alignment, orientation);
            Create(key, delegate
            {
                float direction = (int)orientation;
                return new List<PointF>{
                    CalculateRotatedPoint(alignment, 0 * direction,0),
                    CalculateRotatedPoint(alignment, 100 * direction,20),
                    CalculateRotatedPoint(alignment, 100 * direction,80),
                    CalculateRotatedPoint(alignment, 0 * direction,100),
                    CalculateRotatedPoint(alignment, 0 * direction,0)
                };
            });
        }

        /// <summary>
        /// Rotates a point about the origin with the standard 2-D rotation: Left is 0, Top a
        /// quarter turn, Right a half turn, Bottom three quarters, and any other alignment 0.
        /// Worked example for (100, 50): Right gives about (-100, -50), Top about (-50, 100), and
        /// Bottom about (50, -100). The cosine of PI / 2 comes out as a tiny nonzero value, so
        /// coordinates that should be exactly zero can carry a minute residue.
        /// </summary>
        private static PointF CalculateRotatedPoint(PortAlignmentInDiagram alignment, float originalX, float originalY)
        {
            double angle = 0;
            switch (alignment)
            {
                case PortAlignmentInDiagram.Left:
                    angle = 0;
                    break;
                case PortAlignmentInDiagram.Right:
                    angle = System.Math.PI;
                    break;
                case PortAlignmentInDiagram.Top:
                    angle = System.Math.PI / 2;
                    break;
                case PortAlignmentInDiagram.Bottom:
                    angle = 3 * (System.Math.PI / 2);
                    break;
                // Undefined or any other alignment value leaves the angle at 0, so the point comes
                // back unrotated.
                default:
                    break;
            }

            float newX = ((float)System.Math.Cos(angle) * originalX) - ((float)System.Math.Sin(angle) * originalY);
            float newY = ((float)System.Math.Sin(angle) * originalX) + ((float)System.Math.Cos(angle) * originalY);
            return new PointF(newX, newY);
        }
    }
}
