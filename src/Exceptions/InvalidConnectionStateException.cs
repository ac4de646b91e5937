namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Properties;

  #endregion Using directives

  /// <summary>
  /// Exception for Invalid Connection State.
  /// </summary>
  internal class InvalidConnectionStateException : CompositionDiagramBaseException
  {
      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
    internal InvalidConnectionStateException()
      : base(CompositionDiagramResources.InvalidConnectionState)
    {
    }
  }
}
