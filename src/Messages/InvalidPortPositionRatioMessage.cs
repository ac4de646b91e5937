using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to set the port position ratio of a DiagramPort to an invalid value (not between 0 and 1) 
  /// </summary>
  public class InvalidPortPositionRatioMessage : RawMessage
  {
    public InvalidPortPositionRatioMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // 035 is read as decimal 35, because a leading zero has no octal meaning in C#.
      MessageCode = 035;

      DialogFormat = DialogFormat.Simple; 
    }
  }
}
