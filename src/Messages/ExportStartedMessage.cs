/*
 * Builds the info-severity message announcing that an export has started, with no parameters.
 */
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Export started
    /// </summary>
    internal class ExportStartedMessage : RawMessage
    {
        /// <summary>
        /// Info severity, as for ExportSuccessfullMessage, rather than the Error used by the other
        /// export messages.
        /// </summary>
        public ExportStartedMessage() : base(Core.Severity.Info)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3001;
            this.DialogFormat = DialogFormat.OnlyMessage;
        }
    }
}
