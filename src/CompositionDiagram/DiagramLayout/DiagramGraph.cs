#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// Represents a diagram.
   /// </summary>
   internal class DiagramGraph
   {
      #region Internal Constants


      /// <summary>
      /// Represents the grid size.
      /// </summary>
      internal const ushort GridSize = 5;

      #endregion

      #region Private Members


      /// <summary>
      /// Represents a list of diagram nodes.
      /// </summary>
      private readonly List<DiagramRectangle> boxes;


      /// <summary>
      /// Represents a list of diagram connectors.
      /// </summary>
      private readonly List<DiagramConnector> connectors;


      /// <summary>
      /// Quad tree instance.
      /// </summary>
      private QuadTree nodes;


      /// <summary>
      /// Indicates whether the result path can be placed - together close or not.
      /// </summary>
      private bool placeEdgesTogether;


      #endregion

      #region Internal Constructors


      /// <summary>
      /// Initializes a new instance of the <see cref="DiagramGraph"/> class.
      /// </summary>
      /// <param name="minx">Min. value of x.</param>
      /// <param name="miny">Min. value of y.</param>
      /// <param name="maxx">Max. value of x.</param>
      /// <param name="maxy">Max. value of y.</param>
      internal DiagramGraph(ushort minx, ushort miny, ushort maxx, ushort maxy)
      {
         boxes = new List<DiagramRectangle>();
         connectors = new List<DiagramConnector>();
         nodes = new QuadTree(minx, miny, maxx, maxy);
      }


      #endregion

      #region Internal Properties


      /// <summary>
      /// Gets and sets the place dges together.
      /// </summary>
      internal bool PlaceEdgesTogether
      {
         get
         {
            return placeEdgesTogether;
         }
         set
         {
            placeEdgesTogether = value;
         }
      }


      /// <summary>
      /// Gets and sets the border of accesible graph.
      /// </summary>
      internal System.Drawing.Rectangle Bounds
      {
         get
         {
            return new System.Drawing.Rectangle(nodes.MinX, nodes.MinY,
               nodes.MaxX - nodes.MinX, nodes.MaxY - nodes.MinY);
         }
         set
         {
            if (Bounds != value)
            {
               QuadTree newTree = new QuadTree((ushort)value.Left, (ushort)value.Top,
                  (ushort)value.Right, (ushort)value.Bottom);

               List<DiagramNode> boundingNodes = new List<DiagramNode>();
               foreach (DiagramRectangle r in boxes)
               {
                  boundingNodes.AddRange(r.ContainingNodes);
               }

               foreach (DiagramConnector c in connectors)
               {
                  boundingNodes.AddRange(c.Path);
               }

               foreach (DiagramNode n in boundingNodes)
               {
                  newTree.AddNode(n);
               }

               this.nodes = newTree;
            }
         }
      }


      /// <summary>
      /// Gets the list of the diagram nodes, which represents the boxes.
      /// </summary>
      internal List<DiagramRectangle> Rectangles
      {
         get { return boxes; }
      }
      

      /// <summary>
      /// Gets the list of the diagram nodes, which represents the connectors.
      /// </summary>
      internal List<DiagramConnector> Connectors
      {
         get { return connectors; }
      }


      #endregion

      #region Internal Methods


      /// <summary>
      /// Creates a new DiagramNode at the given position and adds it to the set of nodes.
      /// If the node currently exists, a reference to the node is returned.
      /// </summary>
      /// <param name="x">X position of new diagram node.</param>
      /// <param name="y">Y position of new diagram node.</param>
      /// <returns>Instance of DiagramNode class.</returns>
      internal DiagramNode AddNode(ushort x, ushort y)
      {
         DiagramNode nodeDuplicate = nodes.NodeAtPosition(x, y);

         // No duplicate nodes are allowed!
         if (nodeDuplicate == null)
         {
            nodeDuplicate = new DiagramNode(x, y, this);
            nodes.AddNode(nodeDuplicate);
         }
 
         return nodeDuplicate;
      }


      /// <summary>
      /// Adds the diagram node to quad tree.
      /// </summary>
      /// <param name="v">Instance of DiagramNode class.</param>
      internal void AddNode(DiagramNode v)
      {
         nodes.AddNode(v);
      }


      /// <summary>
      /// Checks, whether the diagram node is duplicated node.
      /// </summary>
      /// <param name="v">Instance of diagram node.</param>
      /// <returns>True, if node is duplicated, otherwise false.</returns>
      internal bool IsNodeADuplicateNode(DiagramNode v)
      {
         DiagramNode nodeDuplicate = nodes.NodeAtPosition(v.X, v.Y);

         return (!(nodeDuplicate == null));
      }


      /// <summary>
      /// Starts the path calculating for adding a new connector within a diagram.
      /// </summary>
      /// <param name="Start">Instance of DiagramNode class, which represents starting node.</param>
      /// <param name="End">Instance of DiagramNode class, which represents target node.</param>
      /// <param name="connec">Instance of DiagramConnector class.</param>
      /// <param name="placeEdges">Indicates whether the result path can be placed -
           /// together close or not.</param>
      internal void StartPathComputation(DiagramNode Start, DiagramNode End,
         DiagramConnector connec, bool placeEdges)
      {
         initGraph();
         // Call the A* algorithm
         AStar.AStarSearch(Start, End, connec, placeEdges);

         // Add the connector to the graph
         connectors.Add(connec);
      }


      /// <summary>
      /// Initializes all nodes of the graph.
      /// </summary>
      private void initGraph()
      {
         nodes.InitNodes();
      }


      /// <summary>
      /// Adds a new rectangle to the diagram.
      /// </summary>
      /// <param name="obj">Instance of the DiagramRectangle class.</param>
      internal void AddRectangle(DiagramRectangle obj)
      {
         DiagramNode newNode;

         if (obj == null)
         {
            throw new System.ArgumentNullException("obj");
         }

         for (ushort j = obj.Xleft; j <= obj.Xright; j += GridSize)
         {
            for (ushort i = obj.Ytop; i <= obj.Ybottom; i += GridSize)
            {
               if (j == obj.Xleft || j == obj.Xright
                  || i == obj.Ytop || i == obj.Ybottom)
               {
                  newNode = AddNode(j, i);

                  if (newNode != null)
                  {
                     obj.ContainingNodes.Add(newNode);
                  }
               }
            }
         }

         obj.Add();

         boxes.Add(obj);
      }


      /// <summary>
      /// Removes the rectangle from the diagram.
      /// </summary>
      /// <param name="obj">Instance of DiagramRectangle class.</param>
      internal void RemoveRectangle(DiagramRectangle obj)
      {
         if (obj == null)
         {
            throw new System.ArgumentNullException("obj");
         }

         obj.Remove();

         boxes.Remove(obj);
      }


      /// <summary>
      /// Removes the connector from diagram.
      /// </summary>
      /// <param name="obj">Instance of DiagramConnector class.</param>
      internal void RemoveConnector(DiagramConnector obj)
      {
         if (obj == null)
         {
            throw new System.ArgumentNullException("obj");
         }

         obj.Remove();

         connectors.Remove(obj);
      }


      /// <summary>
      /// Searches a node within the graph.
      /// </summary>
      /// <param name="x">Coordinate x of point.</param>
      /// <param name="y">Coordinate y of point.</param>
      /// <returns>Instance of the DiagramNode class, if exists, otherwise null.</returns>
      internal DiagramNode NodeAtThisPosition(ushort x, ushort y)
      {
         return nodes.NodeAtPosition(x, y);
      }


      /// <summary>
      /// Indicates whether a node of the graph is within the rectangle.
      /// </summary>
      /// <param name="v">Instance of DiagramNode class.</param>
      /// <returns>True, if is in rectangle, otherwise false.</returns>
      internal bool IsNodeInRectangle(DiagramNode v)
      {
         foreach (DiagramRectangle obj in boxes)
         {
            if (v.IsInRectange(obj))
            {
               return true;
            }
         }

         return false;
      }


      /// <summary>
      /// Indicates whether a point of the graph is within the rectangle.
      /// </summary>
      /// <param name="x">Position x.</param>
      /// <param name="y">Position y.</param>
      /// <returns>True, if is in rectangle, otherwise false.</returns>
      internal bool IsPointInRectangle(ushort x, ushort y)
      {
         foreach (DiagramRectangle obj in boxes)
         {
            if (x >= obj.Xleft && x <= obj.Xright &&
               y >= obj.Ytop && y <= obj.Ybottom)
            {
               return true;
            }
         }

         return false;
      }


      /// <summary>
      /// Indicates whether a point is within the diagrqm.
      /// </summary>
      /// <param name="x">Position x.</param>
      /// <param name="y">Position y.</param>
      /// <returns>True, if point is in diagram, otherwise false.</returns>
      internal bool IsPositionInDiagram(ushort x, ushort y)
      {
         if (x < nodes.MinX || x > nodes.MaxX)
         {
            return false;
         }

         if (y < nodes.MinY || y > nodes.MaxY)
         {
            return false;
         }

         return true;
      }

      #endregion
   }
}
