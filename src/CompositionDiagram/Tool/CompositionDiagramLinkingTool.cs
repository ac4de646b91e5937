/*
 * Drag-to-connect tool for the composition diagram, built on the GoXam linking tool. A drag may
 * start only if the licence allows the diagram kind and the diagram is in link mode or Shift is
 * held. DoStart fills the shared diagram tooltip with the error text, IsValidLink then opens or
 * closes it and switches the cursor while the pointer moves, and DoStop hides and resets it. On
 * mouse-up with several ports selected, the tool connects every selected port to the node found
 * under the drop point inside one undoable transaction; otherwise it falls back to the standard
 * single-link behaviour.
 */
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// Handles creating of connections for the <see cref="CompositionDiagram"/> control.
    /// </summary>
    internal class CompositionDiagramLinkingTool : LinkingTool
    {
        private readonly torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.CompositionDiagram compositionDiagram;

        public CompositionDiagramLinkingTool(torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.CompositionDiagram compositionDiagram)
            : base()
        {
            // Lets the dragged link end snap to a port within 15 units of the pointer.
            PortGravity = 15;
            this.compositionDiagram = compositionDiagram;
            // Links may only be drawn starting from a source port, not backwards from a target
            // port.
            this.Direction = LinkingDirection.ForwardsOnly;
        }

        protected virtual string StandardErrorMessage
        {
            get
            {
                return Properties.Resource.ConnectionCannotBeCreatedToopltip + Environment.NewLine + Properties.Resource.PortPrototypesNotCompatibleOrConnectionAlreadyExistsTooltip;
            }
        }

        public override bool CanStart()
        {
            // Shift lets the user start a link without first switching the diagram's action mode
            // to Link.
            return base.CanStart() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind) && (compositionDiagram.ActionMode == ActionMode.Link || this.IsShiftKeyDown());
        }

        public override void DoStart()
        {
            // The message is set once here, so IsValidLink only needs to toggle IsOpen while
            // dragging.
            compositionDiagram.ResetTooltip();
            compositionDiagram.DiagramTooltip.VerticalOffset = 30;
            compositionDiagram.DiagramTooltip.Content = this.StandardErrorMessage;
            base.DoStart();
        }

        public override void DoStop()
        {
            // Offsets go back to zero so later tooltips on the diagram are not shifted by the
            // 30-unit offset set in DoStart.
            compositionDiagram.DiagramTooltip.IsOpen = false;
            compositionDiagram.DiagramTooltip.HorizontalOffset = 0;
            compositionDiagram.DiagramTooltip.VerticalOffset = 0;
            compositionDiagram.ResetTooltip();
            base.DoStop();
        }

        public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            // Same element at both ends, or both null, is rejected before the cursor or tooltip is
            // touched.
            if (fromport == toport)
            {
                return false;
            }

            string toPortId = null;
            string fromPortId = null;
            if (fromport != null)
            {
                fromPortId = Node.GetPortId(fromport);
            }

            if (toport != null)
            {
                toPortId = Node.GetPortId(toport);
            }

            // Node data that is not a DiagramBaseNodeViewModel reaches the model check as null.
            bool validLink = compositionDiagram.CompositionDiagramModel.CheckValidLink(fromnode.Data as DiagramBaseNodeViewModel, fromPortId, tonode.Data as DiagramBaseNodeViewModel, toPortId);

            if (validLink)
            {
                Diagram.Cursor = Cursors.Hand;
                compositionDiagram.DiagramTooltip.IsOpen = false;
            }
            else
            {
                Diagram.Cursor = Cursors.No;
                // An invalid target shows the error tooltip prepared in DoStart.
                compositionDiagram.DiagramTooltip.IsOpen = (fromport == null || !fromport.Equals(toport));
            }

            // The result ignores validLink, so the model check only drives feedback; GoXam refuses
            // only a link to the same node with no target port, e.g. node A to A with toPortId
            // null gives false.
            return !fromnode.Equals(tonode) || toPortId != null;
        }

        /// <inheritdoc/>
        public override void DoMouseUp()
        {
            // With zero or one selected port, or no panel to hit-test, the standard GoXam mouse-up
            // handles the drop.
            if (compositionDiagram.PortSupportingDiagramView.SelectedPorts.Count <= 1 || Diagram?.Panel == null)
            {
                base.DoMouseUp();
                return;
            }

            try
            {
                // The hit point is the centre of the temporary target node: bounds at (100,40)
                // sized 20x10 give (110,45).
                double x = TemporaryToNode.Bounds.Location.X + (TemporaryToNode.Bounds.Width / 2);
                double y = TemporaryToNode.Bounds.Location.Y + (TemporaryToNode.Bounds.Height / 2);
                var targetElement = Diagram.Panel.FindElementAt(new Point(x, y),
                                                                                elem => elem,
                                                                                hit =>
                                                                                {
                                                                                    var node = Part.FindAncestor<Node>(hit);
                                                                                    // Hidden nodes and the node with Id "PrintGrid" are
                                                                                    // skipped, so the drop lands on a visible model node
                                                                                    // beneath.
                                                                                    if (node?.Data is IHideable hideable)
                                                                                    {
                                                                                        return hideable.IsVisible == Visibility.Visible;
                                                                                    }

                                                                                    return node?.Id == null || (node.Id != null && !node.Id.Equals("PrintGrid"));
                                                                                }, SearchLayers.Nodes);
                var node = Part.FindAncestor<Node>(targetElement);
                // Only components and delegation ports accept a bulk connection; any other target
                // falls through to finally and ends the drag without a link.
                if (node?.Data is SwComponentPrototypeViewModel || node?.Data is DelegationPortPrototypeViewModel)
                {
                    var fromNode = node.Data as DiagramBaseNodeViewModel;
                    // The atomic user transaction wraps the graphical undo transaction, so all new
                    // links undo as one step.
                    using (torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("DoMouseUp"),
                                  GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorsTransaction, this.compositionDiagram),
                                  UserTransactionType.Atomic, false, false))
                    {
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(DoMouseUp)))
                        {
                            foreach (IGraphicalAssemblyPortPrototypeViewModel p in this.compositionDiagram.PortSupportingDiagramView.SelectedPorts)
                            {
                                // The target port id comes from the port under the pointer and is
                                // null when there is none.
                                compositionDiagram.CompositionDiagramModel.AddLink(p.ParentViewModel as DiagramBaseNodeViewModel, p.SdId, fromNode, (this.TargetPort?.DataContext as AssemblyPortPrototypeViewModel)?.SdId);
                            }

                            return;
                        }
                    }
                }
            }
            finally
            {
                // DoStop runs on every path past the early return, exceptions included, so the
                // tooltip and drag state are always cleared.
                DoStop();
            }
        }

        public override bool IsValidTo(Node tonode, FrameworkElement toport)
        {
            var returnValue = base.IsValidTo(tonode, toport);
            // Clearing the cache after each check makes the next check re-evaluate port validity
            // instead of reusing earlier results.
            ValidPortsCache.Clear();
            return returnValue;
        }

        protected override void SetNoTargetPortProperties(Node tempnode, FrameworkElement tempport)
        {
            // With no target port under the pointer, the error tooltip is hidden and the hand
            // cursor is shown.
            compositionDiagram.DiagramTooltip.IsOpen = false;
            this.Diagram.Cursor = Cursors.Hand;
            base.SetNoTargetPortProperties(tempnode, tempport);
        }
    }
}
