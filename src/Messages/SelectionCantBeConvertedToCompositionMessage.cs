using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a composition diagram from a selection which can't be the diagram content due to its different graphical types
  /// </summary>
  public class SelectionCantBeConvertedToCompositionMessage : RawMessage
  {
    /// <summary>
    /// The conflicting graphical types are not passed in, so the message does not list which
    /// elements caused it.
    /// </summary>
    public SelectionCantBeConvertedToCompositionMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 046;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
