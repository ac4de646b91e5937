using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the target of a component diagram could not be found.
    /// </summary>
    internal class ComponentDiagramTargetNotFoundErrorMessage : DiagramBasicsErrorMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        /// <param name="messageText">The text of the message.</param>
        internal ComponentDiagramTargetNotFoundErrorMessage(string messageText)
        {
            // This replaces the -1 set by DiagramBasicsErrorMessage. The base constructor runs
            // first, so code 1003 is the value kept.
            this.MessageCode = 1003;
            this.DialogFormat = DialogFormat.OkDialog;
            // The caller's text is the only parameter.
            this.AddParameter(messageText);
        }
    }
}
