using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// error message signaled when trying to collapse an interface without interface elements
  /// </summary>
  public class CannotCollapseInterfaceWithoutInterfaceElementsMessage : RawMessage
  {
    public CannotCollapseInterfaceWithoutInterfaceElementsMessage()
      : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // The leading zero does not make this octal in C#, so 069 is decimal 69, the code under
      // 101/400.
      MessageCode = 069;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
