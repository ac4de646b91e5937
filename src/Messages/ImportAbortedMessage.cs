/*
 * Builds the error-severity message reported when an import is aborted; it takes no parameters and
 * uses the OK-button dialog format.
 */
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Import aborted
    /// </summary>
    internal class ImportAbortedMessage : RawMessage
    {
        public ImportAbortedMessage()
            : base(Core.Severity.Error)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            // Code 3009 is the highest of the import codes here, which run from 3006 to 3009.
            this.MessageCode = 3009;
            this.DialogFormat = DialogFormat.OkButton;
        }
    }
}
