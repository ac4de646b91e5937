using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to directly connect two DiagramPorts without a graphical owner
  /// </summary>
  public class OwnerMustNotBeNullMessage : RawMessage
  {
    /// <summary>
    /// Takes no arguments, so neither of the two ports involved is identified by this message.
    /// </summary>
    public OwnerMustNotBeNullMessage()
      : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 040;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
