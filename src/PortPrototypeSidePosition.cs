namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Defines the possible positions to which a port prototype can laid out.
    /// </summary>
    internal enum PortPrototypeSidePosition
    {
        /// <summary>
        /// The port prototype is located at the Left.
        /// </summary>
        Left,
        /// <summary>
        /// The port prototype is located at the Right.
        /// </summary>
        Right,
        /// <summary>
        /// The port prototype is located at the Top.
        /// </summary>
        Top,
        /// <summary>
        /// The port prototype is located at the Bottom.
        /// </summary>
        Bottom
    }
}
