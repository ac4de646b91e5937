namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Enumerates the label alignments for remote objects.
    /// </summary>
    internal enum RemoteLabelAlignment
    {
        /// <summary>
        /// The label is aligned at the bottom.
        /// </summary>
        Bottom,
        /// <summary>
        /// The label is centered.
        /// </summary>
        Center,
        /// <summary>
        /// The label is aligned at the left.
        /// </summary>
        Left,
        /// <summary>
        /// The label is aligned at the right.
        /// </summary>
        Right,
        /// <summary>
        /// The label is aligned at the top.
        /// </summary>
        Top
    }
}
