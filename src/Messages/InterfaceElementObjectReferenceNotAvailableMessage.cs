using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the object reference of the <see cref="InterfaceLabel"/> is not available.
    /// </summary>
    public class InterfaceElementObjectReferenceNotAvailableMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InterfaceElementObjectReferenceNotAvailableMessage"/>.
        /// </summary>
        public InterfaceElementObjectReferenceNotAvailableMessage()
            : base(Core.Severity.Error)
        {
            // Code 27 under 101/400. It is kept apart from code 29 in
            // InterfaceObjectReferenceNotAvailableMessage, and neither adds parameters.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 27;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
