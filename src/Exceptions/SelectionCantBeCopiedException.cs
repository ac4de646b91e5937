namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for selection can't be copied.
  /// </summary>
  public sealed class SelectionCantBeCopiedException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectionCantBeCopiedException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public SelectionCantBeCopiedException(SelectionCantBeCopiedMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion
  }
}
