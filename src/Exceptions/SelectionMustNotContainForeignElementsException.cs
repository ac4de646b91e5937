using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection must not contain foreign elements.
    /// </summary>
    public sealed class SelectionMustNotContainForeignElementsException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionMustNotContainForeignElementsException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection must not contain foreign elements.
        /// </param>
        public SelectionMustNotContainForeignElementsException(SelectionMustNotContainForeignElementsMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionMustNotContainForeignElementsException
    }
}
