namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Core.Exceptions;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion Using directives

  /// <summary>
  /// Exception for invalid zoom factor.
  /// </summary>
  public sealed class InvalidZoomFactorException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidZoomFactorException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding zoom factor message</param>
    public InvalidZoomFactorException(InvalidZoomFactorMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
