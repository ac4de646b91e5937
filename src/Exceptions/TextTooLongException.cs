using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    #region Class TextTooLongException

    /// <summary>
    /// Defines an exception which informs that the text is too long.
    /// </summary>
    public sealed class TextTooLongException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="TextTooLongException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the text is too long.
        /// </param>
        public TextTooLongException(TextTooLongMessage correspondingMessage) 
            : base(correspondingMessage.ToString())
        { /* default implementation */ }
    } // End of public sealed class TextTooLongException : BaseException

    #endregion Class TextTooLongException
} // End of namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
