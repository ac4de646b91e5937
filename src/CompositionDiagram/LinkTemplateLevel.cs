namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Describes the level of a link template.
    /// </summary>
    internal enum LinkTemplateLevel
    {
        /// <summary>
        /// Top level.
        /// </summary>
        Level0 = 0,

        /// <summary>
        /// Middle level.
        /// </summary>
        Level1 = 1,

        /// <summary>
        /// Lowest level.
        /// </summary>
        Level2 = 2
    }
}
