// Stand-in for Northwoods Go (GoDiagram for WinForms): input events and tools. Not the real product: tools keep their
// state and run their steps when called; there is no mouse capture of their own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public enum GoInputState { Continue = 1, Finish, Cancel }

    /// <summary>What the user did: points, keys, buttons.</summary>
    public class GoInputEventArgs : EventArgs
    {
        public GoInputEventArgs() { }

        public GoInputEventArgs(GoInputEventArgs evt)
        {
            if (evt == null) return;
            DocPoint = evt.DocPoint; ViewPoint = evt.ViewPoint; Buttons = evt.Buttons; Modifiers = evt.Modifiers;
            Key = evt.Key; Delta = evt.Delta; DoubleClick = evt.DoubleClick; InputState = evt.InputState;
            MouseEventArgs = evt.MouseEventArgs; DragEventArgs = evt.DragEventArgs; KeyEventArgs = evt.KeyEventArgs;
        }

        public PointF DocPoint { get; set; }
        public Point ViewPoint { get; set; }
        public MouseButtons Buttons { get; set; }
        public Keys Modifiers { get; set; }
        public Keys Key { get; set; }
        public int Delta { get; set; }
        public bool DoubleClick { get; set; }
        public GoInputState InputState { get; set; }
        public MouseEventArgs MouseEventArgs { get; set; }
        public DragEventArgs DragEventArgs { get; set; }
        public KeyEventArgs KeyEventArgs { get; set; }
        public bool Control => (Modifiers & Keys.Control) != 0;
        public bool Shift => (Modifiers & Keys.Shift) != 0;
        public bool Alt => (Modifiers & Keys.Alt) != 0;
    }

    /// <summary>A mode of the view that handles input.</summary>
    public class GoTool
    {
        public GoTool(GoView view) { View = view; }

        public GoView View { get; }
        public GoSelection Selection => View.Selection;
        public GoInputEventArgs LastInput => View.LastInput;
        public GoInputEventArgs FirstInput => View.FirstInput;
        public string TransactionResult { get; set; }

        public virtual bool CanStart() => true;
        public virtual void Start() { }
        public virtual void Stop() { }
        public virtual void DoMouseDown() { }
        public virtual void DoMouseMove() { }
        public virtual void DoMouseUp() { }
        public virtual void DoCancelMouse() => StopTool();
        public virtual void DoKeyDown() { }
        public void StopTool() { if (View.Tool == this) View.Tool = null; }
        public static SizeF SubtractPoints(PointF a, PointF b) => new SizeF(a.X - b.X, a.Y - b.Y);
        public GoObject PickObject(bool selectableOnly) => View.PickObject(true, false, LastInput.DocPoint, selectableOnly);
    }

    /// <summary>The view's default tool: hands the input to the first mouse tool that can start.</summary>
    public class GoToolManager : GoTool
    {
        public GoToolManager(GoView view) : base(view) { }

        public override void DoMouseDown() => StartFirst(View.MouseDownTools);
        public override void DoMouseMove() => StartFirst(View.MouseMoveTools);
        public override void DoMouseUp() => StartFirst(View.MouseUpTools);

        private void StartFirst(IEnumerable<GoTool> tools)
        {
            GoTool tool = tools.FirstOrDefault(t => t.CanStart());
            if (tool != null) View.Tool = tool;
        }

        /// <summary>Delete removes the selection.</summary>
        public override void DoKeyDown()
        {
            // Only Delete is handled here. The library's tool manager also acts on keys such as
            // the arrows and the copy, cut, paste and select-all shortcuts.
            if (LastInput.Key == Keys.Delete && View.CanDeleteObjects()) View.EditDelete();
        }
    }

    /// <summary>Moves (or copies) the selection.</summary>
    public class GoToolDragging : GoTool
    {
        public GoToolDragging(GoView view) : base(view) { }

        public SizeF MoveOffset { get; set; }
        public IGoCollection EffectiveSelection => View.Selection;

        public virtual bool MayBeCopying() => View.AllowCopy && LastInput.Control;
        public virtual bool MayBeMoving() => View.AllowMove && !Selection.IsEmpty;
        public void DoMouseOver(GoInputEventArgs evt) => View.DoMouseOver(evt);
        public virtual void DoDragging(GoInputState evttype) { if (evttype != GoInputState.Cancel) DoMouseMove(); }
        public virtual bool MustBeCopying() => false;

        public override void DoMouseMove()
        {
            SizeF offset = new SizeF(LastInput.DocPoint.X - FirstInput.DocPoint.X, LastInput.DocPoint.Y - FirstInput.DocPoint.Y);
            foreach (GoObject o in EffectiveSelection)
                if (o.CanMove()) o.DoMove(View, o.Location, new PointF(o.Location.X + offset.Width - MoveOffset.Width, o.Location.Y + offset.Height - MoveOffset.Height));
            MoveOffset = offset;
        }

        /// <summary>
        /// Empty in this stub, so no WinForms drag-and-drop starts. The library begins one for the
        /// dragged objects.
        /// </summary>
        public virtual void DoDragDrop(IGoCollection coll, DragDropEffects allow) { }
    }

    /// <summary>Draws a new link or reconnects an existing one.</summary>
    public class GoToolLinking : GoTool
    {
        public GoToolLinking(GoView view) : base(view) { }

        public IGoPort OriginalStartPort { get; set; }

        /// <summary>
        /// A port is found only when the point lies inside its bounds and the port is a direct
        /// child of a top-level group. The library instead looks for ports near the point, within
        /// the view's PortGravity.
        /// </summary>
        public virtual IGoPort PickNearestPort(PointF dc) =>
            View.Document.OfType<GoGroup>().SelectMany(g => g).OfType<IGoPort>()
                .Where(p => p.GoObject.Bounds.Contains(dc)).FirstOrDefault();

        public virtual void DoNewLink(IGoPort fromPort, IGoPort toPort)
        {
            IGoLink link = View.CreateLink(fromPort, toPort);
            if (link != null) View.RaiseLinkCreated(link.GoObject);
        }

    }

    public class GoToolLinkingNew : GoToolLinking
    {
        public GoToolLinkingNew(GoView view) : base(view) { }

        public override bool CanStart() => View.CanLinkObjects() && PickObject(false) is IGoPort;
    }

    /// <summary>Moves an end of a selected link to another port.</summary>
    public class GoToolRelinking : GoToolLinking
    {
        private GoLink link;
        private bool fromEnd;

        public GoToolRelinking(GoView view) : base(view) { }

        /// <summary>Starts when the mouse went down on an end of a selected link that may be relinked.</summary>
        public override bool CanStart()
        {
            link = null;
            if (!View.CanLinkObjects()) return false;
            foreach (GoLink l in Selection.Select(o => o as GoLink ?? (o as GoLabeledLink)?.RealLink).Where(l => l != null && l.Relinkable && l.PointsCount > 1))
            {
                foreach (bool from in new[] { true, false })
                {
                    PointF end = l.GetPoint(from ? 0 : l.PointsCount - 1);
                    if (Math.Abs(end.X - FirstInput.DocPoint.X) <= View.PortGravity && Math.Abs(end.Y - FirstInput.DocPoint.Y) <= View.PortGravity)
                    {
                        link = l;
                        fromEnd = from;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Connects the end to the port where the mouse was let go, if the link may go there.</summary>
        public override void DoMouseUp()
        {
            IGoPort port = link == null ? null : PickNearestPort(LastInput.DocPoint);
            if (port != null && (fromEnd ? port.IsValidLink(link.ToPort) : link.FromPort?.IsValidLink(port) == true))
            {
                if (fromEnd) link.FromPort = port; else link.ToPort = port;
            }
            StopTool();
        }
    }
}
