namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using System;
  using torneTec.SystemDesk.Core.Exceptions;
  using torneTec.SystemDesk.Components.DiagramManager.Messages;

  #endregion Using directives

  /// <summary>
  /// Exception for Component object in diagram is null.
  /// </summary>
  public sealed class ComponentObjectInComponentDiagramIsNullException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentObjectInComponentDiagramIsNullException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Message for user.</param>
    public ComponentObjectInComponentDiagramIsNullException(ComponentObjectInComponentDiagramIsNullMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }

    #endregion Construction
  }
}
