namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Defines the side at which a text is displayed.
    /// </summary>
    internal enum TextSide
    {
        /// <summary>
        /// The text is located at the left.
        /// </summary>
        Left,
        /// <summary>
        /// The text is located at the right.
        /// </summary>
        Right
    }
}
