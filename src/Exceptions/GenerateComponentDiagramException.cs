namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Components.DiagramManager.Properties;
  using torneTec.SystemDesk.Core.Exceptions;

  using System;
  #endregion Using directives

  /// <summary>
  /// Exception for Diagram can not be created.
  /// </summary>
  internal class GenerateComponentDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Text of the exception.
    /// </summary>
    private const string exceptionText = "Can not create a diagram for the {0} software component";

    /// <summary>
    /// Initializes a new instance of the <see cref="GenerateComponentDiagramException"/> class.
    /// </summary>
    /// <param name="diagramName">The corresponding message.</param>
    internal GenerateComponentDiagramException(string diagramName)
        : base(string.Format(exceptionText, diagramName))
    {
    }

    #endregion
  }
}
