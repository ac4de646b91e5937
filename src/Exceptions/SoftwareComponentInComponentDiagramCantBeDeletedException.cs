using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the software component inside of a component diagram cant be deleted.
    /// </summary>
    public sealed class SoftwareComponentInComponentDiagramCantBeDeletedException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SoftwareComponentInComponentDiagramCantBeDeletedException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the software component inside of a component diagram cant be deleted.
        /// </param>
        public SoftwareComponentInComponentDiagramCantBeDeletedException(SoftwareComponentInComponentDiagramCantBeDeletedMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SoftwareComponentInComponentDiagramCantBeDeletedException
    }
}
