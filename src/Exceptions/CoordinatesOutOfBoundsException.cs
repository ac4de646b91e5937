namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Core.Exceptions;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion Using directives

  /// <summary>
  /// The exception that is thrown for coordinates out of bounds. 
  /// </summary>
  public sealed class CoordinatesOutOfBoundsException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CoordinatesOutOfBoundsException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The message.</param>
    public CoordinatesOutOfBoundsException(CoordinatesOutOfBoundsMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
