namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion using directives

  /// <summary>
  ///  Object reference is no more alive.
  /// </summary>
  public sealed class BoundaryObjectReferenceNotAliveException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="BoundaryObjectReferenceNotAliveException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public BoundaryObjectReferenceNotAliveException(BoundaryObjectReferenceNotAliveMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion

  }
}
