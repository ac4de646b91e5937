using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical InterfaceElement from a technical InterfaceElement which is not existing anymore
  /// </summary>
  public class SelectionContainsDeadTechnicalInterfaceElementsMessage : RawMessage
  {
    /// <summary>
    /// Parameterless, so the missing technical interface elements are not identified, however many
    /// the selection holds.
    /// </summary>
    public SelectionContainsDeadTechnicalInterfaceElementsMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 053;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
