using System;
using System.Collections.Generic;
using System.Drawing;

using Northwoods.Go;
using Northwoods.Go.Xml;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------------------
  /// <summary>
  ///   Special figure for free notes, that supports khotic undo.
  /// </summary>
  ///-------------------------------------------------------------------------
  internal class FreeTextFigure : GoRectangle
  {
    /// <summary>
    /// Read only by Init. The parameterless constructor leaves it at (0, 0).
    /// </summary>
    private readonly PointF initialPosition;

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Factory method for FreeTextFigure.
    /// </summary>
    /// <param name="position">The position of the text figure.</param>
    /// <returns>The created free text figure.</returns>
    ///-------------------------------------------------------------------------
    internal static FreeTextFigure CreateNew (PointF position)
    {
      // Init sets the look and position once, and InitAfterImport sets the interaction flags that
      // are also reapplied after import.
      FreeTextFigure freeTextFigure = new FreeTextFigure (position);

      freeTextFigure.Init ();
      freeTextFigure.InitAfterImport ();

      return freeTextFigure;
    }

    ///-------------------------------------------------------------------------
    /// <summary>   Initializes a new instance of FreeTextFigure.</summary>
    ///
    /// <param name="position">The position of the text figure.</param>
    ///-------------------------------------------------------------------------
    private FreeTextFigure (PointF position)
    {
      this.initialPosition = position;
    }

    ///-------------------------------------------------------------------------
    /// <summary>   Initializes a new instance of FreeTextFigure.</summary>
    ///-------------------------------------------------------------------------
    private FreeTextFigure ()
    {
    }

    /// <summary>
    /// Sets the defaults once, inside an InitializeHelper. Position is assigned after Bounds, so
    /// the figure keeps the size of the default rectangle but is moved to initialPosition.
    /// </summary>
    private void Init ()
    {
      using (new InitializeHelper (this))
      {
        this.Brush    = CommonDiagramConstants.DefaultFreeNoticeBrush;
        // With no pen, no outline is drawn, only the fill of the brush.
        this.Pen      = null;
        this.Bounds   = CommonDiagramConstants.DefaultTextRect;
        this.Position = initialPosition;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Initializations that have to be redone at each import.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void InitAfterImport ()
    {
      // The figure cannot be selected, copied or deleted on its own. Dragging it drags the
      // FreeTextNode.
      this.DragsNode  = true;
      this.Selectable = false;
      this.Copyable   = false;
      this.Deletable  = false;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Inits the binding transformer.
    /// </summary>
    /// <param name="rw">The GoXmlReaderWriterBase object.</param>
    ///-------------------------------------------------------------------------
    internal static void InitBindingTransformer (GoXmlReaderWriterBase rw)
    {
      // These members of the figure are bound for XML.
      List <String> classMemberNames = new List <String>
                                       {
                                         "Size",
                                         "Position",
                                         "BrushColor",
                                         "PenColor",
                                         "Visible"
                                       };

      // The transformer receives an instance from the parameterless constructor, on which Init has
      // not run.
      DiagramXmlBindingTransformerBasics.CreateNew (new FreeTextFigure(),
                                                    classMemberNames,
                                                    rw);
    }

    ///-------------------------------------------------------------------------
    /// <summary>   Change size of this node.</summary>
    ///
    /// <param name="view">       Specifies the view.        </param>
    /// <param name="origRect">   Specifies the rectangle
    ///                           before the move.            </param>
    /// <param name="newPoint">   Specifies the point of
    ///                           change.                     </param>
    /// <param name="whichHandle">origRect specifies the object
    ///                           bounds at a mouse down.     </param>
    /// <param name="evttype">    Specifies the input state.  </param>
    /// <param name="min">        Specifies the minimal size.  </param>
    /// <param name="max">        Specifies the maximum size.  </param>
    ///-------------------------------------------------------------------------
    public override void DoResize (GoView view, RectangleF origRect,
             PointF newPoint, Int32 whichHandle,
             GoInputState evttype, SizeF min, SizeF max)
    {
      // The caller's maximum is replaced by 2500 by 2500. The caller's minimum is replaced by
      // MinimumTextElementSize.
      max.Width  = 2500;
      max.Height = 2500;

      base.DoResize (view, origRect, newPoint, whichHandle, evttype,
                     CommonDiagramConstants.MinimumTextElementSize, max);
    }
  }
}
