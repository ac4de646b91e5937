using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Encapsulates a <see cref="ErrorMessage"/> for DiagramBasicss classes.
    /// </summary>
    internal class DiagramBasicsErrorMessage : ErrorMessage
    {
        /// <summary>
        /// Constructor for the messages.
        /// </summary>
        internal DiagramBasicsErrorMessage()
        {
            // This base uses the same 94/200 numbers as the CompositionDiagram bases. The -1 is a
            // placeholder that each derived message overwrites.
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = -1;
        }
    }
}
