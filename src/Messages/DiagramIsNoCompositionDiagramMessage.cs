using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when a copy operation contains composition elements which are not supported within a target software component diagram
  /// </summary>
  public class DiagramIsNoCompositionDiagramMessage : RawMessage
  {
    /// <summary>
    /// Takes no arguments, so the message carries no parameters and every field is fixed by this
    /// constructor.
    /// </summary>
    public DiagramIsNoCompositionDiagramMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      // Read as decimal 70. Only this code differs from the other Diagrams messages, which all
      // share 101 and 400.
      MessageCode = 070;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
