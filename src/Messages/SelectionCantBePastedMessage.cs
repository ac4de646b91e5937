using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when a selection can't be pasted from the ClipBoard due to its different graphical types
  /// </summary>
  public class SelectionCantBePastedMessage : RawMessage
  {
    /// <summary>
    /// Unlike the owner-without-type variant, this paste message takes no entity name.
    /// </summary>
    public SelectionCantBePastedMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 049;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
