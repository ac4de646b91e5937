/*
 * Builds the error message for a failed write, naming the path through its ToString text so any
 * object describing the path can be passed.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Write error
    /// </summary>
    internal class WriteErrorMessage : RawMessage
    {
        public WriteErrorMessage(Object path): base(Core.Severity.Error)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3003;
            this.DialogFormat = DialogFormat.OkDialog;
            // A null path throws NullReferenceException here.
            this.AddParameter(path.ToString());
        }
    }
}
