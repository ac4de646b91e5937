using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains dead technical assemly ports.
    /// </summary>
    public sealed class SelectionContainsDeadTechnicalAssemblyPortsException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsDeadTechnicalAssemblyPortsException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains dead technical assemlby ports.
        /// </param>
        public SelectionContainsDeadTechnicalAssemblyPortsException(SelectionContainsDeadTechnicalAssemblyPortsMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsDeadTechnicalAssemblyPortsException
    }
}
