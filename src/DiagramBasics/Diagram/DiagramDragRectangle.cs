/*
 * A rectangle figure that also carries an Offset size beside its usual rectangle state; the offset
 * starts at (0, 0) and is stored and returned as given, with no checks.
 */
using System;
using System.Drawing;
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   Wrapper for GoRectangle.</summary>
  ///-------------------------------------------------------------
  internal class DiagramDragRectangle : Northwoods.Go.GoRectangle
  {
    /// <summary>
    /// Set to (0, 0) by the constructor and changed afterwards only through Offset.
    /// </summary>
    private SizeF offset;

    internal DiagramDragRectangle ()
    {
      offset = new SizeF (0.0F, 0.0F);
    }

    ///-------------------------------------------------------------
    /// <summary>   Out-Of-Range property.</summary>
    ///-------------------------------------------------------------
    internal SizeF Offset
    {
      get
      {
        return offset;
      }
      set
      {
        offset = value;
      }
    }
  }
}
