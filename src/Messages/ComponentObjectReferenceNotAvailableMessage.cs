using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the referenced software component is not available.
    /// </summary>
    public class ComponentObjectReferenceNotAvailableMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="ComponentObjectReferenceNotAvailableMessage"/>.
        /// </summary>
        public ComponentObjectReferenceNotAvailableMessage()
            : base(Core.Severity.Error)
        {
            // Code 11 under 101/400. No parameters are added, so the text does not say which
            // component reference is missing.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 11;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
