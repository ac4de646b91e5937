using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to copy a selection into an owner whose entity descriptor has no assigned type
  /// </summary>
  public class SelectionCantBePastedToOwnerWithoutTypeMessage : RawMessage
  {
    public SelectionCantBePastedToOwnerWithoutTypeMessage(string entity) : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 050;

      DialogFormat = DialogFormat.Simple;

      // The entity text is added as given, with no null or empty check here. It is the only
      // parameter.
      AddParameter(entity); 
    }
  }
}
