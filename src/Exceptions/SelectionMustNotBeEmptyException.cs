using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection must not be empty.
    /// </summary>
    public sealed class SelectionMustNotBeEmptyException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionMustNotBeEmptyException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection must not be empty.
        /// </param>
        public SelectionMustNotBeEmptyException(SelectionMustNotBeEmptyMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionMustNotBeEmptyException
    }
}
