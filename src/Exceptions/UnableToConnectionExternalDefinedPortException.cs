using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs if the user tries to connect an port to an external defined port.
    /// </summary>
    public sealed class UnableToConnectionExternalDefinedPortException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="UnableToConnectionExternalDefinedPortException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs if the user tries to connect an port to an external defined port.
        /// </param>
        public UnableToConnectionExternalDefinedPortException(UnableToConnectionExternalDefinedPortMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // UnableToConnectionExternalDefinedPortException
    }
}
