using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to retrieve a not existing object reference of a DiagramPort
  /// </summary>
  public class PortObjectReferenceNotAvailableMessage : RawMessage
  {
    /// <summary>
    /// Parameterless like its "not alive" counterpart, so the port itself is not identified by any
    /// parameter.
    /// </summary>
    public PortObjectReferenceNotAvailableMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 043;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
