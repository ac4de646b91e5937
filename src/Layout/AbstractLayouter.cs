namespace torneTec.SystemDesk.Components.DiagramManager.Layout;

/// <summary>
/// Base class of the layouters that arrange diagram elements
/// </summary>
internal abstract class AbstractLayouter
{
    /// <summary>
    /// Determine if the layouter can arrange its elements
    /// </summary>
    public abstract bool CanLayout();

    /// <summary>
    /// Layout elements
    /// </summary>
    public abstract void Layout();
}
