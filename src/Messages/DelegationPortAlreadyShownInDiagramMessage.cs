using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the port is already shown in the given diagram.
    /// </summary>
    public class DelegationPortAlreadyShownInDiagramMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="DelegationPortAlreadyShownInDiagramMessage"/>.
        /// </summary>
        public DelegationPortAlreadyShownInDiagramMessage()
            : base(Core.Severity.Error)
        {
            // Code 19 under 101/400. No parameters are added, so the text cannot name which port
            // is already shown.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 19;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
