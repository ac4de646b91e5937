using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to position a text that exceeds the maximum number of characters into a TextElemnt
  /// </summary>
  public class TextTooLongMessage : RawMessage
  {
    public TextTooLongMessage(int maximumLength) : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 064;

      DialogFormat = DialogFormat.Simple;

      // The limit is converted to text with the current culture. The actual text length is not
      // reported.
      AddParameter(maximumLength.ToString()); 
    }
  }
}
