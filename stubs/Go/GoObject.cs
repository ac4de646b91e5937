// Stand-in for Northwoods Go (GoDiagram for WinForms): the diagram objects. Not the real product: plain objects that
// keep their bounds, their parent and their children; moving a group moves its children; no drawing engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Northwoods.Go
{
    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
        bool IsEmpty { get; }
        void Add(GoObject obj);
        bool Remove(GoObject obj);
        bool Contains(GoObject obj);
        GoObject[] CopyArray();
    }

    /// <summary>The base of everything shown in a view.</summary>
    public class GoObject
    {
        public const int NoSpot = 0, Middle = 1, TopLeft = 2, TopRight = 4, BottomRight = 8, BottomLeft = 16,
            MiddleTop = 32, MiddleRight = 64, MiddleBottom = 128, MiddleLeft = 256, TopCenter = MiddleTop,
            BottomCenter = MiddleBottom, MiddleCenter = Middle;

        /// <summary>The change hints that a document reports.</summary>
        public const int ChangedBounds = 1001, ChangedVisible = 1002, ChangedText = 1003, ChangedPoints = 1004;

        public static readonly RectangleF NullRect = new RectangleF(float.NaN, float.NaN, 0, 0);

        private RectangleF bounds = new RectangleF(0, 0, 10, 10);
        private bool visible = true;

        public GoGroup Parent { get; internal set; }

        public GoLayer Layer => Parent != null ? Parent.Layer : layer;
        internal GoLayer layer;

        public GoDocument Document => Layer?.Document;

        public GoNode ParentNode
        {
            get
            {
                for (GoObject o = this; o != null; o = o.Parent)
                {
                    if (o is GoNode node) return node;
                }
                return null;
            }
        }

        public bool IsChildOf(GoObject group) => Parent != null && (Parent == group || Parent.IsChildOf(group));

        public virtual RectangleF Bounds
        {
            get => bounds;
            set
            {
                if (bounds == value) return;
                RectangleF old = bounds;
                bounds = value;
                OnBoundsChanged(old);
                Parent?.OnChildBoundsChanged(this);
                Changed(ChangedBounds, old, value);
            }
        }

        public PointF Position
        {
            get => Bounds.Location;
            set => Bounds = new RectangleF(value, Bounds.Size);
        }

        /// <summary>The point a user thinks of as where the object is; the top left corner unless overridden.</summary>
        public virtual PointF Location
        {
            get => Position;
            set => Position = value;
        }

        public SizeF Size { get => Bounds.Size; set => Bounds = new RectangleF(Bounds.Location, value); }
        public float Width { get => Bounds.Width; set => Size = new SizeF(value, Height); }
        public float Height { get => Bounds.Height; set => Size = new SizeF(Width, value); }
        public float Left { get => Bounds.Left; set => Position = new PointF(value, Top); }
        public float Top { get => Bounds.Top; set => Position = new PointF(Left, value); }
        public float Right { get => Bounds.Right; set => Position = new PointF(value - Width, Top); }
        public float Bottom { get => Bounds.Bottom; set => Position = new PointF(Left, value - Height); }
        public PointF Center { get => GetSpotLocation(Middle); set => SetSpotLocation(Middle, value); }

        public virtual bool Visible
        {
            get => visible;
            set { if (visible != value) { visible = value; Changed(ChangedVisible, !value, value); } }
        }

        public bool CanView() => Visible && (Parent == null || Parent.CanView());

        public bool Printable { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool Movable { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public bool Reshapable { get; set; } = true;
        public bool Deletable { get; set; } = true;
        public bool Copyable { get; set; } = true;
        public bool Editable { get; set; }
        public bool AutoRescales { get; set; } = true;
        public bool ResizesRealtime { get; set; }
        public bool DragsNode { get; set; }
        public bool Shadowed { get; set; }
        public bool Initializing { get; set; }

        public bool CanSelect() => Selectable && (Layer == null || Layer.AllowSelect);
        public bool CanMove() => Movable;
        public bool CanResize() => Resizable;
        public bool CanDelete() => Deletable;

        public virtual GoObject SelectionObject => this;

        public virtual void DoBeginEdit(GoView view) { }

        /// <summary>
        /// The body is empty in this stub, so nothing is repainted, while GoDiagram's
        /// GoObject.InvalidateViews asks every view that shows the object to redraw it.
        /// </summary>
        public void InvalidateViews() { }

        public virtual SizeF GetShadowOffset(GoView view) => view?.ShadowOffset ?? new SizeF(5, 5);
        public virtual Brush GetShadowBrush(GoView view) => new SolidBrush(Color.FromArgb(63, Color.Gray));
        public virtual Pen GetShadowPen(GoView view, float width) => new Pen(Color.FromArgb(63, Color.Gray), width);

        public PointF GetSpotLocation(int spot)
        {
            RectangleF r = Bounds;
            switch (spot)
            {
                case TopLeft: return new PointF(r.Left, r.Top);
                case TopRight: return new PointF(r.Right, r.Top);
                case BottomRight: return new PointF(r.Right, r.Bottom);
                case BottomLeft: return new PointF(r.Left, r.Bottom);
                case MiddleTop: return new PointF(r.Left + r.Width / 2, r.Top);
                case MiddleRight: return new PointF(r.Right, r.Top + r.Height / 2);
                case MiddleBottom: return new PointF(r.Left + r.Width / 2, r.Bottom);
                case MiddleLeft: return new PointF(r.Left, r.Top + r.Height / 2);
                default: return new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
            }
        }

        public void SetSpotLocation(int spot, PointF point)
        {
            PointF now = GetSpotLocation(spot);
            Position = new PointF(Left + point.X - now.X, Top + point.Y - now.Y);
        }

        public virtual bool ContainsPoint(PointF p) => Bounds.Contains(p);

        /// <summary>Takes the object out of its group or its layer.</summary>
        public void Remove()
        {
            if (Parent != null) Parent.Remove(this);
            else Layer?.Remove(this);
        }

        protected virtual void OnBoundsChanged(RectangleF old) { }

        protected internal virtual void OnLayerChanged(GoLayer oldLayer, GoLayer newLayer, GoObject mainObj) { }

        /// <summary>Tells the document (if any) that a property changed.</summary>
        public void Changed(int subhint, object oldValue, object newValue) =>
            Document?.RaiseChanged(new GoChangedEventArgs(GoDocument.ChangedObject, subhint, this, oldValue, newValue));

        public virtual void Paint(Graphics g, GoView view) { }

        public virtual string GetToolTip(GoView view) => null;

        public virtual bool OnDoubleClick(GoInputEventArgs evt, GoView view) => false;
        public virtual bool OnContextClick(GoInputEventArgs evt, GoView view) => false;
        public virtual bool OnEnterLeave(GoObject from, GoObject to, GoView view) => false;
        public virtual void OnGotSelection(GoSelection sel) { }
        public virtual void OnLostSelection(GoSelection sel) { }

        public virtual void DoMove(GoView view, PointF origLoc, PointF newLoc) => Location = newLoc;

        public virtual void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle,
            GoInputState evttype, SizeF min, SizeF max) =>
            Bounds = ComputeResize(origRect, newPoint, whichHandle, min, max, true);

        /// <summary>The new bounds when the handle at a spot is dragged to a point, within the minimum and maximum size.</summary>
        public virtual RectangleF ComputeResize(RectangleF origRect, PointF newPoint, int handle, SizeF min, SizeF max, bool reshape)
        {
            float left = origRect.Left, top = origRect.Top, right = origRect.Right, bottom = origRect.Bottom;
            if (handle == TopLeft || handle == MiddleLeft || handle == BottomLeft) left = newPoint.X;
            if (handle == TopRight || handle == MiddleRight || handle == BottomRight) right = newPoint.X;
            if (handle == TopLeft || handle == MiddleTop || handle == TopRight) top = newPoint.Y;
            if (handle == BottomLeft || handle == MiddleBottom || handle == BottomRight) bottom = newPoint.Y;
            float w = Math.Max(min.Width, Math.Min(max.Width, right - left));
            float h = Math.Max(min.Height, Math.Min(max.Height, bottom - top));
            if (left != origRect.Left) left = right - w;
            if (top != origRect.Top) top = bottom - h;
            return new RectangleF(left, top, w, h);
        }

        /// <summary>A copy of the object's own settings (not its place in a document).</summary>
        public virtual GoObject Copy()
        {
            GoObject copy = (GoObject)MemberwiseClone();
            copy.Parent = null;
            copy.layer = null;
            return copy;
        }
    }

    /// <summary>An object made of child objects; its bounds are those of its children.</summary>
    public class GoGroup : GoObject, IGoCollection
    {
        private readonly List<GoObject> children = new List<GoObject>();
        private bool moving;
        private bool childMovedMeanwhile;

        public int Count => children.Count;
        public bool IsEmpty => children.Count == 0;
        public IEnumerable<GoObject> Backwards => Enumerable.Reverse(children);

        public virtual void Add(GoObject obj)
        {
            if (obj == null || obj.Parent == this) return;
            obj.Remove();
            obj.Parent = this;
            children.Add(obj);
            OnChildBoundsChanged(obj);
        }

        public void InsertAfter(GoObject child, GoObject obj)
        {
            Add(obj);
            children.Remove(obj);
            int i = child == null ? children.Count : children.IndexOf(child) + 1;
            children.Insert(i <= 0 ? children.Count : i, obj);
        }

        public virtual bool Remove(GoObject obj)
        {
            if (obj == null || !children.Remove(obj)) return false;
            obj.Parent = null;
            if (!moving) UpdateBounds();
            return true;
        }

        public void Clear() { foreach (GoObject child in children.ToArray()) Remove(child); }

        public bool Contains(GoObject obj) => children.Contains(obj);

        public GoObject[] CopyArray() => children.ToArray();

        public IEnumerator<GoObject> GetEnumerator() => children.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Lays the children out after one of them changed; the plain group does nothing.</summary>
        public virtual void LayoutChildren(GoObject childchanged) { }

        /// <summary>A moved group moves its children along.</summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);
            float dx = Bounds.X - old.X, dy = Bounds.Y - old.Y;
            if ((dx != 0 || dy != 0) && !moving)
            {
                moving = true;
                foreach (GoObject child in children)
                {
                    child.Position = new PointF(child.Left + dx, child.Top + dy);
                }
                moving = false;
            }
        }

        internal void OnChildBoundsChanged(GoObject child)
        {
            if (moving)
            {
                childMovedMeanwhile = true;
                return;
            }
            UpdateBounds();
            if (!Initializing) LayoutChildren(child);
        }

        /// <summary>Makes the bounds those of the children (children that move meanwhile are taken into account).</summary>
        private void UpdateBounds()
        {
            for (int i = 0; i < 10; i++)
            {
                childMovedMeanwhile = false;
                RectangleF union = ComputeBounds();
                if (union != Bounds && children.Count > 0)
                {
                    moving = true;
                    base.Bounds = union;
                    moving = false;
                }
                if (!childMovedMeanwhile) return;
            }
        }

        public RectangleF ComputeBounds()
        {
            List<GoObject> visible = children.Where(c => c.Visible).ToList();
            if (visible.Count == 0) visible = children;
            if (visible.Count == 0) return Bounds;
            RectangleF r = visible[0].Bounds;
            foreach (GoObject c in visible.Skip(1)) r = RectangleF.Union(r, c.Bounds);
            return r;
        }

        public override GoObject Copy()
        {
            GoGroup copy = (GoGroup)base.Copy();
            typeof(GoGroup).GetField(nameof(children), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(copy, new List<GoObject>());
            foreach (GoObject child in children) copy.Add(child.Copy());
            return copy;
        }
    }

    /// <summary>A group that has ports and can be linked.</summary>
    public class GoNode : GoGroup
    {
        public GoNodePortEnumerator Ports => new GoNodePortEnumerator(this.SelectMany(AllPorts).Distinct().ToList());

        public virtual GoText Label { get => null; set { } }

        public virtual string Text { get => Label?.Text; set { if (Label != null) Label.Text = value; } }

        private static IEnumerable<IGoPort> AllPorts(GoObject o)
        {
            if (o is IGoPort port) yield return port;
            if (o is GoGroup g && !(o is GoNode)) foreach (IGoPort p in g.SelectMany(AllPorts)) yield return p;
        }

        public string ToolTipText { get; set; }

        public override string GetToolTip(GoView view) => ToolTipText;
    }

    public class GoListGroup : GoGroup
    {
        public float Spacing { get; set; }
        public Pen BorderPen { get; set; }
        public Brush Brush { get; set; }
        public SizeF BottomRightMargin { get; set; }
        public Orientation Orientation { get; set; }
        public Color BrushColor { get; set; }
        public SizeF TopLeftMargin { get; set; }

        /// <summary>
        /// This stub stacks the visible children from the group's own top left corner, advancing by
        /// each child's size plus Spacing, and ignores TopLeftMargin and BottomRightMargin, whereas
        /// GoDiagram's GoListGroup places its children inside those margins.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            float y = Top, x = Left;
            foreach (GoObject child in this)
            {
                if (!child.Visible) continue;
                child.Position = Orientation == Orientation.Vertical ? new PointF(Left, y) : new PointF(x, Top);
                y += child.Height + Spacing;
                x += child.Width + Spacing;
            }
        }
    }

    /// <summary>
    /// The stub defines only Vertical, so a GoListGroup whose Orientation was never set holds 0 and
    /// the layout above lines its children up horizontally; GoDiagram's GoListGroup starts out
    /// vertical.
    /// </summary>
    public enum Orientation { Vertical = 1 }
}

namespace Northwoods.Go
{
    /// <summary>A node made of a background shape and a text label.</summary>
    public class GoTextNode : GoNode
    {
        private GoText label;

        public GoTextNode()
        {
            Background = new GoRectangle();
            Add(Background);
            label = new GoText();
            Add(label);
            TopPort = AddPort(MiddleTop);
            LeftPort = AddPort(MiddleLeft);
            RightPort = AddPort(MiddleRight);
            BottomPort = AddPort(MiddleBottom);
        }

        private GoPort AddPort(int spot)
        {
            var port = new GoPort { Size = new SizeF(4, 4) };
            Add(port);
            return port;
        }

        public override GoText Label { get => label; set { if (label != null) Remove(label); label = value; if (value != null) Add(value); } }
        public GoShape Background { get; set; }
        public GoPort TopPort { get; set; }
        public GoPort LeftPort { get; set; }
        public GoPort RightPort { get; set; }
        public GoPort BottomPort { get; set; }
        public Brush Brush { get => Background?.Brush; set { if (Background != null) Background.Brush = value; } }
        public Pen Pen { get => Background?.Pen; set { if (Background != null) Background.Pen = value; } }

        /// <summary>The ports sit at the middle of the label's sides.</summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            if (label == null) return;
            if (Background != null && childchanged != Background) Background.Bounds = label.Bounds;
            GoObject frame = (GoObject)Background ?? label;
            TopPort?.SetSpotLocation(Middle, frame.GetSpotLocation(MiddleTop));
            LeftPort?.SetSpotLocation(Middle, frame.GetSpotLocation(MiddleLeft));
            RightPort?.SetSpotLocation(Middle, frame.GetSpotLocation(MiddleRight));
            BottomPort?.SetSpotLocation(Middle, frame.GetSpotLocation(MiddleBottom));
        }
    }

    /// <summary>The ports of a node.</summary>
    public class GoNodePortEnumerator : IEnumerable<IGoPort>
    {
        private readonly List<IGoPort> ports;
        internal GoNodePortEnumerator(List<IGoPort> ports) { this.ports = ports; }
        public IEnumerator<IGoPort> GetEnumerator() => ports.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
