/*
 * Builds the error message for an exception raised during import, carrying the exception text and
 * the call trace for a dialog in the ShowStackTrace format.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Exception during import
    /// </summary>
    internal class ImportExceptionMessage : RawMessage
    {
        public ImportExceptionMessage(String exceptionMessage, String callTrace)
            : base(Core.Severity.Error)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3008;
            this.DialogFormat = DialogFormat.ShowStackTrace;
            // The order matches ExportExceptionMessage: message text first, trace second.
            this.AddParameter(exceptionMessage);
            this.AddParameter(callTrace);
        }
    }
}
