namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Enumerates the text sides of port prototypes for remote objects.
    /// </summary>
    internal enum RemotePortPrototyeTextSide
    {
        /// <summary>
        /// The text is located at the left.
        /// </summary>
        Left,
        /// <summary>
        /// The text is located at the right.
        /// </summary>
        Right
    }
}
