using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to set the size of a DiagramTextElement to an invalid value (not between the minimum and maximum size of the element)
  /// </summary>
  public class InvalidTextElementSizeMessage : RawMessage
  {
    public InvalidTextElementSizeMessage(double minimumWidth, double minimumHeight, double maximumWidth, double maximumHeight) : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 036;

      DialogFormat = DialogFormat.Simple;

      // double.ToString() uses the current culture, so 12.5 may appear as "12,5". The four values
      // are added in signature order, minimum before maximum.
      AddParameter(minimumWidth.ToString()); 
      AddParameter(minimumHeight.ToString());
      AddParameter(maximumWidth.ToString());
      AddParameter(maximumHeight.ToString());
    }
  }
}
