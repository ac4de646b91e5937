/*
 * Customizes GoXam link reshaping for the composition diagram. It builds its own handle adornment,
 * moves route points so that orthogonal routes keep horizontal and vertical segments, and removes
 * points that have become redundant after a drag. UpdateAdornments creates midpoint handles
 * (fraction 0.5) and corner handles; DoActivate turns a grabbed midpoint handle into a real route
 * point and switches the drag to that point's corner handle. DoReshape moves the dragged point and
 * realigns or inserts neighbouring points. DoMouseUp applies the final point, merges points that
 * lie within 10 units of a line, and raises LinkReshapedEvent. The static helpers supply the
 * distance and tolerance tests these steps use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// Tool for reshaping of links.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal class CompositionDiagramLinkReshapingTool : LinkReshapingTool
    {
        #region Constant
        /// <summary>
        /// Tool category.
        /// </summary>
        public const string ToolCategory = "ReshapeLink";

        /// <summary>
        /// Maximum allowed absolute distance between two checked points to change
        /// the point position after resize
        /// </summary>
        private const double ResegmentingDistance = 10;
        #endregion

        #region Private field
        /// <summary>
        /// Used only in DoActivate, to name the graphical undo/redo transaction and to open it.
        /// </summary>
        private readonly CompositionDiagram compositionDiagram;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public CompositionDiagramLinkReshapingTool(CompositionDiagram compositionDiagram)
        {
            // Stored without a null check; DoActivate hands it to the transaction-naming and
            // transaction-creation calls.
            this.compositionDiagram = compositionDiagram;
        }
        #endregion

        #region Public
        /// <summary>
        /// Squared distance between two points.
        /// </summary>
        /// <param name="a">First point.</param>
        /// <param name="b">Second point.</param>
        /// <returns>Squared distance.</returns>
        public static double DistanceSquared(Point a, Point b)
        {
            // No square root is taken, so callers compare against squared thresholds. For example,
            // (0,0) and (3,4) give 25, and DoMouseUp's limit of 100 stands for a distance of 10.
            return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
        }

        /// <summary>
        /// The tolerance is strictly below 0.5 either way: IsApprox(10, 10.4) is true, while
        /// IsApprox(10, 10.5) is false.
        /// </summary>
        public static bool IsApprox(double x, double y)
        {
            double diff = x - y;
            return diff < 0.5 && diff > -0.5;
        }

        /// <summary>
        /// True only when both coordinates pass the scalar test. It is used to detect coincident
        /// route points.
        /// </summary>
        public static bool IsApprox(Point a, Point b)
        {
            return IsApprox(a.X, b.X) && IsApprox(a.Y, b.Y);
        }

        /// <summary>
        /// Projects p onto the segment a–b. It returns true when the foot of the perpendicular lies
        /// on the segment, ends included. Otherwise result is clamped to the nearer end and false
        /// is returned. Vertical and horizontal segments are handled separately, so the general
        /// formula never divides by a zero length.
        /// </summary>
        public static bool NearestPointOnLine(Point a, Point b, Point p, out Point result)
        {
            double ax = a.X;
            double ay = a.Y;
            double bx = b.X;
            double by = b.Y;
            double px = p.X;
            double py = p.Y;

            // prevent division by zero (https://de.wikipedia.org/wiki/Division_durch_Null#Die_vier_verschiedenen_Divisionen_mit_0_bzw._durch_0)
            if (Math.Abs(ax - bx) < double.Epsilon)
            {
                // Vertical case, entered only when the X values match exactly, which includes a ==
                // b: X is fixed and only p's Y is clamped. For example, a=(5,0), b=(5,10) and
                // p=(8,4) give (5,4) and true, while p=(8,12) gives (5,10) and false.
                double min, max;
                if (ay < by)
                {
                    min = ay;
                    max = by;
                }
                else
                {
                    min = by;
                    max = ay;
                }

                double v = py;
                if (v < min)
                {
                    result = new Point(ax, min);
                    return false;
                }
                else if (v > max)
                {
                    result = new Point(ax, max);
                    return false;
                }
                else
                {
                    result = new Point(ax, v);
                    return true;
                }
            }
            else if (Math.Abs(ay - by) < double.Epsilon)
            {
                // Horizontal case, the mirror of the vertical one: Y is fixed and only p's X is
                // clamped between the two ends.
                double min, max;
                if (ax < bx)
                {
                    min = ax;
                    max = bx;
                }
                else
                {
                    min = bx;
                    max = ax;
                }

                double v = px;
                if (v < min)
                {
                    result = new Point(min, ay);
                    return false;
                }
                else if (v > max)
                {
                    result = new Point(max, ay);
                    return false;
                }
                else
                {
                    result = new Point(v, ay);
                    return true;
                }
            }
            else
            {
                // length is the squared segment length. projLength is the dot product of (p−a) and
                // (b−a) divided by that, which is the fraction t along a→b. For example, a=(0,0),
                // b=(10,10) and p=(10,0) give 100/200 = 0.5, so the result is (5,5) and true.
                double length = (bx - ax) * (bx - ax) + (by - ay) * (by - ay);
                double projLength = ((ax - px) * (ax - bx) + (ay - py) * (ay - by)) / (length);
                // A negative t means the foot lies before a, so a is returned; t above 1 lies
                // beyond b.
                if (projLength < 0)
                {
                    result = a;
                    return false;
                }
                else if (projLength > 1)
                {
                    result = b;
                    return false;
                }
                else
                {
                    double x = ax + projLength * (bx - ax);
                    double y = ay + projLength * (by - ay);
                    result = new Point(x, y);
                    return true;
                }            
            }
        }
        #endregion

        #region Overridden
        /// <summary>
        /// Runs base activation, which picks the handle, inside a user transaction and a nested
        /// graphical undo transaction. Both close when the method leaves, on every return path.
        /// </summary>
        public override void DoActivate()
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName($"{nameof(DoActivate)}"),
                                                                              GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingConnectorElementPointsTransaction, this.compositionDiagram),
                                                                              UserTransactionType.DataExchange))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, $"{nameof(this.DoActivate)}"))
                {
                    base.DoActivate();
                    // No handle was hit, so the base activation stands as it is and nothing is
                    // inserted.
                    if (this.Handle == null)
                        return;

                    // Add new handle after reshaped link
                    if (Math.Abs(LinkPanel.GetFraction(this.Handle) - 0.5) < double.Epsilon)
                    {
                        // A midpoint handle with index i sits halfway along segment i→i+1. Point
                        // i+1 is duplicated so that the drag can move one copy while the other
                        // keeps the old corner. For example, [P0,P1,P2,P3] with handle index 1
                        // becomes [P0,P1,P2,P2,P3].
                        Link adornedLink = this.AdornedLink;
                        Route route = adornedLink.Route;
                        int newPointsIndex = this.HandleIndex + 1;
                        // Points are edited in a copied list and assigned back as a whole, so the
                        // route takes the new point set in one step.
                        List<Point> points = route.Points.ToList();
                        Point insertPoint = points[newPointsIndex];
                        points.Insert(newPointsIndex, insertPoint);
                        if (route.Orthogonal)
                        {
                            // Orthogonal routes get a second copy, giving three coincident points.
                            // DoReshape then has neighbours it can realign into horizontal and
                            // vertical segments.
                            points.Insert(newPointsIndex, insertPoint);
                        }
                        route.Points = points;
                        // Clearing the adornment is needed because UpdateAdornments only builds
                        // handles when none exist. Without this, the handle indexes would not
                        // match the longer point list.
                        adornedLink.SetAdornment(ToolCategory, null);
                        this.UpdateAdornments(adornedLink);
                        Adornment adornment = adornedLink.GetAdornment(ToolCategory);
                        // If no adornment or panel is found, the method returns, and Handle and
                        // HandleIndex keep their original values.
                        LinkPanel panel = adornment?.FindDescendant(e => e is LinkPanel) as LinkPanel;
                        if (panel == null) return;
                        // Selects the corner handle on the inserted point. Midpoint handles all
                        // carry fraction 0.5, so the zero-fraction test excludes them. If nothing
                        // matches, the result is null.
                        this.Handle = panel.Children.OfType<ToolHandle>()
                                            .FirstOrDefault(h => LinkPanel.GetIndex(h) == newPointsIndex
                                                                 && Math.Abs(LinkPanel.GetFraction(h)) < double.Epsilon);
                        this.HandleIndex = newPointsIndex;
                        return;
                    }        
                }            
            }
        }

        /// <summary>
        /// Applies the final mouse position through DoReshape and then simplifies the route around
        /// the dragged point. StopTool runs whether or not the tool was active.
        /// </summary>
        public override void DoMouseUp()
        {
            Diagram diagram = this.Diagram;
            if (this.Active && diagram != null)
            {
                // The base ComputeReshape turns the last model mouse point into the point passed
                // to DoReshape.
                Point newPoint = this.ComputeReshape(diagram.LastMousePointInModel);
                DoReshape(newPoint);
                Link link = this.AdornedLink;
                Route route = link.Route;
                int index = this.HandleIndex;

                // DoReshape may have inserted points and updated HandleIndex, so the index is read
                // after it returns.
                Point prev = route.GetPoint(index - 1);
                Point curr = route.GetPoint(index);
                Point next = route.GetPoint(index + 1);
                if (route.Orthogonal)
                {
                    // The range test keeps index−2 and index+2 between the first and last pick
                    // index, which the merge steps below read.
                    if (index > route.FirstPickIndex + 1
                        && index < route.LastPickIndex - 1)
                    {
                        // Merging with prev requires curr to lie within 10 units of prev on both
                        // axes, and prev2, prev, curr and next to lie on one rough horizontal or
                        // vertical line. If so, prev and curr are dropped and the outer points are
                        // snapped to a shared coordinate.
                        Point prev2 = route.GetPoint(index - 2);
                        // Resegments this point with prev
                        if (this.IsWithinResegmentingDistance(prev, curr) &&
                            (this.IsInLineOrtho(prev2, prev, curr, next, true) ||
                             this.IsInLineOrtho(prev2, prev, curr, next, false)))
                        {
                            List<Point> points = route.Points.ToList();

                            if (this.IsInLineOrtho(prev2, prev, curr, next, true))
                            {
                                // Horizontal merge: both outer points take the mean Y. For
                                // example, prev2=(0,100) and next=(200,104) become (0,102) and
                                // (200,102).
                                points[index - 2] = new Point(prev2.X, (next.Y + prev2.Y) / 2);
                                points[index + 1] = new Point(next.X, (next.Y + prev2.Y) / 2);
                            }
                            else
                            {
                                points[index - 2] = new Point((next.X + prev2.X) / 2, prev2.Y);
                                points[index + 1] = new Point((next.X + prev2.X) / 2, next.Y);
                            }

                            // The higher index is removed first, so index−1 still refers to prev
                            // when it is removed.
                            points.RemoveAt(index);
                            points.RemoveAt(index - 1);
                            
                            route.Points = points;
                            // The handles are rebuilt because the point count dropped by two.
                            link.SetAdornment(ToolCategory, null);
                            link.UpdateAdornments();
                        }
                        else
                        {
                            // prev2 is reused here for the point after next. This checks the
                            // mirror case, in which curr merges with next.
                            prev2 = route.GetPoint(index + 2);
                            // Resegments this point with next
                            if (this.IsWithinResegmentingDistance(curr, next) &&
                                (this.IsInLineOrtho(prev, curr, next, prev2, true) ||
                                this.IsInLineOrtho(prev, curr, next, prev2, false)))
                            {
                                List<Point> points = route.Points.ToList();

                                if (this.IsInLineOrtho(prev, curr, next, prev2, true))
                                {
                                    // Mirror of the merge above: prev and the point at index+2
                                    // take the mean of their Y (or X) values, and curr and next
                                    // are removed.
                                    points[index - 1] = new Point(prev.X, (prev.Y + prev2.Y) / 2);
                                    points[index + 2] = new Point(prev2.X, (prev.Y + prev2.Y) / 2);
                                }
                                else
                                {
                                    points[index - 1] = new Point((prev.X + prev2.X) / 2, prev.Y);
                                    points[index + 2] = new Point((prev.X + prev2.X) / 2, prev2.Y);
                                }

                                // The higher index is removed first, as in the other merge.
                                points.RemoveAt(index + 1);
                                points.RemoveAt(index);

                                route.Points = points;
                                link.SetAdornment(ToolCategory, null);
                                link.UpdateAdornments();
                            }
                        }
                    }
                }
                else
                {
                    // For non-orthogonal routes, curr is dropped when it projects inside the
                    // prev–next segment at a distance under 10. For example, prev=(0,0),
                    // next=(100,0) and curr=(50,6) give a squared distance of 36, so curr is
                    // removed; curr=(50,12) gives 144, so it is kept.
                    if (NearestPointOnLine(prev, next, curr, out Point projectedPoint))
                    {
                        if (DistanceSquared(projectedPoint, curr) < 100)
                        {
                            List<Point> points = route.Points.ToList();
                            points.RemoveAt(index);

                            route.Points = points;
                            link.SetAdornment(ToolCategory, null);
                            link.UpdateAdornments();
                        }
                    }
                }

                // The route may now reach beyond the earlier diagram bounds, so the bounds are
                // recomputed.
                diagram.Panel.UpdateDiagramBounds();
                // The tool category is recorded as the transaction result before the reshaped
                // event is raised for the link.
                this.TransactionResult = ToolCategory;
                this.RaiseEvent(Northwoods.GoXam.Diagram.LinkReshapedEvent, new DiagramEventArgs(this.AdornedLink));
            }
            // Runs on every path, including when the tool is inactive or has no diagram.
            this.StopTool();
        }

        /// <summary>
        /// Creates the link's handle adornment once, stores it under ToolCategory, and repositions
        /// it on each call. When the link is not a reshapable selected link, null is stored
        /// instead, which removes the handles.
        /// </summary>
        public override void UpdateAdornments(Part part)
        {
            Link link = part as Link;
            if (link == null) return;

            // The adornment stays null unless the link is selected, has a visible path and can be
            // reshaped, so the final SetAdornment clears any handles.
            Adornment adornment = null;
            if (link.IsSelected)
            {
                FrameworkElement path = link.Path;
                if (path != null && link.CanReshape() && Part.IsVisibleElement(path))
                {
                    adornment = link.GetAdornment(ToolCategory);
                    // An existing adornment is reused. Callers force a rebuild after changing the
                    // point count by first setting the adornment to null.
                    if (adornment == null)
                    {
                        Route route = link.Route;
                        int n = route.PointsCount;
                        // Returns before the final SetAdornment, so a link with fewer than two
                        // points keeps whatever adornment it had.
                        if (n < 2) return;
                        bool ortho = route.Orthogonal;

                        // create collection of handles
                        LinkPanel p = new LinkPanel();

                        // On orthogonal routes the midpoint-handle range shrinks by one at each
                        // end. For example, first=0 and last=5 give midpoint handles on segments
                        // 1–3 (0–4 when not orthogonal), and corner handles at points 1–4 in both
                        // cases.
                        int first = route.FirstPickIndex;
                        int last = route.LastPickIndex;
                        int firstIndex = first + (ortho ? 1 : 0);
                        int lastIndex = last - (ortho ? 1 : 0);

                        // Bezier routes get no midpoint handles. The fraction 0.5 is what
                        // DoActivate uses to recognize these handles.
                        if (route.Curve != LinkCurve.Bezier)
                            for (int i = firstIndex; i < lastIndex; i++)
                            {
                                // Cross hair handles
                                var handle = new ToolHandle();
                                // Midpoint handles are red 6×6 diamonds that move freely.
                                handle.Width = 6;
                                handle.Height = 6;
                                handle.Fill = Brushes.Red;
                                handle.Stroke = Brushes.Black;
                                handle.StrokeThickness = 1;
                                var p2 = handle;
                                NodePanel.SetFigure(p2, NodeFigure.Decision);
                                LinkPanel.SetIndex(p2, i);
                                LinkPanel.SetFraction(p2, 0.5);
                                ReshapingBaseTool.SetReshapeBehavior(p2, ReshapeBehavior.All);
                                p2.Cursor = Cursors.Hand;
                                p.Children.Add(p2);
                            }

                        // One corner handle is created per interior pick point. No fraction is set
                        // on them, unlike the midpoint handles, which DoActivate relies on when it
                        // looks for the handle on an inserted point.
                        for (int i = first + 1; i < last; i++)
                        {
                            // X handles
                            var handle = new ToolHandle();
                            handle.Width = 6;
                            handle.Height = 6;
                            handle.Fill = Brushes.Yellow;
                            handle.Stroke = Brushes.Black;
                            handle.StrokeThickness = 1;
                            var p1 = handle;
                            NodePanel.SetFigure(p1, NodeFigure.Triangle);
                            LinkPanel.SetIndex(p1, i);

                            // On orthogonal routes, the handle right after the start is limited to
                            // one axis: Vertical when the first segment is vertical (shared X),
                            // Horizontal when it is horizontal (shared Y). If neither holds, no
                            // behavior or cursor is set here.
                            if (i == first + 1 && ortho)
                            {
                                // Special case for the handle right after the start
                                Point p0 = route.GetPoint(first);
                                Point p2 = route.GetPoint(first + 1);
                                // When the first two pick points coincide, the direction is taken
                                // from the point before first instead.
                                if (IsApprox(p0, p2))
                                {
                                    // If first and second point are same use the previous one
                                    p2 = route.GetPoint(first - 1);
                                    if (IsApprox(p0.X, p2.X))
                                    {
                                        ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Vertical);
                                        p1.Cursor = Cursors.SizeNS;
                                    }
                                    else if (IsApprox(p0.Y, p2.Y))
                                    {
                                        ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Horizontal);
                                        p1.Cursor = Cursors.SizeWE;
                                    }
                                }
                                else if (IsApprox(p0.X, p2.X))
                                {
                                    ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Vertical);
                                    p1.Cursor = Cursors.SizeNS;
                                }
                                else if (IsApprox(p0.Y, p2.Y))
                                {
                                    ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Horizontal);
                                    p1.Cursor = Cursors.SizeWE;
                                }
                            }
                            else if (i == last - 1 && ortho)
                            {
                                // Special case for the handle right before the end
                                Point p3 = route.GetPoint(last - 1);
                                // Mirror for the handle just before the end, using last−1 and last
                                // and falling back to last+1 when they coincide. When last equals
                                // first+2, the start branch above takes precedence.
                                Point p4 = route.GetPoint(last);
                                if (IsApprox(p3, p4))
                                {
                                    // If second to last and last point are same use the next one
                                    p3 = route.GetPoint(last + 1);
                                    if (IsApprox(p3.X, p4.X))
                                    {
                                        ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Vertical);
                                        p1.Cursor = Cursors.SizeNS;
                                    }
                                    else if (IsApprox(p3.Y, p4.Y))
                                    {
                                        ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Horizontal);
                                        p1.Cursor = Cursors.SizeWE;
                                    }
                                }
                                else if (IsApprox(p3.X, p4.X))
                                {
                                    ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Vertical);
                                    p1.Cursor = Cursors.SizeNS;
                                }
                                else if (IsApprox(p3.Y, p4.Y))
                                {
                                    ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.Horizontal);
                                    p1.Cursor = Cursors.SizeWE;
                                }
                            }
                            else
                            {
                                // All other corner handles move freely in both directions.
                                ReshapingBaseTool.SetReshapeBehavior(p1, ReshapeBehavior.All);
                                p1.Cursor = Cursors.SizeAll;
                            }

                            p.Children.Add(p1);
                        }

                        // The panel of handles is laid over the link's path, anchored at its
                        // top-left corner.
                        adornment = new Adornment
                                    {
                                        AdornedElement = path, Category = ToolCategory, Content = p,
                                        LocationSpot = Spot.TopLeft
                                    };
                    }
                }

                if (adornment != null)
                {
                    // The adornment is repositioned on every call, so the handles follow the path
                    // as the link moves.
                    Point pos = link.GetElementPoint(path, Spot.TopLeft);
                    adornment.Position = pos;
                    adornment.Remeasure();
                }
            }

            // Also stores null, which removes the handles when the conditions above fail.
            link.SetAdornment(ToolCategory, adornment);
        }

        /// <summary>
        /// Moves the dragged route point. Handles with behavior None are ignored. For orthogonal
        /// routes, neighbouring points are shifted or new points inserted so that segments stay
        /// horizontal or vertical, and HandleIndex follows any insertion.
        /// </summary>
        protected override void DoReshape(Point newPoint)
        {
            Link link = this.AdornedLink;
            Route route = link.Route;
            int index = this.HandleIndex;
            ReshapeBehavior behavior = ReshapingBaseTool.GetReshapeBehavior(this.Handle);
            if (behavior == ReshapeBehavior.None)
            {
                return;
            }

            if (route.Orthogonal)
            {
                if (link.Data is SwConnectorViewModel viewModel)
                {
                    // Only connectors whose data is a SwConnectorViewModel are switched to stretch
                    // adjusting.
                    viewModel.Adjusting = LinkAdjusting.Stretch;
                }
                // The handle next to the start moves itself and the following point together,
                // keeping the X (or Y) of their outer neighbours. For example, start=1, Vertical
                // and newPoint.Y=50, with point 0 at X=10 and point 3 at X=80, give (10,50) and
                // (80,50). Any other behavior changes nothing here.
                if (index == route.FirstPickIndex + 1)
                {
                    int start = route.FirstPickIndex + 1;
                    if (behavior == ReshapeBehavior.Vertical)
                    {
                        route.SetPoint(start + 0, new Point(route.GetPoint(start + 0 - 1).X, newPoint.Y));
                        route.SetPoint(start + 1, new Point(route.GetPoint(start + 2).X, newPoint.Y));
                    }
                    else if (behavior == ReshapeBehavior.Horizontal)
                    {
                        route.SetPoint(start + 0, new Point(newPoint.X, route.GetPoint(start + 0 - 1).Y));
                        route.SetPoint(start + 1, new Point(newPoint.X, route.GetPoint(start + 2).Y));
                    }
                }
                else if (index == route.LastPickIndex - 1)
                {
                    // Mirror at the end of the route: points end−1 and end move together, taking
                    // their X or Y from end−2 and end+1.
                    int end = route.LastPickIndex - 1;
                    if (behavior == ReshapeBehavior.Vertical)
                    {
                        route.SetPoint(end - 1, new Point(route.GetPoint(end - 1 - 1).X, newPoint.Y));
                        route.SetPoint(end - 0, new Point(route.GetPoint(end + 1).X, newPoint.Y));
                    }
                    else if (behavior == ReshapeBehavior.Horizontal)
                    {
                        route.SetPoint(end - 1, new Point(newPoint.X, route.GetPoint(end - 1 - 1).Y));
                        route.SetPoint(end - 0, new Point(newPoint.X, route.GetPoint(end + 1).Y));
                    }
                }
                else
                {
                    // Each general interior point is classified by which coordinate it shares with
                    // prev and next. There are two corner cases and two straight-run cases, and
                    // each keeps right angles around the moved point.
                    int curr = index;
                    Point currPoint = route.GetPoint(curr);
                    Point prev = route.GetPoint(curr - 1);
                    Point next = route.GetPoint(curr + 1);
                    // Corner case with a vertical prev→curr and a horizontal curr→next: prev takes
                    // newPoint.X and next takes newPoint.Y. When prev sits on a vertical run with
                    // the point before it, a point (newPoint.X, prev.Y) is inserted instead, so
                    // that run is not skewed.
                    if (IsApprox(prev.X, currPoint.X)
                        && IsApprox(currPoint.Y, next.Y))
                    {
                        // V Segment
                        // Last segment was V too, but has a different Y coordinate
                        if (IsApprox(prev.X, route.GetPoint(curr - 2).X)
                            && !IsApprox(prev.Y, route.GetPoint(curr - 2).Y))
                        {
                            // Has same X coordinate, but different Y coordinate.
                            // -> Insert a H segment
                            /* V segment                            
                             *    •  <-- same X coordinate
                             *    |
                             *    V
                             *    •
                             *    ^
                             *    |
                             *  --*--
                             */              
                            route.InsertPoint(curr, new Point(newPoint.X, prev.Y));
                            // The insertion lands before the dragged point, so both its index and
                            // curr shift up by one.
                            index++;
                            curr++;
                        }
                        else
                        {
                            route.SetPoint(curr - 1, new Point(newPoint.X, prev.Y));
                        }

                        // Next segment was V too
                        if (IsApprox(next.Y, route.GetPoint(curr + 2).Y)
                            && !IsApprox(next.X, route.GetPoint(curr + 2).X))
                        {
                            // When next and the point after it share Y but differ in X, a point is
                            // inserted after curr instead of moving next. Because it comes after
                            // the dragged point, the index stays the same.
                            route.InsertPoint(curr + 1, new Point(next.X, newPoint.Y));
                        }
                        else
                        {
                            route.SetPoint(curr + 1, new Point(next.X, newPoint.Y));
                        }
                    }                                                                              
                    else if (IsApprox(prev.Y, currPoint.Y) 
                             && IsApprox(currPoint.X, next.X))
                    {
                        // H Segment
                        // Last segment was H too
                        if (IsApprox(prev.Y, route.GetPoint(curr - 2).Y)
                            && !IsApprox(prev.X, route.GetPoint(curr - 2).X))
                        {
                            // Mirror corner case with a horizontal prev→curr and a vertical
                            // curr→next: prev takes newPoint.Y and next takes newPoint.X, with
                            // points inserted when the neighbouring runs would otherwise be
                            // skewed.
                            route.InsertPoint(curr, new Point(prev.X, newPoint.Y));
                            index++;
                            curr++;
                        }
                        else
                        {
                            route.SetPoint(curr - 1, new Point(prev.X, newPoint.Y));
                        }

                        // Next segment was H too
                        if (IsApprox(next.X, route.GetPoint(curr + 2).X)
                            && !IsApprox(next.Y, route.GetPoint(curr + 2).Y))
                        {
                            route.InsertPoint(curr + 1, new Point(newPoint.X, next.Y));
                        }
                        else
                        {
                            route.SetPoint(curr + 1, new Point(newPoint.X, next.Y));
                        }
                    }

                    else if (IsApprox(prev.X, currPoint.X)
                             && IsApprox(currPoint.X, next.X))
                    {
                        // V Segment
                        // Last segment was V too, but has a different Y coordinate
                        if (IsApprox(prev.X, route.GetPoint(curr - 2).X)
                            && !IsApprox(prev.Y, route.GetPoint(curr - 2).Y))
                        {
                            // Has same X coordinate, but different Y coordinate.
                            // -> Insert a H segment
                            /* V segment                            
                             *    •  <-- same X coordinate
                             *    |
                             *    V
                             *    •
                             *    ^
                             *    |
                             *  --*--
                             */
                            route.InsertPoint(curr, new Point(newPoint.X, prev.Y));
                            // Straight vertical run (prev, curr and next share X): as in the
                            // corner branches, inserting before curr shifts the dragged point up
                            // by one.
                            index++;
                            curr++;
                        }
                        else
                        {
                            route.SetPoint(curr - 1, new Point(newPoint.X, prev.Y));
                        }

                        // Next segment was V too
                        if (IsApprox(next.X, route.GetPoint(curr + 2).X)
                            && !IsApprox(next.Y, route.GetPoint(curr + 2).Y))
                        {
                            // next takes newPoint.X, or a point is inserted at (newPoint.X,
                            // next.Y), so the whole run shifts sideways.
                            route.InsertPoint(curr + 1, new Point(newPoint.X, next.Y));
                        }
                        else
                        {
                            route.SetPoint(curr + 1, new Point(newPoint.X, next.Y));
                        }
                    }

                    else if (IsApprox(prev.Y, currPoint.Y) && IsApprox(currPoint.Y, next.Y))
                    {
                        // H Segment
                        // Last segment was H too
                        if (IsApprox(prev.Y, route.GetPoint(curr - 2).Y)
                            && !IsApprox(prev.X, route.GetPoint(curr - 2).X))
                        {
                            route.InsertPoint(curr, new Point(prev.X, newPoint.Y));
                            index++;
                            curr++;
                        }
                        else
                        {
                            // Straight horizontal run: prev and next take newPoint.Y, moving the
                            // run up or down, with the same insert-or-set choice at each end.
                            route.SetPoint(curr - 1, new Point(prev.X, newPoint.Y));
                        }

                        // Next segment was H too
                        if (IsApprox(next.Y, route.GetPoint(curr + 2).Y)
                            && !IsApprox(next.X, route.GetPoint(curr + 2).X))
                        {
                            route.InsertPoint(curr + 1, new Point(next.X, newPoint.Y));
                        }
                        else
                        {
                            route.SetPoint(curr + 1, new Point(next.X, newPoint.Y));
                        }
                    }

                    // If no branch matched, only the dragged point moves. HandleIndex is updated
                    // so that later calls address the same point after an insertion.
                    route.SetPoint(index, newPoint);
                    this.HandleIndex = index;
                }
            }
            else
            {
                // Non-orthogonal routes just move the point. When the moved point is next to an
                // end whose port has no fixed spot, that end point is recomputed so the link
                // leaves its port toward the new position.
                route.SetPoint(this.HandleIndex, newPoint);
                Node frm = link.FromNode;
                FrameworkElement fromport = link.FromPort;
                Spot fromspot = Node.GetFromSpot(fromport);
                Node to = link.ToNode;
                FrameworkElement toport = link.ToPort;
                Spot tospot = Node.GetToSpot(toport);
                if (this.HandleIndex == 1 && fromspot.IsNoSpot)
                {
                    // The start point is recomputed from the from-port with no spot, using the to
                    // node and port as the other end.
                    Point p = route.GetLinkPoint(frm, fromport, Spot.None, true, false, to,
                        toport);
                    route.SetPoint(0, p);
                }

                // On a three-point route, index 1 meets both conditions, so both end points are
                // recomputed.
                if (this.HandleIndex == route.PointsCount - 2 && tospot.IsNoSpot)
                {
                    Point p = route.GetLinkPoint(to, toport, Spot.None, false, false, frm,
                        fromport);
                    route.SetPoint(route.PointsCount - 1, p);
                }
            }
        }
        #endregion

        #region Private method
        /// <summary>
        /// Checks only neighbouring pairs, each of which must differ by less than 10 in Y
        /// (horizontal) or X. So Y values 100, 108, 116, 124 still pass, even though their spread
        /// is 24.
        /// </summary>
        private bool IsInLineOrtho(Point a, Point b, Point c, Point d, bool horiz)
        {
            return horiz
                ? Math.Abs(a.Y - b.Y) < ResegmentingDistance
                  && Math.Abs(b.Y - c.Y) < ResegmentingDistance
                  && Math.Abs(c.Y - d.Y) < ResegmentingDistance
                : Math.Abs(a.X - b.X) < ResegmentingDistance
                  && Math.Abs(b.X - c.X) < ResegmentingDistance
                  && Math.Abs(c.X - d.X) < ResegmentingDistance;
        }

        /// <summary>
        /// The test is a 10-unit square box rather than a circle: offsets of (9,9) pass, although
        /// their Euclidean distance is about 12.7.
        /// </summary>
        private bool IsWithinResegmentingDistance(Point p1, Point p2)
        {
            return Math.Abs(p1.X - p2.X) < ResegmentingDistance
                   && Math.Abs(p1.Y - p2.Y) < ResegmentingDistance;
        }
        #endregion
    }
}
