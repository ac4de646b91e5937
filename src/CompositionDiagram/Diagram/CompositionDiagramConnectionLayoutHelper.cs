/*
 * Routes the connections of a composition diagram around its nodes on a grid graph and gives each
 * connection the resulting polyline. ComputeLayouting first registers the bounds of every node as
 * an obstacle rectangle in one shared DiagramGraph. It then takes each connection in turn: it adds
 * a grid node next to each end port, asks the graph for a path between them, keeps only the path's
 * corner points and moves the end segments onto the port centres. Routing coordinates are Go
 * coordinates shifted by +10 on both axes and snapped to a 5-unit grid, and points are shifted
 * back before the connection receives them. Rectangles have to be in the graph before any path is
 * computed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram
{
    /// <summary>
    /// Responsible for calculation of connections layout in composition diagram.
    /// </summary>
    internal class CompositionDiagramConnectionLayoutHelper
    {
        /// <summary>
        /// Extra width and height given to the routing graph: twice the +10 routing offset, so
        /// shifted coordinates near the right and bottom edges still fit inside the graph.
        /// </summary>
        private const int graphFactor = 20;

        /// <summary>
        /// Shared by every routing call. Obstacle rectangles and the two port nodes added for each
        /// connection stay in it, so later connections are routed with the earlier nodes still
        /// present.
        /// </summary>
        private readonly DiagramGraph connectionLayoutGraph;

        /// <summary>
        /// Initializes a new instance of <see cref="CompositionDiagramConnectionLayoutHelper" />.
        /// </summary>
        /// <param name="diagramSize">Size of diagram.</param>
        internal CompositionDiagramConnectionLayoutHelper(Size diagramSize)
        {
            //factor + 2* 10 (+ slack for connection layouting in composition diagram)
            connectionLayoutGraph = new DiagramGraph(0, 0, (ushort)(diagramSize.Width + graphFactor), (ushort)(diagramSize.Height + graphFactor));
        }

        /// <summary>
        /// Compute layouts for on composition diagram.
        /// </summary>
        internal void ComputeLayouting(GoDocument objects)
        {
            //rectangles first
            foreach (GoObject goObject in objects)
            {
                // Only DiagramBaseNode objects become obstacles. The first pass has to finish
                // before any connection is routed, otherwise paths could cross nodes that are
                // added later.
                if (goObject is DiagramBaseNode)
                {
                    AddConnectionLayoutRectangle(goObject.Bounds);
                }
            }

            //then the connectors
            foreach (GoObject goObject in objects)
            {
                // Both ends of the connection are cast to DiagramBasePort, so a connection whose
                // ports are of another type throws InvalidCastException here.
                if (goObject is ConnectionInCompositionDiagram)
                {
                    ConnectionInCompositionDiagram connectionInCompositionDiagram = (ConnectionInCompositionDiagram)goObject;

                    // placeEdgesTogether is always false in this pass.
                    DiagramConnector connection = CreateLayoutedConnection(
                                                    (DiagramBasePort)connectionInCompositionDiagram.FromPort,
                                                    (DiagramBasePort)connectionInCompositionDiagram.ToPort,
                                                    false);

                    // The simplified points are already back in Go coordinates, which is the space
                    // the port positions used by the next step are in.
                    PointF[] oldPoints = SimplifyLayoutedConnection(connection);
                    // Works on the same array and returns it.
                    PointF[] newPoints = ManipulateLayoutedConnection(oldPoints,
                                                                    (DiagramBasePort)connectionInCompositionDiagram.FromPort,
                                                                    (DiagramBasePort)connectionInCompositionDiagram.ToPort);

                    // The connection receives the final polyline in Go coordinates.
                    connectionInCompositionDiagram.LayoutedConnection(newPoints);
                }
            }
        }

        /// <summary>
        /// Add layout rectangle for a element. For example a assembly in composition diagram.
        /// </summary>
        /// <param name="objectRectangle">Rectangle of the element.</param>
        private void AddConnectionLayoutRectangle(RectangleF objectRectangle)
        {
            //here the + 10 because we want to add 10 to the graph later that the connectors are connected to the ports they starts from!!!
            objectRectangle.Location = GoDiagramCoordinateToEdgeRoutingCoordinate(objectRectangle.Location);

            //make rectangle layouting like in grid
            Point maxGraphPoint = new Point(connectionLayoutGraph.Bounds.X + connectionLayoutGraph.Bounds.Width, connectionLayoutGraph.Bounds.Y + connectionLayoutGraph.Bounds.Height);

            //keep a margin of 5 around the rectangle
            float left = objectRectangle.Left % 5;
            // Rounds the shifted left edge down to a multiple of 5 and then subtracts a further 5.
            // Example: a Go left edge of 23 becomes 33, 33 % 5 = 3, and 33 - 3 - 5 = 25. Values
            // below 0 are clamped to 0.
            float cutOffLeft = objectRectangle.Left - left - 5;
            UInt16 newLeft = (ushort)(cutOffLeft < 0 ? 0 : cutOffLeft);

            // Rounds the right edge up to the next multiple of 5. An edge that is already a
            // multiple gets a full step, so 80 goes to 90 while 78 goes to 85. The result is
            // clamped to the graph's right bound.
            float right = 5 - objectRectangle.Right % 5;
            float cutOffRight = objectRectangle.Right + right + 5;
            // The ushort casts on these lines truncate any fraction that remains after the
            // clamping.
            UInt16 newRight = (ushort)(cutOffRight > maxGraphPoint.X ? maxGraphPoint.X : cutOffRight);

            float top = objectRectangle.Top % 5;
            float cutOffTop = objectRectangle.Top - top - 5;
            UInt16 newTop = (ushort)(cutOffTop < 0 ? 0 : cutOffTop);

            float bottom = 5 - objectRectangle.Bottom % 5;
            float cutOffBottom = objectRectangle.Bottom + bottom + 5;
            UInt16 newBottom = (ushort)(cutOffBottom > maxGraphPoint.Y ? maxGraphPoint.Y : cutOffBottom);

            // The constructor is given left, top, right and bottom, not a width and a height.
            DiagramRectangle diagramRectangle = new DiagramRectangle(newLeft, newTop, newRight, newBottom);
            connectionLayoutGraph.AddRectangle(diagramRectangle);
        }

        /// <summary>
        /// Convert a diagram coordinate in a EdgeRouting coordinate. EdgeRouting adds 10 everytime.
        /// </summary>
        /// <param name="goDiagramCoordinate">Coordinate of go diagram.</param>
        /// <returns>Edgerouting coordinate.</returns>
        private static PointF GoDiagramCoordinateToEdgeRoutingCoordinate(PointF goDiagramCoordinate)
        {
            // Routing space is Go space offset by +10, which leaves room for grid points up to 10
            // units left of or above an element at the origin.
            return new PointF(goDiagramCoordinate.X + 10, goDiagramCoordinate.Y + 10);
        }

        /// <summary>
        /// Convert a EdgeRouting coordinate in a diagram coordinate. EdgeRouting adds 10 everytime.
        /// </summary>
        /// <param name="edgeRoutingCoordinate">Edge Routing coordinate.</param>
        /// <returns>Coordinate of Go Diagram.</returns>
        private static PointF EdgeRoutingCoordinateToGoDiagramCoordinate(PointF edgeRoutingCoordinate)
        {
            // Exact inverse of the +10 offset. Every point taken from the routing graph passes
            // through this before it goes back to the diagram.
            return new PointF(edgeRoutingCoordinate.X - 10, edgeRoutingCoordinate.Y - 10);
        }

        /// <summary>
        /// Add new node for connection layouting.
        /// </summary>
        /// <param name="port">The port for which a node should be created for.</param>
        /// <returns>The new <see cref="DiagramNode" />.</returns>
        private DiagramNode AddConnectionLayoutNode(DiagramBasePort port)
        {
            PointF point1 = new PointF(0, 0);
            PointF point2 = new PointF(0, 0);
            // The port centre is moved into routing space before it is snapped, so grid multiples
            // of 5 refer to shifted coordinates.
            PointF portMiddlePoint = CalculatePortMiddlePoint(port);
            portMiddlePoint = GoDiagramCoordinateToEdgeRoutingCoordinate(portMiddlePoint);

            Single diff = 0;
            switch (port.Alignment)
            {
                // Bottom port: the candidates are the multiples of 5 just below and just above the
                // centre X. Y is rounded up to a multiple of 5 and pushed 10 further down.
                case PortAlignmentInDiagram.Bottom:
                    {
                        diff = portMiddlePoint.X % 5;
                        float x = portMiddlePoint.X - diff;
                        float x2 = portMiddlePoint.X + (5 - diff);

                        diff = portMiddlePoint.Y % 5;

                        // Example: a shifted centre of (52,77) gives candidates (50,90) and
                        // (55,90). (50,90) is nearer and becomes the node. A Y that is already a
                        // multiple of 5 still moves up a full step, so 75 gives 90.
                        float y1 = portMiddlePoint.Y + (5 - diff) + 10;
                        point1 = new PointF(x, y1);
                        point2 = new PointF(x2, y1);
                        break;
                    }
                // Left port: X is rounded down and moved 10 further left. Y is rounded down and up
                // to form the two candidates.
                case PortAlignmentInDiagram.Left:
                    {
                        diff = portMiddlePoint.X % 5;
                        float x = portMiddlePoint.X - diff - 10;
                        diff = portMiddlePoint.Y % 5;
                        float y1 = portMiddlePoint.Y - diff;
                        float y2 = portMiddlePoint.Y + (5 - diff);
                        point1 = new PointF(x, y1);
                        point2 = new PointF(x, y2);
                        break;
                    }
                // Right port mirrors Left: X is rounded up and moved 10 further right.
                case PortAlignmentInDiagram.Right:
                    {
                        diff = portMiddlePoint.X % 5;
                        float x = portMiddlePoint.X + (5 - diff) + 10;
                        diff = portMiddlePoint.Y % 5;
                        float y1 = portMiddlePoint.Y - diff;
                        float y2 = portMiddlePoint.Y + (5 - diff);
                        point1 = new PointF(x, y1);
                        point2 = new PointF(x, y2);
                        break;
                    }
                // Top port mirrors Bottom: Y is rounded down and moved 10 further up.
                case PortAlignmentInDiagram.Top:
                    {
                        diff = portMiddlePoint.X % 5;
                        float x = portMiddlePoint.X - diff;
                        float x2 = portMiddlePoint.X + (5 - diff);
                        diff = portMiddlePoint.Y % 5;
                        float y1 = portMiddlePoint.Y - diff - 10;
                        point1 = new PointF(x, y1);
                        point2 = new PointF(x2, y1);
                        break;
                    }
                // A port without an alignment cannot be given a side to leave from, so it is
                // rejected.
                case PortAlignmentInDiagram.Undefined:
                    throw new ArgumentException("Undefined alignment.");
            }

            // Keeps whichever snapped candidate lies closer to the port centre. On equal distances
            // point2 wins, because the comparison is strict.
            PointF newPortPoint = Difference(point1, portMiddlePoint) < Difference(point2, portMiddlePoint) ?
                point1 : point2;
            // Casting to ushort truncates the coordinates. The node is added to the shared graph
            // and is never removed.
            DiagramNode startNode = connectionLayoutGraph.AddNode((ushort)newPortPoint.X, (ushort)newPortPoint.Y);

            return startNode;
        }

        /// <summary>
        /// Difference between two points.
        /// </summary>
        /// <param name="gridPoint">Point on Diagram Layouting grid.</param>
        /// <param name="origPortPoint">Point of port.</param>
        /// <returns>Difference.</returns>
        private static double Difference(PointF gridPoint, PointF origPortPoint)
        {
            // Plain Euclidean distance. Only the ordering of its results matters to the caller.
            double result = Math.Sqrt(
                Math.Pow(gridPoint.X - origPortPoint.X, 2) +
                Math.Pow(gridPoint.Y - origPortPoint.Y, 2));

            return result;
        }

        /// <summary>
        /// Calculate the middle of the port.
        /// </summary>
        /// <param name="port">A port.</param>
        /// <returns>Middle point of the port.</returns>
        private static PointF CalculatePortMiddlePoint(DiagramBasePort port)
        {
            PointF point = new PointF(0, 0);

            // A null port yields (0,0) instead of an exception.
            if (port != null)
            {
                PointF portPosition = port.Position;
                // Centre is position plus half the size, in Go coordinates.
                point = new PointF(portPosition.X + ((GoObject)port).Size.Width / 2,
                                   port.Position.Y + ((GoObject)port).Size.Height / 2);
            }

            return point;
        }

        /// <summary>
        /// Creates a new layouted connector.
        /// </summary>
        /// <param name="sourcePort">The source port.</param>
        /// <param name="destinationPort">The destination port.</param>
        /// <param name="placeEdgesTogether">just EdgeRouting related.</param>
        /// <returns>The created connector.</returns>
        private DiagramConnector CreateLayoutedConnection(DiagramBasePort sourcePort, DiagramBasePort destinationPort, bool placeEdgesTogether)
        {
            DiagramConnector connector = new DiagramConnector();

            // Source and destination each get a fresh node in the shared graph, even when several
            // connections share a port.
            DiagramNode startNode = AddConnectionLayoutNode(sourcePort);
            DiagramNode endNode = AddConnectionLayoutNode(destinationPort);

            //Set placeEdgesTogether
            if (startNode != null && startNode.Graph != null)
            {
                // The flag is set on the node's graph before StartPathComputation runs with the
                // same value.
                startNode.Graph.PlaceEdgesTogether = placeEdgesTogether;
            }

            if (endNode != null && endNode.Graph != null)
            {
                endNode.Graph.PlaceEdgesTogether = placeEdgesTogether;
            }
            
            // The graph fills the connector, whose Path is read by SimplifyLayoutedConnection.
            connectionLayoutGraph.StartPathComputation(startNode, endNode, connector, placeEdgesTogether);

            return connector;
        }

        /// <summary>
        /// Model the points of the connection to looking better.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>An array of simplified points.</returns>
        private static PointF[] SimplifyLayoutedConnection(DiagramConnector connector)
        {
            ArrayList poitsReturned = new ArrayList();
            // An empty path gives an empty array.
            for (int i = 0; i < connector.Path.Count; i++)
            {
                DiagramNode actualNode = connector.Path[i];
                DiagramNode nextNode = null;
                DiagramNode lastNode = null;

                if (i + 1 < connector.Path.Count)
                {
                    nextNode = connector.Path[i + 1];
                }
                if (i - 1 >= 0)
                {
                    lastNode = connector.Path[i - 1];
                }
                
                // The first and last nodes are always kept.
                if (nextNode != null && lastNode != null)
                {
                    // An inner node is kept only when its neighbours differ in both X and Y.
                    // Example: for (0,0),(0,5),(0,10),(5,10), the node (0,5) is dropped because
                    // its neighbours share X, while (0,10) is kept. The result is
                    // (0,0),(0,10),(5,10).
                    if (lastNode.X != nextNode.X && lastNode.Y != nextNode.Y)
                    {
                        PointF point = EdgeRoutingCoordinateToGoDiagramCoordinate(new PointF(actualNode.X, actualNode.Y));
                        poitsReturned.Add(point);
                    }
                }
                else
                {
                    PointF point = EdgeRoutingCoordinateToGoDiagramCoordinate(new PointF(actualNode.X, actualNode.Y));
                    poitsReturned.Add(point);
                }
            }

            // The output keeps path order.
            PointF[] returnArray = new PointF[poitsReturned.Count];
            poitsReturned.CopyTo(returnArray);
            return returnArray;
        }

        /// <summary>
        /// Manipulate the layouted connection points so looking better.
        /// </summary>
        /// <param name="points">The points of the connection.</param>
        /// <param name="firstPort">The first port.</param>
        /// <param name="lastPort">The last port.</param>
        /// <returns>Manipulated points.</returns>
        private static PointF[] ManipulateLayoutedConnection(PointF[] points,
            DiagramBasePort firstPort,
            DiagramBasePort lastPort)
        {
            //first port
            if (points.Length != 0)
            {
                // Index of the last point. The first port's run is walked backwards from here, and
                // the last port's run is walked forwards from index 0.
                int length = points.Length - 1;

                // Left and Right ports leave horizontally, so the Y of the end run is aligned. Top
                // and Bottom ports leave vertically, so X is aligned instead.
                if ((firstPort.Alignment == PortAlignmentInDiagram.Left) ||
                    (firstPort.Alignment == PortAlignmentInDiagram.Right))
                {
                    // The reference value is taken before the loop, so comparisons use the
                    // original end coordinate even after points have been rewritten.
                    float y = points[length].Y;
                    for (int i = length; i >= 0; i--)
                    {
                        // Abs of a float difference compared with double.Epsilon passes only when
                        // the two values are exactly equal.
                        const double e = double.Epsilon;

                        if (!(Math.Abs(points[i].Y - y) < e))
                        {
                            break;
                        }

                        // Every consecutive point sharing the end point's Y is moved to the port's
                        // centre Y. The first point that differs stops the walk, so only the
                        // straight end run shifts and it stays axis-aligned.
                        points[i].Y = firstPort.Position.Y + ((GoObject)firstPort).Size.Height / 2;
                    }
                }
                else
                {
                    float x = points[length].X;
                    for (int i = length; i >= 0; i--)
                    {
                        const double e = double.Epsilon;

                        if (!(Math.Abs(points[i].X - x) < e))
                        {
                            break;
                        }

                        points[i].X = firstPort.Position.X + ((GoObject)firstPort).Size.Width / 2;
                    }
                }

                //last port
                if ((lastPort.Alignment == PortAlignmentInDiagram.Left) ||
                    (lastPort.Alignment == PortAlignmentInDiagram.Right))
                {
                    // Read after the first-port pass, which may already have changed this point
                    // when the array is short.
                    float y = points[0].Y;
                    // The bound i < length leaves the final point untouched by this loop. A
                    // single-point array therefore gets only the first-port adjustment.
                    for (int i = 0; i < length; i++)
                    {
                        const double e = double.Epsilon;

                        if (!(Math.Abs(points[i].Y - y) < e))
                        {
                            break;
                        }

                        points[i].Y = lastPort.Position.Y + ((GoObject)lastPort).Size.Height / 2;
                    }
                }
                else
                {
                    float x = points[0].X;
                    for (int i = 0; i < length; i++)
                    {
                        const double e = double.Epsilon;

                        if (!(Math.Abs(points[i].X - x) < e))
                        {
                            break;
                        }

                        points[i].X = lastPort.Position.X + ((GoObject)lastPort).Size.Width / 2;
                    }
                }
            }

            // The input array is changed in place and returned.
            return points;
        }
    }
}
