using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to issue a command with a selection that contains foreign elements
  /// </summary>
  public class SelectionMustNotContainForeignElementsMessage : RawMessage
  {
    /// <summary>
    /// The foreign elements are not added as parameters, so the message does not say which ones
    /// they are.
    /// </summary>
    public SelectionMustNotContainForeignElementsMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 060;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
