using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains dead technical interfaces.
    /// </summary>
    public sealed class SelectionContainsDeadTechnicalInterfacesException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsDeadTechnicalInterfacesException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains dead technical interfaces.
        /// </param>
        public SelectionContainsDeadTechnicalInterfacesException(SelectionContainsDeadTechnicalInterfacesMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsDeadTechnicalInterfacesException
    }
}
