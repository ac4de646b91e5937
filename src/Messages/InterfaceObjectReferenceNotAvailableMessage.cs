using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the ObjectReference of class <see cref="InterfaceLabel"/> is not available.
    /// </summary>
    public class InterfaceObjectReferenceNotAvailableMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InterfaceObjectReferenceNotAvailableMessage"/>.
        /// </summary>
        public InterfaceObjectReferenceNotAvailableMessage()
            : base(Core.Severity.Error)
        {
            // Code 29 under 101/400. It is kept apart from code 27 in
            // InterfaceElementObjectReferenceNotAvailableMessage, and neither adds parameters.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 29;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
