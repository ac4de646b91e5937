using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if the size of a boundary diagram is invalid.
    /// </summary>
    public class InvalidBoundarySizeMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="InvalidBoundarySizeMessage"/>.
        /// </summary>
        /// <param name="minWidth">The minimum width.</param>
        /// <param name="minHeight">The minimum height.</param>
        /// <param name="maxWidth">The maximum width.</param>
        /// <param name="maxHeight">The maximum height.</param>
        public InvalidBoundarySizeMessage(double minWidth, double minHeight, double maxWidth, double maxHeight)
            : base(Core.Severity.Error)
        {
            // Code 31 under 101/400, the boundary counterpart of code 32 for component sizes.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 31;
            this.DialogFormat = DialogFormat.OkDialog;
            // The four bounds are added as minimum width, minimum height, maximum width, then
            // maximum height, and must keep that order. Each uses current-culture formatting, so
            // 12.5 may appear as "12,5".
            this.AddParameter(minWidth.ToString());
            this.AddParameter(minHeight.ToString());
            this.AddParameter(maxWidth.ToString());
            this.AddParameter(maxHeight.ToString());
        }
    }
}
