using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the specified <see cref="BoundaryLabel"/> can't be copied because of multiple port names.
    /// </summary>
    public class InterfaceElementSelectionCantBeCopiedWithMultipleNameMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InterfaceElementSelectionCantBeCopiedWithMultipleNameMessage"/>.
        /// </summary>
        /// <param name="name">The name of the label.</param>
        public InterfaceElementSelectionCantBeCopiedWithMultipleNameMessage(string name)
            : base(Core.Severity.Error)
        {
            // Code 28 under 101/400. It is kept apart from code 30 for interface labels and code 3
            // for assembly ports.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 28;
            this.DialogFormat = DialogFormat.OkDialog;
            // The label name is the only parameter.
            this.AddParameter(name);
        }
    }
}
