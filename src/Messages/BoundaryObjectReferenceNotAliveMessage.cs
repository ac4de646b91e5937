using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the object reference of <see cref="BoundaryElement"/> is not alive.
    /// </summary>
    public class BoundaryObjectReferenceNotAliveMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="BoundaryObjectReferenceNotAliveMessage"/>.
        /// </summary>
        public BoundaryObjectReferenceNotAliveMessage()
            : base(Core.Severity.Error)
        {
            // Code 6 under 101/400. It is kept apart from code 7, which
            // BoundaryObjectReferenceNotAvailableMessage uses.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 6;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
