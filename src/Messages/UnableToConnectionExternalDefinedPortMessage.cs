using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a connection to an external defined port
  /// </summary>
  public class UnableToConnectionExternalDefinedPortMessage : RawMessage
  {
    public UnableToConnectionExternalDefinedPortMessage(string port) : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 065;

      DialogFormat = DialogFormat.Simple;

      // The port text is added unchanged, with no null or empty check. It is the sole parameter.
      AddParameter(port); 
    }
  }
}
