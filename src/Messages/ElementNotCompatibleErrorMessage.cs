using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the element could not be placed in this diagram
    /// </summary>
    internal class ElementNotCompatibleErrorMessage : RawMessage
    {
        internal ElementNotCompatibleErrorMessage()
        {
            // This class sets all four identifying values itself instead of inheriting them from a
            // DiagramManager base. Its code is 1016 under 94/200.
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 1016;
            this.DialogFormat = DialogFormat.OnlyMessage;
        }
    }
}
