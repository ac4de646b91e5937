using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the ObjectReference of the <see cref="ConnectionPortContainerElement"/> is not available.
    /// </summary>
    public class ConnectionObjectReferenceNotAvailableMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="ConnectionObjectReferenceNotAvailableMessage"/>.
        /// </summary>
        public ConnectionObjectReferenceNotAvailableMessage()
            : base(Core.Severity.Error)
        {
            // Code 15 under 101/400. The text is always the same, because no parameter identifies
            // the connection whose reference is missing.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 15;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
