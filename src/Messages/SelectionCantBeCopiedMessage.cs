using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to copy a selection which can't be copied due to its different graphical types
  /// </summary>
  public class SelectionCantBeCopiedMessage : RawMessage
  {
    public SelectionCantBeCopiedMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // Codes 047, 048 and 049 cover copy, copy-to-target and paste of a selection, all read as
      // decimal.
      MessageCode = 047;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
