namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for invalid text element size.
  /// </summary>
  public sealed class InvalidTextElementSizeException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidTextElementSizeException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public InvalidTextElementSizeException(InvalidTextElementSizeMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion
  }
}
