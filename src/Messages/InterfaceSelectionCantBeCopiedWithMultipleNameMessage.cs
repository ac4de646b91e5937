using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the specified <see cref="InterfaceLabel"/> can't be copied because of multiple interface names.
    /// </summary>
    public class InterfaceSelectionCantBeCopiedWithMultipleNameMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InterfaceSelectionCantBeCopiedWithMultipleNameMessage"/>.
        /// </summary>
        /// <param name="name">The name of the interface label.</param>
        public InterfaceSelectionCantBeCopiedWithMultipleNameMessage(string name)
            : base(Core.Severity.Error)
        {
            // Code 30 under 101/400. It is kept apart from code 28 for boundary labels and code 3
            // for assembly ports.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 30;
            this.DialogFormat = DialogFormat.OkDialog;
            // The interface label name is the only parameter.
            this.AddParameter(name);
        }
    }
}
