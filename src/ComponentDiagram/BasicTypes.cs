namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Specifies port prototype element categories.
    /// </summary>
    internal enum FilterCategory
    {
        /// <summary>
        /// Port prototype elements category.
        /// </summary>
        PortPrototypeElements,

        /// <summary>
        /// Auxilary elements category.
        /// </summary>
        AuxilaryElements,

        /// <summary>
        /// Interface elements category.
        /// </summary>
        InterfaceElements
    }
}
