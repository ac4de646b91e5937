namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  using torneTec.SystemDesk.Core.Exceptions;

  /// <summary>
  /// Exception for an element that is already shown in a diagram.
  /// </summary>
  [System.Serializable]
  public sealed class ElementAlreadyInDiagramException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementAlreadyInDiagramException"/> class.
    /// </summary>
    /// <param name="message">The corresponding message.</param>
    public ElementAlreadyInDiagramException(string message)
      : base(message)
    {      
    }

    #endregion
  }
}
