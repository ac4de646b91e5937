using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the export of a diagram to a bitmap failed.
    /// </summary>
    internal class DiagramBasicsBitmapExportErrorMessage : DiagramBasicsErrorMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        /// <param name="errorMessage">The error that occurred.</param>
        internal DiagramBasicsBitmapExportErrorMessage(string errorMessage)
        {
            // Code 1005 replaces the -1 set by DiagramBasicsErrorMessage.
            this.MessageCode = 1005;
            this.DialogFormat = DialogFormat.OkDialog;
            // The failure text is passed through unchanged as the only parameter.
            this.AddParameter(errorMessage);
        }
    }
}
