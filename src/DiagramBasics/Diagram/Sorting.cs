/*
 * Two sorting directions, Horizontal and Vertical, with Horizontal as default.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
    internal enum Sorting
    {
        Horizontal, Vertical
    }
}
