using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message when trying to initialize a new instance of the <see cref="ComponentInComponentDiagram"/>  with a null argument.
    /// </summary>
    public class ComponentObjectInComponentDiagramIsNullMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="ComponentObjectInComponentDiagramIsNullMessage"/>.
        /// </summary>
        public ComponentObjectInComponentDiagramIsNullMessage()
            : base(Core.Severity.Error)
        {
            // Code 9 under 101/400. It is raised for a null constructor argument and carries no
            // parameter naming that argument.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 9;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
