namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception fro interface element selection can't be copied with multiple name.
  /// </summary>
  public sealed class InterfaceElementSelectionCantBeCopiedWithMultipleNameException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InterfaceElementSelectionCantBeCopiedWithMultipleNameException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public InterfaceElementSelectionCantBeCopiedWithMultipleNameException(InterfaceElementSelectionCantBeCopiedWithMultipleNameMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion
  }
}
