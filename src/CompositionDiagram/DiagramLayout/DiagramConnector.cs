#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// Represents a diagram connector.
   /// </summary>
   internal class DiagramConnector
   {
      #region Private Members


      /// <summary>
      /// Represents a path of diagram nodes in list.
      /// </summary>
      private readonly List<DiagramNode> path;


      #endregion

      #region Internal Constructors


      /// <summary>
      /// Initializes a new instance of the <see cref="DiagramConnector"/> class.
      /// </summary>
      internal DiagramConnector()
      {
         path = new List<DiagramNode>();
      }


      #endregion

      #region Internal Properties


      /// <summary>
      /// Gets the path of the connector.
      /// </summary>
      internal List<DiagramNode> Path
      {
         get
         {
            return this.path;
         }
      }

      #endregion

      #region Internal Methods


      /// <summary>
      /// Removes the connector.
      /// </summary>
      internal void Remove()
      {
         DiagramNode n;
         DiagramNode o;

         for (int i = 0; i < path.Count; i++)
         {
            n = path[i];
            o = null;
            // Get the next edge
            if (i + 1 < path.Count)
            {
               o = path[i + 1];
            }

            if (n != null && o != null)
            {
               if (n.X < o.X)
               {
                  n.EastEdge.ConnectionCount--;
                  n.EastEdge.EndNode.WestEdge.ConnectionCount--;
               }
               else if (n.X > o.X)
               {
                  n.WestEdge.ConnectionCount--;
                  n.WestEdge.EndNode.EastEdge.ConnectionCount--;
               }
               else if (n.Y < o.Y)
               {
                  n.SouthEdge.ConnectionCount--;
                  n.SouthEdge.EndNode.NorthEdge.ConnectionCount--;
               }
               else if (n.Y > o.Y)
               {
                  n.NorthEdge.ConnectionCount--;
                  n.NorthEdge.EndNode.SouthEdge.ConnectionCount--;
               }

               n.DecrementConnectionNeighbors();
            }
         }
      }

      #endregion
   }

}
