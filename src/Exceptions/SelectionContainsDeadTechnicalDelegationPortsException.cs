using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains dead technical delegation ports.
    /// </summary>
    public sealed class SelectionContainsDeadTechnicalDelegationPortsException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsDeadTechnicalDelegationPortsException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains dead technical delegation ports.
        /// </param>
        public SelectionContainsDeadTechnicalDelegationPortsException(SelectionContainsDeadTechnicalDelegationPortsMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsDeadTechnicalDelegationPortsException
    }
}
