namespace torneTec.SystemDesk.Components.DiagramManager
{
    using torneTec.SystemDesk.ComponentFoundation;

    /// <summary>
    /// Contains all ProvidedPorts of the component. This class provides all access to all service interfaces of the component.
    /// </summary>
    internal static class ProvidedPorts
    {
        /// <summary>
        /// Gets the diagram manager.
        /// </summary>
        public static IDiagramManager DiagramManager
        {
            // Forwards to DiagramManagerComponentAccess on every get; nothing is cached here.
            get { return DiagramManagerComponentAccess.DiagramManager; }
        }
    }
}
