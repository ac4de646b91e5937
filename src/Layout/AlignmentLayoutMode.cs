namespace torneTec.SystemDesk.Components.DiagramManager.Layout
{
    /// <summary>
    /// Defines view alignment.
    /// </summary>
    internal enum AlignmentLayoutMode
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left,

        /// <summary>
        /// Right.
        /// </summary>
        Right,

        /// <summary>
        /// Top.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom
    }
}
