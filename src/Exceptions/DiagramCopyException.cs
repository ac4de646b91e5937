namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Exception for diagram copiing error.
  /// </summary>
  public sealed class DiagramCopyException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramCopyException"/> class.
    /// </summary>
    /// <param name="message">A message text.</param>
    public DiagramCopyException(string message)
      : base(message)
    {
    }

    #endregion Construction
  }
}
