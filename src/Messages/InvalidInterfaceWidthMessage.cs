using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the interface width is invalid.
    /// </summary>
    public class InvalidInterfaceWidthMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InvalidInterfaceWidthMessage"/>.
        /// </summary>
        /// <param name="minimum">The minimum value.</param>
        /// <param name="maximum">The maximum value.</param>
        public InvalidInterfaceWidthMessage(double minimum, double maximum)
            : base(Core.Severity.Error)
        {
            // Code 34 under 101/400. Both bounds are passed as doubles and converted to text
            // below.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 34;
            this.DialogFormat = DialogFormat.OkDialog;
            // The minimum comes first, then the maximum. Both use current-culture formatting, so
            // 2.5 may appear as "2,5" where a comma is the decimal separator.
            this.AddParameter(minimum.ToString());
            this.AddParameter(maximum.ToString());
        }
    }
}
