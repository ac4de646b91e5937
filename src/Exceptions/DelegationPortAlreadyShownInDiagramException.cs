namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for already shown delegation port.
  /// </summary>
  public sealed class DelegationPortAlreadyShownInDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegationPortAlreadyShownInDiagramException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding diagram message.</param>
    public DelegationPortAlreadyShownInDiagramException(DelegationPortAlreadyShownInDiagramMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
