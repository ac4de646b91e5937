/*
 * Builds the info message reporting that an import finished, naming the import format through its
 * ToString text.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Import finished
    /// </summary>
    internal class ImportFinishedMessage : RawMessage
    {
        public ImportFinishedMessage(Object formatName)
            : base(Core.Severity.Info)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3007;
            this.DialogFormat = DialogFormat.OnlyMessage;
            // formatName must not be null, or this ToString call throws NullReferenceException.
            this.AddParameter(formatName.ToString());
        }
    }
}
