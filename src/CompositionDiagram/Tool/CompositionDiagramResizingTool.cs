/*
 * Resizing tool for composition diagrams that wraps activation in a user transaction and a
 * graphical undo/redo transaction and draws magenta alignment guidelines while grid snapping is
 * on. Four guideline nodes are built on first activation and then reused. Each DoResize passes the
 * new bounds to ShowGuidelines, which picks the closest visible node within the snap distance for
 * the top, bottom, left and right guidelines and adds or removes the matching guideline node.
 * DoDeactivate removes all four guidelines and forgets the aligned nodes, and component prototypes
 * get their own minimum size.
 */
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    internal class CompositionDiagramResizingTool : ResizingTool
    {
        /// <summary>
        /// Supplies the grid size for the snap distance and names the undo/redo transactions.
        /// </summary>
        private readonly CompositionDiagram compositionDiagram;
        /// <summary>
        /// Edge distance below which another node counts as aligned; derived from the grid size in
        /// the constructor.
        /// </summary>
        private double guidelineSnapDistance;
        /// <summary>
        /// Limit on the perpendicular offset between an aligned node and the resized rect, and the
        /// starting length of each guideline line.
        /// </summary>
        private double guidelineVicinity;

        #region Constructors

        public CompositionDiagramResizingTool(CompositionDiagram compositionDiagram)
        {
            GuidelineVicinity = 1000;
            this.compositionDiagram = compositionDiagram;

            //update guideline settings
            GuidelineSnapDistance = ((IGraphicalDiagram)compositionDiagram.GraphicalCompositionDiagram).GridSize.Value - 5f;
        }

        #endregion

        #region Properties

        public double GuidelineSnapDistance
        {
            get => guidelineSnapDistance;
            set => guidelineSnapDistance = value;
        }

        public double GuidelineVicinity
        {
            get => guidelineVicinity;
            set => guidelineVicinity = value;
        }

        /// <summary>
        /// The guideline nodes stay in these properties from first activation onwards; the
        /// AlignedNode properties hold the node each guideline currently follows, or null.
        /// </summary>
        private Node HorizontalBottomGuideline { get; set; }

        private Node HorizontallyBottomAlignedNode { get; set; }
        private Node HorizontallyTopAlignedNode { get; set; }
        private Node HorizontalTopGuideline { get; set; }
        private Node VerticalLeftGuideline { get; set; }
        private Node VerticallyLeftAlignedNode { get; set; }
        private Node VerticallyRightAlignedNode { get; set; }
        private Node VerticalRightGuideline { get; set; }

        #endregion

        #region Methods

        public override void DoActivate()
        {
            // Guideline creation and base activation run inside both transactions, named from the
            // resize resource text and this diagram.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(DoActivate)),
                                                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.ResizingDiagramElementTransaction, compositionDiagram)))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(DoActivate)))
            {
                // Only the top guideline is tested, since CreateGuidelines sets all four together;
                // after deactivation the nodes are removed from the diagram but kept here, so
                // later activations reuse them.
                if (HorizontalTopGuideline == null)
                {
                    CreateGuidelines();
                }

                base.DoActivate();
            }
        }

        public override void DoDeactivate()
        {
            // Clears the panel's fixed bounds by setting every component of the rect to NaN.
            Diagram.Panel.FixedBounds = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);

            // All four guidelines are removed whether or not ShowGuidelines added them, and the
            // aligned nodes are cleared so the next gesture starts with none.
            Diagram.PartsModel.RemoveNode(HorizontalTopGuideline);
            Diagram.PartsModel.RemoveNode(VerticalLeftGuideline);
            Diagram.PartsModel.RemoveNode(HorizontalBottomGuideline);
            Diagram.PartsModel.RemoveNode(VerticalRightGuideline);
            HorizontallyTopAlignedNode = null;
            VerticallyLeftAlignedNode = null;
            HorizontallyBottomAlignedNode = null;
            VerticallyRightAlignedNode = null;

            base.DoDeactivate();
        }

        protected override Size ComputeMinSize()
        {
            // Component prototypes compute their own minimum width and height; any other selected
            // part falls back to the base minimum.
            if (Diagram.SelectedPart.Data is SwComponentPrototypeViewModel swComponentPrototypeViewModel)
            {
                return new Size(swComponentPrototypeViewModel.ComputeMinimumWidth(), swComponentPrototypeViewModel.ComputeMinimumHeight());
            }

            return base.ComputeMinSize();
        }

        protected override void DoResize(Rect newr)
        {
            base.DoResize(newr);
            // Without grid snapping ShowGuidelines is not called and the guideline nodes are left
            // as they are.
            if (Diagram.GridSnapEnabled)
            {
                // The rect is rebuilt from newr's location and size and describes the bounds after
                // the base resize.
                ShowGuidelines(new Rect(newr.Location, new Size(newr.Width, newr.Height)));
            }
        }

        /** Creates and initializes the resize guidelines for this composition diagram.
         */
        private void CreateGuidelines()
        {
            // Each guideline is a 0.5-thick magenta Line on the Tool layer, kept out of the
            // diagram bounds; horizontal lines run along x and vertical ones along y, both
            // GuidelineVicinity long until ShowGuidelines resizes them.
            Node n = new Node { Id = "HorizontalTopGuideline" };
            n.LayerName = "Tool";
            n.InDiagramBounds = false;
            n.Content = new Line { Stroke = new SolidColorBrush(Colors.Magenta), StrokeThickness = 0.5, X1 = 0, Y1 = 0, X2 = GuidelineVicinity, Y2 = 0 };
            HorizontalTopGuideline = n;

            n = new Node { Id = "HorizontalBottomGuideline" };
            n.LayerName = "Tool";
            n.InDiagramBounds = false;
            n.Content = new Line { Stroke = new SolidColorBrush(Colors.Magenta), StrokeThickness = 0.5, X1 = 0, Y1 = 0, X2 = GuidelineVicinity, Y2 = 0 };
            HorizontalBottomGuideline = n;

            n = new Node { Id = "VerticalLeftGuideline" };
            n.LayerName = "Tool";
            n.InDiagramBounds = false;
            n.Content = new Line { Stroke = new SolidColorBrush(Colors.Magenta), StrokeThickness = 0.5, X1 = 0, Y1 = 0, X2 = 0, Y2 = GuidelineVicinity };
            VerticalLeftGuideline = n;

            n = new Node { Id = "VerticalRightGuideline" };
            n.LayerName = "Tool";
            n.InDiagramBounds = false;
            n.Content = new Line { Stroke = new SolidColorBrush(Colors.Magenta), StrokeThickness = 0.5, X1 = 0, Y1 = 0, X2 = 0, Y2 = GuidelineVicinity };
            VerticalRightGuideline = n;
        }

        /// <summary>
        /// Recomputes which nodes the four guidelines follow for the rect being resized and adds or
        /// removes each guideline node to match.
        /// </summary>
        private void ShowGuidelines(Rect movingNode)
        {
            // Aligned nodes are reset first, so a node found on an earlier call does not survive
            // when nothing is aligned now.
            HorizontallyTopAlignedNode = null;
            VerticallyLeftAlignedNode = null;
            HorizontallyBottomAlignedNode = null;
            VerticallyRightAlignedNode = null;

            // Without an adorned node there is no resize target, so every guideline is removed and
            // no node is searched.
            if (AdornedNode is null)
            {
                Diagram.PartsModel.RemoveNode(HorizontalTopGuideline);
                Diagram.PartsModel.RemoveNode(HorizontalBottomGuideline);
                Diagram.PartsModel.RemoveNode(VerticalLeftGuideline);
                Diagram.PartsModel.RemoveNode(VerticalRightGuideline);

                return;
            }

            // Each edge starts with a threshold of the snap distance plus 0.5; with a snap
            // distance of 5, an edge 5.2 away is accepted and one 5.5 away is not.
            double currentVerticalLeftMaxDistance = GuidelineSnapDistance + 0.5;
            double currentVerticalRightMaxDistance = GuidelineSnapDistance + 0.5;
            double currentHorizontalLeftMaxDistance = GuidelineSnapDistance + 0.5;
            double currentHorizontalRightMaxDistance = GuidelineSnapDistance + 0.5;

            //find the nearest alignment node in each direction
            foreach (Node n in Diagram.Nodes.Where(x => Diagram.Panel.ViewportBounds.IntersectsWith(x.Bounds) && !AdornedNode.Equals(x)))
            {
                var hideable = n.Data as IHideable;

                // Nodes whose data reports itself hidden, nodes that are not visible and nodes not
                // bound to data are skipped before any distance is measured.
                if (hideable is not null && hideable.IsVisible != Visibility.Visible)
                {
                    continue;
                }

                if (n.Visible == false)
                {
                    continue;
                }

                if (n.IsBoundToData == false)
                {
                    continue;
                }

                // Every accepted match lowers that edge's threshold to its own distance, so a
                // later node must be strictly closer to replace it and a tie keeps the earlier
                // node. Example: from 5.5, a node at distance 3 wins, a later one at 3 is ignored
                // and one at 1 replaces it.
                Rect diffRect = n.Bounds;
                //left bound
                if (Math.Abs(diffRect.X - movingNode.TopLeft.X) < currentVerticalLeftMaxDistance
                    && Math.Abs(diffRect.Y - movingNode.TopLeft.Y) < GuidelineVicinity)
                {
                    VerticallyLeftAlignedNode = n;
                    currentVerticalLeftMaxDistance = Math.Abs(diffRect.X - movingNode.TopLeft.X);
                }

                // The second test of each pair shares the first test's running threshold, so the
                // rect's right x only wins if it is nearer to this node's left edge than the
                // rect's left x was.
                if (Math.Abs(diffRect.X - movingNode.TopRight.X) < currentVerticalLeftMaxDistance
                    && Math.Abs(diffRect.Y - movingNode.TopRight.Y) < GuidelineVicinity)
                {
                    VerticallyLeftAlignedNode = n;
                    currentVerticalLeftMaxDistance = Math.Abs(diffRect.X - movingNode.TopRight.X);
                }
                //top bound
                if (Math.Abs(diffRect.Y - movingNode.TopLeft.Y) < currentHorizontalLeftMaxDistance
                    && Math.Abs(diffRect.X - movingNode.TopLeft.X) < GuidelineVicinity)
                {
                    HorizontallyTopAlignedNode = n;
                    currentHorizontalLeftMaxDistance = Math.Abs(diffRect.Y - movingNode.TopLeft.Y);
                }

                // Top alignment compares the other node's top with the rect's top and its bottom,
                // so this guideline also follows a rect bottom that lines up with another node's
                // top.
                if (Math.Abs(diffRect.Y - movingNode.BottomLeft.Y) < currentHorizontalLeftMaxDistance
                    && Math.Abs(diffRect.X - movingNode.BottomLeft.X) < GuidelineVicinity)
                {
                    HorizontallyTopAlignedNode = n;
                    currentHorizontalLeftMaxDistance = Math.Abs(diffRect.Y - movingNode.BottomLeft.Y);
                }
                //right bound
                if (Math.Abs(diffRect.X + diffRect.Width - movingNode.TopLeft.X) < currentVerticalRightMaxDistance
                    && Math.Abs(diffRect.Y - movingNode.TopLeft.Y) < GuidelineVicinity)
                {
                    VerticallyRightAlignedNode = n;
                    currentVerticalRightMaxDistance = Math.Abs(diffRect.X + diffRect.Width - movingNode.TopLeft.X);
                }

                // The right-edge tests use X + Width of the other node, matched against both x
                // edges of the rect.
                if (Math.Abs(diffRect.X + diffRect.Width - movingNode.TopRight.X) < currentVerticalRightMaxDistance
                    && Math.Abs(diffRect.Y - movingNode.TopRight.Y) < GuidelineVicinity)
                {
                    VerticallyRightAlignedNode = n;
                    currentVerticalRightMaxDistance = Math.Abs(diffRect.X + diffRect.Width - movingNode.TopRight.X);
                }
                //bottom bound
                if (Math.Abs(diffRect.Y + diffRect.Height - movingNode.TopLeft.Y) < currentHorizontalRightMaxDistance
                    && Math.Abs(diffRect.X - movingNode.TopLeft.X) < GuidelineVicinity)
                {
                    HorizontallyBottomAlignedNode = n;
                    currentHorizontalRightMaxDistance = Math.Abs(diffRect.Y + diffRect.Height - movingNode.TopLeft.Y);
                }

                // Bottom alignment uses Y + Height of the other node against both the rect's top
                // and its bottom.
                if (Math.Abs(diffRect.Y + diffRect.Height - movingNode.BottomLeft.Y) < currentHorizontalRightMaxDistance
                    && Math.Abs(diffRect.X - movingNode.BottomLeft.X) < GuidelineVicinity)
                {
                    HorizontallyBottomAlignedNode = n;
                    currentHorizontalRightMaxDistance = Math.Abs(diffRect.Y + diffRect.Height - movingNode.BottomLeft.Y);
                }
            }

            if (HorizontallyTopAlignedNode is not null)
            {
                double minX = Math.Min(HorizontallyTopAlignedNode.Bounds.X, movingNode.X) - 10;
                double maxX = Math.Max(HorizontallyTopAlignedNode.Bounds.Right, movingNode.Right) + 10;
                HorizontalTopGuideline.Position = new Point(minX, HorizontallyTopAlignedNode.Bounds.Y);
                ((Line)HorizontalTopGuideline.Content).X2 = maxX - minX;
                Diagram.PartsModel.AddNode(HorizontalTopGuideline);
            }
            else
            {
                Diagram.PartsModel.RemoveNode(HorizontalTopGuideline);
            }

            if (HorizontallyBottomAlignedNode is not null)
            {
                double minX = Math.Min(HorizontallyBottomAlignedNode.Bounds.X, movingNode.X) - 10;
                double maxX = Math.Max(HorizontallyBottomAlignedNode.Bounds.Right, movingNode.Right) + 10;
                // The bottom guideline sits at the aligned node's bottom edge, Y + Height.
                HorizontalBottomGuideline.Position = new Point(minX, HorizontallyBottomAlignedNode.Bounds.Y + HorizontallyBottomAlignedNode.Bounds.Height);
                ((Line)HorizontalBottomGuideline.Content).X2 = maxX - minX;
                Diagram.PartsModel.AddNode(HorizontalBottomGuideline);
            }
            else
            {
                Diagram.PartsModel.RemoveNode(HorizontalBottomGuideline);
            }

            if (VerticallyLeftAlignedNode is not null)
            {
                // Vertical guidelines use the same 10-unit margin along y and sit at the aligned
                // node's left x.
                double minY = Math.Min(VerticallyLeftAlignedNode.Bounds.Y, movingNode.Y) - 10;
                double maxY = Math.Max(VerticallyLeftAlignedNode.Bounds.Bottom, movingNode.Bottom) + 10;
                VerticalLeftGuideline.Position = new Point(VerticallyLeftAlignedNode.Bounds.X, minY);
                ((Line)VerticalLeftGuideline.Content).Y2 = maxY - minY;
                Diagram.PartsModel.AddNode(VerticalLeftGuideline);
            }
            else
            {
                Diagram.PartsModel.RemoveNode(VerticalLeftGuideline);
            }

            // The right guideline is handled last, so its absence can end the method right after
            // removing it.
            if (VerticallyRightAlignedNode is null)
            {
                Diagram.PartsModel.RemoveNode(VerticalRightGuideline);
                return;
            }

            double minY2 = Math.Min(VerticallyRightAlignedNode.Bounds.Y, movingNode.Y) - 10;
            double maxY2 = Math.Max(VerticallyRightAlignedNode.Bounds.Bottom, movingNode.Bottom) + 10;
            // Placed at the aligned node's right edge, X + Width.
            VerticalRightGuideline.Position = new Point(VerticallyRightAlignedNode.Bounds.X + VerticallyRightAlignedNode.Bounds.Width, minY2);
            ((Line)VerticalRightGuideline.Content).Y2 = maxY2 - minY2;
            Diagram.PartsModel.AddNode(VerticalRightGuideline);
        }

        #endregion
    }
}
