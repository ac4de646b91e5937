// Stand-in for Northwoods Go (GoDiagram for WinForms): the view, a WinForms Control that shows a document. Not the
// real product: it keeps its settings, its selection and its tools and raises its events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public enum GoViewSnapStyle { None, Jump }
    public enum GoViewGridStyle { None, Dot }
    public enum GoViewSheetStyle { Sheet = 1 }

    public class GoSelectionEventArgs : EventArgs
    {
        public GoSelectionEventArgs(GoObject obj) { GoObject = obj; }
        public GoObject GoObject { get; }
    }

    public delegate void GoSelectionEventHandler(object sender, GoSelectionEventArgs e);

    public class GoObjectEventArgs : GoInputEventArgs
    {
        public GoObjectEventArgs(GoObject obj, GoInputEventArgs evt) : base(evt) { GoObject = obj; }
        public GoObject GoObject { get; }
    }

    public delegate void GoObjectEventHandler(object sender, GoObjectEventArgs e);

    public delegate void GoInputEventHandler(object sender, GoInputEventArgs e);

    public class GoView : Control
    {
        private GoDocument document;
        private float docScale = 1;
        private SizeF gridCellSize = new SizeF(10, 10);
        private GoTool tool;

        public GoView()
        {
            Selection = new GoSelection(this);
            Document = new GoDocument();
            DefaultTool = new GoToolManager(this);
            MouseDownTools.Add(new GoToolLinkingNew(this));
            MouseMoveTools.Add(new GoToolDragging(this));
            MouseMoveTools.Add(new GoToolRelinking(this));
            AllowDrop = true;
        }

        public GoDocument Document
        {
            get => document;
            set
            {
                if (value == null || value == document) return;
                document?.Detach(this);
                Selection.Clear();
                document = value;
                document.Attach(this);
                OnDocumentChanged(EventArgs.Empty);
            }
        }

        public GoLayerCollection Layers => document.Layers;
        public GoSelection Selection { get; }
        public GoGrid Grid { get; } = new GoGrid();
        public IList<GoTool> MouseDownTools { get; } = new List<GoTool>();
        public IList<GoTool> MouseMoveTools { get; } = new List<GoTool>();
        public IList<GoTool> MouseUpTools { get; } = new List<GoTool>();

        public GoTool DefaultTool { get; set; }

        public GoTool Tool
        {
            get => tool ?? DefaultTool;
            set
            {
                if (tool == value) return;
                tool?.Stop();
                tool = value ?? DefaultTool;
                tool?.Start();
            }
        }

        public virtual float DocScale { get => docScale; set => docScale = value; }
        public virtual SizeF GridCellSize { get => gridCellSize; set { gridCellSize = value; Grid.CellSize = value; } }
        public GoViewGridStyle GridStyle { get; set; }
        public GoViewSnapStyle GridSnapDrag { get; set; }
        public GoViewSnapStyle GridSnapResize { get; set; }
        public GoViewSheetStyle SheetStyle { get; set; }
        public PointF DocPosition { get; set; }
        public SizeF DocExtentSize => new SizeF(Width / DocScale, Height / DocScale);
        public Color PrimarySelectionColor { get; set; }
        public Color SecondarySelectionColor { get; set; }
        public bool AllowLink { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowDelete { get; set; } = true;
        public bool AllowSelect { get; set; } = true;
        public bool AllowCopy { get; set; } = true;
        public bool ShowsNegativeCoordinates { get; set; }
        public bool DragsRealtime { get; set; }
        public GoInputEventArgs LastInput { get; } = new GoInputEventArgs();
        public GoInputEventArgs FirstInput { get; } = new GoInputEventArgs();
        public float PrintScale { get; set; } = 1;
        public System.Drawing.Drawing2D.CompositingQuality CompositingQuality { get; set; }
        public System.Drawing.Drawing2D.PixelOffsetMode PixelOffsetMode { get; set; }
        public float ArrowMoveSmall { get; set; } = 1;
        public float PortGravity { get; set; } = 10;
        public int MaximumSelectionCount { get; set; } = int.MaxValue;
        public Color GridLineColor { get; set; }
        public bool ContextClickSingleSelection { get; set; } = true;
        public bool BackgroundHasSheet { get; set; }
        public SizeF ShadowOffset { get; set; } = new SizeF(5, 5);
        public GoPickInRectangleStyle SelectInRectangleStyle { get; set; }
        public PointF DocumentTopLeft => document.TopLeft;
        public PointF DocExtentCenter => new PointF(DocPosition.X + DocExtentSize.Width / 2, DocPosition.Y + DocExtentSize.Height / 2);
        public ToolTip ToolTip { get; } = new ToolTip();
        public GoControl EditControl { get; set; }
        public HScrollBar HorizontalScrollBar { get; } = new HScrollBar();
        public VScrollBar VerticalScrollBar { get; } = new VScrollBar();

        public event EventHandler SelectionStarting;
        public event EventHandler SelectionMoved;

        public void RaiseSelectionStarting() => SelectionStarting?.Invoke(this, EventArgs.Empty);
        public void RaiseSelectionFinished() => OnSelectionFinished(EventArgs.Empty);
        public void RaiseSelectionMoved() => SelectionMoved?.Invoke(this, EventArgs.Empty);

        public bool CanSelectObjects() => AllowSelect && document.AllowSelect;

        /// <summary>The point moved onto the grid when snapping is on.</summary>
        public PointF SnapPoint(PointF p, GoObject obj)
        {
            if (GridSnapDrag == GoViewSnapStyle.None || GridCellSize.Width <= 0 || GridCellSize.Height <= 0) return p;
            return new PointF((float)Math.Round(p.X / GridCellSize.Width) * GridCellSize.Width, (float)Math.Round(p.Y / GridCellSize.Height) * GridCellSize.Height);
        }

        /// <summary>Moves the movable objects of a collection by an offset.</summary>
        public void MoveSelection(IGoCollection sel, SizeF offset, bool grid)
        {
            // The grid argument is ignored, so moved objects are not snapped to the grid, unlike
            // in the library.
            foreach (GoObject o in sel.CopyArray())
                if (o.CanMove()) o.DoMove(this, o.Location, new PointF(o.Location.X + offset.Width, o.Location.Y + offset.Height));
        }

        public RectangleF ComputeDocumentBounds() => document.ComputeBounds();

        public void ScrollPage(float dx, float dy) => DocPosition = new PointF(DocPosition.X + dx * DocExtentSize.Width, DocPosition.Y + dy * DocExtentSize.Height);
        public void ScrollLine(float dx, float dy) => DocPosition = new PointF(DocPosition.X + dx * 10, DocPosition.Y + dy * 10);
        /// <summary>
        /// Does nothing in this stub, nor do UpdateScrollBars, UpdateExtent and UpdateView below.
        /// The library scrolls near the view's edge and keeps its scroll bars and display up to
        /// date.
        /// </summary>
        public void DoAutoScroll(Point viewPoint) { }
        /// <summary>Whether the selection may not be dropped at the input's point: moving is not allowed, or the point lies
        /// at negative coordinates that the view does not show.</summary>
        public bool DoSelectionDropReject(GoInputEventArgs evt) =>
            !AllowMove || !document.AllowMove || !ShowsNegativeCoordinates && (evt.DocPoint.X < 0 || evt.DocPoint.Y < 0);
        public void DoMouseOver(GoInputEventArgs evt) { }
        public void UpdateScrollBars() { }
        public void UpdateExtent() { }
        public void DoEndEdit() => EditControl?.EditedObject?.DoEndEdit(this);
        public void PrintPreview() => PrintPreviewShowDialog(new PrintDocument());
        /// <summary>
        /// Returns Cancel without showing anything, where the library shows a print dialog and
        /// returns the user's choice.
        /// </summary>
        protected virtual DialogResult PrintShowDialog(PrintDocument pd) => DialogResult.Cancel;
        protected virtual void PrintDocumentPage(object sender, PrintPageEventArgs e) => e.HasMorePages = false;

        /// <summary>Whether a drag started in this view.</summary>
        protected virtual bool IsInternalDragDrop(DragEventArgs evt) => evt?.Data != null && evt.Data.GetDataPresent(typeof(GoSelection));

        public event GoSelectionEventHandler ObjectGotSelection;
        public event GoSelectionEventHandler ObjectLostSelection;
        public event EventHandler SelectionFinished;
        public event EventHandler DocumentChanged;
        public event GoInputEventHandler BackgroundContextClicked;
        public event GoInputEventHandler BackgroundDoubleClicked;
        public event GoObjectEventHandler ObjectContextClicked;
        public event GoObjectEventHandler ObjectDoubleClicked;
        public event GoSelectionEventHandler LinkCreated;

        internal void RaiseObjectGotSelection(GoObject obj) => OnObjectGotSelection(new GoSelectionEventArgs(obj));
        internal void RaiseObjectLostSelection(GoObject obj) => OnObjectLostSelection(new GoSelectionEventArgs(obj));

        protected virtual void OnObjectGotSelection(GoSelectionEventArgs evt) => ObjectGotSelection?.Invoke(this, evt);
        protected virtual void OnObjectLostSelection(GoSelectionEventArgs evt) => ObjectLostSelection?.Invoke(this, evt);
        protected virtual void OnSelectionFinished(EventArgs evt) => SelectionFinished?.Invoke(this, evt);
        protected virtual void OnDocumentChanged(EventArgs evt) => DocumentChanged?.Invoke(this, evt);
        protected virtual void OnBackgroundContextClicked(GoInputEventArgs evt) => BackgroundContextClicked?.Invoke(this, evt);
        protected virtual void OnBackgroundDoubleClicked(GoInputEventArgs evt) => BackgroundDoubleClicked?.Invoke(this, evt);
        protected virtual void OnObjectContextClicked(GoObjectEventArgs evt) => ObjectContextClicked?.Invoke(this, evt);
        protected virtual void OnObjectDoubleClicked(GoObjectEventArgs evt) => ObjectDoubleClicked?.Invoke(this, evt);
        protected virtual void OnLinkCreated(GoSelectionEventArgs evt) => LinkCreated?.Invoke(this, evt);

        public void RaiseLinkCreated(GoObject link) => OnLinkCreated(new GoSelectionEventArgs(link));

        public PointF ConvertViewToDoc(Point p) => new PointF(p.X / DocScale + DocPosition.X, p.Y / DocScale + DocPosition.Y);
        public Point ConvertDocToView(PointF p) => new Point((int)((p.X - DocPosition.X) * DocScale), (int)((p.Y - DocPosition.Y) * DocScale));

        /// <summary>
        /// The view flag is ignored and only the document is searched. The library also searches
        /// the view's own layers when that flag is true.
        /// </summary>
        public GoObject PickObject(bool doc, bool view, PointF p, bool selectableOnly) => doc ? document.PickObject(p, selectableOnly) : null;

        /// <summary>Replaces the first tool of the given type in the mouse tool lists by another tool.</summary>
        public GoTool ReplaceMouseTool(Type type, GoTool newTool)
        {
            foreach (IList<GoTool> list in new[] { MouseDownTools, MouseMoveTools, MouseUpTools })
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (type.IsInstanceOfType(list[i]))
                    {
                        GoTool old = list[i];
                        if (newTool == null) list.RemoveAt(i); else list[i] = newTool;
                        return old;
                    }
                }
            }
            if (newTool != null) MouseDownTools.Add(newTool);
            return null;
        }

        public virtual void SelectAll()
        {
            foreach (GoLayer layer in Layers)
                foreach (GoObject o in layer)
                    if (o.CanSelect()) Selection.Add(o);
            OnSelectionFinished(EventArgs.Empty);
        }

        public virtual void SelectInRectangle(RectangleF rect)
        {
            foreach (GoLayer layer in Layers)
                foreach (GoObject o in layer)
                    if (o.CanSelect() && rect.Contains(o.Bounds)) Selection.Add(o);
            OnSelectionFinished(EventArgs.Empty);
        }

        /// <summary>Removes the deletable objects of a selection from the document.</summary>
        public virtual void DeleteSelection(GoSelection sel)
        {
            foreach (GoObject o in sel.CopyArray())
            {
                if (o.CanDelete() && AllowDelete) o.Remove();
            }
        }

        public virtual void EditDelete() => DeleteSelection(Selection);
        /// <summary>
        /// Copies nothing, and EditPaste below pastes nothing, while the library uses the
        /// clipboard. So EditCut here only deletes the selection.
        /// </summary>
        public virtual void EditCopy() { }
        public virtual void EditCut() { EditCopy(); DeleteSelection(Selection); }
        public virtual void EditPaste() { }

        public virtual bool CanLinkObjects() => AllowLink && document.AllowLink;
        public bool CanDeleteObjects() => AllowDelete && document.AllowDelete;

        /// <summary>Makes a link between two ports and adds it to the document.</summary>
        public virtual IGoLink CreateLink(IGoPort fromPort, IGoPort toPort)
        {
            var link = new GoLabeledLink();
            link.FromPort = fromPort;
            link.ToPort = toPort;
            document.Add(link);
            return link;
        }

        protected virtual IGoCollection DoExternalDrop(DragEventArgs evt) => null;

        /// <summary>A drop that did not start in this view (e.g. from a toolbox) is handled by <see cref="DoExternalDrop"/>.</summary>
        protected override void OnDragDrop(DragEventArgs evt)
        {
            base.OnDragDrop(evt);
            if (!IsInternalDragDrop(evt)) DoExternalDrop(evt);
        }

        /// <summary>
        /// Ignores the wheel in this stub. The library scrolls the view, or zooms it when Control
        /// is held.
        /// </summary>
        public virtual void DoWheel(GoInputEventArgs evt) { }

        /// <summary>
        /// Prints nothing here, while the library prints the document.
        /// </summary>
        public virtual void Print() { }

        /// <summary>
        /// Shows no preview dialog here, so PrintPreview has no visible effect.
        /// </summary>
        protected virtual void PrintPreviewShowDialog(PrintDocument pd) { }

        /// <summary>Scales the view (not beyond 1) so that the whole document fits in it, and shows its top left.</summary>
        public void RescaleToFit()
        {
            RectangleF bounds = ComputeDocumentBounds();
            if (bounds.Width > 0 && bounds.Height > 0 && Width > 0 && Height > 0)
                DocScale = Math.Min(1, Math.Min(Width / bounds.Width, Height / bounds.Height));
            DocPosition = bounds.Location;
        }

        public void ScrollRectangleToVisible(RectangleF r) => DocPosition = r.Location;

        public void UpdateView() { }

        public virtual void DoCancelMouse() => Tool = null;

        protected override void Dispose(bool disposing)
        {
            document?.Detach(this);
            base.Dispose(disposing);
        }
    }

    /// <summary>A WinForms control shown inside a view: the editor of a text, a text box in each view it is shown in.</summary>
    public class GoControl : GoObject
    {
        private readonly Dictionary<GoView, Control> controls = new Dictionary<GoView, Control>();

        /// <summary>The text this control edits.</summary>
        internal GoText EditedObject { get; set; }

        /// <summary>The control shown in a view, made (holding the edited text) when first asked for.</summary>
        internal Control GetControl(GoView view)
        {
            if (!controls.TryGetValue(view, out Control control))
            {
                controls[view] = control = new TextBox { Text = EditedObject?.Text, Location = view.ConvertDocToView(Position), Size = System.Drawing.Size.Round(Size) };
                view.Controls.Add(control);
            }
            return control;
        }

        /// <summary>The control made for a view, if any.</summary>
        public Control FindControl(GoView view) => controls.TryGetValue(view, out Control control) ? control : null;

        /// <summary>Takes the controls out of the views.</summary>
        internal void RemoveControls()
        {
            foreach (KeyValuePair<GoView, Control> shown in controls) shown.Key.Controls.Remove(shown.Value);
            controls.Clear();
        }
    }

    /// <summary>A small view that shows another view's document.</summary>
    public class GoOverview : GoView
    {
        private GoView observed;

        public GoView Observed
        {
            get => observed;
            set { observed = value; if (value != null) Document = value.Document; }
        }
    }
}
