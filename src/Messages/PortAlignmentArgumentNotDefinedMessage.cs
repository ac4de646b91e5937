using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to use an undefined port alignment while setting graphical properties if a DiagramConnection
  /// </summary>
  public class PortAlignmentArgumentNotDefinedMessage : RawMessage
  {
    /// <summary>
    /// The rejected alignment value is not added as a parameter. Only the fixed module numbers and
    /// code are set.
    /// </summary>
    public PortAlignmentArgumentNotDefinedMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 041;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
