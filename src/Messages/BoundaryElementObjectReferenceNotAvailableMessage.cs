using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the ObjectReference of class <see cref="BoundaryLabel"/> is not available.
    /// </summary>
    public class BoundaryElementObjectReferenceNotAvailableMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="BoundaryElementObjectReferenceNotAvailableMessage"/>.
        /// </summary>
        public BoundaryElementObjectReferenceNotAvailableMessage()
            : base(Core.Severity.Error)
        {
            // Code 5 under 101/400. No parameters are added, so the text cannot name the label
            // concerned.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 5;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
