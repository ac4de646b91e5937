using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the grid size is invalid.
    /// </summary>
    public class InvalidGridSizeMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InvalidGridSizeMessage"/>.
        /// </summary>
        /// <param name="minimum">The minimum grid size.</param>
        /// <param name="maximum">The maximum grid size.</param>
        public InvalidGridSizeMessage(double minimum, double maximum)
            : base(Core.Severity.Error)
        {
            // Code 33 under 101/400. Both bounds are passed as doubles and converted to text
            // below.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 33;
            this.DialogFormat = DialogFormat.OkDialog;
            // The minimum comes first, then the maximum. Both use current-culture formatting, so
            // 0.5 may appear as "0,5" where a comma is the decimal separator.
            this.AddParameter(minimum.ToString());
            this.AddParameter(maximum.ToString());
        }
    }
}
