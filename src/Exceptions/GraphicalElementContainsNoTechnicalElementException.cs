namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives


  /// <summary>
  /// Exception for graphical element contains no technical element.
  /// </summary>
  public sealed class GraphicalElementContainsNoTechnicalElementException : BaseException
  {
      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
      /// <param name="message">Corresponding exception message.</param> 
      public GraphicalElementContainsNoTechnicalElementException(GraphicalElementContainsNoTechnicalElementMessage message): base(message.ToString())
    {
    }
  }
}
