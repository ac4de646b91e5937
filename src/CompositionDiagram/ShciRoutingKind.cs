namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Kind of routing for a sw-connector.
    /// </summary>
    internal enum SwConnectorRoutingKind
    {
        /// <summary>
        /// normal.
        /// </summary>
        Normal,

        /// <summary>
        /// orthogonal.
        /// </summary>
        Orthogonal,

        /// <summary>
        /// avoid nodes.
        /// </summary>
        AvoidNodes,

        /// <summary>
        /// custom.
        /// </summary>
        Custom
    }
}
