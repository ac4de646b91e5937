using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// RawMessage is used when the WarningMessage can't be displayed correctly.
    /// </summary>
    internal class BreakLibraryLinkWarningMessage : RawMessage
    {
        /// <summary>
        /// Warning severity with OkCancelDialog, so the user gets two buttons to answer instead of
        /// a single acknowledgement.
        /// </summary>
        internal BreakLibraryLinkWarningMessage() : base(Core.Severity.Warning)
        {
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 1010;
            this.DialogFormat = DialogFormat.OkCancelDialog;
        }
    }
}
