using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains dead technical interface elements.
    /// </summary>
    public sealed class SelectionContainsDeadTechnicalInterfaceElementsException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsDeadTechnicalInterfaceElementsException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains dead technical interface elements.
        /// </param>
        public SelectionContainsDeadTechnicalInterfaceElementsException(SelectionContainsDeadTechnicalInterfaceElementsMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsDeadTechnicalInterfaceElementsException
    }
}
