namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Defines the the orientation of a paper.
    /// </summary>
    internal enum PaperOrientation
    {
        /// <summary>
        /// Portrait.
        /// </summary>
        Portrait,
        /// <summary>
        /// Landscape.
        /// </summary>
        Landscape
    }
}
