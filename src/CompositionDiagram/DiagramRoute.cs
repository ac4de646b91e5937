/*
 * Routes composition-diagram connectors in GoXam, with special handling for links that end at
 * assembly ports. AdjustPoints rejects an orthogonal route whose first or last segment would run
 * back across the port's own side, and resets the connector's Adjusting mode when it does. When
 * ConsiderPortPrototypeIndex is on, GetEndSegmentLength staggers end stubs by port index, and
 * ComputeCurviness returns an offset for links whose stubs overlap. Every time ComputeCurviness
 * returns its own offset it sets needsRollback. A later CheckCorrectnessAndRollback call runs a
 * supplied rollback action and clears that flag. GetFromSpot and GetToSpot fall back to the spot
 * declared on the node's port when the route has none.
 */
using System;
using System.Linq;
using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
	internal class DiagramRoute : Route
	{
		#region Fields

		/// <summary>
		/// Two coordinates closer than this count as the same line when GetFirstEdge and
		/// GetLastEdge look for a segment's end.
		/// </summary>
		private const double Tolerance = 1d;
		/// <summary>
		/// Both ends must differ by more than 10 in X and in Y for the staggering and curviness
		/// logic to apply; nearly aligned ends get the base behaviour.
		/// </summary>
		private const double LayoutTolerance = 10d;

		/// <summary>
		/// When false, end stubs take fixed lengths from the connector's LinkRoutingKind and
		/// curviness is left to the base route.
		/// </summary>
		private bool considerPortPrototypeIndex;

		/// <summary>
		/// Set only when ComputeCurviness returns its own offset and cleared only by
		/// CheckCorrectnessAndRollback.
		/// </summary>
		private bool needsRollback;

		#endregion

		#region Properties



		public bool ConsiderPortPrototypeIndex
		{
			get { return considerPortPrototypeIndex; }
			set { considerPortPrototypeIndex = value; }
		}

		#endregion

		#region Protected


		internal Spot GetFromSpot()
		{
			// A non-default FromSpot on the route wins. Otherwise the node's spot for the link's
			// from port is used, and the spot stays default when there is no link or port.
			Spot spot = FromSpot;
			if (spot.IsDefault)
			{
				Link link = Link;
				FrameworkElement child = link?.FromPort;
				if (child != null)
				{
					spot = Node.GetFromSpot(child);
				}
			}

			return spot;
		}


		internal Spot GetToSpot()
		{
			// Mirrors GetFromSpot for the link's to end.
			Spot spot = ToSpot;
			if (spot.IsDefault)
			{
				Link link = Link;
				FrameworkElement child = link?.ToPort;
				if (child != null)
				{
					spot = Node.GetToSpot(child);
				}
			}

			return spot;
		}

		protected override bool AdjustPoints(int startIndex, Point newFromPoint, int endIndex, Point newToPoint)
		{
			// Only orthogonal routes are checked, and only at ends whose port is an assembly port.
			// For example, a Left-side port at X=100 whose first edge point lies at X=120 means
			// the route heads into the component, so the adjustment is refused.
			if (Orthogonal)
			{
				Node fromNode = Link.FromNode;
				FrameworkElement fromPort = Link.FromPort;
				Spot fromSpot = GetFromSpot();
				Point fromElementPoint = fromNode.GetElementPoint(fromPort, fromSpot);
				Node toNode = Link.ToNode;
				FrameworkElement toPort = Link.ToPort;
				Spot toSpot = GetToSpot();
				Point toElementPoint = toNode.GetElementPoint(toPort, toSpot);
				AssemblyPortPrototypeViewModel fromPortPrototypeViewModel =
					fromPort.DataContext as AssemblyPortPrototypeViewModel;
				if (fromPortPrototypeViewModel != null)
				{
					// The first edge point is where the route's first straight run ends.
					Point firstEdge = GetFirstEdge();
					if (fromPortPrototypeViewModel.Side == PortPrototypeSidePosition.Left && firstEdge.X > fromElementPoint.X)
					{
						ResetAdjusting();
						return false;
					}

					if (fromPortPrototypeViewModel.Side == PortPrototypeSidePosition.Right &&
						firstEdge.X < fromElementPoint.X)
					{
						ResetAdjusting();
						return false;
					}

					if (fromPortPrototypeViewModel.Side == PortPrototypeSidePosition.Top &&
						firstEdge.Y > fromElementPoint.Y)
					{
						ResetAdjusting();
						return false;
					}

					if (fromPortPrototypeViewModel.Side == PortPrototypeSidePosition.Bottom &&
						firstEdge.Y < fromElementPoint.Y)
					{
						ResetAdjusting();
						return false;
					}
				}

				// The same four side checks apply at the to end, using the point where the last
				// straight run begins.
				AssemblyPortPrototypeViewModel toPortPrototypeViewModel = toPort.DataContext as AssemblyPortPrototypeViewModel;
				if (toPortPrototypeViewModel != null)
				{
					Point lastEdge = GetLastEdge();
					if (toPortPrototypeViewModel.Side == PortPrototypeSidePosition.Left && lastEdge.X > toElementPoint.X)
					{
						ResetAdjusting();
						return false;
					}

					if (toPortPrototypeViewModel.Side == PortPrototypeSidePosition.Right && lastEdge.X < toElementPoint.X)
					{
						ResetAdjusting();
						return false;
					}

					if (toPortPrototypeViewModel.Side == PortPrototypeSidePosition.Top && lastEdge.Y > toElementPoint.Y)
					{
						ResetAdjusting();
						return false;
					}

					if (toPortPrototypeViewModel.Side == PortPrototypeSidePosition.Bottom && lastEdge.Y < toElementPoint.Y)
					{
						ResetAdjusting();
						return false;
					}
				}
			}

			return base.AdjustPoints(startIndex, newFromPoint, endIndex, newToPoint);
		}

		public void CheckCorrectnessAndRollback(Action rollbackFunction)
		{
			// The rollback runs only if a custom curviness was produced since the last call, and
			// the flag is cleared either way. rollbackFunction must be non-null whenever the flag
			// is set.
			if (needsRollback)
			{
				rollbackFunction.Invoke();
			}

			needsRollback = false;
		}



		protected override double ComputeCurviness()
		{
			// A custom offset is computed only when no explicit Curviness is set (NaN) and index
			// handling is on. When both ends are assembly ports their Side decides the axis;
			// otherwise the route's spots decide it.
			if (double.IsNaN(Curviness) && ConsiderPortPrototypeIndex)
			{
				Node fromNode = Link.FromNode;
				FrameworkElement fromPort = Link.FromPort;
				Spot fromSpot = GetFromSpot();
				Point fromElementPoint = fromNode.GetElementPoint(fromPort, fromSpot);
				Node toNode = Link.ToNode;
				FrameworkElement oppositePort = Link.ToPort;
				AssemblyPortPrototypeViewModel oppoiteviewModel = Link.ToPort.DataContext as AssemblyPortPrototypeViewModel;

				Spot toSpot = GetToSpot();
				Point toElementPoint = toNode.GetElementPoint(oppositePort, toSpot);
				AssemblyPortPrototypeViewModel selectedPortPrototypeViewModel = Link.FromPort.DataContext as AssemblyPortPrototypeViewModel;
				if (selectedPortPrototypeViewModel != null && oppoiteviewModel != null)
				{
					if (Math.Abs(fromElementPoint.X - toElementPoint.X)  > LayoutTolerance && Math.Abs(fromElementPoint.Y - toElementPoint.Y) > LayoutTolerance)
					{
						if ((selectedPortPrototypeViewModel.Side == PortPrototypeSidePosition.Left ||
							 selectedPortPrototypeViewModel.Side == PortPrototypeSidePosition.Right) &&
							(oppoiteviewModel.Side == PortPrototypeSidePosition.Left ||
							 oppoiteviewModel.Side == PortPrototypeSidePosition.Right))
						{
							double endSegmentX = GetEndSegmentLength(fromNode, fromPort, fromSpot, true);
							double oppositeEndSegmentX = GetEndSegmentLength(toNode, oppositePort, toSpot, false);
							// The translation is half the difference of the two stub lengths; with
							// stubs 16 and 8 it is 4. The stubs overlap when from.X+16 >= to.X−8.
							// The result is then −4 if the from end is higher (smaller Y) and +4
							// if it is lower. Equal Y falls through to the later checks.
							double translation = (endSegmentX - oppositeEndSegmentX) / 2.0;
							if ((fromElementPoint.X + endSegmentX) >= (toElementPoint.X - oppositeEndSegmentX))
							{
								if (fromElementPoint.Y < toElementPoint.Y)
								{
									needsRollback = true;
									return -translation;
								}

								if (fromElementPoint.Y > toElementPoint.Y)
								{
									needsRollback = true;
									return translation;
								}
							}
						}

						if ((selectedPortPrototypeViewModel.Side == PortPrototypeSidePosition.Top ||
							 selectedPortPrototypeViewModel.Side == PortPrototypeSidePosition.Bottom) &&
							(oppoiteviewModel.Side == PortPrototypeSidePosition.Top ||
							 oppoiteviewModel.Side == PortPrototypeSidePosition.Bottom))
						{
							double endSegmentY = GetEndSegmentLength(fromNode, fromPort, fromSpot, true);
							double oppositeEndSegmentY = GetEndSegmentLength(toNode, oppositePort, toSpot, false);
							// For top/bottom ports the sign follows X order instead: +translation
							// when the from end is left of the to end, −translation when it is
							// right.
							double translation = (endSegmentY - oppositeEndSegmentY) / 2.0;
							if ((fromElementPoint.Y + endSegmentY) >= (toElementPoint.Y - oppositeEndSegmentY))
							{
								if (fromElementPoint.X < toElementPoint.X)
								{
									needsRollback = true;
									return translation;
								}

								if (fromElementPoint.X > toElementPoint.X)
								{
									needsRollback = true;
									return -translation;
								}
							}
						}
					}
				}
				else if (Math.Abs(fromElementPoint.X - toElementPoint.X) > LayoutTolerance && Math.Abs(fromElementPoint.Y - toElementPoint.Y) > LayoutTolerance) 
				{
					if ((fromSpot == Spot.MiddleLeft || fromSpot == Spot.MiddleRight) &&
						(toSpot == Spot.MiddleLeft || toSpot == Spot.MiddleRight))
					{
						double endSegmentX = GetEndSegmentLength(fromNode, fromPort, fromSpot, true);
						double oppositeEndSegmentX = GetEndSegmentLength(toNode, oppositePort, toSpot, false);
						double translation = (endSegmentX - oppositeEndSegmentX) / 2.0;
						if ((fromElementPoint.X + endSegmentX) >= (toElementPoint.X - oppositeEndSegmentX))
						{
							if (fromElementPoint.Y < toElementPoint.Y)
							{
								needsRollback = true;
								// In this spot-based branch, a from end that is higher yields
								// +translation, which is the reverse of the sign in the port-side
								// branch.
								return translation;
							}

							if (fromElementPoint.Y > toElementPoint.Y)
							{
								needsRollback = true;
								return -translation;
							}
						}
					}
					if ((fromSpot == Spot.MiddleTop || fromSpot == Spot.MiddleBottom) &&
						(toSpot == Spot.MiddleTop || toSpot == Spot.MiddleBottom))
					{
						double endSegmentY = GetEndSegmentLength(fromNode, fromPort, fromSpot, true);
						double oppositeEndSegmentY = GetEndSegmentLength(toNode, oppositePort, toSpot, false);
						double translation = (endSegmentY - oppositeEndSegmentY) / 2.0;
						if ((fromElementPoint.Y + endSegmentY) >= (toElementPoint.Y - oppositeEndSegmentY))
						{
							if (fromElementPoint.X < toElementPoint.X)
							{
								needsRollback = true;
								return translation;
							}

							if (fromElementPoint.X > toElementPoint.X)
							{
								needsRollback = true;
								return -translation;
							}
						}
					}
				}
			}

			return base.ComputeCurviness();
		}

		protected override double GetEndSegmentLength(Node node, FrameworkElement port, Spot spot, bool from)
		{
			// With index handling on, the base stub grows by 8 per port index. It grows by 4 more
			// when the other end lies left of a top/bottom port or above a left/right port. For
			// example, base 10, index 2, top port and other end to the left gives 10+4+16=30.
			// Ports that are not assembly ports, and nearly aligned ends, keep the base length.
			if (ConsiderPortPrototypeIndex)
			{
				double endSegmentLength = base.GetEndSegmentLength(node, port, spot, from);
				SwComponentPrototypeViewModel swComponentPrototypeViewModel = (node.Data as SwComponentPrototypeViewModel);
				AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel =
					swComponentPrototypeViewModel?.FindGraphicalAssemblyPortPrototypeViewModel(
						Node.GetPortId(port)) as AssemblyPortPrototypeViewModel;
				if (assemblyPortPrototypeViewModel != null)
				{
					Point elementPoint = node.GetElementPoint(port, from ? GetFromSpot() : GetToSpot());
					Point otherElementPoint = Link.GetOtherNode(node)
						.GetElementPoint(Link.GetOtherPort(port), from ? GetToSpot() : GetFromSpot());
					if (Math.Abs(elementPoint.X - otherElementPoint.X) > LayoutTolerance &&
						Math.Abs(elementPoint.Y - otherElementPoint.Y) > LayoutTolerance)
					{
						if (assemblyPortPrototypeViewModel.Side == PortPrototypeSidePosition.Top ||
							assemblyPortPrototypeViewModel.Side == PortPrototypeSidePosition.Bottom)
						{
							if (otherElementPoint.X < elementPoint.X)
							{
								return endSegmentLength + 4 + ((assemblyPortPrototypeViewModel.Index) * 8);
							}

							return endSegmentLength + ((assemblyPortPrototypeViewModel.Index) * 8);
						}
						else
						{
							if (otherElementPoint.Y < elementPoint.Y)
							{
								return endSegmentLength + 4 + ((assemblyPortPrototypeViewModel.Index) * 8);
							}

							return endSegmentLength + ((assemblyPortPrototypeViewModel.Index) * 8);
						}
					}
				}

				return endSegmentLength;
			}

			if (Link != null)
			{
				SwConnectorViewModel swConnectorViewModel = Link.Data as SwConnectorViewModel;
				// Without index handling, stubs are 8 for Normal routing and 20 for any other
				// kind; a link whose data is not a connector, or no link at all, gives 0.
				return swConnectorViewModel != null ? (swConnectorViewModel.LinkRoutingKind == LinkRouting.Normal ? 8 : 20) : 0;
			}

			return 0;
		}

		protected override bool HasCurviness()
		{
			// Reporting curviness whenever ComputeCurviness may produce an offset lets the base
			// route ask for that offset.
			if (double.IsNaN(Curviness) && ConsiderPortPrototypeIndex)
			{
				return true;
			}

			return base.HasCurviness();
		}

		#endregion

		#region Private

		private Point GetFirstEdge()
		{
			// Needs at least two points. If the first segment is vertical (same X within
			// tolerance), the result is the first point whose X differs, which is the end of the
			// vertical run; otherwise it is the first point whose Y differs. The start point is
			// returned when no point differs.
			Point firstPoint = GetPoint(0);
			Point secondPoint = GetPoint(1);
			if (Math.Abs(firstPoint.X - secondPoint.X) < Tolerance)
			{
				foreach (Point point in Points)
				{
					if (Math.Abs(point.X - firstPoint.X) > Tolerance)
					{
						return point;
					}
				}

				return firstPoint;
			}

			foreach (Point point in Points)
			{
				if (Math.Abs(point.Y - firstPoint.Y) > Tolerance)
				{
					return point;
				}
			}

			return firstPoint;
		}

		private Point GetLastEdge()
		{
			// Mirrors GetFirstEdge by scanning from the end. In the vertical case the fallback
			// Points.Last() is the same point as lastPoint.
			Point lastPoint = GetPoint(PointsCount - 1);
			Point secondLastPoint = GetPoint(PointsCount - 2);
			if (Math.Abs(lastPoint.X - secondLastPoint.X) < Tolerance)
			{
				foreach (Point point in Points.Reverse())
				{
					if (Math.Abs(point.X - lastPoint.X) > Tolerance)
					{
						return point;
					}
				}

				return Points.Last();
			}

			foreach (Point point in Points.Reverse())
			{
				if (Math.Abs(point.Y - lastPoint.Y) > Tolerance)
				{
					return point;
				}
			}

			return lastPoint;
		}


		private void ResetAdjusting()
		{
			// Only the Adjusting mode is reset; links whose data is not a SwConnectorViewModel are
			// left unchanged.
			SwConnectorViewModel swConnectorViewModel = Link.Data as SwConnectorViewModel;
			if (swConnectorViewModel != null)
			{
				swConnectorViewModel.Adjusting = LinkAdjusting.None;
			}
		}

		#endregion
	}
}
