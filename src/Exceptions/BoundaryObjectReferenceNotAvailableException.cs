namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion using directives

  /// <summary>
  ///  Object reference is not available.
  /// </summary>
  public sealed class BoundaryObjectReferenceNotAvailableException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="BoundaryObjectReferenceNotAvailableException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public BoundaryObjectReferenceNotAvailableException(BoundaryObjectReferenceNotAvailableMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion

  }
}
