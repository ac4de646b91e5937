namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Properties;

  #endregion Using directives

  /// <summary>
  /// Raised when a composition diagram cannot be created. The passed name fills the placeholder, so
  /// "Main" gives "Can not create a diagram for the Main composition".
  /// </summary>
  internal class GenerateDiagramException : CompositionDiagramBaseException
  {
    #region Construction

    /// <summary>
    /// Text of the exception.
    /// </summary>
	private const string exceptionText = "Can not create a diagram for the {0} composition";

    /// <summary>
    /// Initializes a new instance of the <see cref="GenerateDiagramException"/> class.
    /// </summary>
    /// <param name="diagramName">The corresponding message.</param>
    internal GenerateDiagramException(string diagramName)
        : base(string.Format(exceptionText, diagramName))
    {
    }

    #endregion
  }
}
