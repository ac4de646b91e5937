using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message when trying to initialize a new instance of the <see cref="CompositionDiagram"/> 
    /// with a null argument.
    /// </summary>
    public class CompositionObjectOfCompositionDiagramIsNullMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="CompositionObjectOfCompositionDiagramIsNullMessage"/>.
        /// </summary>
        public CompositionObjectOfCompositionDiagramIsNullMessage()
            : base(Core.Severity.Error)
        {
            // Code 12 under 101/400. It is raised for a null argument and adds no parameter, so
            // its text is always the same.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 12;
            this.DialogFormat = DialogFormat.OkDialog;
        }
    }
}
