namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Properties;

  #endregion Using directives

  /// <summary>
  /// Raised when a composition diagram bitmap cannot be created. The name is inserted into the
  /// text, so "Main" gives "Can not create a bitmap for the Main diagram".
  /// </summary>
  internal class GenerateCompositionDiagramBitmapException : CompositionDiagramBaseException
  {
    #region Construction

    /// <summary>
    /// Text of the exception.
    /// </summary>
    private const string exceptionText = "Can not create a bitmap for the {0} diagram";

    /// <summary>
    /// Initializes a new instance of the <see cref="GenerateCompositionDiagramBitmapException"/> class.
    /// </summary>
    /// <param name="diagramName">The corresponding message.</param>
    internal GenerateCompositionDiagramBitmapException(string diagramName)
        : base(string.Format(exceptionText, diagramName))
    {
    }

    #endregion

  }
}
