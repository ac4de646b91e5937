using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the <see cref="BoundaryLabel.Caption"/> gets to long.
    /// </summary>
    public class BoundaryCaptionTooLongMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="BoundaryCaptionTooLongMessage"/>.
        /// </summary>
        /// <param name="maxLength">The maximum length the <see cref="BoundaryLabel.Caption"/> can have.</param>
        public BoundaryCaptionTooLongMessage(int maxLength)
            : base(Core.Severity.Error)
        {
            // Module 101/400 is shared with the other Diagrams messages, and code 4 is what tells
            // this one apart.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 4;
            this.DialogFormat = DialogFormat.OkDialog;
            // The limit is turned into text with the current culture's number format.
            this.AddParameter(maxLength.ToString());
        }
    }
}
