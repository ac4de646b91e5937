using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the layout of a connection failed.
    /// </summary>
    internal class ConnectionLayoutErrorMessage : CompositionDiagramErrorMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        internal ConnectionLayoutErrorMessage()
        {
            // This replaces the -1 set by CompositionDiagramErrorMessage. Severity and module
            // numbers come from that base.
            this.MessageCode = 1013;
            this.DialogFormat = DialogFormat.OkButton;
        }
    }
}
