/*
 * Cascades a selection of nodes diagonally from the first node's position and then stacks any
 * delegation port prototypes in a column to the right of the cascade. Ordinary nodes and ports are
 * handled in two separate passes over the same list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Layout;

/// <summary>
/// Helper class to line up layout
/// </summary>
internal class LineUpLayouter : AbstractSimpleLayouter
{
    /// <summary>
    /// Ctor
    /// </summary>
    public LineUpLayouter(List<DiagramBaseNodeViewModel> elements)
        : base(elements)
    {
    }

    /// <summary>
    /// Determine if can use the 'line up' to layout elements.
    /// </summary>
    public override bool CanLayout()
    {
        // Two elements are the minimum for a line-up, and a null list is rejected.
        if (Elements == null || Elements.Count < 2)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Layout elements
    /// </summary>
    public override void Layout()
    {
        // The first element is placed at its own location, so the cascade starts where it already
        // is.
        var x = Elements.First().Location.X;
        var y = Elements.First().Location.Y;
        double maxx = x;

        foreach (var item in Elements.Where(element => !(element is DelegationPortPrototypeViewModel)))
        {
            item.Location = new Point(x, y);
            // Each following node is offset 20 to the right and 20 down from the previous one.
            x += 20;
            y += 20;

            // The increased x is used here, so maxx is the node's right edge plus 20. For example,
            // a first node at X 100 and width 80 gives maxx 200.
            if (maxx < x + item.Width)
            {
                maxx = x + item.Width;
            }
        }

        x = maxx;

        // The first element either stayed in place or was skipped as a port, so this is still the
        // starting Y.
        y = Elements.First().Location.Y;

        // Ports form a column at maxx, spaced 25 apart; if there are only ports, maxx is still the
        // first element's X.
        foreach (var item in Elements.Where(element => element is DelegationPortPrototypeViewModel))
        {
            item.Location = new Point(x, y);
            y += 25;
        }
    }
}
