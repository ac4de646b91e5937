namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for invalid component size.
  /// </summary>
  public sealed class InvalidComponentSizeException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidComponentSizeException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding exception message.</param>
    public InvalidComponentSizeException(InvalidComponentSizeMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
