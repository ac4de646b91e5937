namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
    #region using directives

    using torneTec.SystemDesk.Components.DiagramManager.Messages;
    using torneTec.SystemDesk.Core.Exceptions;
  
    #endregion using directives

    /// <summary>
  /// Exception for the owner or parameter is Null.
  /// </summary>
  public sealed class OwnerMustNotBeNullException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="correspondingMessage">Exception message for user.</param>
    public OwnerMustNotBeNullException(OwnerMustNotBeNullMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion Construction
  }
}
