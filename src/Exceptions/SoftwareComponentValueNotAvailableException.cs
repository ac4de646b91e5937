using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the object reference of a <see cref="SoftwareComponentBoundaryDiagram"/>is not availabe.
    /// </summary>
    public sealed class SoftwareComponentValueNotAvailableException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SoftwareComponentValueNotAvailableException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the object reference of a <see cref="SoftwareComponentBoundaryDiagram"/>is not availabe.
        /// </param>
        public SoftwareComponentValueNotAvailableException(SoftwareComponentValueNotAvailableMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SoftwareComponentValueNotAvailableException
    }
}
