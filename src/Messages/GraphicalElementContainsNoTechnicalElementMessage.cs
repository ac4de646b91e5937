using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical element from a selection which has no technical owner like a non existsting assembly
  /// </summary>
  public class GraphicalElementContainsNoTechnicalElementMessage : RawMessage
  {
    public GraphicalElementContainsNoTechnicalElementMessage(string graphicalElement) : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 066;

      DialogFormat = DialogFormat.Simple;

      // The name is passed through unchanged, with no null or empty check here. It is this
      // message's only parameter.
      AddParameter(graphicalElement); 
    }
  }
}
