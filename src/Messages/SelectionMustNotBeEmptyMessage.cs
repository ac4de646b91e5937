using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to proceed with an empty selection array where a minimum of one selected entry is required
  /// </summary>
  public class SelectionMustNotBeEmptyMessage : RawMessage
  {
    /// <summary>
    /// Covers a non-null selection with zero entries. The null case has its own message, code 059.
    /// </summary>
    public SelectionMustNotBeEmptyMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 058;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
