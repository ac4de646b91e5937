#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
   /// <summary>
   /// AStar is used to find the shortest path between two nodes.
   /// </summary>
   internal static class AStar
   {
      #region Private constants


      /// <summary>
      /// Represents the max count of shortest path iterations.
      /// </summary>
      private const int maxStarSearch = 50000;




      /// <summary>
      /// Represents the max count of calculating the shortest path.
      /// </summary>
      private const int maxShortestPath = 5000;


      #endregion

      #region Private Methods

      /// <summary>
      /// Calculates the node order for FibonacciHeap regarding to axis.
      /// </summary>
      /// <param name="v">Diagram node.</param>
      /// <returns>Order as an integer.</returns>
      private static int CalcNodeOrder(DiagramNode v)
      {
         // Puts X in the high bits and Y in the low 16, so comparing two orders compares X first
         // and looks at Y only when X is equal. Example: X 3 and Y 5 give 3 * 65536 + 5 = 196613.
         // A Y outside 0..65535 is cut to its low 16 bits.
         return v.X << 16 | v.Y & ushort.MaxValue;
      }

      #endregion


      #region Internal Methods

      /// <summary>
      /// Starts the shortest path calculating by using AStar algorithm.
      /// </summary>
      /// <param name="Start">Start node.</param>
      /// <param name="End">End node.</param>
      /// <param name="result">Instance of DiagramConnector object.</param>
      /// <param name="placeEdgesTogether">Indicates whether the result path can be placed -
      /// together close or not.</param>
      internal static bool AStarSearch(DiagramNode Start, DiagramNode End,
         DiagramConnector result, bool placeEdgesTogether)
      {
         DiagramNode tmpNull;
         Content<DiagramNode> currentBox;

         bool inverted = false;

         // ensure, that the starting box is the first at X- and Y-axis
         if (CalcNodeOrder(End) < CalcNodeOrder(Start))
         {
            tmpNull = Start;
            Start = End;
            End = tmpNull;
            inverted = true;
         }

         int count = 0;
         IPriorityQueue<DiagramNode> conquer =
            new FibonacciHeap<DiagramNode>();

         result.Path.Clear();
         Start.Predecessor = Direction.StartNode;
         // Start enters the queue with key 0 and the StartNode mark. The mark ends the backward
         // trace and keeps the first expansion from counting a bend.
         Start.Content = conquer.Insert(new Content<DiagramNode>(0, Start));

         // The search stops after 50000 removals even if the queue still holds entries. Running
         // out of steps or emptying the queue ends in the axis-aligned fallback route and a false
         // result.
         while (!conquer.Empty() && count < maxStarSearch)
         {
            count++;
            currentBox = conquer.DeleteMin();
            DiagramNode v = currentBox.Entry;

            if (v == End)
            {

               if (!ComputeIdentifiedShortestPath(result, v))
               {
                  ComputePath(result, Start, End);
               }

               // The trace runs from End back to Start. After a swap that means original start to
               // original end, so reversing here leaves Path running from the original End to the
               // original Start in both cases.
               if (inverted)
               {
                  result.Path.Reverse();
               }
               return true;
            }

            ExpandNode(currentBox, conquer, End, placeEdgesTogether);

         }

         // Reached only when End was never removed from the queue. The false result lets the
         // caller tell this route from a searched one.
         ComputePath(result, Start, End);

         return false;
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Calculate the idetified shortest path.
      /// </summary>
      /// <param name="result">Instance of DiagramConnector object.</param>
      /// <param name="v">Diagram node.</param>
      /// <returns>True, if connection can be identified by shortest path alrogithm, 
      ///          otherwise false.</returns>
      private static bool ComputeIdentifiedShortestPath(DiagramConnector result,
         DiagramNode v)
      {
         int count = 0;

         // Store end node in path
         result.Path.Add(v);
         // Increment neighbour count of end node
         v.IncrementConnectionNeighbors();
        
         // Follows the Predecessor marks from the end back to the node marked StartNode. Each edge
         // taken is marked with result from both of its nodes, and each visited node is counted.
         do
         {
            // Find the next edge
            switch (v.Predecessor)
            {
               case Direction.North:
                  v.NorthEdge.UsedBy = result;
                  v.NorthEdge.EndNode.SouthEdge.UsedBy = result;
                  v = v.NorthEdge.EndNode;
                  break;
               case Direction.South:
                  v.SouthEdge.UsedBy = result;
                  v.SouthEdge.EndNode.NorthEdge.UsedBy = result;
                  v = v.SouthEdge.EndNode;
                  break;
               case Direction.East:
                  v.EastEdge.UsedBy = result;
                  v.EastEdge.EndNode.WestEdge.UsedBy = result;
                  v = v.EastEdge.EndNode;
                  break;
               case Direction.West:
                  v.WestEdge.UsedBy = result;
                  v.WestEdge.EndNode.EastEdge.UsedBy = result;
                  v = v.WestEdge.EndNode;
                  break;
            }

            // Store node in path
            result.Path.Add(v);
            // Increment neighbour count of node
            v.IncrementConnectionNeighbors();
            count++;
         } while (v.Predecessor != Direction.StartNode && count < maxShortestPath);

         if (count < maxShortestPath)
         {
            return true;
         }
         return false;
      }



      /// <summary>
      /// Calculate the connection, if BreakEstimate is added to Distance comparison.
      /// </summary>
      /// <param name="result">Instance of DiagramConnector object.</param>
      /// <param name="start">Diagram start node.</param>
      /// <param name="end">Diagram end node.</param>
      private static void ComputePath(DiagramConnector result, DiagramNode start,
         DiagramNode end)
      {
         if (start == null)
         {
            throw new System.ArgumentNullException("start");
         }

         if (end == null)
         {
            throw new System.ArgumentNullException("end");
         }

         // Path is rebuilt from scratch, so nothing from an earlier trace stays in it.
         result.Path.Clear();

         bool comingFromWest;
         if (start.X < end.X)
         {
            comingFromWest = true;
         }
         else
         {
            comingFromWest = false;
         }

         bool comingFromNorth;
         if (start.Y < end.Y)
         {
            comingFromNorth = true;
         }
         else
         {
            comingFromNorth = false;
         }

         result.Path.Add(end);
         end.IncrementConnectionNeighbors();

         // Walks from end along the X axis until its X matches start, then along Y. This gives a
         // route with at most one bend, listed from end toward start like the traced route. Each
         // step needs the edge in that direction to exist.
         if (comingFromWest)
         {
            while (start.X < end.X)
            {
               
               end.WestEdge.UsedBy = result;
               end.WestEdge.EndNode.EastEdge.UsedBy = result;
               end = end.WestEdge.EndNode;

               result.Path.Add(end);

               end.IncrementConnectionNeighbors();
            }
         }
         else 
         {
            while (start.X > end.X)
            {
             
               end.EastEdge.UsedBy = result;
               end.EastEdge.EndNode.WestEdge.UsedBy = result;
               end = end.EastEdge.EndNode;

               result.Path.Add(end);

               end.IncrementConnectionNeighbors();
            }
         }

         if (comingFromNorth)
         {
            while (start.Y < end.Y)
            {
               
               end.NorthEdge.UsedBy = result;
               end.NorthEdge.EndNode.SouthEdge.UsedBy = result;
               end = end.NorthEdge.EndNode;

               result.Path.Add(end);

               end.IncrementConnectionNeighbors();
            }
         }
         else 
         {
            while (start.Y > end.Y)
            {
          
               end.SouthEdge.UsedBy = result;
               end.SouthEdge.EndNode.NorthEdge.UsedBy = result;
               end = end.SouthEdge.EndNode;

               result.Path.Add(end);

               end.IncrementConnectionNeighbors();
            }
         }
      }



      /// <summary>
      /// The AStar search algorithm stores the direction from which the
      /// node was reached. This is used to search only in one graph axis
      /// for primary and two graph axes for secondary search.
      /// </summary>
      /// <param name="content">Content instance of DiagramNode.</param>
      /// <param name="queue">Priority queue for AStar search.</param>
      /// <param name="endNode">End node from start node search.</param>
      /// <param name="placeEdgesTogether">Indicates whether the result path can be placed -
      /// together close or not.</param>
      private static void ExpandNode(Content<DiagramNode> content,
         IPriorityQueue<DiagramNode> queue, DiagramNode endNode,
         bool placeEdgesTogether)
      {
         int newDistance;
         DiagramNode vOther;
         DiagramNode v = content.Entry;
         // Predecessor is the side the node was reached from, so North means travel southward.
         // Every case tries the perpendicular edges first, then the edge straight ahead, and the
         // edge back toward the predecessor last. The order decides ties: the first call to reach
         // a neighbour keeps it unless a later one is strictly better.
         switch (v.Predecessor)
         {
            case Direction.Unknown:
            case Direction.StartNode:
               if (v.WestEdge != null)
               {
                  newDistance = v.Distance + v.WestEdge.Weight;
                  vOther = v.WestEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode,
                     newDistance, vOther, Direction.East, placeEdgesTogether);
               }
               if (v.SouthEdge != null)
               {
                  newDistance = v.Distance + v.SouthEdge.Weight;
                  vOther = v.SouthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode,
                     newDistance, vOther, Direction.North, placeEdgesTogether);
               }
               if (v.EastEdge != null)
               {
                  newDistance = v.Distance + v.EastEdge.Weight;
                  vOther = v.EastEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode,
                     newDistance, vOther, Direction.West, placeEdgesTogether);
               }
               if (v.NorthEdge != null)
               {
                  newDistance = v.Distance + v.NorthEdge.Weight;
                  vOther = v.NorthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode,
                     newDistance, vOther, Direction.South, placeEdgesTogether);
               }
               break;
            case Direction.North:
               if (v.EastEdge != null)
               {
                  newDistance = v.Distance + v.EastEdge.Weight;
                  vOther = v.EastEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.West, placeEdgesTogether);
               }
               if (v.WestEdge != null)
               {
                  newDistance = v.Distance + v.WestEdge.Weight;
                  vOther = v.WestEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.East, placeEdgesTogether);
               }
               if (v.SouthEdge != null)
               {
                  newDistance = v.Distance + v.SouthEdge.Weight;
                  vOther = v.SouthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.North, placeEdgesTogether);
               }
               if (v.NorthEdge != null)
               {
                  newDistance = v.Distance + v.NorthEdge.Weight;
                  vOther = v.NorthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.South, placeEdgesTogether);
               }
               break;
            case Direction.West:
               if (v.NorthEdge != null)
               {
                  newDistance = v.Distance + v.NorthEdge.Weight;
                  vOther = v.NorthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.South, placeEdgesTogether);
               }
               if (v.SouthEdge != null)
               {
                  newDistance = v.Distance + v.SouthEdge.Weight;
                  vOther = v.SouthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.North, placeEdgesTogether);
               }
               if (v.EastEdge != null)
               {
                  newDistance = v.Distance + v.EastEdge.Weight;
                  vOther = v.EastEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.West, placeEdgesTogether);
               }
               if (v.WestEdge != null)
               {
                  newDistance = v.Distance + v.WestEdge.Weight;
                  vOther = v.WestEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.East, placeEdgesTogether);
               }
               break;
            case Direction.South:
               if (v.WestEdge != null)
               {
                  newDistance = v.Distance + v.WestEdge.Weight;
                  vOther = v.WestEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.East, placeEdgesTogether);
               }
               if (v.EastEdge != null)
               {
                  newDistance = v.Distance + v.EastEdge.Weight;
                  vOther = v.EastEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.West, placeEdgesTogether);
               }
               if (v.NorthEdge != null)
               {
                  newDistance = v.Distance + v.NorthEdge.Weight;
                  vOther = v.NorthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.South, placeEdgesTogether);
               }
               if (v.SouthEdge != null)
               {
                  newDistance = v.Distance + v.SouthEdge.Weight;
                  vOther = v.SouthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.North, placeEdgesTogether);
               }
               break;
            case Direction.East:
               if (v.SouthEdge != null)
               {
                  newDistance = v.Distance + v.SouthEdge.Weight;
                  vOther = v.SouthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.North, placeEdgesTogether);
               }
               if (v.NorthEdge != null)
               {
                  newDistance = v.Distance + v.NorthEdge.Weight;
                  vOther = v.NorthEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.South, placeEdgesTogether);
               }
               if (v.WestEdge != null)
               {
                  newDistance = v.Distance + v.WestEdge.Weight;
                  vOther = v.WestEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.East, placeEdgesTogether);
               }
               if (v.EastEdge != null)
               {
                  newDistance = v.Distance + v.EastEdge.Weight;
                  vOther = v.EastEdge.EndNode;
                  AddOneNeighbourToQueue(content, queue, endNode, newDistance,
                     vOther, Direction.West, placeEdgesTogether);
               }
               break;
         }
      }


      /// <summary>
      /// Adds the neighbour graph node to priority queue.
      /// </summary>
      /// <param name="content">Instance of Content class.</param>
      /// <param name="queue">Instance of PriorityQueue class.</param>
      /// <param name="endNode">End node.</param>
      /// <param name="newDistance">Disatnce after moving to a new graph node.</param>
      /// <param name="vOther">Other diagram node as destination.</param>
      /// <param name="comingFrom">Direction from that the current node comes.</param>
      /// <param name="placeEdgesTogether">Indicates whether the result path can be placed -
      /// together close or not.</param>
      private static void AddOneNeighbourToQueue(Content<DiagramNode> content,
         IPriorityQueue<DiagramNode> queue, DiagramNode endNode, int newDistance, 
         DiagramNode vOther, Direction comingFrom, bool placeEdgesTogether)
      {
         DiagramNode v = content.Entry;
         int breakCount = 0;

         // Going on in the same direction, or leaving the start node, adds no bend. Any change of
         // direction counts one.
         if (v.Predecessor == comingFrom || v.Predecessor == Direction.StartNode)
         {
            breakCount = v.BreakCount;
         }
         else
         {
            breakCount = v.BreakCount + 1;
         }

         int breakEstimate = 0;
         // comingFrom names the side the previous node lies on, so East means the step moves west.
         // One bend is estimated if the end lies behind the direction of travel, and one more if
         // the end is off the current line. The estimate is therefore 0..2.
         switch (comingFrom)
         {
            case Direction.East:
               if (endNode.X > vOther.X)
               {
                  breakEstimate++;
               }
               if (endNode.Y != vOther.Y)
               {
                  breakEstimate++;
               }
               break;
            case Direction.West:
               if (endNode.X < vOther.X)
               {
                  breakEstimate++;
               }
               if (endNode.Y != vOther.Y)
               {
                  breakEstimate++;
               }
               break;
            case Direction.North:
               if (endNode.Y < vOther.Y)
               {
                  breakEstimate++;
               }
               if (endNode.X != vOther.X)
               {
                  breakEstimate++;
               }
               break;
            case Direction.South:
               if (endNode.Y > vOther.Y)
               {
                  breakEstimate++;
               }
               if (endNode.X != vOther.X)
               {
                  breakEstimate++;
               }
               break;
         }

         // Each bend adds one unit to the queue ordering, but Distance stores newDistance without
         // them. Bends therefore change the order and the tie-break, not the stored length.
         int dist = newDistance + breakCount;

         int heur = Estimation(vOther, endNode, placeEdgesTogether) + breakEstimate;

         int combinedDist = dist + heur;
         // Builds the queue key. f = dist + heur goes in the high bits and heur in the low 16, so
         // when two entries have the same f, the one closer to the end comes first. Example: dist
         // 30 and heur 20 give f 50, so the key is 50 * 65536 + 20 = 3276820. f must stay below
         // 32768 and heur within 0..65535, otherwise the key overflows or the two fields mix.
         combinedDist = combinedDist << 16 | heur & ushort.MaxValue;
         // An already reached node is updated only when the new distance is shorter, or equal with
         // fewer counted plus estimated bends. Otherwise it keeps its current route.
         if ((v.Predecessor != Direction.Unknown) && (newDistance < vOther.Distance
            || newDistance == vOther.Distance &&
            breakCount + breakEstimate < vOther.BreakCount + vOther.BreakEstimate))
         {
            vOther.Distance = newDistance;
            vOther.Predecessor = comingFrom;
            vOther.BreakCount = breakCount;
            vOther.BreakEstimate = breakEstimate;
            queue.DecreaseKey(combinedDist, vOther.Content);
         }
         else if (vOther.Predecessor == Direction.Unknown)
         {
            vOther.Distance = newDistance;
            vOther.Predecessor = comingFrom;
            vOther.BreakCount = breakCount;
            vOther.BreakEstimate = breakEstimate;
            vOther.Content = queue.Insert(new Content<DiagramNode>(combinedDist, vOther));
         }
      }


      /// <summary>
      /// Calculates a distance of the two points.
      /// </summary>
      /// <param name="firstNode">Instance of DiagramNode class.</param>
      /// <param name="secondNode">Instance of DiagramNode class.</param>
      /// <param name="placeEdgesTogether">Indicates whether the result path can be placed -
      /// together close or not.</param>
      /// <returns>Distance as an integer.</returns>
      private static int Estimation(DiagramNode firstNode, DiagramNode secondNode,
         bool placeEdgesTogether)
      {
         int result;
         if (placeEdgesTogether)
         {
            result = Norm1(firstNode, secondNode, 10);
         }
         else
         {
            result = Norm1(firstNode, secondNode, 10);
         }

         return result;
      }


      /// <summary>
      /// Calculates a distance of the two points.
      /// </summary>
      /// <param name="firstNode">Instance of DiagramNode class.</param>
      /// <param name="secondNode">Instance of DiagramNode class.</param>
      /// <param name="weight">Distance weight as an interger.</param>
      /// <returns>Manhattan distance in grid units, multiplied by the weight.</returns>
      private static int Norm1(DiagramNode firstNode, DiagramNode secondNode, int weight)
      {
         // The sum is integer-divided by 5 before weighting. Example: 7 and 4 grid units give 11 /
         // 5 = 2, times 10 = 20. Spans under 5 give 0.
         return (Math.Abs(secondNode.X - firstNode.X) +
            Math.Abs(secondNode.Y - firstNode.Y)) / 5 * weight;
      }

      #endregion
   }

}
