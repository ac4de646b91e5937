using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to use a dead object reference of a DiagramPort
  /// </summary>
  public class PortObjectReferenceNotAliveMessage : RawMessage
  {
    public PortObjectReferenceNotAliveMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // 042 is decimal 42. The "not alive" (042) and "not available" (043) messages use
      // consecutive codes.
      MessageCode = 042;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
