namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Enumerates steps applied to a Diagram.
    /// </summary>
    internal enum UndoRedoStep
    {
        /// <summary>
        /// Unspecified.
        /// </summary>
        Unspecified,
        /// <summary>
        /// Undo last step.
        /// </summary>
        Undo,
        /// <summary>
        /// Redo step.
        /// </summary>
        Redo,
    }
}
