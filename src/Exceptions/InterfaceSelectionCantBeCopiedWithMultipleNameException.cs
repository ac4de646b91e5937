namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for interface selection can't be copied with multiple name.
  /// </summary>
  public sealed class InterfaceSelectionCantBeCopiedWithMultipleNameException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InterfaceSelectionCantBeCopiedWithMultipleNameException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public InterfaceSelectionCantBeCopiedWithMultipleNameException(InterfaceSelectionCantBeCopiedWithMultipleNameMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
