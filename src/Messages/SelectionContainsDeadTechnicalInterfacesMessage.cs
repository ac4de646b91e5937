using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical Interface from a technical Interface which is not existing anymore
  /// </summary>
  public class SelectionContainsDeadTechnicalInterfacesMessage : RawMessage
  {
    public SelectionContainsDeadTechnicalInterfacesMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // Decimal 54 despite the leading zero. It sits between the interface element code (053) and
      // the software component code (055).
      MessageCode = 054;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
