using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Messages
{
  /// <summary>
  /// system message signaled when trying to create a graphical entity from a technical entity which has no library entity descriptor
  /// </summary>
  public class SelectionContainsTechnicalEntitiesWithMissingLibraryTypeMessage : RawMessage
  {
    /// <summary>
    /// The affected technical entities are not passed in, so none of them is named by this message.
    /// </summary>
    public SelectionContainsTechnicalEntitiesWithMissingLibraryTypeMessage() : base(Severity.Error)
    {
      ModuleName = "Diagrams";
      MainModuleNumber = 101;
      SubModuleNumber = 400;
      MessageCode = 057;

      DialogFormat = DialogFormat.Simple;
    }
  }
}
