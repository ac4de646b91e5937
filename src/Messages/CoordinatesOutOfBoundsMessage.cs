using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
    /// <summary>
    /// Use this message if diagram coordinates are out of allowed boundaries.
    /// </summary>
    public class CoordinatesOutOfBoundsMessage : RawMessage
    {
        /// <summary>
        /// Constructs a <see cref="CoordinatesOutOfBoundsMessage"/>.
        /// </summary>
        /// <param name="maximumDiagramCoordinate">The maximum coordinate.</param>
        public CoordinatesOutOfBoundsMessage(double maximumDiagramCoordinate)
            : base(Core.Severity.Error)
        {
            // Code 18 under 101/400.
            this.ModuleName = "Diagrams";
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 400;
            this.MessageCode = 18;
            this.DialogFormat = DialogFormat.OkDialog;
            // The limit is formatted with the current culture, so 1000.5 may read as "1000,5"
            // where a comma is the decimal separator.
            this.AddParameter(maximumDiagramCoordinate.ToString());
        }
    }
}
