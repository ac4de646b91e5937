namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Defines the public properties which are mandatory if a class should support the mouse over highligting feature.
    /// </summary>
    internal interface IHighlightable
    {
        /// <summary>
        /// Get or set the indicator which said that this instance is highlighted.
        /// </summary>
        bool IsHighlighted { get; set; }
    }
}
