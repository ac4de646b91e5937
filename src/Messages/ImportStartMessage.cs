/*
 * Builds the info message announcing that an import begins, naming the format and the import
 * target as two parameters, both converted with ToString.
 */
using System;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Import beginns
    /// </summary>
    internal class ImportStartMessage : RawMessage
    {
        public ImportStartMessage(Object formatName, Object importTarget)
            : base(Core.Severity.Info)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3006;
            this.DialogFormat = DialogFormat.OkButton;
            // The format comes first and the target second; a null in either argument throws here.
            this.AddParameter(formatName.ToString());
            this.AddParameter(importTarget.ToString());
        }
    }
}
