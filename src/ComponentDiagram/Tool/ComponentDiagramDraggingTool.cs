/*
 * Customizes GoXam dragging for the component diagram. Selected parts move as usual, and on a
 * PortSupportingDiagram where only ports are selected, ports slide along or snap to their parent
 * node's edges instead. CanStart allows only plain left-button drags over something other than the
 * print grid. DoStart stores the mouse point in oldPositions, and each multi-port DoMouseMove
 * measures its delta from that point. DragOver widens the panel's FixedBounds while dragging and
 * DoDeactivate resets them. StandardMouseSelect routes clicks on assembly ports into the diagram's
 * own port selection instead of part selection.
 */
#region

using torneTec.SystemDesk.Components.DiagramManager.Properties;

using Northwoods.GoXam;
using Northwoods.GoXam.Tool;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

using Point = System.Windows.Point;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool
{
    /// <summary>
    ///   Used for the <see cref="ComponentDiagram" />.
    /// </summary>
    internal class ComponentDiagramDraggingTool : DraggingTool
    {
        /// <summary>
        /// Diagram handed to the constructor; it is used only to name and scope the transactions
        /// opened in DoActivate.
        /// </summary>
        private readonly ComponentDiagram componentDiagram;

        /// <summary>
        /// Last mouse point in model coordinates. DoStart sets it, and every multi-port move step
        /// overwrites it, so each step's delta is relative to the previous step and not to the drag
        /// start.
        /// </summary>
        private Point oldPositions;

        public ComponentDiagramDraggingTool(ComponentDiagram componentDiagram)
        {
            IsRealtime = false;
            this.componentDiagram = componentDiagram;
        }

        public override void DoActivate()
        {
            // Both transactions are opened around base.DoActivate and disposed as soon as it
            // returns. The outer user transaction is named from the panning resource and the
            // diagram.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                    Resource.PanningDiagramElementTransaction, componentDiagram)))
            {
                // The graphical undo/redo transaction is nested inside the user transaction, so it
                // is disposed before the outer one.
                using (var manager =
                    GraphicalUndoRedoManagerTransactionManager.CreateTransaction(componentDiagram))
                {
                    base.DoActivate();
                    return;
                }
            }
        }

        public override bool CanStart()
        {
            // Dragging should only occur when the left mouse button is held down

            if (Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                return false;
            }

            if (Mouse.RightButton == MouseButtonState.Pressed)
            {
                return false;
            }

            // A drag with Control held is refused, as are middle-button and right-button drags.
            if (IsControlKeyDown())
            {
                return false;
            }

            // If there is anything else than PrintGrid under the mouse cursor dragging is allowed
            var objectWhichWouldBeDragged = Diagram.Panel.FindElementAt(Diagram.LastMousePointInModel, x => x,
                                                                        x =>
                                                                        {
                                                                            // A hit is accepted if it has no Node ancestor. A
                                                                            // hideable node is accepted only while it is
                                                                            // Visible; this check returns before the Id test, so
                                                                            // a visible hideable node is accepted whatever its
                                                                            // Id. Any other node is accepted unless its Id
                                                                            // equals "PrintGrid".
                                                                            var node =
                                                                                Part.FindAncestor<Node>(x);

                                                                            if (node is not null)
                                                                            {
                                                                                if (((Part)node).Data is IHideable
                                                                                    hideable)
                                                                                {
                                                                                    return hideable.IsVisible ==
                                                                                           Visibility.Visible;
                                                                                }
                                                                            }

                                                                            // True when there is no node or its Id is null;
                                                                            // otherwise true for any Id other than "PrintGrid".
                                                                            return node?.Id == null ||
                                                                                   (node.Id != null &&
                                                                                    !node.Id.Equals("PrintGrid"));
                                                                        }, SearchLayers.Nodes);

            // When the selected ports do not all share the first port's side and parent view
            // model, the drag may start only over a FrameworkElement whose DataContext is not a
            // port prototype view model. With no selected ports, All returns true without
            // evaluating SelectedPorts[0], so this branch is skipped.
            if (Diagram is PortSupportingDiagram portSupportingDiagram &&
                !portSupportingDiagram.SelectedPorts.All(x =>
                                                             x.Side ==
                                                             portSupportingDiagram.SelectedPorts[0].Side &&
                                                             x.ParentViewModel ==
                                                             portSupportingDiagram.SelectedPorts[0]
                                                                                  .ParentViewModel)
            )
            {
                return objectWhichWouldBeDragged is FrameworkElement element &&
                       !(element.DataContext is IGraphicalPortPrototypeViewModel);
            }

            // In every other case any element accepted by the hit test starts the drag.
            return objectWhichWouldBeDragged != null;
        }

        public override void DoDeactivate()
        {
            var dp = Diagram.Panel;

            // An all-NaN rectangle replaces the FixedBounds that DragOver grew during the drag.
            dp.FixedBounds = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
            base.DoDeactivate();
        }

        public override void DoMouseMove()
        {
            // Selected parts are moved by the base first; the port handling below runs only when
            // ports are selected and no parts are.
            base.DoMouseMove();

            if (Diagram is PortSupportingDiagram portSupportingDiagram &&
                portSupportingDiagram.SelectedPorts.Any() &&
                !portSupportingDiagram.SelectedParts.Any())
            {
                // A single port snaps to whichever side of its parent node the mouse is closest
                // to.
                if (portSupportingDiagram.SelectedPorts.Count == 1)
                {
                    var portToBeMoved = portSupportingDiagram.SelectedPorts[0];

                    if (portToBeMoved.ParentViewModel is IDiagramBaseNodeViewModel parentNode)
                    {
                        var nodeBoundsOnDiagram = new Rect(parentNode.Location.X, parentNode.Location.Y,
                                                           parentNode.Width,
                                                           parentNode.Height);

                        // Each distance is measured inward from an edge with a 15-unit margin. For
                        // example, a node at (100,100) of size 200x100 with the mouse at (110,150)
                        // gives top 35, bottom 35, left -5 and right 175.
                        var distanceFromTop = Diagram.LastMousePointInModel.Y - nodeBoundsOnDiagram.Top - 15;
                        var distanceFromBottom = nodeBoundsOnDiagram.Bottom - 15 - Diagram.LastMousePointInModel.Y;
                        var distanceFromLeft = Diagram.LastMousePointInModel.X - nodeBoundsOnDiagram.Left - 15;
                        var distanceFromRight = nodeBoundsOnDiagram.Right - Diagram.LastMousePointInModel.X - 15;

                        // The smallest distance picks the side, and all comparisons are strict, so
                        // a tie for the minimum moves nothing. The offset passed is
                        // distanceFromTop for left and right, distanceFromLeft for bottom and
                        // distanceFromRight for top. In the example above, left wins and the call
                        // is PushToLeftSide(35, false).
                        if (distanceFromLeft < distanceFromTop && distanceFromLeft < distanceFromBottom &&
                            distanceFromLeft < distanceFromRight)
                        {
                            ((IPushableToSide)portToBeMoved).PushToLeftSide((int)distanceFromTop, false);
                        }
                        else if (distanceFromRight < distanceFromTop && distanceFromRight < distanceFromBottom &&
                                 distanceFromRight < distanceFromLeft)
                        {
                            ((IPushableToSide)portToBeMoved).PushToRightSide((int)distanceFromTop, false);
                        }
                        else if (distanceFromBottom < distanceFromTop && distanceFromBottom < distanceFromRight &&
                                 distanceFromBottom < distanceFromLeft)
                        {
                            ((IPushableToSide)portToBeMoved).PushToBottomSide((int)distanceFromLeft, false);
                        }
                        else if (distanceFromTop < distanceFromRight && distanceFromTop < distanceFromBottom &&
                                 distanceFromTop < distanceFromLeft)
                        {
                            ((IPushableToSide)portToBeMoved).PushToTopSide((int)distanceFromRight, false);
                        }
                    }
                }
                else
                {
                    // Several ports move together by the mouse delta, and the first port's parent
                    // supplies the bounds for all of them. If that parent is null, nothing moves,
                    // but oldPositions is still updated.
                    var parentNode = portSupportingDiagram.SelectedPorts[0].ParentViewModel;

                    // Deltas are truncated toward zero, so a move of 2.7 becomes 2.
                    int distanceMovedInY = (int)(Diagram.LastMousePointInModel.Y - oldPositions.Y);
                    int distanceMovedInX = (int)(Diagram.LastMousePointInModel.X - oldPositions.X);

                    // Updated before validation, so a step rejected below is dropped and not
                    // carried into the next step.
                    oldPositions = Diagram.LastMousePointInModel;

                    // Check first if ports could still be moved inside node bounds. If not cancel all movement.
                    for (int i = 0; i < portSupportingDiagram.SelectedPorts.Count; i++)
                    {
                        // First pass, all or nothing: each port's Position + delta + 30 must lie
                        // strictly between 31 and the parent's extent along that side. For
                        // example, with Height 100, Position 60 and a Y delta of 15, the sum is
                        // 105 and no port moves.
                        var currentPort = portSupportingDiagram.SelectedPorts[i];

                        if (parentNode is not null)
                        {
                            if (currentPort.Side is PortPrototypeSidePosition.Left or PortPrototypeSidePosition.Right)
                            {
                                if (currentPort.Position + distanceMovedInY + 30 >= parentNode.Height ||
                                    currentPort.Position + distanceMovedInY + 30 <= 31)
                                {
                                    return;
                                }
                            }
                            else if (currentPort.Side is PortPrototypeSidePosition.Top)
                            {
                                // Top-side positions are measured from the right edge, matching
                                // PushToTopSide(distanceFromRight), so moving the mouse right
                                // lowers the value.
                                if (currentPort.Position - distanceMovedInX + 30 >= parentNode.Width ||
                                    currentPort.Position - distanceMovedInX + 30 <= 31)
                                {
                                    return;
                                }
                            }
                            else if (currentPort.Side is PortPrototypeSidePosition.Bottom)
                            {
                                if (currentPort.Position + distanceMovedInX + 30 >= parentNode.Width ||
                                    currentPort.Position + distanceMovedInX + 30 <= 31)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // Otherwise perform movement.
                    for (int i = 0; i < portSupportingDiagram.SelectedPorts.Count; i++)
                    {
                        // Second pass applies the delta and repeats the upper-bound test per port.
                        // Here continue skips only that port and goes on to the next one in the
                        // for loop.
                        var currentPort = portSupportingDiagram.SelectedPorts[i];

                        if (parentNode is not null)
                        {
                            // A side outside the four cases leaves the port unchanged.
                            switch (currentPort.Side)
                            {
                                case PortPrototypeSidePosition.Left:
                                {
                                    if (currentPort.Position +
                                        distanceMovedInY + 30 >=
                                        parentNode.Height)
                                    {
                                        continue;
                                    }

                                    currentPort.Position = currentPort.Position + distanceMovedInY;
                                    break;
                                }
                                case PortPrototypeSidePosition.Right:
                                {
                                    if (currentPort.Position +
                                        distanceMovedInY + 30 >=
                                        parentNode.Height)
                                    {
                                        continue;
                                    }

                                    currentPort.Position = currentPort.Position + distanceMovedInY;
                                    break;
                                }
                                case PortPrototypeSidePosition.Bottom:
                                {
                                    if (currentPort.Position +
                                        distanceMovedInX + 30 >=
                                        parentNode.Width)
                                    {
                                        continue;
                                    }

                                    currentPort.Position = currentPort.Position + distanceMovedInX;
                                    break;
                                }
                                case PortPrototypeSidePosition.Top:
                                {
                                    if (currentPort.Position - distanceMovedInX + 30 >=
                                        parentNode.Width)
                                    {
                                        continue;
                                    }

                                    currentPort.Position = currentPort.Position - distanceMovedInX;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void DoStart()
        {
            base.DoStart();

            // Taken after base.DoStart, so the first DoMouseMove delta is measured from where the
            // drag began.
            oldPositions = Diagram.LastMousePointInModel;

            DropOntoEnabled = true;

            DragOverSnapArea = DragOverSnapArea.DiagramAndNodes;
        }

        protected override void DragOver(Point pt, bool moving, bool copying)

        {
            // Space is only expanded while something is actually being moved or copied.
            if (moving || copying)
            {
                var dp = Diagram.Panel;
                var bnds = dp.DiagramBounds;
                const int m = 30; // how far ahead we want to expand the virtual space for dragging around
                // The current bounds are unioned with a 60x60 square centred on the pointer; a
                // pointer at (500,400) adds the rectangle (470,370,60,60).
                bnds.Union(new Rect(pt.X - m, pt.Y - m, m * 2, m * 2));
                dp.FixedBounds = bnds;
            }

            base.DragOver(pt, moving, copying);
        }

        protected override Part FindPartAt(Point p, bool selectable)
        {
            // Only the Nodes layer is searched, and every element there is accepted.
            var portOrLinkOrNode = Diagram.Panel.FindElementAt(p, x => x,
                                                               x => true, SearchLayers.Nodes);

            var node = Part.FindAncestor<Node>(portOrLinkOrNode);

            if (node is not null)
            {
                var portId = Node.GetPortId(portOrLinkOrNode);

                // Pressing a port of an SwComponentTypeViewModel node yields no part, so the node
                // itself is not dragged from its port.
                if (node.Data is SwComponentTypeViewModel && portId is not null)
                {
                    return null;
                }

                return node;
            }

            // Hits without a Node ancestor fall back to the base lookup.
            return base.FindPartAt(p, selectable);
        }

        protected override void StandardMouseSelect()
        {
            // For any diagram that is not a PortSupportingDiagram, and for a click on empty space,
            // nothing is selected or deselected here.
            if (Diagram is PortSupportingDiagram portSupportingDiagram)
            {
                // Links and the temporary layer are searched too, so port hits there are
                // recognised.
                var portOrNode = Diagram.Panel.FindElementAt(Diagram.LastMousePointInModel, x => x,
                                                               x =>
                                                                   true, SearchLayers.Nodes |
                                                                         SearchLayers.Links |
                                                                         SearchLayers.Temporary);

                // Test if a port is selected.
                if (portOrNode is not null)
                {
                    var node = Part.FindAncestor<Node>(portOrNode);
                    var portId = Node.GetPortId(portOrNode);

                    if (portId is not null)
                    {
                        // Only assembly port view models take part in the diagram's own port
                        // selection; other ports fall through to standard part selection.
                        if (node.FindPort(portId, false).DataContext is AssemblyPortPrototypeViewModelInComponentDiagram portViewModel)
                        {
                            portSupportingDiagram.ClearSelection();

                            // An already selected port leaves the existing port selection intact,
                            // so a group of ports can be dragged together. An unselected port
                            // replaces the current port selection.
                            if (!portViewModel.IsSelected)
                            {
                                portSupportingDiagram.RemovePortSelection();

                                portViewModel.IsSelected = true;

                                portSupportingDiagram.SelectedPorts.Add(portViewModel);
                            }
                        }
                        else
                        {
                            portSupportingDiagram.RemovePortSelection();

                            base.StandardMouseSelect();
                        }
                    }

                    else if (node is not null)
                    {
                        // A plain node hit clears any port selection before normal part selection
                        // runs.
                        portSupportingDiagram.RemovePortSelection();

                        base.StandardMouseSelect();
                    }
                }
            } 
        }
    }
}
