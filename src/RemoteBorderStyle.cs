namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Enumerates the border styles for remote objects.
    /// </summary>
    internal enum RemoteBorderStyle
    {
        /// <summary>
        /// The border is dashed.
        /// </summary>
        Dashed, 
        /// <summary>
        /// The border is dotted.
        /// </summary>
        Dotted, 
        /// <summary>
        /// The border is solid.
        /// </summary>
        Solid
    }
}
