using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to issue a command with an empty (null) selection
  /// </summary>
  public class SelectionMustNotBeNullMessage : RawMessage
  {
    public SelectionMustNotBeNullMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // 059 follows the empty-selection code 058. Both are decimal despite the leading zero.
      MessageCode = 059;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
