/*
 * Drags diagram ports with the mouse, either one port or all selected ports of the dragged port's
 * kind together. The constructor records the grab offset and the start position of each port that
 * may move. Each mouse move turns the mouse point into a target point, scrolls when the mouse
 * nears the view's edge, and moves assembly or delegation ports; a group move is either applied to
 * every port or skipped for that step. Mouse up marks a transaction only when the dragged port
 * left its start point. Stop then either restores all recorded start positions or lets each port
 * run DoMove from start to end.
 */
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools
{
   public class DiagramPortMovingTool : GoTool
   {
      #region Private fields

      private DiagramBasePort port = null;
      private SizeF offset = new SizeF();
      private PointF docPoint = new PointF();

      /// <summary>
      /// Start position of each port this drag may move; group moves compute every target from
      /// these values and not from current positions, so repeated mouse moves don't build up error.
      /// </summary>
      internal readonly Dictionary<DiagramBasePort, PointF> originalPositions = new Dictionary<DiagramBasePort, PointF>();

      #endregion

      #region C`tors and member methods

      internal DiagramPortMovingTool(DiagramBaseView view, DiagramBasePort port)
         : base(view)
      {
         this.port = port;
         // Distance from the port's corner to the point where the mouse grabbed it; e.g. a port at
         // (100,50) grabbed at (104,58) gives an offset of 4 by 8, which later keeps the port
         // under the cursor at the same spot.
         this.Offset = SubtractPoints(this.LastInput.DocPoint, this.port.Position);

         // With several objects selected only the ports among them are recorded; otherwise just
         // the dragged port.
         if (this.Selection != null && this.Selection.Count > 1)
         {
            IEnumerable<DiagramBasePort> confirmedSelection = this.Selection.Where((GoObject item) => item is DiagramBasePort).Cast<DiagramBasePort>();

            foreach (DiagramBasePort selectedPort in confirmedSelection)
            {
               this.originalPositions.Add(selectedPort, selectedPort.Position);
            }
         }
         else
         {
            this.originalPositions.Add(port, port.Position);
         }
      }
      #endregion

      #region Private properties

      /// <summary>
      /// Stores the distance between the mouse position and the position of the dragged port.
      /// </summary>
      protected SizeF Offset
      {
         get { return this.offset; }
         private set { this.offset = value; }
      }

      protected PointF OriginalPosition
      {
         get
         {
            return this.originalPositions[this.port];
         }
      }

      protected PointF DocPoint
      {
         get { return this.docPoint; }
         private set { this.docPoint = value; }
      }

      internal DiagramBasePort Port
      {
         get { return this.port; }
      }

      #endregion

      #region Methods

      public override void Stop()
      {
         if (this.port != null)
         {
            // TransactionResult stays empty unless mouse up found the dragged port away from its
            // start, so an unfinished or zero-length drag is undone.
            if (string.IsNullOrEmpty(this.TransactionResult))
            {
               this.CancelMoving();
            }
            else
            {
               this.Move();
            }

            // Clearing the port makes a second Stop skip both the restore and the move.
            this.port = null;
         }

         base.Stop();
      }

      private void MoveAssemblyPorts()
      {
         DiagramBaseNode portParent = this.port.Parent as DiagramBaseNode;

         if (this.Selection != null && this.Selection.Count > 1 && portParent != null)
         {
            // Allowed band inside the parent figure for the ports' top-left corners: 15 units in
            // from the top and left, 25 in from the bottom and right. For a figure at Y 100 with
            // height 200, port Y must stay between 115 and 275.
            float movingUpperBorderValue = portParent.Figure.Position.Y + 15;
            float movingDownBorderValue = portParent.Figure.Position.Y + portParent.Figure.Size.Height - 15 - 10;
            float movingLeftBorderValue = portParent.Figure.Position.X + 15;
            float movingRightBorderValue = portParent.Figure.Position.X + portParent.Figure.Size.Width - 15 - 10;

            bool hasToBeSnapped = true;

            if (this.port.Alignment == Enums.PortAlignmentInDiagram.Left ||
                this.port.Alignment == Enums.PortAlignmentInDiagram.Right)
            {
               // Positive when the drag goes up; each selected port's target is its start Y minus
               // this value. E.g. start 150 and target 130 give 20, so a port that started at 120
               // would reach 100, past the 115 limit, and no port moves.
               float yDifference = this.originalPositions[this.port].Y - this.DocPoint.Y;
               float yOffsetForPort;

               foreach (AssemblyPortInDiagramBasics givenPort in this.Selection.Where((GoObject item) => item is AssemblyPortInDiagramBasics))
               {
                  // A selected assembly port on the top or bottom side cancels the whole vertical
                  // group move.
                  if (givenPort.Alignment != Enums.PortAlignmentInDiagram.Left &&
                      givenPort.Alignment != Enums.PortAlignmentInDiagram.Right)
                  {
                     hasToBeSnapped = false;
                     break;
                  }

                  yOffsetForPort = this.originalPositions[givenPort].Y - yDifference;

                  // Only the border in the direction of travel is checked.
                  if (yDifference > 0 && yOffsetForPort < movingUpperBorderValue)
                  {
                     hasToBeSnapped = false;
                     break;
                  }
                  else if (yDifference < 0 && yOffsetForPort > movingDownBorderValue)
                  {
                     hasToBeSnapped = false;
                     break;
                  }
               }

               if (hasToBeSnapped == true)
               {
                  float yCoordinate;
                  foreach (AssemblyPortInDiagramBasics givenPort in this.Selection.Where((GoObject item) => item is AssemblyPortInDiagramBasics))
                  {
                     yCoordinate = this.originalPositions[givenPort].Y - yDifference;
                     // Only Y changes, which keeps each port on its side.
                     givenPort.SetPosition(new PointF(givenPort.Position.X, yCoordinate));
                  }
               }
            }
            else if (this.port.Alignment == Enums.PortAlignmentInDiagram.Top ||
                     this.port.Alignment == Enums.PortAlignmentInDiagram.Bottom)
            {
               // The same rule along X, for ports on the top and bottom sides.
               float xDifference = this.originalPositions[this.port].X - this.DocPoint.X;
               float xOffsetForPort;

               foreach (AssemblyPortInDiagramBasics givenPort in this.Selection.Where((GoObject item) => item is AssemblyPortInDiagramBasics))
               {
                  if (givenPort.Alignment != Enums.PortAlignmentInDiagram.Top &&
                      givenPort.Alignment != Enums.PortAlignmentInDiagram.Bottom)
                  {
                     hasToBeSnapped = false;
                     break;
                  }

                  xOffsetForPort = this.originalPositions[givenPort].X - xDifference;

                  if (xDifference > 0 && xOffsetForPort < movingLeftBorderValue)
                  {
                     hasToBeSnapped = false;
                     break;
                  }
                  else if (xDifference < 0 && xOffsetForPort > movingRightBorderValue)
                  {
                     hasToBeSnapped = false;
                     break;
                  }
               }

               if (hasToBeSnapped == true)
               {
                  float xCoordinate;
                  foreach (AssemblyPortInDiagramBasics givenPort in this.Selection.Where((GoObject item) => item is AssemblyPortInDiagramBasics))
                  {
                     xCoordinate = this.originalPositions[givenPort].X - xDifference;
                     givenPort.SetPosition(new PointF(xCoordinate, givenPort.Position.Y));
                  }
               }
            }
         }
      }

      private void MoveAssemblyPort()
      {
         // In jump snap mode the target is snapped to the grid for this port before the move.
         if (this.View.GridSnapDrag == GoViewSnapStyle.Jump)
         {
            this.docPoint = this.View.SnapPoint(this.DocPoint, this.port);
         }

         this.port.MoveAssemblyPort(this.DocPoint);
      }

      private void MoveDelegationPort()
      {
         if (this.View.GridSnapDrag == GoViewSnapStyle.Jump)
         {
            this.docPoint = this.View.SnapPoint(this.DocPoint, this.port);
         }

         this.port.MoveDelegationPort(this.DocPoint);
      }

      public override void DoMouseMove()
      {
         if (this.port != null)
         {
            this.DocPoint = this.LastInput.DocPoint;
            // Removes the grab offset, so DocPoint is where the port's corner should go.
            this.DocPoint = new PointF(this.DocPoint.X - this.Offset.Width, this.DocPoint.Y - this.Offset.Height);

            // When dragging a port, we have to make sure that the view automatically
            // scrolls if someone moves the port out of the current visible range.
            View.DoAutoScroll(LastInput.ViewPoint);

            // When the mouse is left of the view or within 5 pixels of the vertical scroll bar,
            // the view only scrolls and the port stays put this time; the next check does the same
            // vertically with the horizontal scroll bar.
            if (LastInput.MouseEventArgs.X < View.Location.X ||
               LastInput.MouseEventArgs.X - View.Location.X > View.Width - View.VerticalScrollBar.Width - 5)
            {
               View.DoAutoScroll(LastInput.ViewPoint);
               return;
            }
            if (LastInput.MouseEventArgs.Y < View.Location.Y ||
               LastInput.MouseEventArgs.Y - View.Location.Y > View.Height - View.HorizontalScrollBar.Height - 5)
            {
               View.DoAutoScroll(LastInput.ViewPoint);
               return;
            }

            // Several selected objects trigger a group move even when not all of them are ports;
            // the group methods pick only ports of the dragged port's kind.
            if (this.port is AssemblyPortInDiagramBasics)
            {
               if (this.Selection != null && this.Selection.Count > 1)
               {
                  this.MoveAssemblyPorts();
               }
               else
               {
                  this.MoveAssemblyPort();
               }
            }
            else if (this.Port is DelegationPortInDiagramBasics)
            {
               if (this.Selection != null && this.Selection.Count > 1)
               {
                  this.MoveDelegationPorts();
               }
               else
               {
                  this.MoveDelegationPort();
               }
            }
         }
      }

      private void MoveDelegationPorts()
      {
         bool hasToBeSnapped = true;

         PointF actualPosition = this.originalPositions[this.Port];

         // Shift of the dragged port from its start, applied to every selected delegation port.
         // E.g. start (200,40) and target (180,30) give offsets 20 and 10, so a port that started
         // at (10,5) would end at (-10,-5) and the whole move is skipped.
         float xOffset = actualPosition.X - this.DocPoint.X;
         float yOffset = actualPosition.Y - this.DocPoint.Y;

         PointF itemOriginalPosition;
         PointF itemMovedPosition;

         foreach (DelegationPortInDiagramBasics port in this.Selection.Where((GoObject item) => item is DelegationPortInDiagramBasics))
         {
            itemOriginalPosition = this.originalPositions[port];
            itemMovedPosition = new PointF(itemOriginalPosition.X - xOffset, itemOriginalPosition.Y - yOffset);

            // A negative coordinate on either axis for any one port blocks the move for all of
            // them.
            if (itemMovedPosition.X < 0 || itemMovedPosition.Y < 0)
            {
               hasToBeSnapped = false;
               break;
            }
         }

         PointF givenItemOriginalPosition;
         PointF givenItemMovedPosition;

         if (hasToBeSnapped == true)
         {
            foreach (DelegationPortInDiagramBasics givenPort in this.Selection.Where((GoObject item) => item is DelegationPortInDiagramBasics))
            {
               givenItemOriginalPosition = this.originalPositions[givenPort];
               givenItemMovedPosition = new PointF(givenItemOriginalPosition.X - xOffset, givenItemOriginalPosition.Y - yOffset);

               // Each port is snapped to the grid on its own, whatever the snap mode, and then its
               // label is laid out again.
               givenPort.Position = this.View.SnapPoint(givenItemMovedPosition, givenPort);
               givenPort.LayoutLabel();
            }
         }
      }

      public override void DoMouseUp()
      {
         if (this.port != null)
         {
            PointF originalPosition = this.originalPositions[this.port];

            // Compares only the dragged port; in a group move the other ports move with it or not
            // at all.
            if (originalPosition != this.port.Position)
            {
               this.TransactionResult = "moved port";
            }
         }

         ((DiagramView)this.View).SizeToFit();
         // Ending the tool leads to Stop, which restores or completes the move according to
         // TransactionResult.
         this.StopTool();
      }

      private void CancelMoving()
      {
         // Restores every selected port from its recorded start; each of them must have been
         // recorded by the constructor.
         if (this.Selection != null && this.Selection.Count > 1)
         {
            IEnumerable<DiagramBasePort> ports = this.Selection.Where((GoObject item) => item is DiagramBasePort).Cast<DiagramBasePort>();

            foreach (DiagramBasePort itemPort in ports)
            {
               itemPort.Position = this.originalPositions[itemPort];
            }
         }
         else if (this.port != null)
         {
            this.port.Position = this.OriginalPosition;
         }
      }

      private void Move()
      {
         if (this.Selection != null && this.Selection.Count > 1)
         {
            IEnumerable<DiagramBasePort> ports = this.Selection.Where((GoObject item) => item is DiagramBasePort).Cast<DiagramBasePort>();

            foreach (DiagramBasePort itemPort in ports)
            {
               // Each port's DoMove gets its recorded start and its current position, so the port
               // handles the finished move itself.
               itemPort.DoMove(this.View, this.originalPositions[itemPort], itemPort.Position);
            }
         }
         else if (this.port != null)
         {
            this.port.DoMove(this.View, this.OriginalPosition, this.port.Position);
         }
      }

      #endregion
   }
}
