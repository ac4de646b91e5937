namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// The exception that is thrown for a negative coordinates. 
  /// </summary>
  public sealed class NegativePositionCoordinatesException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="NegativePositionCoordinatesException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The message.</param>
    public NegativePositionCoordinatesException(NegativePositionCoordinatesMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
