namespace torneTec.SystemDesk.Components.DiagramManager.Layout
{
    /// <summary>
    /// Defines the supported automatic size layout modes.
    /// </summary>
    internal enum AutosizeLayoutMode
    {
        /// <summary>
        /// Height and width.
        /// </summary>
        Both,

        /// <summary>
        /// Height.
        /// </summary>
        Height,

        /// <summary>
        /// Width.
        /// </summary>
        Width
    }
}
