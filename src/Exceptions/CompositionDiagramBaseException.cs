namespace torneTec.SystemDesk.Components.DiagramManager.Exceptions
{
  #region Using directives

  using System;
  using System.Runtime.Serialization;
  using torneTec.SystemDesk.Core.Exceptions;

  #endregion Using directives

  /// <summary>
  /// Base class of the exceptions of composition diagrams.
  /// </summary>
  internal abstract class CompositionDiagramBaseException : BaseException
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionDiagramBaseException"/> class.
    /// </summary>
    protected CompositionDiagramBaseException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionDiagramBaseException"/> class.
    /// </summary>
    /// <param name="message">The message text.</param>
    protected CompositionDiagramBaseException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionDiagramBaseException"/> class.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The streaming context.</param>
    protected CompositionDiagramBaseException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositionDiagramBaseException"/> class.
    /// </summary>
    /// <param name="message">The message text.</param>
    /// <param name="innerException">The inner exception.</param>
    protected CompositionDiagramBaseException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    #endregion Construction
  }
}
