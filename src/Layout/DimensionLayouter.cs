/*
 * Resizes a selection of diagram nodes so that their height, width or both match a reference node.
 * CanLayout accepts only lists of at least two nodes, all of the listed view model types
 * (component types and prototypes, free-text notices, boundaries, diagram texts), with none marked
 * ITemporarilyElement. Layout changes only size, never location.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Layout;

/// <summary>
/// Helper class for dimension layout
/// </summary>
internal class DimensionLayouter : AbstractSimpleLayouter
{
    private readonly DimensionLayoutMode dimensionLayoutMode;
    private readonly DiagramBaseNodeViewModel referenceElement;

    /// <summary>
    /// Ctor
    /// </summary>
    public DimensionLayouter(List<DiagramBaseNodeViewModel> elements, DiagramBaseNodeViewModel referenceElement, DimensionLayoutMode dimensionLayoutMode)
        : base(elements)
    {
        this.referenceElement = referenceElement;
        this.dimensionLayoutMode = dimensionLayoutMode;
    }

    /// <summary>
    /// Gets dimension layout mode
    /// </summary>
    public DimensionLayoutMode DimensionLayoutMode => dimensionLayoutMode;

    /// <summary>
    /// Determine if can use the 'dimension' to layout elements
    /// </summary>
    public override bool CanLayout()
    {
        if (Elements != null && Elements.Count > 1 && referenceElement != null)
        {
            // A single node of any other type makes the whole resize unavailable.
            if (Elements.All(x => x is SwComponentTypeViewModel || x is SwComponentPrototypeViewModel
                                                                || x is FreeTextNoticeViewModel || x is BoundaryViewModel
                                                                || x is DiagramTextViewModel))
            {
                // Temporary elements are checked only after the type filter has passed.
                return !Elements.Any(x => x is ITemporarilyElement);
            }
        }

        return false;
    }

    /// <summary>
    /// Layout elements
    /// </summary>
    public override void Layout()
    {
        // The Both mode takes this branch and the width branch below, so height is set before
        // width.
        if (dimensionLayoutMode == DimensionLayoutMode.Height || dimensionLayoutMode == DimensionLayoutMode.Both)
        {
            foreach (var item in Elements)
            {
                // The reference may be in the list, and setting its own height to itself leaves it
                // unchanged.
                item.Height = referenceElement.Height;
            }
        }

        // Independent of the height branch, so Both resizes both dimensions.
        if (dimensionLayoutMode == DimensionLayoutMode.Width || dimensionLayoutMode == DimensionLayoutMode.Both)
        {
            foreach (var item in Elements)
            {
                item.Width = referenceElement.Width;
            }
        }
    }
}
