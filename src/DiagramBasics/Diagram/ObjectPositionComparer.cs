/*
 * Two comparers with identical logic order diagram objects by Position, by X for Horizontal and by
 * Y for Vertical sorting. A null on either side, or a Sorting value other than these two, yields
 * 0, so such pairs count as equal and get no defined relative order from an unstable sort.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	using System;
	using System.Collections.Generic;

	using Northwoods.Go;

	internal class ObjectPositionComparer : IComparer<GoObject>
	{
		private readonly Sorting sortType;

		internal ObjectPositionComparer(Sorting sortType)
		{
			this.sortType = sortType;
		}

		public int Compare(GoObject x, GoObject y)
		{
			int result = 0;
			GoObject xElement = x;
			GoObject yElement = y;

			if ((xElement != null) && (yElement != null))
			{
				// The float coordinates are boxed and compared through float.CompareTo, e.g. 12.5
				// against 40 is negative, so the left object sorts first.
				IComparable a, b;
				if (this.sortType == Sorting.Horizontal)
				{
					a = xElement.Position.X;
					b = yElement.Position.X;
					result = a.CompareTo(b);
				}
				else if (this.sortType == Sorting.Vertical)
				{
					a = xElement.Position.Y;
					b = yElement.Position.Y;
					result = a.CompareTo(b);
				}
			}

			return result;
		}
	}

	internal class ElementPositionComparer : IComparer<GoObject>
	{
		private readonly Sorting sortType;

		internal ElementPositionComparer(Sorting sortType)
		{
                this.sortType = sortType;
		}

		public int Compare(GoObject x, GoObject y)
		{
			int result = 0;
			GoObject xElement = x;
			GoObject yElement = y;

			if ((xElement != null) && (yElement != null))
			{
				// Same comparison as in ObjectPositionComparer, giving the same order for the same
				// inputs.
				IComparable a, b;
				if (this.sortType == Sorting.Horizontal)
				{
					a = xElement.Position.X;
					b = yElement.Position.X;
					result = a.CompareTo(b);
				}
				else if (Sorting.Vertical == this.sortType)
				{
					a = xElement.Position.Y;
					b = yElement.Position.Y;
					result = a.CompareTo(b);
				}
			}

			return result;
		}
	}
}
