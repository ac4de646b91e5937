using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the copied fragment selection contains completely identically named components
    /// </summary>
    internal class IdenticallyNamedMessage : RawMessage
    {
        public IdenticallyNamedMessage()
            : base(Core.Severity.Warning)
        {
            // Warning severity with code 3010 under 94/200. No parameters are added, so the text
            // cannot name the identically named components.
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = 3010;
            this.DialogFormat = DialogFormat.OkButton;
        }
    }
}
