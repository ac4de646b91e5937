namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Contains the default roles a composition diagram can have.
    /// </summary>
    internal enum CompositionDiagramRole
    {
        /// <summary>
        /// Normal composition diagram.
        /// </summary>
        CompositionDiagram,

        /// <summary>
        /// Service connection diagram.
        /// </summary>
        ServiceConnectionDiagram
    }
}
