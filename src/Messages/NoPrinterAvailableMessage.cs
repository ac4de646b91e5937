using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// RawMessage is used when the WarningMessage can't be displayed correctly.
    /// </summary>
    internal class NoPrinterAvailableMessage : RawMessage
    {
        /// <summary>
        /// Warning severity with a plain OK dialog. Its code is 1002 under 94/200, and it adds no
        /// parameters.
        /// </summary>
        internal NoPrinterAvailableMessage() : base(Core.Severity.Warning)
        {
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 1002;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
