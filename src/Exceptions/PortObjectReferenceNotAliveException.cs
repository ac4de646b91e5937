namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for Port object no more Alive.
  /// </summary>
  public sealed class PortObjectReferenceNotAliveException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PortObjectReferenceNotAliveException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding Port message.</param>
    public PortObjectReferenceNotAliveException(PortObjectReferenceNotAliveMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }
    #endregion Construction
  }
}
