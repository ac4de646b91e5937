namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for selection can't be converted to composition.
  /// </summary>
  public sealed class SelectionCantBeConvertedToCompositionException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionCantBeConvertedToCompositionException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding exception message.</param>
    public SelectionCantBeConvertedToCompositionException(SelectionCantBeConvertedToCompositionMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
