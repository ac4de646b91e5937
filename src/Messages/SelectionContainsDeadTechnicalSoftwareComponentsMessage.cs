using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical SoftwareComponent from a technical SoftwareComponent which is not existing anymore
  /// </summary>
  public class SelectionContainsDeadTechnicalSoftwareComponentsMessage : RawMessage
  {
    /// <summary>
    /// Like the other dead-element messages, it has Error severity and Simple dialog format and
    /// takes no parameters.
    /// </summary>
    public SelectionContainsDeadTechnicalSoftwareComponentsMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 055;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
