namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Core.Exceptions;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion Using directives

  /// <summary>
  /// Exception for invalid grid size.
  /// </summary>
  public sealed class InvalidGridSizeException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidGridSizeException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding grid size message</param>
    public InvalidGridSizeException(InvalidGridSizeMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
