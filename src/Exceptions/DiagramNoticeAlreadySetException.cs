namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion using directives

  /// <summary>
  /// The exception that is going to throw when the user try to set an new notice
  /// text to diagram, but it already exist a text notice on boundary.
  /// </summary>
  public sealed class DiagramNoticeAlreadySetException : BaseException
  {
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding exception message.</param>  
    public DiagramNoticeAlreadySetException(DiagramNoticeAlreadySetMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

  }
}
