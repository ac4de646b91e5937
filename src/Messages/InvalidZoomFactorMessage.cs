using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to set the zoom factor of a Diagram to an invalid value (not between the minimum and maximum zoom factor)
  /// </summary>
  public class InvalidZoomFactorMessage : RawMessage
  {
    public InvalidZoomFactorMessage(double minimum, double maximum)
      : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 037;

      DialogFormat = DialogFormat.Simple;

      // Minimum comes before maximum. Both use the current culture, so a bound of 0.25 may read
      // "0,25" in some locales.
      AddParameter(minimum.ToString()); 
      AddParameter(maximum.ToString());
    }
  }
}
