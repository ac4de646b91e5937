namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Messages;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for diagram is an not CompositionDiagram.
  /// </summary>
  public sealed class DiagramIsNoCompositionDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramIsNoCompositionDiagramException"/> class.
    /// </summary>
    /// <param name="correspondingMessage">Corresponding CompositionDiagram message.</param>
    public DiagramIsNoCompositionDiagramException(DiagramIsNoCompositionDiagramMessage correspondingMessage)
      : base(correspondingMessage.ToString())
    {
    }
    #endregion Construction
  }
}
