using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to place a selection into a target which is not its proper owner
  /// </summary>
  public class SelectionCantBeCopiedToTargetMessage : RawMessage
  {
    /// <summary>
    /// Neither the selection nor the target is passed, so the message names no owner.
    /// </summary>
    public SelectionCantBeCopiedToTargetMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 048;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
