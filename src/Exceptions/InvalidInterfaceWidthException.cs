namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives


  /// <summary>
  /// The exception that is going to thrown if the user try to change the interface width of an interface,
  /// but it is an invalid width value.
  /// </summary>
  public sealed class InvalidInterfaceWidthException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidInterfaceWidthException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The message.</param>
    public InvalidInterfaceWidthException(InvalidInterfaceWidthMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
