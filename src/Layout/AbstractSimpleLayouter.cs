using System.Collections.Generic;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.Layout;

/// <summary>
/// Base class of the layouters that arrange a given list of diagram nodes
/// </summary>
internal abstract class AbstractSimpleLayouter : AbstractLayouter
{
    /// <summary>
    /// Ctor
    /// </summary>
    protected AbstractSimpleLayouter(List<DiagramBaseNodeViewModel> elements)
    {
        // The list is stored by reference and is not copied, so changes the caller makes to it
        // afterwards are seen by the layouter.
        Elements = elements;
    }

    /// <summary>
    /// Gets the elements to layout
    /// </summary>
    public List<DiagramBaseNodeViewModel> Elements { get; }
}
