/*
 * Builds the error-severity message reported when an export is aborted; it takes no parameters.
 */
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Export aborted
    /// </summary>
    internal class ExportAbortedMessage : RawMessage
    {
        public ExportAbortedMessage() : base(Core.Severity.Error)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            // Code 3002 sits among the export and import codes 3000 to 3009 of this module.
            this.MessageCode = 3002;
            this.DialogFormat = DialogFormat.OkButton;
        }
    }
}
