using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the diagram notice is already set for the userreference container.
    /// </summary>
    public class DiagramNoticeAlreadySetMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="DiagramNoticeAlreadySetMessage"/>.
        /// </summary>
        public DiagramNoticeAlreadySetMessage()
            : base(Core.Severity.Error)
        {
            // Code 20 under 101/400. No parameters are added, so the text cannot name the
            // userreference container.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 20;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
