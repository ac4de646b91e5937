#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// Represents a Diagram Node.
   /// </summary>
   internal class DiagramNode
   {
      #region Private Members


      /// <summary>
      /// Represents a diagram graph instance.
      /// </summary>
      internal DiagramGraph graph;


      /// <summary>
      /// Represents a unit of graph in x direction.
      /// </summary>
      private readonly ushort xpos;


      /// <summary>
      /// Represents a unit of graph in y direction.
      /// </summary>
      private readonly ushort ypos;


      /// <summary>
      /// Indciates from which direction the node was accessed.
      /// </summary>
      private Direction predecessor;


      /// <summary>
      /// Represents distance as an integer.
      /// </summary>
      private int distance;


      /// <summary>
      /// Count of breaks.
      /// </summary>
      private int breakCount;


      /// <summary>
      /// Break estimate.
      /// </summary>
      private int breakEstimate;


      /// <summary>
      /// Represents the edge to the north neighbour graph node.
      /// </summary>
      private DiagramEdge northEdge;


      /// <summary>
      /// Represents the edge to the south neighbour graph node.
      /// </summary>
      private DiagramEdge southEdge;


      /// <summary>
      /// Represents the edge to the west neighbour graph node.
      /// </summary>
      private DiagramEdge westEdge;


      /// <summary>
      /// Represents the edge to the east neighbour graph node.
      /// </summary>
      private DiagramEdge eastEdge;


      /// <summary>
      /// Content instance.
      /// </summary>
      private Content<DiagramNode> content;


      /// <summary>
      /// Represents a list of rectangles, which contains the graph node.
      /// </summary>
      private readonly List<DiagramRectangle> withinObject;

      #endregion

      #region Internal Constructors


      /// <summary>
      /// Initializes a new instance of the <see cref="DiagramNode"/> class.
      /// </summary>
      /// <param name="x">Position x.</param>
      /// <param name="y">Position y.</param>
      /// <param name="graph">Instance of DiagramGraph class.</param>
      internal DiagramNode(ushort x, ushort y, DiagramGraph graph)
      {
         xpos = x;
         ypos = y;

         BreakCount = 0;
         BreakEstimate = 0;

         withinObject = new List<DiagramRectangle>();

         this.graph = graph;
         this.predecessor = Direction.Unknown;

         // No duplicate nodes are allowed!
         if (graph.IsNodeADuplicateNode(this))
         {
            throw new Exception("Duplicate Node");
         }
      }


      #endregion

      #region Internal Properties


      /// <summary>
      /// Gets the graph instance.
      /// </summary>
      internal DiagramGraph Graph
      {
         get
         {
            return this.graph;
         }
      }
      

      /// <summary>
      /// Gets the x position.
      /// </summary>
      internal ushort X
      {
         get { return xpos; }
      }
      

      /// <summary>
      /// Gets the y position.
      /// </summary>
      internal ushort Y
      {
         get { return ypos; }
      }
      

      /// <summary>
      /// Gets and sets the predecessor.
      /// </summary>
      internal Direction Predecessor
      {
         get
         {
            return this.predecessor;
         }
         set
         {
            this.predecessor = value;
         }
      }


      /// <summary>
      /// Gets and sets the distance.
      /// </summary>
      internal int Distance
      {
         get
         {
            return distance;
         }
         set
         {
            distance = value;
         }
      }


      /// <summary>
      /// Gets and sets the break count of graph node.
      /// </summary>
      internal int BreakCount
      {
         get
         {
            return this.breakCount;
         }
         set
         {
            this.breakCount = value;
         }
      }


      /// <summary>
      /// Gets and sets the break estimate of graph node.
      /// </summary>
      internal int BreakEstimate
      {
         get
         {
            return this.breakEstimate;
         }
         set
         {
            this.breakEstimate = value;
         }
      }


      /// <summary>
      /// Gets and sets the content.
      /// </summary>
      internal Content<DiagramNode> Content
      {
         get
         {
            return this.content;
         }
         set
         {
            this.content = value;
         }
      }


      /// <summary>
      /// Gets and sets the edge to the north neighbour graph node.
      /// </summary>
      internal DiagramEdge NorthEdge
      {
         get
         {
            if (northEdge != null)
            {
               return northEdge;
            }

            ushort newY = (ushort)(Y - DiagramGraph.GridSize);
            if (graph.IsPositionInDiagram(X, newY))
            {
               DiagramNode v = graph.AddNode(X, newY);
               northEdge = new DiagramEdge(v);

               return northEdge;
            }

            return null;
         }
         set
         {
            northEdge = value;
         }
      }


      /// <summary>
      /// Gets and sets the edge to the south neighbour graph node.
      /// </summary>
      internal DiagramEdge SouthEdge
      {
         get
         {
            if (southEdge != null)
            {
               return southEdge;
            }

            ushort newY = (ushort)(Y + DiagramGraph.GridSize);
            if (graph.IsPositionInDiagram(X, newY))
            {
               DiagramNode v = graph.AddNode(X, newY);
               southEdge = new DiagramEdge(v);

               return southEdge;
            }

            return null;
         }
         set
         {
            southEdge = value;
         }
      }


      /// <summary>
      /// Gets and sets the edge to the west neighbour graph node.
      /// </summary>
      internal DiagramEdge WestEdge
      {
         get
         {
            if (westEdge != null)
            {
               return westEdge;
            }

            ushort newX = (ushort)(X - DiagramGraph.GridSize);
            if (graph.IsPositionInDiagram(newX, Y))
            {
               DiagramNode v = graph.AddNode(newX, Y);
               westEdge = new DiagramEdge(v);

               return westEdge;
            }

            return null;
         }
         set
         {
            westEdge = value;
         }
      }


      /// <summary>
      /// Gets and sets the edge to the east neighbour graph node.
      /// </summary>
      internal DiagramEdge EastEdge
      {
         get
         {
            if (eastEdge != null)
            {
               return eastEdge;
            }

            ushort newX = (ushort)(X + DiagramGraph.GridSize);
            if (graph.IsPositionInDiagram(newX, Y))
            {
               DiagramNode v = graph.AddNode(newX, Y);
               eastEdge = new DiagramEdge(v);

               return eastEdge;
            }

            return null;
         }

         set
         {
            eastEdge = value;
         }
      }


      #endregion

      #region Internal Methods


      /// <summary>
      /// Checks, whether the diagram node is within the diagram rectangle.
      /// </summary>
      /// <param name="rect">Instance of DiagramRectangle class.</param>
      /// <returns>True, if diagram node is within the diagram rectangle,
      ///          otherwise false.</returns>
      internal bool IsInRectange(DiagramRectangle rect)
      {
         if (X < rect.Xleft || X > rect.Xright)
         {
            return false;
         }

         if (Y < rect.Ytop || Y > rect.Ybottom)
         {
            return false;
         }

         withinObject.Add(rect);
         return true;
      }


      /// <summary>
      /// Checks, whether a diagram node has the east neighbour node.
      /// </summary>
      /// <returns>True, if neighbour exists, otherwise false.</returns>
      internal bool ExistEastEdge()
      {
         return (!(eastEdge == null));
      }
      

      /// <summary>
      /// Checks, whether a diagram node has the west neighbour node.
      /// </summary>
      /// <returns>True, if neighbour exists, otherwise false.</returns>
      internal bool ExistWestEdge()
      {
         return (!(westEdge == null));
      }


      /// <summary>
      /// Checks, whether a node has the north neighbour node.
      /// </summary>
      /// <returns>True, if neighbour exists, otherwise false.</returns>
      internal bool ExistNorthEdge()
      {
         return (!(northEdge == null));
      }
      

      /// <summary>
      /// Checks, whether a diagram node has the south neighbour node.
      /// </summary>
      /// <returns>True, if neighbour exists, otherwise false.</returns>
      internal bool ExistSouthEdge()
      {
         return (!(southEdge == null));
      }


      /// <summary>
      /// Incerment the count of connection lines, which are near (1 grid) to this node.
      /// </summary>
      internal void IncrementConnectionNeighbors()
      {
         if (NorthEdge != null)
         {
            NorthEdge.IncrementConnectionNeighbor();
            NorthEdge.EndNode.SouthEdge.IncrementConnectionNeighbor();
         }

         if (SouthEdge != null)
         {
            SouthEdge.IncrementConnectionNeighbor();
            SouthEdge.EndNode.NorthEdge.IncrementConnectionNeighbor();
         }

         if (EastEdge != null)
         {
            EastEdge.IncrementConnectionNeighbor();
            EastEdge.EndNode.WestEdge.IncrementConnectionNeighbor();
         }

         if (WestEdge != null)
         {
            WestEdge.IncrementConnectionNeighbor();
            WestEdge.EndNode.EastEdge.IncrementConnectionNeighbor();
         }
      }

      /// <summary>
      /// Decerment the count of connection lines, which are near (1 grid) to this node.
      /// </summary>
      internal void DecrementConnectionNeighbors()
      {
         if (NorthEdge != null)
         {
            NorthEdge.DecrementConnectionNeighbor();
            NorthEdge.EndNode.SouthEdge.DecrementConnectionNeighbor();
         }

         if (SouthEdge != null)
         {
            SouthEdge.DecrementConnectionNeighbor();
            SouthEdge.EndNode.NorthEdge.DecrementConnectionNeighbor();
         }

         if (EastEdge != null)
         {
            EastEdge.DecrementConnectionNeighbor();
            EastEdge.EndNode.WestEdge.DecrementConnectionNeighbor();
         }

         if (WestEdge != null)
         {
            WestEdge.DecrementConnectionNeighbor();
            WestEdge.EndNode.EastEdge.DecrementConnectionNeighbor();
         }
      }


      #endregion
   }
}
