using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when a copy operation contains software component elements which are not supported within a target composition diagram
  /// </summary>
  public class DiagramIsNoSwComponentDiagramMessage : RawMessage
  {
    public DiagramIsNoSwComponentDiagramMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 071;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
