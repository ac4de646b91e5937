namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Core.Exceptions;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion Using directives

  /// <summary>
  /// Carries the composition-is-null message as its text. The constructor calls ToString on the
  /// message, so passing null throws NullReferenceException before this exception exists.
  /// </summary>
  public sealed class CompositionObjectOfCompositionDiagramIsNullException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionObjectOfCompositionDiagramIsNullException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public CompositionObjectOfCompositionDiagramIsNullException(CompositionObjectOfCompositionDiagramIsNullMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
