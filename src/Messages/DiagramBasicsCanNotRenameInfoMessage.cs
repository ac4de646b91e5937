using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Informs that the element can not be renamed.
    /// </summary>
    internal class DiagramBasicsCanNotRenameInfoMessage : DiagramBasicsInfoMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        internal DiagramBasicsCanNotRenameInfoMessage()
        {
            // Code 1001 replaces the -1 set by DiagramBasicsInfoMessage. The module name and
            // numbers come from that base.
            this.MessageCode = 1001;
            this.DialogFormat = DialogFormat.OnlyMessage;
        }
    }
}
