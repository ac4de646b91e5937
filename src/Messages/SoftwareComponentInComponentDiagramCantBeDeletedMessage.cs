using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to remove a graphical component which represents an SwCompontent within a composition diagram
  /// </summary>
  public class SoftwareComponentInComponentDiagramCantBeDeletedMessage : RawMessage
  {
    /// <summary>
    /// The component name is not passed, so the message does not identify which software component
    /// could not be removed.
    /// </summary>
    public SoftwareComponentInComponentDiagramCantBeDeletedMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 062;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
