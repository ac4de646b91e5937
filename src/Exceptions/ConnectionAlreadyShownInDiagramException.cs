namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for connection is alreay displayed in diagram.
  /// </summary>
  public sealed class ConnectionAlreadyShownInDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionAlreadyShownInDiagramException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding diagram message.</param>
    public ConnectionAlreadyShownInDiagramException(ConnectionAlreadyShownInDiagramMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
