// Stand-in for Northwoods GoXam, not the real one: the standard tools. They keep their settings and do simple model work; no gestures.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Northwoods.GoXam.Tool
{
    public class ClickSelectingTool : DiagramTool
    {
    }

    public class DragSelectingTool : DiagramTool
    {
        /// <summary>Milliseconds the mouse must rest before a drag selects.</summary>
        public int Delay { get; set; } = 175;

        /// <summary>Selects the parts inside the rectangle.</summary>
        public virtual void SelectInRect(Rect r)
        {
            Diagram?.Select(Diagram.Panel.FindPartsIn<Part>(r, SearchFlags.Parts, SearchInclusion.Inside, SearchLayers.Parts));
        }
    }

    public class PanningTool : DiagramTool
    {
    }

    public class DraggingTool : DiagramTool
    {
        public bool IsRealtime { get; set; } = true;

        public bool DropOntoEnabled { get; set; }

        public DragOverSnapArea DragOverSnapArea { get; set; } = DragOverSnapArea.Diagram;

        public Dictionary<Part, Info> DraggedParts { get; protected set; }

        public Dictionary<Part, Info> CopiedParts { get; protected set; }

        /// <summary>Called while dragging over the point; the stand-in does nothing.</summary>
        protected virtual void DragOver(Point pt, bool moving, bool copying)
        {
        }

        /// <summary>The point the moving node snaps to; without grid snapping the point itself.</summary>
        protected virtual Point SnapTo(Node moving, Point pt, Node snapper, Dictionary<Part, Info> draggedParts)
        {
            if (Diagram == null || !Diagram.GridSnapEnabled)
            {
                return pt;
            }

            Size cell = Diagram.GridSnapCellSize;
            return new Point(Math.Round(pt.X / cell.Width) * cell.Width, Math.Round(pt.Y / cell.Height) * cell.Height);
        }

        /// <summary>What the tool keeps of a dragged part.</summary>
        public class Info
        {
        }
    }

    [Flags]
    public enum DragOverSnapArea
    {
        None = 0,
        Diagram = 1,
        Nodes = 2,
        DiagramAndNodes = Diagram | Nodes,
    }

    public enum LinkingDirection
    {
        Either,
        ForwardsOnly,
    }

    public class LinkingBaseTool : DiagramTool
    {
        public double PortGravity { get; set; } = 100;

        public LinkingDirection Direction { get; set; }

        public Node TemporaryToNode { get; protected set; } = new Node();

        public FrameworkElement TargetPort { get; set; }

        protected Dictionary<FrameworkElement, bool> ValidPortsCache { get; } = new Dictionary<FrameworkElement, bool>();

        /// <summary>Whether a link may go from the port of one node to the port of another: by default when both nodes exist.</summary>
        public virtual bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            return fromnode != null && tonode != null;
        }

        public virtual bool IsValidTo(Node tonode, FrameworkElement toport)
        {
            return tonode != null;
        }

        protected virtual void SetNoTargetPortProperties(Node tempnode, FrameworkElement tempport)
        {
            TargetPort = null;
        }
    }

    public class LinkingTool : LinkingBaseTool
    {
    }

    public class RelinkingTool : LinkingBaseTool
    {
    }

    public enum ReshapeBehavior
    {
        None,
        Horizontal,
        Vertical,
        All,
    }

    public class ReshapingBaseTool : DiagramTool
    {
        public static readonly DependencyProperty ReshapeBehaviorProperty = DependencyProperty.RegisterAttached(
            "ReshapeBehavior", typeof(ReshapeBehavior), typeof(ReshapingBaseTool), new PropertyMetadata(ReshapeBehavior.All));

        public FrameworkElement Handle { get; set; }

        public static ReshapeBehavior GetReshapeBehavior(DependencyObject d) => d == null ? ReshapeBehavior.None : (ReshapeBehavior)d.GetValue(ReshapeBehaviorProperty);

        public static void SetReshapeBehavior(DependencyObject d, ReshapeBehavior value) => d.SetValue(ReshapeBehaviorProperty, value);

        /// <summary>The point a handle moved to the given point reshapes to; snapped to the grid when snapping is on.</summary>
        protected virtual Point ComputeReshape(Point p)
        {
            if (Diagram == null || !Diagram.GridSnapEnabled)
            {
                return p;
            }

            Size cell = Diagram.GridSnapCellSize;
            return new Point(Math.Round(p.X / cell.Width) * cell.Width, Math.Round(p.Y / cell.Height) * cell.Height);
        }
    }

    public class ResizingTool : ReshapingBaseTool
    {
        public Node AdornedNode { get; set; }

        protected virtual Size ComputeMinSize() => new Size(1, 1);

        /// <summary>Moves and sizes the adorned node to the rectangle, not below the minimum size.</summary>
        protected virtual void DoResize(Rect newr)
        {
            if (AdornedNode != null)
            {
                Size min = ComputeMinSize();
                AdornedNode.Position = newr.Location;
                AdornedNode.Width = Math.Max(min.Width, newr.Width);
                AdornedNode.Height = Math.Max(min.Height, newr.Height);
            }
        }
    }

    public class LinkReshapingTool : ReshapingBaseTool
    {
        public Link AdornedLink { get; set; }

        public int HandleIndex { get; set; }

        /// <summary>Moves the route point at <see cref="HandleIndex"/>.</summary>
        protected virtual void DoReshape(Point newPoint)
        {
            AdornedLink?.Route.SetPoint(HandleIndex, newPoint);
        }
    }

    /// <summary>The text box the text editing tool edits in.</summary>
    public class TextEditor : TextBox
    {
        public TextEditingTool TextEditingTool { get; internal set; }
    }

    /// <summary>
    /// Edits the text of <see cref="TextBlock"/> (when not set, the selected part's text block marked Part.TextEditable) in
    /// <see cref="TextEditor"/>; accepting copies the text back when it is valid.
    /// </summary>
    public class TextEditingTool : DiagramTool
    {
        public TextEditingTool()
        {
            TextEditor = new TextEditor { TextEditingTool = this };
        }

        public TextBlock TextBlock { get; set; }

        public TextEditor TextEditor { get; }

        public override void DoActivate()
        {
            TextBlock = TextBlock ?? Diagram?.SelectedPart?.FindDescendant(e => e is TextBlock && Part.GetTextEditable(e)) as TextBlock;
            base.DoActivate();
            TextEditor.Text = TextBlock?.Text ?? string.Empty;
        }

        public override void DoStop()
        {
            TextBlock = null;
            base.DoStop();
        }

        protected virtual bool IsValidText(string oldstring, string newstring) => newstring != null;

        protected virtual bool DoAcceptText()
        {
            if (TextBlock == null || !IsValidText(TextBlock.Text, TextEditor.Text))
            {
                return false;
            }

            TextBlock.Text = TextEditor.Text;
            StopTool();
            return true;
        }
    }
}
