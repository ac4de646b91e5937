using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if a connection does not contain any end points.
    /// </summary>
    public class ConnectionWithoutAnyPortMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="ConnectionWithoutAnyPortMessage"/>.
        /// </summary>
        public ConnectionWithoutAnyPortMessage()
            : base(Core.Severity.Error)
        {
            // Code 16 under 101/400. No parameters are added, so the text cannot name which
            // connection has no ports.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 16;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
