namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion using directives

  /// <summary>
  ///  Object reference is not available.
  /// </summary>
  public sealed class BoundaryElementObjectReferenceNotAvailableException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="BoundaryElementObjectReferenceNotAvailableException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public BoundaryElementObjectReferenceNotAvailableException(BoundaryElementObjectReferenceNotAvailableMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion

  }
}
