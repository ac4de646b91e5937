namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for already shown interface in diagram.
  /// </summary>
  public sealed class InterfaceAlreadyShownInDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InterfaceAlreadyShownInDiagramException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding diagram message.</param>
    public InterfaceAlreadyShownInDiagramException(InterfaceAlreadyShownInDiagramMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
