using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the name of a diagram target is invalid.
    /// </summary>
    internal class DiagramBasicsNameErrorMessage : DiagramBasicsErrorMessage
    {
        /// <summary>
        /// Constructor for the message.
        /// </summary>
        /// <param name="targetName">The name of the target.</param>
        internal DiagramBasicsNameErrorMessage(string targetName)
        {
            // Code 1000 replaces the -1 set by the base.
            this.MessageCode = 1000;
            this.DialogFormat = DialogFormat.OkButton;
            // The target name is the only parameter and is added as given.
            this.AddParameter(targetName);
        }
    }
}
