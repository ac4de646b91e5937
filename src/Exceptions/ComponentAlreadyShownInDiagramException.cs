namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for already shown component.
  /// </summary>
  public sealed class ComponentAlreadyShownInDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentAlreadyShownInDiagramException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding diagram message.</param>
    public ComponentAlreadyShownInDiagramException(ComponentAlreadyShownInDiagramMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
