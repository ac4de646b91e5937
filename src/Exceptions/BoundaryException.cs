namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{

  #region using directives

    using torneTec.SystemDesk.Core.Exceptions;
  
  #endregion using directives

    /// <summary>
    /// The exception tha will be thrown if it occur some errors with the boundaries.
    /// </summary>
   public sealed class BoundaryException : BaseException
  {

    #region Construction

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
     /// <param name="message">The message text.</param>
    public BoundaryException(string message): base(message)
    {
    }

    #endregion Construction
  }
}
