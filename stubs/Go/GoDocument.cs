// Stand-in for Northwoods Go (GoDiagram for WinForms): documents, layers, collections and change events. Not the real
// product: layers hold their objects, documents report changes; there is no undo manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Northwoods.Go
{
    /// <summary>A plain list of objects.</summary>
    public class GoCollection : IGoCollection
    {
        private readonly List<GoObject> items = new List<GoObject>();

        public int Count => items.Count;
        public bool IsEmpty => items.Count == 0;
        public GoObject First => items.FirstOrDefault();
        public GoObject Last => items.LastOrDefault();
        public virtual void Add(GoObject obj) { if (obj != null && !items.Contains(obj)) items.Add(obj); }
        public void AddRange(IEnumerable<GoObject> objs) { foreach (GoObject o in objs.ToList()) Add(o); }
        public virtual bool Remove(GoObject obj) => items.Remove(obj);
        public virtual void Clear() => items.Clear();
        public bool Contains(GoObject obj) => items.Contains(obj);
        public GoObject[] CopyArray() => items.ToArray();
        public IEnumerator<GoObject> GetEnumerator() => items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The objects selected in a view; adding and removing tells the view and the objects.</summary>
    public class GoSelection : GoCollection
    {
        public GoSelection(GoView view) { View = view; }

        public GoView View { get; }

        public GoObject Primary => First;

        public override void Add(GoObject obj)
        {
            if (obj == null || Contains(obj)) return;
            base.Add(obj);
            obj.OnGotSelection(this);
            View?.RaiseObjectGotSelection(obj);
        }

        public override bool Remove(GoObject obj)
        {
            if (!base.Remove(obj)) return false;
            obj.OnLostSelection(this);
            View?.RaiseObjectLostSelection(obj);
            return true;
        }

        public override void Clear() { foreach (GoObject o in CopyArray()) Remove(o); }

        /// <summary>Makes the object the only selected one.</summary>
        public void Select(GoObject obj)
        {
            foreach (GoObject o in CopyArray()) if (o != obj) Remove(o);
            Add(obj);
        }
    }

    /// <summary>A layer of a document: holds top-level objects.</summary>
    public class GoLayer : IGoCollection
    {
        private readonly List<GoObject> items = new List<GoObject>();

        internal GoLayer(GoDocument document) { Document = document; }

        public GoDocument Document { get; }
        public bool AllowSelect { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsInDocument => Document != null;
        public int Count => items.Count;
        public bool IsEmpty => items.Count == 0;

        public void Add(GoObject obj)
        {
            if (obj == null || items.Contains(obj)) return;
            GoLayer old = obj.Layer;
            obj.Remove();
            obj.layer = this;
            items.Add(obj);
            obj.OnLayerChanged(old, this, obj);
            Document?.RaiseChanged(new GoChangedEventArgs(GoDocument.InsertedObject, 0, obj, null, null));
        }

        public bool Remove(GoObject obj)
        {
            if (obj == null || !items.Remove(obj)) return false;
            obj.layer = null;
            obj.OnLayerChanged(this, null, obj);
            if (obj is IGoLink link) { link.FromPort = null; link.ToPort = null; }
            foreach (GoView v in Document?.Views ?? Enumerable.Empty<GoView>()) v.Selection.Remove(obj);
            Document?.RaiseChanged(new GoChangedEventArgs(GoDocument.RemovedObject, 0, obj, null, null));
            return true;
        }

        public bool Contains(GoObject obj) => items.Contains(obj);
        public GoObject[] CopyArray() => items.ToArray();
        public IEnumerator<GoObject> GetEnumerator() => items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public bool CanViewObjects() => Visible;
        public bool CanSelectObjects() => AllowSelect;

        /// <summary>Moves an object of this layer to just after another one (or to the end, drawn on top).</summary>
        public void MoveAfter(GoObject dest, GoObject obj)
        {
            if (!items.Remove(obj)) return;
            int i = dest == null ? items.Count : items.IndexOf(dest) + 1;
            items.Insert(i <= 0 ? items.Count : i, obj);
        }

        /// <summary>Moves an object of this layer to just before another one (or to the start, drawn below).</summary>
        public void MoveBefore(GoObject dest, GoObject obj)
        {
            if (!items.Remove(obj)) return;
            int i = dest == null ? 0 : items.IndexOf(dest);
            items.Insert(Math.Max(0, i), obj);
        }

        public IGoCollection PickObjectsInRectangle(RectangleF rect, GoPickInRectangleStyle style, IGoCollection coll, int max)
        {
            coll = coll ?? new GoCollection();
            foreach (GoObject o in items)
            {
                if (coll.Count >= max) break;
                bool hit = style == GoPickInRectangleStyle.SelectableOnlyIntersectsBounds ? rect.IntersectsWith(o.Bounds) : rect.Contains(o.Bounds);
                if (hit && o.CanSelect()) coll.Add(o);
            }
            return coll;
        }

        public GoObject PickObject(PointF p, bool selectableOnly) =>
            Enumerable.Reverse(items).Select(o => Pick(o, p, selectableOnly)).FirstOrDefault(o => o != null);

        internal static GoObject Pick(GoObject o, PointF p, bool selectableOnly)
        {
            if (!o.Visible || !o.ContainsPoint(p)) return null;
            if (o is GoGroup g)
            {
                foreach (GoObject c in g.Backwards)
                {
                    GoObject hit = Pick(c, p, selectableOnly);
                    if (hit != null) return selectableOnly && !hit.CanSelect() ? (o.CanSelect() ? o : null) : hit;
                }
            }
            return !selectableOnly || o.CanSelect() ? o : null;
        }
    }

    public enum GoPickInRectangleStyle { SelectableOnlyIntersectsBounds = 1 }

    /// <summary>The objects of all layers, top layer and topmost object first.</summary>
    public class GoLayerCollectionObjectEnumerator : IEnumerable<GoObject>
    {
        private readonly List<GoObject> objects;
        internal GoLayerCollectionObjectEnumerator(IEnumerable<GoObject> objects) { this.objects = objects.ToList(); }
        public IEnumerator<GoObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The layers of a document, bottom first.</summary>
    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private readonly List<GoLayer> layers = new List<GoLayer>();
        private readonly GoDocument document;

        internal GoLayerCollection(GoDocument document)
        {
            this.document = document;
            Default = new GoLayer(document);
            layers.Add(Default);
        }

        public GoLayer Default { get; }

        public GoLayer CreateNewLayerBefore(GoLayer dest) => Insert(dest == null ? 0 : layers.IndexOf(dest));

        private GoLayer Insert(int index)
        {
            var layer = new GoLayer(document);
            layers.Insert(Math.Max(0, index), layer);
            return layer;
        }

        public IEnumerator<GoLayer> GetEnumerator() => layers.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>What a document or object change is.</summary>
    public class GoChangedEventArgs : EventArgs
    {
        public GoChangedEventArgs() { }

        public GoChangedEventArgs(int hint, int subHint, object obj, object oldValue, object newValue)
        {
            Hint = hint;
            SubHint = subHint;
            Object = obj;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public int Hint { get; }
        public int SubHint { get; }
        public object Object { get; }
        public GoObject GoObject => Object as GoObject;
        public object OldValue { get; }
        public object NewValue { get; }
        public GoDocument Document { get; internal set; }
    }

    public delegate void GoChangedEventHandler(object sender, GoChangedEventArgs e);

    /// <summary>A diagram's content: its layers and objects.</summary>
    public class GoDocument : IGoCollection
    {
        public const int ChangedObject = 901, InsertedObject = 902, RemovedObject = 903, ChangedName = 904,
            StartedTransaction = 905, FinishedTransaction = 906;

        private readonly List<GoView> views = new List<GoView>();

        public GoDocument()
        {
            Layers = new GoLayerCollection(this);
            LinksLayer = DefaultLayer;
        }

        public GoLayerCollection Layers { get; }
        public GoLayer DefaultLayer => Layers.Default;
        public GoLayer LinksLayer { get; set; }
        public bool IsModified { get; set; }
        public bool SuspendsUpdates { get; set; }
        public bool AllowLink { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowDelete { get; set; } = true;
        public bool AllowSelect { get; set; } = true;
        public SizeF Size { get; set; }
        public bool Initializing { get; set; }
        public bool MaintainsPartID { get; set; }
        public RectangleF Bounds { get => new RectangleF(TopLeft, Size); set { TopLeft = value.Location; Size = value.Size; } }
        public GoLayerCollectionObjectEnumerator Backwards =>
            new GoLayerCollectionObjectEnumerator(Layers.Reverse().SelectMany(l => l.CopyArray().Reverse()));
        public PointF TopLeft { get; set; }
        internal IEnumerable<GoView> Views => views;

        public event GoChangedEventHandler Changed;

        internal void Attach(GoView view)
        {
            if (!views.Contains(view)) views.Add(view);
        }

        internal void Detach(GoView view) => views.Remove(view);

        public int Count => Layers.Sum(l => l.Count);
        public bool IsEmpty => Count == 0;

        public virtual void Add(GoObject obj)
        {
            if (obj is IGoLink) LinksLayer.Add(obj);
            else DefaultLayer.Add(obj);
        }

        public virtual bool Remove(GoObject obj) => obj?.Layer != null && obj.Layer.Document == this && obj.Layer.Remove(obj);

        public bool Contains(GoObject obj) => obj?.Document == this;

        public void Clear() { foreach (GoLayer l in Layers) foreach (GoObject o in l.CopyArray()) l.Remove(o); }

        public GoObject[] CopyArray() => this.ToArray();

        public IEnumerator<GoObject> GetEnumerator() => Layers.SelectMany(l => l).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public RectangleF ComputeBounds()
        {
            GoObject[] all = CopyArray();
            if (all.Length == 0) return RectangleF.Empty;
            RectangleF r = all[0].Bounds;
            foreach (GoObject o in all.Skip(1)) r = RectangleF.Union(r, o.Bounds);
            return r;
        }

        public GoObject PickObject(PointF p, bool selectableOnly) =>
            Layers.Reverse().Select(l => l.PickObject(p, selectableOnly)).FirstOrDefault(o => o != null);

        public virtual IGoCollection PickObjects(PointF p, bool selectableOnly, IGoCollection coll, int max)
        {
            coll = coll ?? new GoCollection();
            foreach (GoLayer l in Layers.Reverse())
            {
                foreach (GoObject o in Enumerable.Reverse(l.CopyArray()))
                {
                    if (coll.Count >= max) return coll;
                    GoObject hit = GoLayer.Pick(o, p, selectableOnly);
                    if (hit != null) coll.Add(hit);
                }
            }
            return coll;
        }

        internal void RaiseChanged(GoChangedEventArgs e)
        {
            e.Document = this;
            if (!SuspendsUpdates) IsModified = true;
            OnChanged(e);
        }

        protected virtual void OnChanged(GoChangedEventArgs evt) => Changed?.Invoke(this, evt);
    }
}
