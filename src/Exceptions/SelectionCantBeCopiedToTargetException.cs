using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs why selection cannot be copied to the target.
    /// </summary>
    public sealed class SelectionCantBeCopiedToTargetException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionCantBeCopiedToTargetException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs why selection cannot be copied to the target.
        /// </param>
        public SelectionCantBeCopiedToTargetException(SelectionCantBeCopiedToTargetMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionCantBeCopiedToTargetException
    }
}
