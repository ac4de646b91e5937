using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the size argument is empty.
    /// </summary>
    public sealed class SizeArgumentEmptyException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SizeArgumentEmptyException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the size argument is empty.
        /// </param>
        public SizeArgumentEmptyException(SizeArgumentEmptyMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SizeArgumentEmptyException
    }
}
