// Stand-in for Northwoods Go (GoDiagram for WinForms): shapes, texts, images, ports and links. Not the real product:
// they keep their settings and their points; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Northwoods.Go
{
    public class GoShape : GoObject
    {
        public Pen Pen { get; set; } = new Pen(Color.Black);
        public Brush Brush { get; set; }
        public Color PenColor { get => Pen?.Color ?? Color.Empty; set => Pen = new Pen(value, PenWidth); }
        public float PenWidth { get => Pen?.Width ?? 0; set => Pen = new Pen(PenColor, value); }
        public Color BrushColor
        {
            get => (Brush as SolidBrush)?.Color ?? Color.Empty;
            set => Brush = new SolidBrush(value);
        }
        public GoBrushStyle BrushStyle { get; set; }
        public Color BrushForeColor { get; set; }

        /// <summary>
        /// No class in this file overrides MakePath, so every shape, strokes and rounded rectangles
        /// included, gives the rectangle of its bounds. The library builds each shape's own outline
        /// instead, such as the line through a stroke's points.
        /// </summary>
        public GraphicsPath GetPath() => MakePath();

        public virtual GraphicsPath MakePath()
        {
            var path = new GraphicsPath();
            path.AddRectangle(Bounds);
            return path;
        }
    }

    /// <summary>
    /// No values are declared here, unlike the library's brush style enumeration, so only the
    /// default zero value can be held.
    /// </summary>
    public enum GoBrushStyle { }

    public class GoRectangle : GoShape { }

    /// <summary>
    /// In this stub it is a plain rectangle with no corner setting, while the library's rounded
    /// rectangle rounds its corners.
    /// </summary>
    public class GoRoundedRectangle : GoRectangle
    {
    }

    public enum GoPolygonStyle { Line }

    public class GoPolygon : GoShape
    {
        private readonly List<PointF> points = new List<PointF>();
        public GoPolygonStyle Style { get; set; }
        public void AddPoint(PointF p) { points.Add(p); Bounds = PointsBounds(points, Bounds); }
        public void ClearPoints() => points.Clear();

        internal static RectangleF PointsBounds(IList<PointF> pts, RectangleF fallback)
        {
            if (pts.Count == 0) return fallback;
            float l = pts.Min(p => p.X), t = pts.Min(p => p.Y), r = pts.Max(p => p.X), b = pts.Max(p => p.Y);
            return new RectangleF(l, t, r - l, b - t);
        }
    }

    public enum GoStrokeStyle { Bezier = 1 }

    /// <summary>A line through points.</summary>
    public class GoStroke : GoShape
    {
        private List<PointF> points = new List<PointF>();
        private bool settingPoints;

        public GoStrokeStyle Style { get; set; }
        public int PointsCount => points.Count;
        public PointF GetPoint(int i) => points[i];
        public PointF[] CopyPointsArray() => points.ToArray();
        public virtual void AddPoint(PointF p) { points.Add(p); PointsChanged(); }
        public virtual void InsertPoint(int i, PointF p) { points.Insert(i, p); PointsChanged(); }
        public virtual void SetPoint(int i, PointF p) { points[i] = p; PointsChanged(); }
        public virtual void ClearPoints() { points.Clear(); PointsChanged(); }
        public void SetPoints(PointF[] pts) { points = new List<PointF>(pts); PointsChanged(); }

        private void PointsChanged()
        {
            settingPoints = true;
            Bounds = GoPolygon.PointsBounds(points, Bounds);
            settingPoints = false;
            Changed(ChangedPoints, null, null);
        }

        /// <summary>Moving the stroke moves its points.</summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);
            if (settingPoints || old.Size != Bounds.Size) return;
            float dx = Bounds.X - old.X, dy = Bounds.Y - old.Y;
            for (int i = 0; i < points.Count; i++) points[i] = new PointF(points[i].X + dx, points[i].Y + dy);
        }

        /// <summary>
        /// Adds no handles in this stub. The library adds handles at the stroke's points when it is
        /// selected.
        /// </summary>
        public virtual void AddSelectionHandles(GoSelection sel, GoObject selectedObj) { }

        public int GetSegmentNearPoint(PointF p)
        {
            int best = -1;
            float bestDist = float.MaxValue;
            for (int i = 0; i + 1 < points.Count; i++)
            {
                NearestPointOnLine(points[i], points[i + 1], p, out PointF q);
                float d = (q.X - p.X) * (q.X - p.X) + (q.Y - p.Y) * (q.Y - p.Y);
                if (d < bestDist) { bestDist = d; best = i; }
            }
            return best;
        }

        /// <summary>The point of the segment a-b nearest to p; true when it lies between a and b.</summary>
        public static bool NearestPointOnLine(PointF a, PointF b, PointF p, out PointF result)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
            float t = len == 0 ? 0 : ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len;
            bool inside = t >= 0 && t <= 1;
            t = Math.Max(0, Math.Min(1, t));
            result = new PointF(a.X + t * dx, a.Y + t * dy);
            return inside;
        }

        public override bool ContainsPoint(PointF p)
        {
            for (int i = 0; i + 1 < points.Count; i++)
            {
                NearestPointOnLine(points[i], points[i + 1], p, out PointF q);
                if (Math.Abs(q.X - p.X) <= PenWidth + 2 && Math.Abs(q.Y - p.Y) <= PenWidth + 2) return true;
            }
            return false;
        }
    }

    public enum GoTextEditorStyle { TextBox }

    public class GoText : GoObject
    {
        private string text = string.Empty;

        public virtual string Text
        {
            get => text;
            set { if (text != value) { string old = text; text = value ?? string.Empty; Changed(ChangedText, old, text); } }
        }

        public Color TextColor { get; set; } = Color.Black;
        public bool TransparentBackground { get; set; } = true;
        public string FamilyName { get; set; } = "Microsoft Sans Serif";
        public float FontSize { get; set; } = 8.25f;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Multiline { get; set; }
        public bool Wrapping { get; set; }
        public float WrappingWidth { get; set; }
        public bool Clipping { get; set; }
        public bool AutoResizes { get; set; } = true;
        public int Alignment { get; set; }
        public StringTrimming StringTrimming { get; set; }
        public GoTextEditorStyle EditorStyle { get; set; }
        public bool Editing { get; private set; }
        public bool Bordered { get; set; }

        public Font Font
        {
            get => new Font(FamilyName, FontSize, (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0) | (Underline ? FontStyle.Underline : 0));
            set
            {
                if (value == null) return;
                FamilyName = value.FontFamily.Name;
                FontSize = value.Size;
                Bold = value.Bold;
                Italic = value.Italic;
                Underline = value.Underline;
            }
        }

        /// <summary>Starts editing: the view shows an editor with the text.</summary>
        public override void DoBeginEdit(GoView view)
        {
            Editing = true;
            if (view == null) return;
            view.EditControl = new GoControl { EditedObject = this, Bounds = Bounds };
            view.EditControl.GetControl(view);
        }

        /// <summary>Ends editing: the text becomes what the editor holds, the editor goes.</summary>
        public virtual void DoEndEdit(GoView view)
        {
            Editing = false;
            GoControl editor = view?.EditControl;
            if (editor == null || editor.EditedObject != this) return;
            view.EditControl = null;
            Text = editor.FindControl(view)?.Text;
            editor.RemoveControls();
        }
    }

    public class GoImage : GoObject
    {
        public Image Image { get; set; }
        public bool AutoResizes { get; set; } = true;
    }

    public enum GoPortStyle { None, Object }

    public interface IGoPort
    {
        GoObject GoObject { get; }
        GoNode Node { get; }
        IEnumerable<IGoLink> Links { get; }
        void AddLink(IGoLink link);
        void RemoveLink(IGoLink link);
        bool ContainsLink(IGoLink link);
        bool IsValidLink(IGoPort toPort);
        bool CanLinkFrom();
        bool CanLinkTo();
    }

    /// <summary>A place on a node where links connect.</summary>
    public class GoPort : GoShape, IGoPort
    {
        private readonly List<IGoLink> links = new List<IGoLink>();

        public GoObject GoObject => this;
        public GoNode Node => ParentNode;
        public IEnumerable<IGoLink> Links => links.ToList();
        public GoPortStyle Style { get; set; }
        public GoObject PortObject { get; set; }
        public int FromSpot { get; set; } = NoSpot;
        public int ToSpot { get; set; } = NoSpot;
        public bool IsValidFrom { get; set; } = true;
        public bool IsValidTo { get; set; } = true;
        public bool IsValidSelfNode { get; set; }
        public float EndSegmentLength { get; set; } = 10;
        public bool ClearsLinksWhenRemoved { get; set; } = true;

        /// <summary>Tells the links of this port that the port changed.</summary>
        public void LinksOnPortChanged(int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            foreach (IGoLink link in links.ToList()) link.CalculateStroke();
        }

        public void AddLink(IGoLink link) { if (!links.Contains(link)) links.Add(link); }
        public void RemoveLink(IGoLink link) => links.Remove(link);
        public void ClearLinks() { foreach (IGoLink l in links.ToList()) l.Unlink(); }
        public bool ContainsLink(IGoLink link) => links.Contains(link);

        public virtual bool CanLinkFrom() => IsValidFrom;
        public virtual bool CanLinkTo() => IsValidTo;

        public virtual bool IsValidLink(IGoPort toPort) =>
            toPort != null && CanLinkFrom() && toPort.CanLinkTo() && (IsValidSelfNode || toPort.Node != Node);

        /// <summary>A moved port keeps the links that end at it in place.</summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);
            foreach (IGoLink link in links.ToList()) link.CalculateStroke();
        }
    }

    public interface IGoLink
    {
        GoObject GoObject { get; }
        IGoPort FromPort { get; set; }
        IGoPort ToPort { get; set; }
        GoNode FromNode { get; }
        GoNode ToNode { get; }
        object UserObject { get; set; }
        void Unlink();
        void CalculateStroke();
    }

    public enum GoLinkAdjustingStyle { Stretch = 2 }

    /// <summary>A line from one port to another.</summary>
    public class GoLink : GoStroke, IGoLink
    {
        private IGoPort fromPort, toPort;

        public GoObject GoObject => AbstractLink ?? (GoObject)this;
        public GoLabeledLink AbstractLink { get; internal set; }
        public object UserObject { get; set; }
        public bool Orthogonal { get; set; }
        public bool AvoidsNodes { get; set; }
        public bool Relinkable { get; set; } = true;
        public GoLinkAdjustingStyle AdjustingStyle { get; set; }

        public IGoPort FromPort { get => fromPort; set => SetPort(ref fromPort, value); }
        public IGoPort ToPort { get => toPort; set => SetPort(ref toPort, value); }
        public GoNode FromNode => FromPort?.Node;
        public GoNode ToNode => ToPort?.Node;

        private void SetPort(ref IGoPort field, IGoPort value)
        {
            if (field == value) return;
            field?.RemoveLink(this);
            field = value;
            field?.AddLink(this);
            CalculateStroke();
        }

        public void Unlink()
        {
            IGoPort f = fromPort, t = toPort;
            fromPort = toPort = null;
            f?.RemoveLink(this);
            t?.RemoveLink(this);
            GoObject.Remove();
        }

        /// <summary>A straight line from the centre of one port to the centre of the other, when no points were set.</summary>
        public virtual void CalculateStroke()
        {
            // Routing here ignores Orthogonal, AvoidsNodes, AdjustingStyle and the ports' FromSpot
            // and ToSpot, all of which the library's routing takes into account.
            if (fromPort == null || toPort == null) return;
            if (PointsCount > 2) return;
            SetPoints(new[] { fromPort.GoObject.Center, toPort.GoObject.Center });
        }
    }

    /// <summary>A link with labels; the line itself is its RealLink.</summary>
    public class GoLabeledLink : GoGroup, IGoLink
    {
        private GoLink realLink;

        public GoLabeledLink()
        {
            realLink = CreateRealLink();
            realLink.AbstractLink = this;
            Add(realLink);
        }

        public virtual GoLink CreateRealLink() => new GoLink();

        public GoLink RealLink => realLink;
        public GoObject GoObject => this;
        public bool Relinkable { get => realLink.Relinkable; set => realLink.Relinkable = value; }
        public object UserObject { get => realLink.UserObject; set => realLink.UserObject = value; }
        public IGoPort FromPort { get => realLink.FromPort; set => realLink.FromPort = value; }
        public IGoPort ToPort { get => realLink.ToPort; set => realLink.ToPort = value; }
        public GoNode FromNode => realLink.FromNode;
        public GoNode ToNode => realLink.ToNode;
        public bool Orthogonal { get => realLink.Orthogonal; set => realLink.Orthogonal = value; }
        public bool AvoidsNodes { get => realLink.AvoidsNodes; set => realLink.AvoidsNodes = value; }
        public GoLinkAdjustingStyle AdjustingStyle { get => realLink.AdjustingStyle; set => realLink.AdjustingStyle = value; }
        public Pen Pen { get => realLink.Pen; set => realLink.Pen = value; }
        public Color PenColor { get => realLink.PenColor; set => realLink.PenColor = value; }
        public void Unlink() => realLink.Unlink();
        public void CalculateStroke() => realLink.CalculateStroke();
    }

    public enum GoCollapsibleHandleStyle { PlusMinus }

    public interface IGoCollapsible
    {
        bool IsExpanded { get; }
        void Collapse();
        void Expand();
    }

    public class GoCollapsibleHandle : GoRectangle
    {
        public bool Bordered { get; set; }
        public GoCollapsibleHandleStyle Style { get; set; }
    }

    public class GoGrid : GoRectangle
    {
        public SizeF CellSize { get; set; } = new SizeF(10, 10);
    }
}
