using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to pass an empty SizeF as an argument
  /// </summary>
  public class SizeArgumentEmptyMessage : RawMessage
  {
    /// <summary>
    /// Takes no arguments, so no size values are added as parameters to this message.
    /// </summary>
    public SizeArgumentEmptyMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 061;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
