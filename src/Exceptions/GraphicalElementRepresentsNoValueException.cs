namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using System;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion Using directives

  /// <summary> 
  /// Exception that is thrown if a graphical element doesn't have any value (i.e port don't have a position) .
  /// </summary>
  public sealed class GraphicalElementRepresentsNoValueException : Exception
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicalElementRepresentsNoValueException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public GraphicalElementRepresentsNoValueException(GraphicalElementRepresentsNoValueMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion
  }
}
