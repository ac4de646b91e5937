using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;

namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    /// <summary>
    /// Defines an exception which informs that the selection contains technical entities with missing library type.
    /// </summary>
    public sealed class SelectionContainsTechnicalEntitiesWithMissingLibraryTypeException : BaseException
    {
        /// <summary>
        /// Constructs a <see cref="SelectionContainsTechnicalEntitiesWithMissingLibraryTypeException"/>.
        /// </summary>
        /// <param name="correspondingMessage">
        /// The message which informs that the selection contains technical entities with missing library type.
        /// </param>
        public SelectionContainsTechnicalEntitiesWithMissingLibraryTypeException(SelectionContainsTechnicalEntitiesWithMissingLibraryTypeMessage correspondingMessage)
            : base(correspondingMessage.ToString())
        { ; }
        // SelectionContainsTechnicalEntitiesWithMissingLibraryTypeException
    }
}
