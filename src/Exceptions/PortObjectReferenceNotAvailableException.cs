namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for Port object with no reference.
  /// </summary>
  public sealed class PortObjectReferenceNotAvailableException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PortObjectReferenceNotAvailableException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding Port message.</param>
    public PortObjectReferenceNotAvailableException(PortObjectReferenceNotAvailableMessage correspondingMessage)
      : base(correspondingMessage.ToString())     
    {
    }
    #endregion Construction
  }
}
