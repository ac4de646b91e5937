namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// The orientation of a printed page.
    /// </summary>
    internal enum PaperOrientation
    {
        /// <summary>
        /// The page is higher than wide.
        /// </summary>
        Portrait,

        /// <summary>
        /// The page is wider than high.
        /// </summary>
        Landscape
    }
}
