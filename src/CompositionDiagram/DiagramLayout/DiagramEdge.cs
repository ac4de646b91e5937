#region Using Directives


#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// Represents a diagram edge.
   /// </summary>
   internal class DiagramEdge
   {
      #region Private Members


      /// <summary>
      /// Diagram node to store with the edge.
      /// </summary>
      private DiagramNode end;


      /// <summary>
      /// Connector class.
      /// </summary>
      private DiagramConnector usedBy;


      /// <summary>
      /// Rectangle count.
      /// </summary>
      private int rectangleCount;


      /// <summary>
      /// Connection count.
      /// </summary>
      private int connectionCount;


      /// <summary>
      /// Conection neighbour count.
      /// </summary>
      private int connectionNeighborCount;

      #endregion

      #region Internal Constructors


      /// <summary>
      /// Initializes a new instance of the <see cref="DiagramEdge"/> class.
      /// </summary>
      /// <param name="node">New node.</param>
      internal DiagramEdge(DiagramNode node)
      {
         end = node;
      }


      #endregion

      #region Internal Properties


      /// <summary>
      /// Gets and sets the count of rectangles under diagram node edge.
      /// </summary>
      internal int RectangleCount
      {
         get
         {
            return this.rectangleCount;
         }
         set
         {
            if (0 > value)
            {
               this.rectangleCount = 0;
            }
            else
            {
               this.rectangleCount = value;
            }
         }
      }


      /// <summary>
      /// Gets and sets the connection count of diagram node edge.
      /// </summary>
      internal int ConnectionCount
      {
         get
         {
            return this.connectionCount;
         }
         set
         {
            if (0 > value)
            {
               this.connectionCount = 0;
            }
            else
            {
               this.connectionCount = value;
            }
         }
      }


      /// <summary>
      /// Gets and sets the count of connection lines, which are near (1 grid) to this edge.
      /// </summary>
      internal int ConnectionNeighborCount
      {
         get
         {
            return this.connectionNeighborCount;
         }
         set
         {
            if (0 > value)
            {
               this.connectionNeighborCount = 0;
            }
            else
            {
               this.connectionNeighborCount = value;
            }
         }
      }


      /// <summary>
      /// Gets and sets the diagram node.
      /// </summary>
      internal DiagramNode EndNode
      {
         get
         {
            return this.end;
         }
         set
         {
            this.end = value;
         }
      }


      /// <summary>
      /// Gets the weight of the diagram node.
      /// </summary>
      internal int Weight
      {
         get
         {
            // Edge factors
            int result = int.MaxValue;

            if (EndNode != null && EndNode.Graph != null)
            {
               if (EndNode.Graph.PlaceEdgesTogether)
               {
                  result = 10;

                  if (this.rectangleCount > 0)
                  {
                     result = 500;
                  }
                  else if (this.connectionCount > 0)
                  {
                     result = 10;
                  }
                  else if (this.connectionNeighborCount > 0)
                  {
                     result = 10;
                  }
               }
               else
               {
                  result = 10;

                  if (this.rectangleCount > 0)
                  {
                     result = 500;
                  }
                  else if (this.connectionCount > 0)
                  {
                     result = 100;
                  }
                  else if (this.connectionNeighborCount > 0)
                  {
                     result = 50;
                  }
               }
            }

            return result;
         }
      }


      /// <summary>
      /// Gets and sets the connector.
      /// </summary>
      internal DiagramConnector UsedBy
      {
         get
         {
            return this.usedBy;
         }
         set
         {
            this.usedBy = value;
            if (value != null)
            {
               this.connectionCount++;
            }
         }
      }

      #endregion

      #region Internal Methods


      /// <summary>
      /// Incerment the count of connection lines, which are near (1 grid) to this edge.
      /// </summary>
      internal void IncrementConnectionNeighbor()
      {
         this.connectionNeighborCount++;
      }


      /// <summary>
      /// Decerment the count of connection lines, which are near (1 grid) to this edge.
      /// </summary>
      internal void DecrementConnectionNeighbor()
      {
         this.connectionNeighborCount--;
      }

      #endregion
   }
}
