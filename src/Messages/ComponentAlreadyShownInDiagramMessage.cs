using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if a SWC-Instance is already shown in a composition diagram.
    /// </summary>
    public class ComponentAlreadyShownInDiagramMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="ComponentAlreadyShownInDiagramMessage"/>.
        /// </summary>
        public ComponentAlreadyShownInDiagramMessage()
            : base(Core.Severity.Error)
        {
            // Code 8 under 101/400, severity Error. No parameters are added, so the text cannot
            // name which component is already shown.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 8;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
