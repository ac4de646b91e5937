using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to set the alpha color of a DiagramCommentElement to a value not between 0 and 255
  /// </summary>
  public class InvalidAlphaValueMessage : RawMessage
  {
    /// <summary>
    /// The 0 to 255 range is not passed as a parameter here, unlike the zoom and text size
    /// messages.
    /// </summary>
    public InvalidAlphaValueMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 068;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
