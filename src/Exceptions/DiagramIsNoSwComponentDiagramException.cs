namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for diagram is an no SwComponentDiagram.
  /// </summary>
  public sealed class DiagramIsNoSwComponentDiagramException : BaseException
  {
      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
      /// <param name="correspondingMessage">Corresponding exception message.</param>    
      public DiagramIsNoSwComponentDiagramException(DiagramIsNoSwComponentDiagramMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }
  }
}
