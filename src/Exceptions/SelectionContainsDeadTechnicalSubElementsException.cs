using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains dead technical sub elements.
    /// </summary>
    public sealed class SelectionContainsDeadTechnicalSubElementsException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsDeadTechnicalSubElementsException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains dead technical sub elements.
        /// </param>
        public SelectionContainsDeadTechnicalSubElementsException(SelectionContainsDeadTechnicalSubElementsMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsDeadTechnicalSubElementsException
    }
}
