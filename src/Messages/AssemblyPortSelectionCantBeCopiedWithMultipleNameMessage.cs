using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the specified <see cref="AssemblyConnectorPortContainerElement"/> can't be copied because of multiple port name.
    /// </summary>
    public class AssemblyPortSelectionCantBeCopiedWithMultipleNameMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="AssemblyPortSelectionCantBeCopiedWithMultipleNameMessage"/>.
        /// </summary>
        /// <param name="port">The name of the port.</param>
        public AssemblyPortSelectionCantBeCopiedWithMultipleNameMessage(string port)
            : base(Core.Severity.Error)
        {
            // Every Diagrams message here shares module numbers 101/400 and differs only by
            // MessageCode, so code 3 must not be reused by another class.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 3;
            this.DialogFormat = DialogFormat.OkDialog;
            // The port name is added unchanged as the only parameter.
            this.AddParameter(port);
        }
    }
}
