// Stand-in for Northwoods GoXam, not the real one: a relative point in a rectangle, and small value types.
using System;
using System.Windows;

namespace Northwoods.GoXam
{
    /// <summary>A point relative to a rectangle: fractions X, Y of its size plus offsets. <see cref="None"/> and <see cref="Default"/> are special.</summary>
    public struct Spot : IEquatable<Spot>
    {
        public static readonly Spot None = new Spot(double.NaN, double.NaN, 0, 0);
        public static readonly Spot Default = new Spot(double.NaN, double.NaN, -1, 0);
        public static readonly Spot TopLeft = new Spot(0, 0);
        public static readonly Spot MiddleTop = new Spot(0.5, 0);
        public static readonly Spot MiddleLeft = new Spot(0, 0.5);
        public static readonly Spot Center = new Spot(0.5, 0.5);
        public static readonly Spot MiddleRight = new Spot(1, 0.5);
        public static readonly Spot MiddleBottom = new Spot(0.5, 1);

        public Spot(double x, double y, double offsetX = 0, double offsetY = 0)
        {
            X = x;
            Y = y;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public bool IsNoSpot => double.IsNaN(X) && OffsetX == 0;

        public bool IsDefault => double.IsNaN(X) && OffsetX == -1;

        internal bool IsSpot => !double.IsNaN(X);

        public static bool operator ==(Spot a, Spot b) => a.Equals(b);

        public static bool operator !=(Spot a, Spot b) => !a.Equals(b);

        /// <summary>The point of this spot in the rectangle (its center when this is not a real spot).</summary>
        internal Point PointInRect(Rect r)
        {
            return IsSpot ? new Point(r.X + X * r.Width + OffsetX, r.Y + Y * r.Height + OffsetY) : new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        public bool Equals(Spot other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y) && OffsetX.Equals(other.OffsetX) && OffsetY.Equals(other.OffsetY);
        }

        public override bool Equals(object obj) => obj is Spot s && Equals(s);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ OffsetX.GetHashCode();

        public override string ToString() => IsDefault ? "Default" : IsNoSpot ? "None" : FormattableString.Invariant($"{X} {Y} {OffsetX} {OffsetY}");
    }

    [Flags]
    public enum SearchLayers
    {
        Nodes = 1,
        Links = 2,
        Parts = Nodes | Links,
        Temporary = 4,
        Adornments = 8,
        Ports = 16,
        All = 0xFFFF,
    }

    public enum LinkRouting
    {
        Normal,
        Orthogonal,
        AvoidsNodes,
    }

    public enum LinkAdjusting
    {
        None,
        End,
        Scale,
        Stretch,
    }

    public enum LinkCurve
    {
        None,
        Bezier,
    }

    public enum LayoutInitial
    {
        None,
        InvalidateAll,
    }
}
