namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// The exception that is going to thrown when the a port position is invalid.
  /// </summary>
  public sealed class InvalidPortPositionRatioException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidPortPositionRatioException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The message.</param>
    public InvalidPortPositionRatioException(InvalidPortPositionRatioMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
