using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the graphical element does not represent a valid value.
    /// </summary>
    public class GraphicalElementRepresentsNoValueMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="GraphicalElementRepresentsNoValueMessage"/>.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public GraphicalElementRepresentsNoValueMessage(string entity)
            : base(Core.Severity.Warning)
        {
            // Unlike its 101/400 siblings this one is a Warning, not an Error. Its code is 25.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 25;
            this.DialogFormat = DialogFormat.OkDialog;
            // The entity text is the only parameter.
            this.AddParameter(entity);
        }
    }
}
