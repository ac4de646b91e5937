/*
 * Builds the info message reporting a finished export, naming the exported entity by its ToString
 * text.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Export finished successfull
    /// </summary>
    internal class ExportSuccessfullMessage : RawMessage
    {
        public ExportSuccessfullMessage(Object entityToExport)
            : base(Core.Severity.Info)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3004;
            this.DialogFormat = DialogFormat.OnlyMessage;
            // A null entityToExport makes this ToString call throw NullReferenceException, so
            // callers must pass an object.
            this.AddParameter(entityToExport.ToString());
        }
    }
}
