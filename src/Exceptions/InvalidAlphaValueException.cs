namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for invalid alpha value.
  /// </summary>
  public sealed class InvalidAlphaValueException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidAlphaValueException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding invalid alpha value message.</param>
    public InvalidAlphaValueException(InvalidAlphaValueMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
