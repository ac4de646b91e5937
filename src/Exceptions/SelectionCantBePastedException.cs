using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs why selection cannot be pasted at the target.
    /// </summary>
    public sealed class SelectionCantBePastedException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionCantBePastedException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs why selection cannot be pasted at the target.
        /// </param>
        public SelectionCantBePastedException(SelectionCantBePastedMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionCantBePastedException
    }
}
