using System;
using System.Collections.Generic;
using System.Drawing;

using Northwoods.Go;
using Northwoods.Go.Xml;

using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{

#region FreeTextNode

  ///-------------------------------------------------------------------------
  /// <summary>
  ///   Class FreeTextNode defines a composite text node.
  /// </summary>
  /// <remarks>
  ///   It enables the user to enter text free and place it where he wants.
  ///   Consists of two parts.<p/>
  ///   The figure part defines the square to write in.
  ///   The text part defines the text to be shown.
  /// </remarks>
  ///-------------------------------------------------------------------------
  internal class FreeTextNode : GoNode, IDiagramElement
  {
    /// <summary>
    /// Passed to the text part in Init. InitDocumentReference sets it again, because an imported
    /// node has none.
    /// </summary>
    private DiagramBaseDocument diagramBaseDocument;

    /// <summary>
    /// Read only by Init to place the figure.
    /// </summary>
    private readonly PointF initialPosition;

    /// <summary>
    /// The two child parts are created in Init, or assigned through the properties of the same name
    /// when the XML is read.
    /// </summary>
    private FreeTextFigure textNodeFigure;
    private TextNodeText   textNodeText;

    /// <summary>
    /// Empty until Init assigns a new GUID string or the XML binding sets EntityId.
    /// </summary>
    private String entityId = String.Empty;

    ///-----------------------------------------------------------------------
    /// <summary>
    ///   Creates a new instance of FreeTextNode.
    /// </summary>
    /// <param name="diagramBaseDocument">The diagram base document.</param>
    /// <param name="position">The position.</param>
    /// <returns>Returns the created instance.</returns>
    ///-----------------------------------------------------------------------
    internal static FreeTextNode CreateNew (DiagramBaseDocument diagramBaseDocument,
                                                 PointF position)
    {
      // Order of steps: Init builds and adds both children, the node joins the document, and
      // InitAfterImport then configures the children and lays them out.
      FreeTextNode freeTextNode = new FreeTextNode (diagramBaseDocument, position);

      freeTextNode.Init ();
      diagramBaseDocument.Add (freeTextNode);
      // InitAfterImport dereferences both children, so they must exist, either from Init or from
      // import.
      freeTextNode.InitAfterImport ();

      return freeTextNode;
    }

    /// <summary>
    ///   Initializes a new instance of FreeTextNode.
    /// </summary>
    /// <param name="position">The position.</param>
    private FreeTextNode (DiagramBaseDocument diagramBaseDocument, PointF position)
    {
      this.diagramBaseDocument = diagramBaseDocument;
      this.initialPosition     = position;
    }

    /// <summary>
    ///   Initializes a new instance of FreeTextNode.
    /// </summary>
    private FreeTextNode ()
    {
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Performs initializations the node need.
    /// </summary>
    ///-------------------------------------------------------------------------
    private void Init ()
    {
      using (new InitializeHelper (this))
      {
        // A new GUID on each creation. Imported nodes get theirs through EntityId instead.
        this.entityId       = Guid.NewGuid ().ToString ();

        // The figure is created at the requested position. LayoutChildren later places the text
        // relative to it.
        textNodeFigure = FreeTextFigure.CreateNew (initialPosition);
        // The text part is given the document reference.
        textNodeText   = TextNodeText.CreateNew (diagramBaseDocument);

        // The figure is added before the text, so the text is drawn above it.
        this.Add (textNodeFigure);
        this.Add (textNodeText);
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Initializations that have to be redone each time after a node has
    ///   been imported.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void InitAfterImport ()
    {
      // After importing there is no diagram document reference!

      this.Resizable      = true;
      // With realtime resizing off, the new size is applied when the resize gesture ends rather
      // than on each mouse move.
      this.ResizesRealtime = false;

      // The children's own flags are reapplied, because an import brings in fresh child objects.
      textNodeText.InitAfterImport ();
      textNodeFigure.InitAfterImport ();

      // A null argument means no particular child changed. The whole node is laid out again.
      LayoutChildren (null);
    }


    ///-------------------------------------------------------------------------
    /// <summary>
    /// Update diagram element configuration file XML.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void UpdateDiagramElement ()
    {
      // Deliberately empty.
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Initialize a reference of diagram base document.
    /// </summary>
    /// <param name="baseDocument"></param>
    ///-------------------------------------------------------------------------
    public void InitDocumentReference (DiagramBaseDocument baseDocument)
    {
      diagramBaseDocument = baseDocument;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Removes the childs from diagram.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void RemoveChildsFromDiagram ()
    {
      // Deliberately empty.
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Removes the programmatically created childs from diagram.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void RemoveFromDiagram ()
    {
      RemoveChildsFromDiagram ();
      base.Remove ();
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Binds this node`s custom properties to the specified transformer.
    /// </summary>
    /// <param name="rw">The GoXmlReaderWriterBase object.</param>
    ///-------------------------------------------------------------------------
    internal static void InitBindingTransformer (GoXmlReaderWriterBase rw)
    {
      // The two child objects are bound by their property names, so import replaces them through
      // those setters before InitAfterImport runs.
      List<String> classMemberNames = new List<string>
                     {
                       "EntityId",
                       "TextNodeText",
                       "TextNodeFigure",
                       "Visible"
                     };

      // The transformer receives an instance from the parameterless constructor, which has no
      // children and no document.
      DiagramXmlBindingTransformerBasics.CreateNew (new FreeTextNode(),
                                                    classMemberNames,
                                                    rw);
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Gets or sets the entity id.
    /// </summary>
    /// <value>The entity ID.</value>
    /// <remarks>Do not use this method for anything else then config file 2.0
    /// legacy support.</remarks>
    ///-------------------------------------------------------------------------
    public String EntityId
    {
      get
      {
        return entityId;
      }
      set
      {
        entityId = value;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets TextNode`s text part.
    /// </summary>
    /// <value>The text node`s text part.</value>
    ///-------------------------------------------------------------------------
    internal TextNodeText TextNodeText
    {
      get
      {
        return this.textNodeText;
      }
      set
      {
        this.textNodeText = value;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets TextNode`s figure part.
    /// </summary>
    /// <value>The text node`s figure part.</value>
    ///-------------------------------------------------------------------------
    internal FreeTextFigure TextNodeFigure
    {
      get
      {
        return this.textNodeFigure;
      }
      set
      {
        this.textNodeFigure = value;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets an element for the selection handle.
    /// </summary>
    /// <value>The selection object.</value>
    ///-------------------------------------------------------------------------
    public override GoObject SelectionObject
    {
      // Selection handles surround the figure, not the whole group.
      get { return textNodeFigure; }
    }

    /************************************
     *      Event overwrite.
     ***********************************/
    #region Event Handling

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Returns the entity id of the element for components.legacy compatibility.
    /// </summary>
    /// <returns>
    ///   A string with the entity id.
    /// </returns>
    ///-------------------------------------------------------------------------
    public String GetLegacyEnitityId ()
    {
      return entityId;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Called when the node initiates a contextual user gesture.
    /// </summary>
    /// <param name="evt">The <see cref="Northwoods.Go.GoInputEventArgs"/>
    /// instance containing the event data.</param>
    /// <param name="view">The view in which this event occurs.</param>
    /// <returns>
    ///   A <see cref="bool"/> value indicating if operation succeeded.
    /// </returns>
    ///-------------------------------------------------------------------------
    public override Boolean OnContextClick (GoInputEventArgs evt,
                                            GoView view)
    {
      // The node has to sit in a DiagramBaseDocument. The context click is handed on to that
      // document.
      DiagramBaseDocument doc = (DiagramBaseDocument) this.Document;
      return doc.OnContextClickInternal (evt, view);
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///    This node`s overridable action to take when the node is
    ///    double-clicked.
    /// </summary>
    /// <param name="evt">
    ///   Specifies the input event that sent this event.
    /// </param>
    /// <param name="view">
    ///   Specifies the view where this event occurs.
    /// </param>
    /// <returns>True if event could be handled.</returns>
    ///-------------------------------------------------------------------------
    public override Boolean OnDoubleClick (GoInputEventArgs evt,
                                           GoView view)
    {
      // A plain double-click starts editing the text. With Control or Shift held nothing is
      // edited, but the event is still reported as handled.
      if (false == evt.Control && false == evt.Shift)
      {
        textNodeText.DoBeginEdit (view);
      }

      return true;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Moves this node from the original location to the invoked position.
    /// </summary>
    /// <param name="view">
    ///   Specifies the view associate with the mouse event (often null).
    /// </param>
    /// <param name="origLoc">
    ///   Specifies the original location of the node.
    /// </param>
    /// <param name="newLoc">
    ///   Specifies the new location of the node.
    /// </param>
    ///-------------------------------------------------------------------------
    public override void DoMove (GoView view, PointF origLoc, PointF newLoc)
    {
      base.DoMove (view, origLoc, newLoc);
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///     Used by the topmost shape to modify the DiaruamOperatio`s size and
    ///     keep ist proportions safe.
    /// </summary>
    /// <param name="origRect">The original bounding rect.</param>
    /// <param name="newPoint">Resizing point.</param>
    /// <param name="handle">Resizing point`s handle.</param>
    /// <param name="min">Minimum size.</param>
    /// <param name="max">Maximum size.</param>
    /// <param name="reshape">Reshape or resize.</param>
    /// <returns>The new rectangle.</returns>
    ///-------------------------------------------------------------------------
    public override RectangleF ComputeResize (RectangleF origRect,
                                              PointF newPoint,
                                              Int32 handle,
                                              SizeF min,
                                              SizeF max,
                                              Boolean reshape)
    {
      // The rectangle from the base is also assigned to the figure, so the figure follows the
      // node's resize.
      RectangleF newRect = base.ComputeResize (origRect, newPoint, handle,
                                               min, max, reshape);

      this.textNodeFigure.Bounds = newRect;

      return newRect;
    }

    #endregion

    #region Layout

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Lays this node out.
    /// </summary>
    /// <param name="childchanged">
    ///   Indicates changed child part.
    /// </param>
    ///-------------------------------------------------------------------------
    public override void LayoutChildren (GoObject childchanged)
    {
      // Skipped during initialization and while either child is missing, for example part way
      // through an import.
      if (false == Initializing && null != textNodeText
                                && null != textNodeFigure)
      {
        // Set to layout constraints.
        textNodeText.Position
                    = new PointF (textNodeFigure.Position.X
                                  + DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText,
                                  textNodeFigure.Position.Y
                                  + DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText);

        // The text is inset by SpaceBetweenEdgeAndNoteText, which is 10, on every side. For
        // example, a 120 by 60 figure gives a text of 100 by 40. A width or height below 20 gives
        // a text size of 0 on that axis.
        SizeF size;
        Single sizeX;
        Single sizeY;

        size  = textNodeFigure.Size;
        sizeX = size.Width - 2 * DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText;
        sizeX = sizeX >= 0 ? sizeX : 0;

        size  = textNodeFigure.Size;
        sizeY = size.Height - 2 * DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText;
        sizeY = sizeY >= 0 ? sizeY : 0;
        textNodeText.Size = new SizeF (sizeX, sizeY);
        // The wrapping width is the figure width minus both side insets, the same width the text
        // box gets.
        this.textNodeText.WrappingWidth
              = this.textNodeFigure.Size.Width
              - 2 * DiagramBasicsConstants.SpaceBetweenEdgeAndNoteText;
      }
    }

    #endregion

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Gets or sets the PropertyInspector position.
    /// </summary>
    /// <value>The PropertyInspector position.</value>
    ///-------------------------------------------------------------------------
    internal Point PropertyInspectorPosition
    {
      get
      {
        // Coordinates are truncated toward zero. For example, 12.7 becomes 12.
        PointF location = this.Position;

        return new Point ((Int32)location.X, (Int32)this.Position.Y);
      }
      set
      {
        // The integer point is widened to PointF for the node's position.
        this.Position = value;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Sets PropertyInspector size.
    /// </summary>
    /// <value>The PropertyInspector size.</value>
    ///-------------------------------------------------------------------------
    internal Size PropertyInspectorSize
    {
      get
      {
        SizeF size = this.Size;

        // The size is truncated toward zero in the same way as the position.
        return new Size ((Int32)size.Width, (Int32)this.Size.Height);
      }
      set
      {
        this.Size = value;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the PropertyInspector text.
    /// </summary>
    /// <value>The PropertyInspector text.</value>
    ///-------------------------------------------------------------------------
    internal String PropertyInspectorText
    {
      // Text, text color and font are read from and written to the text part. Fill and line color
      // go to the figure.
      get { return TextNodeText.Text; }
      set { TextNodeText.Text = value; }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the PropertyInspector fill color.
    /// </summary>
    /// <value>The PropertyInspector fill color.</value>
    ///-------------------------------------------------------------------------
    internal Color PropertyInspectorFillColor
    {
      get { return TextNodeFigure.BrushColor; }
      set { TextNodeFigure.BrushColor = value; }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the PropertyInspector line color.
    /// </summary>
    /// <value>The PropertyInspector line color.</value>
    ///-------------------------------------------------------------------------
    internal Color PropertyInspectorLineColor
    {
      get { return TextNodeFigure.PenColor; }
      set { TextNodeFigure.PenColor = value; }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the PropertyInspector text color.
    /// </summary>
    /// <value>The PropertyInspector text color.</value>
    ///-------------------------------------------------------------------------
    internal Color PropertyInspectorTextColor
    {
      get { return TextNodeText.TextColor; }
      set { TextNodeText.TextColor = value; }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the PropertyInspector text font.
    /// </summary>
    /// <value>The PropertyInspector text font.</value>
    ///-------------------------------------------------------------------------
    internal Font PropertyInspectorTextFont
    {
      get { return this.TextNodeText.Font; }
      set { TextNodeText.Font = value; }
    }
  }

#endregion
}
