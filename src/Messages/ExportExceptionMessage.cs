/*
 * Builds the error message for an exception raised during export, passing the exception text and
 * the stack trace as parameters for a dialog in the ShowStackTrace format.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Exception during export 
    /// </summary>
    internal class ExportExceptionMessage : RawMessage
    {
        public ExportExceptionMessage(String exceptionMessage, String stackTrace)
            : base(Core.Severity.Error)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3005;
            this.DialogFormat = DialogFormat.ShowStackTrace;
            // The text is added before the trace, the same order as the constructor arguments.
            this.AddParameter(exceptionMessage);
            this.AddParameter(stackTrace);
        }
    }
}
