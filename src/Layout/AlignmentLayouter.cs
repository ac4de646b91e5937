/*
 * Aligns a selection of diagram nodes to one reference node, moving each node only along one axis.
 * CanLayout accepts a list of at least two nodes with a reference and no ITemporarilyElement;
 * Layout then changes only X for the Left and Right modes or only Y for Top and Bottom. For
 * horizontal modes, nodes implementing IHorizontalAlignmentCorrectionOffsetProvider have their
 * offset removed from the reference edge and added back to their own position.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Layout;

/// <summary>
/// Helper class for alignment layout
/// </summary>
internal class AlignmentLayouter : AbstractSimpleLayouter
{
    /// <summary>
    /// Chosen at construction and read only by Layout's switch.
    /// </summary>
    private readonly AlignmentLayoutMode alignmentLayoutMode;
    private readonly DiagramBaseNodeViewModel referenceElement;

    /// <summary>
    /// Ctor
    /// </summary>
    public AlignmentLayouter(List<DiagramBaseNodeViewModel> elements, DiagramBaseNodeViewModel referenceElement, AlignmentLayoutMode alignmentLayoutMode)
        : base(elements)
    {
        this.referenceElement = referenceElement;
        this.alignmentLayoutMode = alignmentLayoutMode;
    }
    
    /// <summary>
    /// Gets alignment mode
    /// </summary>
    public AlignmentLayoutMode AlignmentLayoutMode => alignmentLayoutMode;

    /// <summary>
    /// Determine if can use the 'alignment' to layout elements
    /// </summary>
    public override bool CanLayout()
    {
        // Aligning needs a reference node and at least one other node, so a null or single-element
        // list is rejected.
        if (Elements != null && Elements.Count > 1 && referenceElement != null)
        {
            // Any temporary element in the selection blocks the whole alignment.
            return !Elements.Any(x => x is ITemporarilyElement);
        }

        return false;
    }

    /// <summary>
    /// Layout elements
    /// </summary>
    public override void Layout()
    {
        // The base edge is the reference X minus its correction offset; for example, X 100 with
        // offset 10 gives 90.
        var reference = referenceElement.Location.X;
        if (referenceElement is IHorizontalAlignmentCorrectionOffsetProvider provider)
        {
            reference -= provider.HorizontalAlignmentCorrectionOffset;
        }

        switch (alignmentLayoutMode)
        {
            case AlignmentLayoutMode.Left:
                {
                    // The reference is skipped, and each other node gets the base X plus its own
                    // offset: with base 90 and offset 4, its X becomes 94.
                    foreach (var item in Elements.Where(x => x != referenceElement))
                    {
                        item.Location = (item is IHorizontalAlignmentCorrectionOffsetProvider corItem) ? new Point(reference + corItem.HorizontalAlignmentCorrectionOffset, item.Location.Y) : new Point(reference, item.Location.Y);
                    }

                    break;
                }
            case AlignmentLayoutMode.Right:
                {
                    foreach (var item in Elements)
                    {
                        // The width difference moves the node so its right edge meets the
                        // reference's right edge: with base 90, reference width 120 and node width
                        // 80, X becomes 130 plus the node's own offset. For the reference itself,
                        // this gives back its own X.
                        item.Location = (item is IHorizontalAlignmentCorrectionOffsetProvider corItem) ? new Point(reference + corItem.HorizontalAlignmentCorrectionOffset + (referenceElement.Width - item.Width), item.Location.Y) : new Point(reference + (referenceElement.Width - item.Width), item.Location.Y);
                    }

                    break;
                }
            case AlignmentLayoutMode.Top:
                {
                    foreach (var item in Elements)
                    {
                        // Top alignment copies the reference Y unchanged and applies no correction
                        // offset.
                        item.Location = new Point(item.Location.X, referenceElement.Location.Y);
                    }

                    break;
                }
            case AlignmentLayoutMode.Bottom:
                {
                    foreach (var item in Elements)
                    {
                        // The bottom edges meet: reference Y 50 and height 100 with a node of
                        // height 60 give Y 90, so both bottoms sit at 150.
                        item.Location = new Point(item.Location.X, referenceElement.Location.Y + (referenceElement.Height - item.Height));
                    }

                    break;
                }
        }
    }
}
