using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if an already existing target is dropped into a diagram.
    /// </summary>
    internal class DropExistingTargetToDiagramErrorMessage : CompositionDiagramErrorMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        /// <param name="targetName">The name of the target.</param>
        internal DropExistingTargetToDiagramErrorMessage(string targetName)
        {
            // Code 1012 overwrites the -1 from CompositionDiagramErrorMessage.
            this.MessageCode = 1012;
            this.DialogFormat = DialogFormat.OkButton;
            // The target name is the only parameter.
            this.AddParameter(targetName);
        }
    }
}
