namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for port alignment argument is not defined.
  /// </summary>
  public sealed class PortAlignmentArgumentNotDefinedException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="PortAlignmentArgumentNotDefinedException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding ports message.</param>
    public PortAlignmentArgumentNotDefinedException(PortAlignmentArgumentNotDefinedMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }
    #endregion Construction
  }
}
