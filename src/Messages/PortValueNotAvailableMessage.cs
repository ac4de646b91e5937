using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to access a not existing PortValue of a TechnicalElement of a DiagramPort 
  /// </summary>
  public class PortValueNotAvailableMessage : RawMessage
  {
    public PortValueNotAvailableMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // Read as decimal 44. With MainModuleNumber 101 and SubModuleNumber 400, this code
      // identifies the message.
      MessageCode = 044;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
