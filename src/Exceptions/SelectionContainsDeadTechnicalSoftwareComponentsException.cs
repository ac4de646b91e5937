using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains dead technical software components.
    /// </summary>
    public sealed class SelectionContainsDeadTechnicalSoftwareComponentsException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsDeadTechnicalSoftwareComponentsException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains dead technical software components.
        /// </param>
        public SelectionContainsDeadTechnicalSoftwareComponentsException(SelectionContainsDeadTechnicalSoftwareComponentsMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsDeadTechnicalSoftwareComponentsException
    }
}
