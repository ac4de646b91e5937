namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives   

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for interface object have no reference.
  /// </summary>
  public sealed class InterfaceObjectReferenceNotAvailableException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InterfaceObjectReferenceNotAvailableException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding exception message.</param>
    public InterfaceObjectReferenceNotAvailableException(InterfaceObjectReferenceNotAvailableMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
