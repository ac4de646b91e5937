namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// The exception that is going to thrown when the software components can't synchronized.
  /// </summary>
  public sealed class EntitySychronizationException : BaseException
  {

    #region Construction

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="message">The message text.</param>
    public EntitySychronizationException(string message): base(message)
    {
    }

    #endregion Construction
  }
}
