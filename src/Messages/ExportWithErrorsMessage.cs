/*
 * Builds the error message for an export that finished with errors, taking the error count already
 * formatted as a string.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Export finished with an error
    /// </summary>
    internal class ExportWithErrorsMessage : RawMessage
    {
        public ExportWithErrorsMessage(String errorCount) : base(Core.Severity.Error)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3000;
            this.DialogFormat = DialogFormat.OkButton;

            // The count is added as it is, so callers format it first; for example, 3 errors are
            // passed as "3".
            this.AddParameter(errorCount);
        }
    }
}
