using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Question asked when a composition diagram is to be opened.
    /// </summary>
    internal class OpenCompositionDiagramQuestionMessage : CompositionDiagramQuestionMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        internal OpenCompositionDiagramQuestionMessage()
        {
            // Code 1011 overwrites the -1 from CompositionDiagramQuestionMessage. The module name
            // and numbers come from that base.
            this.MessageCode = 1011;
            this.DialogFormat = DialogFormat.YesNoDialog;
        }
    }
}
