using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the object reference of an instance of a class derived from <see cref="BoundaryElement"/> is not available.
    /// </summary>
    public class BoundaryObjectReferenceNotAvailableMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="BoundaryObjectReferenceNotAvailableMessage"/>.
        /// </summary>
        public BoundaryObjectReferenceNotAvailableMessage()
            : base(Core.Severity.Error)
        {
            // Code 7 under 101/400. It is kept apart from code 6 in
            // BoundaryObjectReferenceNotAliveMessage, and no parameters are added.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 7;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
