using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if there is already an interfaces shown in the given diagram.
    /// </summary>
    public class InterfaceAlreadyShownInDiagramMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InterfaceAlreadyShownInDiagramMessage"/>.
        /// </summary>
        public InterfaceAlreadyShownInDiagramMessage()
            : base(Core.Severity.Error)
        {
            // Code 26 under 101/400. No parameters are added, so the text cannot name which
            // interface is already shown.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 26;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
