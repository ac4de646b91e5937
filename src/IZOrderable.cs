namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Defines the z-order operations of a diagram element. ZIndex is also stored in the project
    /// file, so a changed meaning affects saved projects; EditorName must start with a dot.
    /// </summary>
    internal interface IZOrderable
    {
        /// <summary>
        /// The editor name (e.g. MDF) which corresponds to the z-order (must start with a dot, e.g. .MDF).
        /// </summary>
        string EditorName { get; }

        /// <summary>
        /// Defines the index where the <see cref="IZOrderable"/> can be displayed within the <see cref="Northwoods.GoXam.Layer"/> 
        /// in which it is added.
        /// </summary>
        /// <remarks>This index is also stored in the project file. </remarks>
        int ZIndex { get; set; }

        /// <summary>
        /// Brings the element forward.
        /// </summary>
        void BringForward();

        /// <summary>
        /// Brings the element to top.
        /// </summary>
        void BringToTop();

        /// <summary>
        /// Sends the element backwards.
        /// </summary>
        void SendBack();

        /// <summary>
        /// Sends the element to bottom.
        /// </summary>
        void SendToBottom();
    }
}
