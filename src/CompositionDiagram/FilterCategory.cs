namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{   
    /// <summary>
    /// Specifies port prototype element categories.
    /// </summary>
    internal enum FilterCategory
    {
        /// <summary>
        /// SwComponentPrototype elements category.
        /// </summary>
        SwComponentPrototypeElements, // Must be at first position in order to correspond with delegates and assembly connectors of SwComponentPrototype elements 

        /// <summary>
        /// Port prototype elements category.
        /// </summary>
        PortPrototypeElements,

        /// <summary>
        /// SwConnector elements category.
        /// </summary>
        ConnectionElements,

        /// <summary>
        /// Auxilary elements category.
        /// </summary>
        AuxilaryElements,

        /// <summary>
        /// Undefined category (used for base node).
        /// </summary>
        Undefined
    }
}
