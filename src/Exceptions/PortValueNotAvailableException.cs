namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception that is thrown wehn no value for port is available.
  /// </summary>
  public sealed class PortValueNotAvailableException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PortValueNotAvailableException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public PortValueNotAvailableException(PortValueNotAvailableMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
