using System;

using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>
  ///   This class is a utility class to guarantee,
  ///   that the GoDocument or GoObject is really left uninitialized after this
  ///   method, not mattering, whether it has been initialized before or not.
  /// </summary>
  ///-------------------------------------------------------------
  internal class InitializeHelper : IDisposable
  {
    #region Constructor

    ///-------------------------------------------------------------
    /// <summary>   Combination of <see cref="GoObject"/> and <see cref="GoDocument"/> IInitilization. </summary>
    /// <param name="goObject">   givven goObject</param>
    ///-------------------------------------------------------------
    internal InitializeHelper (GoObject goObject)
    {
      // Initializing is only switched on when it was off, and the helper remembers that it did so.
      // A caller that had already set it keeps it through the using block, so nested uses do not
      // clear it early.
      this.goObject = goObject;
      if (!goObject.Initializing)
      {
        resetInitializing = true;
        goObject.Initializing = true;
      }
    }

    ///-------------------------------------------------------------
    /// <summary>   Combination of <see cref="GoObject"/> and <see cref="GoDocument"/> IInitilization. </summary>
    /// <param name="goDocument">   givven goObject</param>
    ///-------------------------------------------------------------
    internal InitializeHelper (GoDocument goDocument)
    {
      // Same rule as for GoObject, applied to a document. The argument must not be null.
      this.goDocument = goDocument;
      if (!goDocument.Initializing)
      {
        resetInitializing = true;
        goDocument.Initializing = true;
      }
    }

    #endregion Constructor

    #region IDisposable Members

    ///-------------------------------------------------------------
    /// <summary>   destructor.</summary>
    ///-------------------------------------------------------------
    public void Dispose ()
    {
      // Only the helper that switched the flag on switches it off again.
      if (resetInitializing)
      {
        if (null != goObject)
        {
          goObject.Initializing = false;
        }
        if (null != goDocument)
        {
          goDocument.Initializing = false;
        }
      }
    }

    #endregion

    /// <summary>
    /// Set only in the constructors. Exactly one of goObject and goDocument is non-null.
    /// </summary>
    private readonly Boolean resetInitializing = false;
    private readonly GoObject goObject = null;
    private readonly GoDocument goDocument = null;
  }
}
