using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Encapsulates a <see cref="InfoMessage"/> for CompositionDiagram classes.
    /// </summary>
    internal class CompositionDiagramInfoMessage : InfoMessage
    {
        /// <summary>
        /// Constructor for the messages.
        /// </summary>
        internal CompositionDiagramInfoMessage()
        {
            // -1 is only a placeholder. Derived messages such as
            // ConnectedElementsAlreadyDisplayedInfoMessage overwrite it after this constructor has
            // run.
            this.ModuleName = "DiagramManager";
            this.MainModuleNumber = 94;
            this.SubModuleNumber = 200;
            this.MessageCode = -1;
        }
    }
}
