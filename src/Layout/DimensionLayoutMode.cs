namespace torneTec.SystemDesk.Components.DiagramManager.Layout
{
    /// <summary>
    /// Defines type to set the dimension of a layout.
    /// </summary>
    internal enum DimensionLayoutMode
    {
        /// <summary>
        /// Height.
        /// </summary>
        Height,

        /// <summary>
        /// Width.
        /// </summary>
        Width,

        /// <summary>
        /// Width and height.
        /// </summary>
        Both
    }
}
