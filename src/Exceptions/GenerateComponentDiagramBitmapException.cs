namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Properties;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// The exception that is going to throw when a component diagram bitmap can not be created.
  /// </summary>
  internal class GenerateComponentDiagramBitmapException : BaseException
  {
    #region Construction

    /// <summary>
    /// Text of the exception.
    /// </summary>
	private const string exceptionText = "Can not create a bitmap for the {0} diagram";

    /// <summary>
    /// Initializes a new instance of the <see cref="GenerateComponentDiagramBitmapException"/> class.
    /// </summary>
    /// <param name="diagramName">The corresponding message.</param>
    internal GenerateComponentDiagramBitmapException(string diagramName)
        : base(string.Format(exceptionText, diagramName))
    {
    }

    #endregion
  }
}
