using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection must not be null.
    /// </summary>
    public sealed class SelectionMustNotBeNullException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionMustNotBeNullException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection must not be null.
        /// </param>
        public SelectionMustNotBeNullException(SelectionMustNotBeNullMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionMustNotBeNullException
    }
}
