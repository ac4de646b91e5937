/*
 * Spreads three or more nodes evenly along one axis while keeping the outermost two in place. Both
 * CanLayout and Layout sort the nodes by X (Horizontal) or by Y (Vertial). CanLayout checks that
 * the nodes fit between the outermost ones without overlap, and Layout then places each inner node
 * one equal gap after the previous node's far edge.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Layout;

/// <summary>
/// Helper class for space layout
/// </summary>
internal class SpaceLayouter : AbstractSimpleLayouter
{
    private readonly SpaceLayoutMode spaceLayoutMode;

    /// <summary>
    /// Ctor
    /// </summary>
    public SpaceLayouter(List<DiagramBaseNodeViewModel> elements, SpaceLayoutMode spaceLayoutMode)
        : base(elements)
    {
        this.spaceLayoutMode = spaceLayoutMode;
    }

    /// <summary>
    /// Gets space layout mode
    /// </summary>
    public SpaceLayoutMode SpaceLayoutMode => spaceLayoutMode;

    /// <summary>
    /// Determine if can use the 'space' to layout elements
    /// </summary>
    public override bool CanLayout()
    {
        // With fewer than three nodes, none lies between the ends, and the count of three also
        // keeps the later division by Count - 1 above zero.
        if (Elements == null || Elements.Count < 3 || Elements.Any(x => x is ITemporarilyElement))
        {
            return false;
        }

        // horizontal
        if (spaceLayoutMode == SpaceLayoutMode.Horizontal)
        {
            var list = Elements.OrderBy(x => x.Location.X).ToList();
            // The span runs from the leftmost node's start to the rightmost node's start, so the
            // last node's width is outside it.
            var layoutSpace = list.Last().Location.X - list.First().Location.X;
            // Only the widths of the nodes before the last one must fit within the span.
            var realSpace = list.Sum(x => x.Width) - list.Last().Width;
            // A strict comparison rejects layouts where the gap would be zero or negative.
            return realSpace < layoutSpace;
        }

        // vertial
        if (spaceLayoutMode == SpaceLayoutMode.Vertial)
        {
            var list = Elements.OrderBy(x => x.Location.Y).ToList();
            var layoutSpace = list.Last().Location.Y - list.First().Location.Y;
            var realSpace = list.Sum(x => x.Height) - list.Last().Height;
            return realSpace < layoutSpace;
        }

        return false;
    }

    /// <summary>
    /// Layout elements
    /// </summary>
    public override void Layout()
    {
        // horizontal
        if (spaceLayoutMode == SpaceLayoutMode.Horizontal)
        {
            var list = Elements.OrderBy(x => x.Location.X).ToList();
            var total = list.Last().Location.X - list.First().Location.X;
            // The aggregate subtracts every width and the next line adds the last one back,
            // leaving the free space within the span.
            total = list.Aggregate(total, (current, element) => current - element.Width);
            total += list.Last().Width;
            // With X 0, 50 and 200 and widths 40, 30 and 20, the free space is 130 and the gap is
            // 65.
            total /= list.Count - 1;

            // The first and last nodes keep their positions, so only the inner indices are moved.
            for (var i = 1; i < (list.Count - 1); i++)
            {
                // Each node reads the previous node's updated X, so the positions build up one
                // after another: the middle node in the example goes to 105, and 105 + 30 + 65
                // lands on the last node's 200.
                list[i].Location = new Point(list[i - 1].Location.X + list[i - 1].Width + total, list[i].Location.Y);
            }
        }

        // vertial
        if (spaceLayoutMode == SpaceLayoutMode.Vertial)
        {
            // The same calculation as the horizontal branch, applied to Y and Height, and X stays
            // unchanged.
            var list = Elements.OrderBy(x => x.Location.Y).ToList();
            var total = list.Last().Location.Y - list.First().Location.Y;
            total = list.Aggregate(total, (current, element) => current - element.Height);
            total += list.Last().Height;
            total /= list.Count - 1;

            for (var i = 1; i < (list.Count - 1); i++)
            {
                list[i].Location = new Point(list[i].Location.X, list[i - 1].Location.Y + list[i - 1].Height + total);
            }
        }
    }
}
