using System;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>
  ///   Utility class that suspends the updates of a diagram document while
  ///   several elements are changed, and brings the suspension back to
  ///   what it was afterwards, optionally updating the diagram then.
  /// </summary>
  ///-------------------------------------------------------------
  internal class SuspendUpdateDiagramHelper : IDisposable
  {
    #region Constructor

    ///-------------------------------------------------------------
    /// <summary>   Suspends the updates of the given document.</summary>
    /// <param name="document">   the diagram document</param>
    /// <param name="updateDiagram">   whether the diagram is updated when the suspension ends</param>
    ///-------------------------------------------------------------
    internal SuspendUpdateDiagramHelper (DiagramBaseDocument document, Boolean updateDiagram)
    {
      this.document = document;
      this.updateDiagram = updateDiagram;
      // With a null document nothing is suspended and Dispose never updates.
      if (document != null)
      {
        wasSuspended = document.SuspendUpdateDiagram;
        document.SuspendUpdateDiagram = true;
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
        // The flag is restored before UpdateDiagram is called, so the update runs with the
        // suspension lifted.
        document.SuspendUpdateDiagram = wasSuspended;
        // Only the outermost helper updates; an inner one finds wasSuspended true and skips, so a
        // batch of nested changes gives one update.
        if (updateDiagram && !wasSuspended)
        {
          document.UpdateDiagram();
        }
      }
    }

    #endregion

    private readonly DiagramBaseDocument document;
    private readonly Boolean updateDiagram;
    private readonly Boolean wasSuspended;
  }
}
