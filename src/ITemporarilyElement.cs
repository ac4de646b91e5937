namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Describes an element which requests an update after the creation of a new diagram element.
    /// </summary>
    internal interface ITemporarilyElement
    {
        /// <summary>
        /// Returns the flag which indicates if the element is temporarily created, e.g. if the text
        /// should be shown in edit mode after creation.
        /// </summary>
        bool IsTemporarilyElement { get; }
    }
}
