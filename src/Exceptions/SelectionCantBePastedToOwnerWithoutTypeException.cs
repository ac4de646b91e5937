using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs why selection cannot be pasted to owner without type.
    /// </summary>
    public sealed class SelectionCantBePastedToOwnerWithoutTypeException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionCantBePastedToOwnerWithoutTypeException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs why selection cannot be pasted to the owner without type.
        /// </param>
        public SelectionCantBePastedToOwnerWithoutTypeException(SelectionCantBePastedToOwnerWithoutTypeMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionCantBePastedToOwnerWithoutTypeException
    }
}
