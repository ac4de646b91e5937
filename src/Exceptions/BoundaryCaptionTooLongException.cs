namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region using directives

  using System;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion

    /// <summary>
    /// Exception that is thrown when the user tries to set a boundary caption
    /// with more than MaxLength characters.
    /// </summary>
  public sealed class BoundaryCaptionTooLongException : Exception
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="BoundaryCaptionTooLongException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">The corresponding message.</param>
    public BoundaryCaptionTooLongException(BoundaryCaptionTooLongMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
      // nothing to do here at the moment
    }

    #endregion
  }
}
