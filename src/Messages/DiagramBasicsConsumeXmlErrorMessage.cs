using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the diagram xml could not be consumed.
    /// </summary>
    internal class DiagramBasicsConsumeXmlErrorMessage : DiagramBasicsErrorMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        /// <param name="xml">The xml that could not be consumed.</param>
        internal DiagramBasicsConsumeXmlErrorMessage(string xml)
        {
            // Code 1004 replaces the -1 set by the base.
            this.MessageCode = 1004;
            this.DialogFormat = DialogFormat.OkDialog;
            // The whole xml that failed is added as the parameter, so a large document ends up in
            // the message text.
            this.AddParameter(xml);
        }
    }
}
