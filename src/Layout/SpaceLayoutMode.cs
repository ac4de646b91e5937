namespace torneTec.SystemDesk.Components.DiagramManager.Layout
{
    /// <summary>
    /// Defines the supported view space layout modes.
    /// </summary>
    internal enum SpaceLayoutMode
    {
        /// <summary>
        /// Horizontal.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Vertical.
        /// </summary>
        Vertial
    }
}
