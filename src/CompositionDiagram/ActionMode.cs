namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Defines action mode supported by port prototypes.
    /// </summary>
    internal enum ActionMode
    {
        /// <summary>
        /// Link mode.
        /// </summary>
        Link,

        /// <summary>
        /// Move mode.
        /// </summary>
        Move
    }
}
