using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if a connection is already shown in an diagram.
    /// </summary>
    public class ConnectionAlreadyShownInDiagramMessage : RawMessage
    {
        /// <summary>
        /// Constructs a ConnectionAlreadyShownInDiagramMessage.
        /// </summary>
        public ConnectionAlreadyShownInDiagramMessage()
            : base(Core.Severity.Error)
        {
            // Code 14 under 101/400. No parameters are added, so the text cannot name which
            // connection is already shown.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 14;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
