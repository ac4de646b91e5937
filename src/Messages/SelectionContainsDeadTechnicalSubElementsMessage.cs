using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical SubElement from a technical SubElement which is not existing anymore
  /// </summary>
  public class SelectionContainsDeadTechnicalSubElementsMessage : RawMessage
  {
    public SelectionContainsDeadTechnicalSubElementsMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // 056 closes the run of dead-element codes that starts at 051 with assembly ports.
      MessageCode = 056;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
