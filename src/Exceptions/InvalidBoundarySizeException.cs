namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for invalid boundary size.
  /// </summary>
  public sealed class InvalidBoundarySizeException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidBoundarySizeException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding exception message.</param>
    public InvalidBoundarySizeException(InvalidBoundarySizeMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
