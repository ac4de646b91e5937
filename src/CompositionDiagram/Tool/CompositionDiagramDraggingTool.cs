using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// This class is representing a dragging tool, which is used in the composition diagram.
    /// It is used to position objects or to move objects along their ports. 
    /// </summary>
    internal class CompositionDiagramDraggingTool : DraggingTool
    {
        /// <summary>
        /// The composition diagram the tool works on.
        /// </summary>
        private readonly CompositionDiagram compositionDiagram;

        /// <summary>
        /// GuidelineSnapDistance backing field.
        /// </summary>
        private double guidelineSnapDistance;

        /// <summary>
        /// GuidelineVicinity backing field.
        /// </summary>
        private double guidelineVicinity;

        /// <summary>
        /// HorizontalBottomGuideline backing field.
        /// </summary>
        private Node horizontalBottomGuideline;

        /// <summary>
        /// HorizontallyBottomAlignedNode backing field.
        /// </summary>
        private Node horizontallyBottomAlignedNode;

        /// <summary>
        /// HorizontallyTopAlignedNode backing field.
        /// </summary>
        private Node horizontallyTopAlignedNode;

        /// <summary>
        /// HorizontalTopGuideline backing field.
        /// </summary>
        private Node horizontalTopGuideline;

        /// <summary>
        /// OldPositions backing field.
        /// </summary>
        private Point oldPositions;

        /// <summary>
        /// VerticalLeftGuideline backing field.
        /// </summary>
        private Node verticalLeftGuideline;

        /// <summary>
        /// VerticallyLeftAlignedNode backing field.
        /// </summary>
        private Node verticallyLeftAlignedNode;

        /// <summary>
        /// VerticallyRightAlignedNode backing field.
        /// </summary>
        private Node verticallyRightAlignedNode;

        /// <summary>
        /// VerticalRightGuideline backing field.
        /// </summary>
        private Node verticalRightGuideline;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositionDiagramDraggingTool"/> class.
        /// </summary>
        /// <param name="compositionDiagram">
        /// The <see cref="CompositionDiagram"/>.
        /// </param>
        public CompositionDiagramDraggingTool(CompositionDiagram compositionDiagram)
        {
            // to avoid snapTo and guidelines calculation in realtime
            this.IsRealtime = false;
            this.compositionDiagram = compositionDiagram;
            // Snap distance is five units less than the grid size. For example, a grid of 20 gives
            // 15.
            this.GuidelineSnapDistance = this.compositionDiagram.GraphicalCompositionDiagram.GridSize.Value - 5;
            // Serves as both the maximum cross-axis distance for a guideline match and the initial
            // guideline length.
            this.GuidelineVicinity = 1000;
        }

        /// <summary>
        ///     Gets or sets the snap distance for node alignment
        /// </summary>
        public double GuidelineSnapDistance
        {
            get
            {
                return this.guidelineSnapDistance;
            }

            set
            {
                this.guidelineSnapDistance = value;
            }
        }

        /// <summary>
        ///     Gets or sets the maximum distance between a node and the moving node, where guidelines are shown
        /// </summary>
        public double GuidelineVicinity
        {
            get
            {
                return this.guidelineVicinity;
            }

            set
            {
                this.guidelineVicinity = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal bottom guideline node
        /// </summary>
        private Node HorizontalBottomGuideline
        {
            get
            {
                return this.horizontalBottomGuideline;
            }

            set
            {
                this.horizontalBottomGuideline = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontally bottom aligned node
        /// </summary>
        private Node HorizontallyBottomAlignedNode
        {
            get
            {
                return this.horizontallyBottomAlignedNode;
            }

            set
            {
                this.horizontallyBottomAlignedNode = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontally top aligned node.
        /// </summary>
        private Node HorizontallyTopAlignedNode
        {
            get
            {
                return this.horizontallyTopAlignedNode;
            }

            set
            {
                this.horizontallyTopAlignedNode = value;
            }
        }

        /// <summary>
        /// Gets or sets  the horizontal top guideline node
        /// </summary>
        private Node HorizontalTopGuideline
        {
            get
            {
                return this.horizontalTopGuideline;
            }

            set
            {
                this.horizontalTopGuideline = value;
            }
        }

        /// <summary>
        /// Gets or sets vericalLeft guideline node
        /// </summary>
        private Node VerticalLeftGuideline
        {
            get
            {
                return this.verticalLeftGuideline;
            }

            set
            {
                this.verticalLeftGuideline = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertically left aligned node
        /// </summary>
        private Node VerticallyLeftAlignedNode
        {
            get
            {
                return this.verticallyLeftAlignedNode;
            }

            set
            {
                this.verticallyLeftAlignedNode = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertically right aligned node
        /// </summary>
        private Node VerticallyRightAlignedNode
        {
            get
            {
                return this.verticallyRightAlignedNode;
            }

            set
            {
                this.verticallyRightAlignedNode = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical right guideline node
        /// </summary>
        private Node VerticalRightGuideline
        {
            get
            {
                return this.verticalRightGuideline;
            }

            set
            {
                this.verticalRightGuideline = value;
            }
        }

        /// <summary>
        ///     Returns a <c>bool</c> that indicates whether this <see cref="DraggingTool"/>
        ///     should start. By default this method returns <c>true</c> if
        ///     the left mouse button is down and it was pressed down on a non-<c>null</c>
        ///     <see cref="Node"/>.
        ///     Subclasses may override this to provide more complex conditions.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c> if dragging should start; otherwise <c>false</c>.
        /// </returns>
        /// <seealso cref="Tool.IsLeftButtonDown"/>
        /// <seealso cref="Tool.IsMouseDownOnNode"/>
        /// <seealso cref="StandardMouseSelect"/>
        public override bool CanStart()
        {
            if (Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return false;
            }

            if (Mouse.RightButton == MouseButtonState.Pressed)
            {
                return false;
            }

            if (this.IsDoubleClick())
            {
                return false;
            }

            // Dragging is allowed only in Move mode and with a plain left press. Shift and Ctrl
            // presses are left to other tools.
            if (this.compositionDiagram.ActionMode != ActionMode.Move)
            {
                return false;
            }

            if (this.IsShiftKeyDown())
            {
                return false;
            }

            if (this.IsControlKeyDown())
            {
                return false;
            }

            var element = this.Diagram.Panel.FindElementAt(
                this.Diagram.LastMousePointInModel,
                x => x,
                x =>
                    {
                        // Hidden IHideable nodes are not hit. The grid node with Id "PrintGrid" is
                        // never a drag target.
                        var node = Part.FindAncestor<Node>(x);

                        if (node != null)
                        {
                            if (node.Data is IHideable visualElement)
                            {
                                return visualElement.IsVisible == Visibility.Visible;
                            }
                        }

                        return node != null && (node.Id == null || (node.Id != null && !node.Id.Equals("PrintGrid")));
                    },
                SearchLayers.Nodes);

            var portSupportingDiagram = this.Diagram as PortSupportingDiagram;

            // When the selected ports are not all on one side of one parent, the drag may start
            // only on something that is not a port view. All() is true for an empty selection, so
            // SelectedPorts[0] is never read then.
            if (portSupportingDiagram != null
                && !portSupportingDiagram.SelectedPorts.All(
                    x => x.Side == portSupportingDiagram.SelectedPorts[0].Side && x.ParentViewModel == portSupportingDiagram.SelectedPorts[0].ParentViewModel))
            {
                return element is FrameworkElement currentElement && !(currentElement.DataContext is IGraphicalPortPrototypeViewModel);
            }

            return element != null;
        }

        /// <summary>
        ///     Show the initial guidelines when the mouse is down and the client
        ///     meets the conditions to start dragging.
        /// </summary>
        /// <seealso cref="Tool.CanStart"/>
        public override void DoActivate()
        {
            // Activation runs inside both a user transaction and a graphical undo/redo transaction
            // for this diagram.
            using (UserTransactionManager.CreateTransaction(
                UserTransactionManagerExtensions.GenerateTransactionName(nameof(this.DoActivate)),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Components.DiagramManager.Properties.Resource.PanningDiagramElementTransaction, this.compositionDiagram),
                UserTransactionType.Graphical,
                false,
                false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(this.DoActivate)))
                {
                    // The four guideline nodes are always created together, so testing one is
                    // enough. They are created once and reused across drags.
                    if (this.HorizontalTopGuideline == null)
                    {
                        this.CreateGuidelines();
                    }

                    base.DoActivate();
                }
            }
        }

        /// <summary>
        ///     Finish the drag and do any cleanup needed to leave this tool
        ///     and ready for other tools to run in this <see cref="Diagram"/>
        ///     and so that this tool will be ready
        ///     to start over w/ another dragging operation, or to  be used
        ///     as a different tool.
        /// </summary>
        /// <seealso cref="IsActive" />
        /// <seealso cref="Tool.Finish"/>
        public override void DoDeactivate()
        {
            // Clears the fixed bounds set in DragOver so the panel again follows its content. Then
            // it removes all guideline nodes and forgets the aligned nodes.
            this.Diagram.Panel.FixedBounds = new Rect(
                double.NaN,
                double.NaN,
                double.NaN,
                double.NaN);
            this.Diagram.PartsModel.RemoveNode(this.HorizontalTopGuideline);
            this.Diagram.PartsModel.RemoveNode(this.VerticalLeftGuideline);
            this.Diagram.PartsModel.RemoveNode(this.HorizontalBottomGuideline);
            this.Diagram.PartsModel.RemoveNode(this.VerticalRightGuideline);

            this.HorizontallyTopAlignedNode = null;
            this.VerticallyLeftAlignedNode = null;
            this.HorizontallyBottomAlignedNode = null;
            this.VerticallyRightAlignedNode = null;

            base.DoDeactivate();
        }

        /// <summary>
        /// After moving the mouse, the guidelines are updated accordingly to the current mouse position.
        /// </summary>
        public override void DoMouseMove()
        {
            base.DoMouseMove();

            // Port dragging applies only while ports, and no parts, are selected. Otherwise only
            // the base node drag runs.
            if (this.Diagram is PortSupportingDiagram portSupportingDiagram && portSupportingDiagram.SelectedPorts.Any() && !portSupportingDiagram.SelectedParts.Any())
            {
                // The code differentiates between ports moving around the diagram and ports moving along their node edges.
                // For Ports moving along their node edges, the functions call are crusial to provide a snapping effect for the port visuals
                if (portSupportingDiagram.SelectedPorts.Count() == 1)
                {
                    // A single port is pushed to whichever node side is nearest the mouse, so it
                    // can move around corners. Several ports only slide along their current sides.
                    var port = portSupportingDiagram.SelectedPorts[0];
                    var nodeViewModel = port?.ParentViewModel as SwComponentPrototypeViewModel;

                    if (nodeViewModel == null)
                    {
                        return;
                    }

                    (var portPosition, var portSide) = nodeViewModel.GetPortPosition(this.Diagram.LastMousePointInModel);

                    switch (portPosition)
                    {
                        case PortPrototypeSidePosition.Left:
                            port.PushToLeftSide(portSide);
                            break;
                        case PortPrototypeSidePosition.Right:
                            port.PushToRightSide(portSide);
                            break;
                        case PortPrototypeSidePosition.Top:
                            port.PushToTopSide(portSide);
                            break;
                        case PortPrototypeSidePosition.Bottom:
                            port.PushToBottomSide(portSide);
                            break;
                        default:
                            // Any side value outside the four known ones aborts the mouse move
                            // with an exception.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    var parentViewModel = portSupportingDiagram.SelectedPorts[0].ParentViewModel;

                    // The delta is measured from the previous mouse event, not from the drag
                    // start, and casting truncates toward zero. oldPositions advances even when
                    // the move below is rejected, so a rejected step is dropped rather than
                    // carried into the next event.
                    var dragValueHeight = (int)(this.Diagram.LastMousePointInModel.Y - this.oldPositions.Y);
                    var dragValueWidth = (int)(this.Diagram.LastMousePointInModel.X - this.oldPositions.X);
                    this.oldPositions = this.Diagram.LastMousePointInModel;

                    // First pass validates every selected port and the second applies the moves.
                    // This makes a multi-port move all or nothing: if any port would leave its
                    // side, none move. All ports are checked against the first port's parent.
                    foreach (var port in portSupportingDiagram.SelectedPorts)
                    {
                        if (parentViewModel != null)
                        {
                            if (port.Side == PortPrototypeSidePosition.Left || port.Side == PortPrototypeSidePosition.Right)
                            {
                                // Allowed range is position + delta + 30 strictly between 31 and
                                // the parent extent. Example: parent height 100, position 50, drag
                                // +25 gives 105, which is rejected. Position 5 dragged −4 gives
                                // 31, which is also rejected.
                                var newPosition = port.Position + dragValueHeight + 30;
                                if (newPosition >= parentViewModel.Height || newPosition <= 31)
                                {
                                    return;
                                }
                            }
                            else if (port.Side == PortPrototypeSidePosition.Top)
                            {
                                // On the top side the position runs opposite to the x axis, so a
                                // drag to the right lowers the position. The same sign is used
                                // when applying it below.
                                var newPosition = port.Position - dragValueWidth + 30;
                                if (newPosition >= parentViewModel.Width || newPosition <= 31)
                                {
                                    return;
                                }
                            }
                            else if (port.Side == PortPrototypeSidePosition.Bottom)
                            {
                                var newPosition = port.Position + dragValueWidth + 30;
                                if (newPosition >= parentViewModel.Width || newPosition <= 31)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    foreach (var port in portSupportingDiagram.SelectedPorts)
                    {
                        if (parentViewModel != null)
                        {
                            switch (port.Side)
                            {
                                case PortPrototypeSidePosition.Left:
                                    if (port.Position + dragValueHeight + 30 < parentViewModel.Height)
                                    {
                                        port.Position += dragValueHeight;
                                    }

                                    break;
                                case PortPrototypeSidePosition.Right:
                                    if (port.Position + dragValueHeight + 30 < parentViewModel.Height)
                                    {
                                        port.Position += dragValueHeight;
                                    }

                                    break;
                                case PortPrototypeSidePosition.Bottom:
                                    if (port.Position + dragValueWidth + 30 < parentViewModel.Width)
                                    {
                                        port.Position += dragValueWidth;
                                    }

                                    break;
                                case PortPrototypeSidePosition.Top:
                                    if (port.Position - dragValueWidth + 30 < parentViewModel.Width)
                                    {
                                        port.Position -= dragValueWidth;
                                    }

                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Start the dragging tool, initialize the guidelines and set the DropOntoEnabled attribute. 
        /// </summary>
        public override void DoStart()
        {
            base.DoStart();
            // Seeds the previous mouse point so the first multi-port delta is measured from the
            // press point.
            this.oldPositions = this.Diagram.LastMousePointInModel;
            this.DropOntoEnabled = true;

            this.DragOverSnapArea
                = DragOverSnapArea.Diagram
                  | DragOverSnapArea.Nodes;
        }

        /// <summary>
        /// This method is called to determine the behavior of the drop-area, when drag-over node occurs.
        /// </summary>
        /// <param name="pt">Current mouse position.</param>
        /// <param name="moving">Is part moving?</param>
        /// <param name="copying">Is part copying?</param>
        protected override void DragOver(Point pt, bool moving, bool copying)
        {
            if (moving || copying)
            {
                var panel = this.Diagram.Panel;
                var rect = panel.DiagramBounds;
                // Extends the fixed panel bounds to include a 60 × 60 square centred on the
                // pointer. This lets dragging past the edge grow the scrollable area. The bounds
                // are reset in DoDeactivate.
                rect.Union(new Rect(pt.X - 30, pt.Y - 30, 60, 60));
                panel.FixedBounds = rect;
            }

            base.DragOver(pt, moving, copying);
        }

        /// <summary>
        /// This method gets called to get the visual node, which is located at the current mouse position.
        /// </summary>
        /// <param name="p">Current mouse position.</param>
        /// <param name="selectable">Is the element selectable?</param>
        /// <returns>Returns the node at the given position; null, if no there is no node at the position.</returns>
        protected override Part FindPartAt(Point p, bool selectable)
        {
            var element = this.Diagram.Panel.FindElementAt(
                p,
                x => x,
                x => true,
                SearchLayers.Nodes);

            var node = Part.FindAncestor<Node>(element);

            // Disabling of drag and drop on component level which is meant to prevent the dragging of component ports.
            if (node != null)
            {
                var portId = Node.GetPortId(element);

                // A hit on a port of a component returns no part, so grabbing a port does not drag
                // the whole component.
                if (node.Data is SwComponentPrototypeViewModel && portId != null)
                {
                    return null;
                }

                return node;
            }

            // When no node lies under the point, the base lookup decides.
            return base.FindPartAt(p, selectable);
        }

        /// <summary>
        /// This method generates the standard behavior when selecting an element, including the natural extra behavior of the graphical ports.
        /// </summary>
        protected override void StandardMouseSelect()
        {
            if (this.Diagram is PortSupportingDiagram diagram)
            {
                // For diagrams that do not support ports, nothing is selected by this tool.
                var elementWithPorts = this.Diagram.Panel.FindElementAt(
                    this.Diagram.LastMousePointInModel,
                    x => x,
                    x => true,
                    SearchLayers.Parts | SearchLayers.Adornments);

                if (elementWithPorts != null)
                {
                    // Port selection is first toggled on.
                    var foundNode = Part.FindAncestor<Node>(elementWithPorts);
                    var foundPortId = Node.GetPortId(elementWithPorts);

                    if (foundPortId != null)
                    {
                        // Only assembly port view models count as ports here. Any other port hit
                        // falls back to normal node selection.
                        var graphicalPort = foundNode.FindPort(foundPortId).DataContext as AssemblyPortPrototypeViewModel;

                        // It is then decided if a port was found.
                        if (graphicalPort != null)
                        {
                            // Selecting a port clears node selection. A port that is already
                            // selected stays selected and the port selection is not reset.
                            diagram.ClearSelection();
                            // Only changes state if the port was not previously selected
                            if (!graphicalPort.IsSelected)
                            {
                                diagram.RemovePortSelection();
                                graphicalPort.IsSelected = true;
                                diagram.SelectedPorts.Add(graphicalPort);
                            }
                        }
                        else
                        {
                            // Natural extra behavior for graphical port selection if no ports were found.
                            diagram.RemovePortSelection();
                            base.StandardMouseSelect();
                        }
                    }
                    else if (foundNode != null)
                    {
                        // Natural extra behavior for graphical port selection if no ports were found.
                        diagram.RemovePortSelection();
                        base.StandardMouseSelect();
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to create the nodes needed for the guidelines.
        /// </summary>
        private void CreateGuidelines()
        {
            // Guideline nodes live on the "Tool" layer and are kept out of the diagram bounds, so
            // they do not enlarge the diagram.
            this.HorizontalTopGuideline = new Node
                              {
                                  Id = "HorizontalTopGuideline",
                                  LayerName = "Tool",
                                  InDiagramBounds = false,
                                  Content = new Line
                                                {
                                                    Stroke = new SolidColorBrush(Colors.Magenta),
                                                    StrokeThickness = 0.5,
                                                    X1 = 0,
                                                    Y1 = 0,
                                                    X2 = this.GuidelineVicinity,
                                                    Y2 = 0
                                                }
                              };

            this.HorizontalBottomGuideline = new Node
                              {
                                  Id = "HorizontalBottomGuideline",
                                  LayerName = "Tool",
                                  InDiagramBounds = false,
                                  Content = new Line
                                                {
                                                    Stroke = new SolidColorBrush(Colors.Magenta),
                                                    StrokeThickness = 0.5,
                                                    X1 = 0,
                                                    Y1 = 0,
                                                    X2 = this.GuidelineVicinity,
                                                    Y2 = 0
                                                }
                              };

            this.VerticalLeftGuideline = new Node
                              {
                                  Id = "VerticalLeftGuideline",
                                  LayerName = "Tool",
                                  InDiagramBounds = false,
                                  Content = new Line
                                                {
                                                    Stroke = new SolidColorBrush(Colors.Magenta),
                                                    StrokeThickness = 0.5,
                                                    X1 = 0,
                                                    Y1 = 0,
                                                    X2 = 0,
                                                    Y2 = this.GuidelineVicinity
                                                }
                              };

            this.VerticalRightGuideline = new Node
                              {
                                  Id = "VerticalRightGuideline",
                                  LayerName = "Tool",
                                  InDiagramBounds = false,
                                  Content = new Line
                                                {
                                                    Stroke = new SolidColorBrush(Colors.Magenta),
                                                    StrokeThickness = 0.5,
                                                    X1 = 0,
                                                    Y1 = 0,
                                                    X2 = 0,
                                                    Y2 = this.GuidelineVicinity
                                                }
                              };
        }

        /// <summary>
        /// This snaps a node to the snapper node (provides a snapping effect)
        /// </summary>
        /// <param name="moving">The moving node</param>
        /// <param name="pt">The current mouse position</param>
        /// <param name="snapper">The node to snap to</param>
        /// <param name="draggedParts">All dragged parts collection</param>
        /// <returns>The point to snap to</returns>
        protected override Point SnapTo(Node moving, Point pt, Node snapper, Dictionary<Part, Info> draggedParts)
        {
            var result = base.SnapTo(moving, pt, snapper, draggedParts);

            if (moving != null)
            {
                // Guidelines follow the already snapped position, and are shown only while grid
                // snapping is on.
                if (this.Diagram.GridSnapEnabled)
                {
                    this.ShowGuidelines(new Rect(result, new Size(moving.ActualWidth, moving.ActualHeight)));
                }
            }

            return result;
        }

        /// <summary>
        /// Apply the guidelines to the moving node, so the user has the snapping effect when moving the node.
        /// </summary>
        /// <param name="movingNode">
        /// The dragged part.
        /// </param>
        private void ShowGuidelines(Rect movingNode)
        {
            this.HorizontallyTopAlignedNode = null;
            this.VerticallyLeftAlignedNode = null;
            this.HorizontallyBottomAlignedNode = null;
            this.VerticallyRightAlignedNode = null;

            // Guidelines are shown only when exactly one part is dragged. Otherwise all four are
            // removed.
            if (this.DraggedParts == null || this.DraggedParts.Count != 1)
            {
                this.Diagram.PartsModel.RemoveNode(this.HorizontalTopGuideline);
                this.Diagram.PartsModel.RemoveNode(this.HorizontalBottomGuideline);
                this.Diagram.PartsModel.RemoveNode(this.VerticalLeftGuideline);
                this.Diagram.PartsModel.RemoveNode(this.VerticalRightGuideline);

                return;
            }

            // A match needs a distance below snap distance + 0.5. For example, snap 15 accepts
            // offsets up to 15.4. Each hit lowers the bound, so the nearest candidate wins per
            // guideline.
            var distanceVL = this.GuidelineSnapDistance + 0.5;
            var distanceVR = this.GuidelineSnapDistance + 0.5;
            var distanceHT = this.GuidelineSnapDistance + 0.5;
            var distanceHB = this.GuidelineSnapDistance + 0.5;

            // Only visible nodes bound to data and intersecting the viewport are candidates.
            // Dragged and copied parts are excluded.
            foreach (Node node in this.Diagram.Nodes.Where(x => this.Diagram.Panel.ViewportBounds.IntersectsWith(x.Bounds)))
            {
                if ((!(node.Data is IHideable visualElement)) || (visualElement.IsVisible == Visibility.Visible))
                {
                    if (node.Visible && node.IsBoundToData)
                    {
                        if (this.DraggedParts == null || !this.DraggedParts.ContainsKey(node))
                        {
                            if (this.CopiedParts == null || !this.CopiedParts.ContainsKey(node))
                            {
                                var b = node.Bounds;

                                // The left-aligned candidate is a node whose left edge lines up
                                // with either the left or the right edge of the moving node.
                                if (Math.Abs(b.X - movingNode.TopLeft.X) < distanceVL)
                                {
                                    if (Math.Abs(b.Y - movingNode.TopLeft.Y) < this.GuidelineVicinity)
                                    {
                                        this.VerticallyLeftAlignedNode = node;
                                        distanceVL = Math.Abs(b.X - movingNode.TopLeft.X);
                                    }
                                }

                                if (Math.Abs(b.X - movingNode.TopRight.X) < distanceVL)
                                {
                                    if (Math.Abs(b.Y - movingNode.TopRight.Y) < this.GuidelineVicinity)
                                    {
                                        this.VerticallyLeftAlignedNode = node;
                                        distanceVL = Math.Abs(b.X - movingNode.TopRight.X);
                                    }
                                }

                                if (Math.Abs(b.Y - movingNode.TopLeft.Y) < distanceHT)
                                {
                                    if (Math.Abs(b.X - movingNode.TopLeft.X) < this.GuidelineVicinity)
                                    {
                                        this.HorizontallyTopAlignedNode = node;
                                        distanceHT = Math.Abs(b.Y - movingNode.TopLeft.Y);
                                    }
                                }

                                if (Math.Abs(b.Y - movingNode.BottomLeft.Y) < distanceHT)
                                {
                                    if (Math.Abs(b.X - movingNode.BottomLeft.X) < this.GuidelineVicinity)
                                    {
                                        this.HorizontallyTopAlignedNode = node;
                                        distanceHT = Math.Abs(b.Y - movingNode.BottomLeft.Y);
                                    }
                                }

                                // The right-aligned candidate is a node whose right edge lines up
                                // with either edge of the moving node.
                                if (Math.Abs(b.X + b.Width - movingNode.TopLeft.X) < distanceVR)
                                {
                                    if (Math.Abs(b.Y - movingNode.TopLeft.Y) < this.GuidelineVicinity)
                                    {
                                        this.VerticallyRightAlignedNode = node;
                                        distanceVR = Math.Abs(b.X + b.Width - movingNode.TopLeft.X);
                                    }
                                }

                                if (Math.Abs(b.X + b.Width - movingNode.TopRight.X) < distanceVR)
                                {
                                    if (Math.Abs(b.Y - movingNode.TopRight.Y) < this.GuidelineVicinity)
                                    {
                                        this.VerticallyRightAlignedNode = node;
                                        distanceVR = Math.Abs(b.X + b.Width - movingNode.TopRight.X);
                                    }
                                }

                                if (Math.Abs(b.Y + b.Height - movingNode.TopLeft.Y) < distanceHB)
                                {
                                    if (Math.Abs(b.X - movingNode.TopLeft.X) < this.GuidelineVicinity)
                                    {
                                        this.HorizontallyBottomAlignedNode = node;
                                        distanceHB = Math.Abs(b.Y + b.Height - movingNode.TopLeft.Y);
                                    }
                                }

                                if (Math.Abs(b.Y + b.Height - movingNode.BottomLeft.Y) < distanceHB)
                                {
                                    if (Math.Abs(b.X - movingNode.BottomLeft.X) < this.GuidelineVicinity)
                                    {
                                        this.HorizontallyBottomAlignedNode = node;
                                        distanceHB = Math.Abs(b.Y + b.Height - movingNode.BottomLeft.Y);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (this.HorizontallyTopAlignedNode != null)
            {
                // The line spans both nodes plus 10 on each side. For example, a node from 100 to
                // 200 and a moving node from 250 to 300 give left 90 and length 220.
                var left = Math.Min(HorizontallyTopAlignedNode.Bounds.X, movingNode.X) - 10;
                var right = Math.Max(HorizontallyTopAlignedNode.Bounds.Right, movingNode.Right) + 10;

                this.HorizontalTopGuideline.Position = new Point(left, this.HorizontallyTopAlignedNode.Bounds.Y);
                ((Line)this.HorizontalTopGuideline.Content).X2 = right - left;
                this.Diagram.PartsModel.AddNode(this.HorizontalTopGuideline);
            }
            else
            {
                // Guidelines with no match this round are removed so stale lines do not remain.
                this.Diagram.PartsModel.RemoveNode(this.HorizontalTopGuideline);
            }

            if (this.HorizontallyBottomAlignedNode != null)
            {
                var left = Math.Min(HorizontallyBottomAlignedNode.Bounds.X, movingNode.X) - 10;
                var right = Math.Max(HorizontallyBottomAlignedNode.Bounds.Right, movingNode.Right) + 10;

                this.HorizontalBottomGuideline.Position = new Point(
                    left,
                    this.HorizontallyBottomAlignedNode.Bounds.Y + this.HorizontallyBottomAlignedNode.Bounds.Height);
                ((Line)this.HorizontalBottomGuideline.Content).X2 = right - left;
                this.Diagram.PartsModel.AddNode(this.HorizontalBottomGuideline);
            }
            else
            {
                this.Diagram.PartsModel.RemoveNode(this.HorizontalBottomGuideline);
            }

            if (this.VerticallyLeftAlignedNode != null)
            {
                var top = Math.Min(VerticallyLeftAlignedNode.Bounds.Y, movingNode.Y) - 10;
                var bottom = Math.Max(VerticallyLeftAlignedNode.Bounds.Bottom, movingNode.Bottom) + 10;
                this.VerticalLeftGuideline.Position = new Point(this.VerticallyLeftAlignedNode.Bounds.X, top);
                ((Line)this.VerticalLeftGuideline.Content).Y2 = bottom - top;
                this.Diagram.PartsModel.AddNode(this.VerticalLeftGuideline);
            }
            else
            {
                this.Diagram.PartsModel.RemoveNode(this.VerticalLeftGuideline);
            }

            if (this.VerticallyRightAlignedNode != null)
            {
                var top = Math.Min(VerticallyRightAlignedNode.Bounds.Y, movingNode.Y) - 10;
                var bottom = Math.Max(VerticallyRightAlignedNode.Bounds.Bottom, movingNode.Bottom) + 10;

                this.VerticalRightGuideline.Position = new Point(
                    this.VerticallyRightAlignedNode.Bounds.X + this.VerticallyRightAlignedNode.Bounds.Width,
                    top);
                ((Line)this.VerticalRightGuideline.Content).Y2 = bottom - top;
                this.Diagram.PartsModel.AddNode(this.VerticalRightGuideline);
            }
            else
            {
                this.Diagram.PartsModel.RemoveNode(this.VerticalRightGuideline);
            }
        }
    }
}
