using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to access a non existing SoftwareComponentValue referenced by a DiagramSoftwareComponent
  /// </summary>
  public class SoftwareComponentValueNotAvailableMessage : RawMessage
  {
    public SoftwareComponentValueNotAvailableMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // Read as decimal 63. Together with 101 and 400, it tells this message apart from the rest.
      MessageCode = 063;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
