namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  ///  Object reference is not available.
  /// </summary>
  public sealed class ComponentObjectReferenceNotAvailableException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentObjectReferenceNotAvailableException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public ComponentObjectReferenceNotAvailableException(ComponentObjectReferenceNotAvailableMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion
  }
}
