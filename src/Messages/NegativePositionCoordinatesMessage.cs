using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to store a DiagramElement at a position with negative coordinates
  /// </summary>
  public class NegativePositionCoordinatesMessage : RawMessage
  {
    /// <summary>
    /// No coordinates are passed, so the offending position is not part of the message.
    /// </summary>
    public NegativePositionCoordinatesMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 038;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
