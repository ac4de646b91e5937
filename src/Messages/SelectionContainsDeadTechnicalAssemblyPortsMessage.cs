using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical AssemblyPort from a technical AssemblyPort which is not existing anymore
  /// </summary>
  public class SelectionContainsDeadTechnicalAssemblyPortsMessage : RawMessage
  {
    public SelectionContainsDeadTechnicalAssemblyPortsMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // The dead-element messages use consecutive codes 051 to 056, one per element kind. This one
      // is 51.
      MessageCode = 051;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
