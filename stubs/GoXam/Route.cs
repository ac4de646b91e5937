// Stand-in for Northwoods GoXam, not the real one: the points of a link. No routing engine: points are only kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    /// <summary>A link's route; a link template declares it (Link.Route on its root) and binds Routing and Adjusting to the link data.</summary>
    public class Route : Freezable
    {
        public static readonly DependencyProperty RoutingProperty = DependencyProperty.Register("Routing", typeof(LinkRouting), typeof(Route));
        public static readonly DependencyProperty AdjustingProperty = DependencyProperty.Register("Adjusting", typeof(LinkAdjusting), typeof(Route));

        private List<Point> points = new List<Point>();

        public Link Link { get; internal set; }

        public LinkRouting Routing { get => (LinkRouting)GetValue(RoutingProperty); set => SetValue(RoutingProperty, value); }

        public LinkCurve Curve { get; set; }

        public LinkAdjusting Adjusting { get => (LinkAdjusting)GetValue(AdjustingProperty); set => SetValue(AdjustingProperty, value); }

        public double Curviness { get; set; } = double.NaN;

        public Spot FromSpot { get; set; } = Spot.Default;

        public Spot ToSpot { get; set; } = Spot.Default;

        public bool Orthogonal => Routing != LinkRouting.Normal;

        /// <summary>The points; setting them also writes them to the link data's Points when the part manager updates route data points.</summary>
        public IEnumerable<Point> Points
        {
            get => points;
            set
            {
                points = value?.ToList() ?? new List<Point>();
                if (Link?.Diagram?.PartManager != null)
                {
                    Link.Diagram.PartManager.OnRoutePointsChanged(Link);
                }
            }
        }

        public int PointsCount => points.Count;

        public int FirstPickIndex => 0;

        public int LastPickIndex => points.Count - 1;

        public Point GetPoint(int i) => points[i];

        public void SetPoint(int i, Point p)
        {
            var copy = points.ToList();
            copy[i] = p;
            Points = copy;
        }

        public void InsertPoint(int i, Point p)
        {
            var copy = points.ToList();
            copy.Insert(i, p);
            Points = copy;
        }

        public void ClearPoints()
        {
            Points = null;
        }

        /// <summary>Computes simple points: a straight line between the ports, or for orthogonal routes three segments with end segments.</summary>
        public void UpdatePoints()
        {
            Link l = Link;
            if (l?.FromNode == null || l.ToNode == null)
            {
                return;
            }

            Spot fs = FromSpot.IsSpot ? FromSpot : Node.GetFromSpot(l.FromPort);
            Spot ts = ToSpot.IsSpot ? ToSpot : Node.GetToSpot(l.ToPort);
            Point a = GetLinkPoint(l.FromNode, l.FromPort, fs, true, Orthogonal, l.ToNode, l.ToPort);
            Point b = GetLinkPoint(l.ToNode, l.ToPort, ts, false, Orthogonal, l.FromNode, l.FromPort);
            if (!Orthogonal)
            {
                Points = new[] { a, b };
                return;
            }

            double dir = b.X >= a.X ? 1 : -1;
            var a1 = new Point(a.X + dir * GetEndSegmentLength(l.FromNode, l.FromPort, fs, true), a.Y);
            var b1 = new Point(b.X - dir * GetEndSegmentLength(l.ToNode, l.ToPort, ts, false), b.Y);
            double mid = (a1.X + b1.X) / 2;
            Points = new[] { a, a1, new Point(mid, a.Y), new Point(mid, b.Y), b1, b };
        }

        /// <summary>Recomputes the points when there are too few to draw.</summary>
        public void InvalidateRoute()
        {
            if (PointsCount < 2)
            {
                UpdatePoints();
            }
        }

        /// <summary>The index of the segment (from point i to i + 1) nearest to the point, or -1 without segments.</summary>
        public int FindClosestSegment(Point p)
        {
            int best = -1;
            double bestDistance = double.MaxValue;
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Vector segment = points[i + 1] - points[i];
                double t = segment.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, Vector.Multiply(p - points[i], segment) / segment.LengthSquared));
                double distance = (p - (points[i] + t * segment)).LengthSquared;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                }
            }

            return best;
        }

        /// <summary>The point where a link connects to the port: the spot in the port's bounds, or the port's center when the spot is not a real spot.</summary>
        public Point GetLinkPoint(Node node, FrameworkElement port, Spot spot, bool from, bool ortho, Node othernode, FrameworkElement otherport)
        {
            return node == null ? new Point() : node.GetElementPoint(port, spot);
        }

        /// <summary>Moves the points at the two indexes; returns whether the route could be adjusted.</summary>
        protected virtual bool AdjustPoints(int startIndex, Point newFromPoint, int endIndex, Point newToPoint)
        {
            if (startIndex < 0 || endIndex >= points.Count || startIndex > endIndex)
            {
                return false;
            }

            var copy = points.ToList();
            copy[startIndex] = newFromPoint;
            copy[endIndex] = newToPoint;
            Points = copy;
            return true;
        }

        protected virtual double ComputeCurviness()
        {
            return double.IsNaN(Curviness) ? 0 : Curviness;
        }

        protected virtual bool HasCurviness()
        {
            return !double.IsNaN(Curviness) && Curviness != 0;
        }

        protected virtual double GetEndSegmentLength(Node node, FrameworkElement port, Spot spot, bool from)
        {
            return 10;
        }

        protected override Freezable CreateInstanceCore() => new Route();
    }
}
