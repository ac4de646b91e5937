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
  ///   Class ComponentFigureRounded defines a rounded corner figure for
  ///   drawing components.
  /// </summary>
  /// <remarks>
  ///   The instances of this class are used for PeerSwComponents, Compositions
  ///   and PortInterfaces.
  /// </remarks>
  ///-------------------------------------------------------------------------
  internal class ComponentFigureRounded : GoRoundedRectangle
  {
    /// <summary>
    /// Lower size bound used in DoResize instead of the caller's min, so the figure never gets
    /// smaller than 40 by 40.
    /// </summary>
    private static readonly SizeF minSize = new SizeF (40, 40);

    ///-----------------------------------------------------------------------
    /// <summary>
    ///   Creates a new instance of ComponentFigureRounded.
    /// </summary>
    /// <returns>Returns the created instance.</returns>
    ///-----------------------------------------------------------------------
    internal static ComponentFigureRounded CreateNew ()
    {
      // Made through the private constructor, which sets nothing; the two init steps below give
      // the figure its look and behaviour.
      ComponentFigureRounded componentFigure = new ComponentFigureRounded ();

      // Init runs once per creation, and InitAfterImport holds what must be redone after import.
      // Calling both here gives a new figure the same state as an imported one.
      componentFigure.Init ();
      componentFigure.InitAfterImport ();

      return componentFigure;
    }

    /// <summary>
    ///   Initializes a new instance of <see cref="ComponentFigureRounded"/>.
    /// </summary>
    private ComponentFigureRounded ()
    {
    }

    /// <summary>
    ///   Initializations that have to be redone at each import.
    /// </summary>
    /// <remarks>
    ///   Overridden method initializations that have to be redone each time
    ///   after a node has been imported are to be called explicitly in this
    ///   method.
    /// </remarks>
    public void InitAfterImport ()
    {
    }

    ///	<summary>
    ///  Initializations that have to be done once per instance creation.
    ///	</summary>
    /// <remarks>
    ///  Overridden method initializations that have to be done once, when the
    ///  nodes is created, are to be called explicitly in this method.
    /// </remarks>
    private void Init ()
    {
      // Initializing is held for the brush and pen assignments. It is only switched back off if
      // this helper was the one that switched it on.
      using (new InitializeHelper (this))
      {
        // Compositions start filled with the default composition color and a black frame one unit
        // wide.
        Brush = new SolidBrush (CommonDiagramConstants.DefaultCompositionColor);
        Pen = new Pen (Color.Black, 1);
      }
    }

    ///	<summary>
    ///  Binds this node`s custom properties to the specified transformer.
    ///	</summary>
    ///	<remarks>
    ///  The shape of this object bound properties are trafosformed according to
    ///  the passed transformer object. Binds all properties that are defined in
    ///  the 'classMemberNames' list to the transformer.
    /// </remarks>
    internal static void InitBindingTransformer (GoXmlReaderWriterBase rw)
    {
      // Only these members of the figure are bound to the XML transformer.
      List<String> classMemberNames = new List<String> ()
                                     {
                                       "Position",
                                       "Size",
                                       "BrushColor",
                                       "PenColor",
                                       "Visible",
                                     };

      // The instance handed over is made with the private constructor, so neither Init nor
      // InitAfterImport has run on it.
      DiagramXmlBindingTransformerBasics.CreateNew (new ComponentFigureRounded (),
                                                    classMemberNames,
                                                    rw);
    }

    ///-----------------------------------------------------------------------
    /// <summary>
    ///   Modify composition`s figure.
    /// </summary>
    /// <param name="view">Concerned GoView.</param>
    /// <param name="origRect">Rectangle with original coordinates.</param>
    /// <param name="newPoint">Point with new coordinates.</param>
    /// <param name="whichHandle">Handle, at which resizing takes place.</param>
    /// <param name="evttype">Type of the event.</param>
    /// <param name="min">Minimum to what range modifying can take place.</param>
    /// <param name="max">Maximum to what range modifying can take place.</param>
    ///-----------------------------------------------------------------------
    public override void DoResize (GoView    view,
                                   RectangleF origRect,
                                   PointF    newPoint,
                                   Int32     whichHandle,
                                   GoInputState evttype,
                                   SizeF min,
                                   SizeF max)
    {
      // The caller's maximum is replaced, so a resize never goes past 2500 by 2500, whatever max
      // is passed.
      max.Width  = 2500;
      max.Height = 2500;

      // minSize is passed in place of min, so the 40 by 40 lower bound always applies.
      base.DoResize (view, origRect, newPoint, whichHandle, evttype, minSize, max);

      // The owning node's diagram element is updated only when the resize finishes, not on each
      // intermediate step of the drag.
      if (GoInputState.Finish == evttype)
      {
        // If there is no parent, or the parent is not a DiagramBaseNode, nothing is updated.
        DiagramBaseNode node = Parent as DiagramBaseNode;

        if (null != node)
        {
          node.UpdateDiagramElement ();
        }
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Moves this shape from the original location to the invoked position.
    /// </summary>
    /// <param name="view">
    ///   Specifies the view associate with the mouse event (often null).
    /// </param>
    /// <param name="origLoc">
    ///   Specifies the original location of the shape.
    /// </param>
    /// <param name="newLoc">
    ///   Specifies the new location of the shape.
    /// </param>
    ///-------------------------------------------------------------------------
    public override void DoMove (GoView view, PointF origLoc, PointF newLoc)
    {
      // Negative coordinates are clamped to zero on each axis separately. For example, newLoc
      // (-12, 30) becomes (0, 30) before the base move.
      if (0 > newLoc.X)
      {
        newLoc.X = 0;
      }

      if (0 > newLoc.Y)
      {
        newLoc.Y = 0;
      }

      base.DoMove (view, origLoc, newLoc);
    }
  }
}
