using System;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>
  ///   Utility class that keeps a diagram document from passing on its
  ///   changed events while an element changes itself, and brings the
  ///   suspension back to what it was afterwards.
  /// </summary>
  ///-------------------------------------------------------------
  internal class SuspendChangedEventHelper : IDisposable
  {
    #region Constructor

    ///-------------------------------------------------------------
    /// <summary>   Suspends the changed events of the given document.</summary>
    /// <param name="document">   the diagram document</param>
    /// <param name="element">   the element that changes (may be null); the callers name it, but the
    ///   document suspends its changed events as a whole, so it is not needed</param>
    ///-------------------------------------------------------------
    internal SuspendChangedEventHelper (DiagramBaseDocument document, Object element)
    {
      this.document = document;
      // With a null document the helper does nothing, neither here nor in Dispose.
      if (document != null)
      {
        // The earlier state is kept so nested helpers work: an inner helper finds true, restores
        // true, and only the outermost helper turns events back on.
        wasSuspended = document.SuspendChangedEvent;
        document.SuspendChangedEvent = true;
      }
    }

    #endregion Constructor

    #region IDisposable Members

    ///-------------------------------------------------------------
    /// <summary>   Ends the suspension.</summary>
    ///-------------------------------------------------------------
    public void Dispose ()
    {
      if (document != null)
      {
        // Restores the earlier value instead of setting false, so an enclosing suspension stays in
        // force.
        document.SuspendChangedEvent = wasSuspended;
      }
    }

    #endregion

    private readonly DiagramBaseDocument document;
    private readonly Boolean wasSuspended;
  }
}
