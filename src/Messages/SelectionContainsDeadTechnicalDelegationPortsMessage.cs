using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical DelegationPort from a technical DelegationPort which is not existing anymore
  /// </summary>
  public class SelectionContainsDeadTechnicalDelegationPortsMessage : RawMessage
  {
    /// <summary>
    /// No count or names of the dead ports are passed, so the message is the same for any number of
    /// them.
    /// </summary>
    public SelectionContainsDeadTechnicalDelegationPortsMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 052;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
