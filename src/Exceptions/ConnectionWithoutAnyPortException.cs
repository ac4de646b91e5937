namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for connection without any port.
  /// </summary>
  public sealed class ConnectionWithoutAnyPortException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionWithoutAnyPortException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding exception message.</param>
    public ConnectionWithoutAnyPortException(ConnectionWithoutAnyPortMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
