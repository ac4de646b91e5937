namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Types of a port prototype.
    /// </summary>
    internal enum PortPrototypeElementTypeEnum
    {
        /// <summary>
        /// Assembly connector.
        /// </summary>
        Assembly,

        /// <summary>
        /// Delegation connector.
        /// </summary>
        Delegation
    }
}
