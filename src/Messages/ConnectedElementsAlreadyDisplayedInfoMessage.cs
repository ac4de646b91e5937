using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Informs that the connected elements are already displayed in the diagram.
    /// </summary>
    internal class ConnectedElementsAlreadyDisplayedInfoMessage : CompositionDiagramInfoMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        internal ConnectedElementsAlreadyDisplayedInfoMessage()
        {
            // This replaces the -1 from CompositionDiagramInfoMessage. The module name and numbers
            // 94/200 stay as that base set them.
            this.MessageCode = 1015;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
