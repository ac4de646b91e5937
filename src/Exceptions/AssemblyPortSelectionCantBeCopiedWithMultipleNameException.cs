namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion

  /// <summary>
  /// Exception for assembly port selection can't be copied with multiple name.
  /// </summary>
  public sealed class AssemblyPortSelectionCantBeCopiedWithMultipleNameException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyPortSelectionCantBeCopiedWithMultipleNameException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public AssemblyPortSelectionCantBeCopiedWithMultipleNameException(AssemblyPortSelectionCantBeCopiedWithMultipleNameMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion
  }
}
