namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for cannot collapse interface without interface element.
  /// </summary>
  public sealed class CannotCollapseInterfaceWithoutInterfaceElementsException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CannotCollapseInterfaceWithoutInterfaceElementsException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The message.</param>
    public CannotCollapseInterfaceWithoutInterfaceElementsException(CannotCollapseInterfaceWithoutInterfaceElementsMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
