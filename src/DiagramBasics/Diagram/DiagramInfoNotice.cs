using System;
using System.Collections.Generic;
using System.Drawing;

using Northwoods.Go;
using Northwoods.Go.Xml;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------------------
  /// <summary>
  ///   Class represents the textual information in the DiagramEditor. Used to
  ///   present at first the filename, the diagram name and the time of
  ///   creation.
  /// </summary>
  ///-------------------------------------------------------------------------
  internal class DiagramInfoNotice : GoGroup, IDiagramElement
  {
    /// <summary>
    /// Set by the constructor that CreateNew uses, or later by InitDocumentReference. The
    /// parameterless constructor leaves it null, so Init needs one of the other two paths first.
    /// </summary>
    private DiagramBaseDocument diagramBaseDocument;
    /// <summary>
    /// Empty until Init assigns a new GUID string or the XML binding sets EntityId.
    /// </summary>
    private String entityId = String.Empty;

    /// <summary>
    /// Both text children are created anew on every call to InitAfterImport.
    /// </summary>
    private DiagramInfoNoticeText leftText;
    private DiagramInfoNoticeText rightText;

    /// <summary>
    /// Only used to fill the right text column.
    /// </summary>
    private String diagramName;
    private String diagramAuthor;

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Factory method for creating a diagram info notice.
    /// </summary>
    /// <param name="diagramBaseDocument">The diagram base document.</param>
    /// <returns></returns>
    ///-------------------------------------------------------------------------
    internal static DiagramInfoNotice CreateNew
                   (DiagramBaseDocument diagramBaseDocument)
    {
      // Order of steps: Init reads the diagram name from the document, the notice is then added to
      // the document, and InitAfterImport last builds and places the text children.
      DiagramInfoNotice diagramInfoNotice
                      = new DiagramInfoNotice (diagramBaseDocument);

      diagramInfoNotice.Init ();

      // The notice joins the document before its texts are created and laid out.
      diagramBaseDocument.Add (diagramInfoNotice);

      diagramInfoNotice.InitAfterImport ();

      return diagramInfoNotice;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramInfoNotice"/> class.
    /// </summary>
    /// <param name="diagramBaseDocument">The diagram base document.</param>
    ///-------------------------------------------------------------------------
    private DiagramInfoNotice (DiagramBaseDocument diagramBaseDocument)
    {
      this.diagramBaseDocument = diagramBaseDocument;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramInfoNotice"/> class.
    /// </summary>
    ///-------------------------------------------------------------------------
    private DiagramInfoNotice ()
    {
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///  Initializations that have to be done once per instance creation.
    /// </summary>
    ///-------------------------------------------------------------------------
    private void Init ()
    {
      using (new InitializeHelper (this))
      {
        // A new GUID on each creation. Imported notices get theirs through EntityId instead.
        entityId       = Guid.NewGuid().ToString();
        // Needs the document and its GraphicalDiagram to be set at this point.
        diagramName    = diagramBaseDocument.GraphicalDiagram.Name.Value;
        // The author is the logon name of the current user at the time the notice is created.
        diagramAuthor  = Environment.UserName;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Initializations that have to be redone at each import.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void InitAfterImport ()
    {
      // Restrict the functionality of the node.
      Copyable    = false;
      // Copying and resizing are switched off again after every import.
      Resizable   = false;

      leftText = DiagramInfoNoticeText.CreateNew ();
      // The left column holds the two captions, one per line. These match the name and author
      // lines of the right column.
      leftText.Text = DiagramBasicsResources.NoticeName
                    + "\n" + DiagramBasicsResources.NoticeAuthor;

      rightText = DiagramInfoNoticeText.CreateNew ();

      // Runs before the texts are added to the group and places them relative to this group's
      // position. While Initializing is set, this call does nothing.
      LayoutChildrenInternal ();

      // Add the parts to the group.
      Add (leftText);
      // The right text receives its content from LayoutChildrenInternal, not here.
      Add (rightText);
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
    /// Initializes the document reference.
    /// </summary>
    /// <param name="baseDocument">The diagram base document.</param>
    ///-------------------------------------------------------------------------
    public void InitDocumentReference (DiagramBaseDocument baseDocument)
    {
      diagramBaseDocument = baseDocument;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Removes the childs from diagram.
    /// </summary>
    ///-------------------------------------------------------------------------
    public void RemoveChildsFromDiagram ()
    {
      // Deliberately empty.
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Removes the programmatically created childs from diagram.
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
    /// <param name="rw">The XmlReaderWriter object.</param>
    ///-------------------------------------------------------------------------
    internal static void InitBindingTransformer (GoXmlReaderWriterBase rw)
    {
      // Besides geometry and visibility, the three custom properties are bound so that the ID,
      // name and author survive a save and load.
      List<String> classMemberNames = new List<string>
                     {
                        "EntityId",
                        "DiagramName",
                        "DiagramAuthor",
                        "Position",
                        "Size",
                        "Visible"
                     };

      // The transformer receives an instance from the parameterless constructor, which has no
      // document reference.
      DiagramXmlBindingTransformerBasics.CreateNew (new DiagramInfoNotice(),
                                                    classMemberNames, rw);
    }

    # region Properties only for Configuration File.

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets for internal use only: Entity ID.
    /// </summary>
    /// <value>The entity ID.</value>
    ///-------------------------------------------------------------------------
    public String EntityId
    {
      get
      {
        return this.entityId;
      }
      set
      {
        // Written by the XML binding on import, which replaces the GUID made in Init.
        this.entityId = value;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the diagram name.
    /// </summary>
    ///
    /// <value>The name of the diagram.</value>
    ///-------------------------------------------------------------------------
    internal String DiagramName
    {
      get
      {
        return this.diagramName;
      }
      set
      {
        // Each setter refreshes the right text and the layout. This is skipped while Initializing
        // is set or while the text children do not exist yet.
        this.diagramName = value;
        LayoutChildrenInternal ();
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Gets or sets the diagram author.
    /// </summary>
    /// <value>The diagram`s author.</value>
    ///-------------------------------------------------------------------------
    internal String DiagramAuthor
    {
      get
      {
        return this.diagramAuthor;
      }
      set
      {
        this.diagramAuthor = value;
        LayoutChildrenInternal ();
      }
    }

    #endregion

    #region User Interactions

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
      // The notice has to sit in a DiagramBaseDocument. The context click is handed on to that
      // document.
      DiagramBaseDocument doc = (DiagramBaseDocument) this.Document;
      return doc.OnContextClickInternal (evt, view);
    }

    #endregion

    #region IExportNode Members
    ///-------------------------------------------------------------------------
    /// <summary>
    /// Lays out the text fields.
    /// </summary>
    ///-------------------------------------------------------------------------
    private void LayoutChildrenInternal ()
    {
      // Guard against setters called during initialization or import, before both texts exist.
      if (false == Initializing
        && null != leftText && null != rightText)
      {
        // The right column shows the name and the author on two lines, next to the captions.
        rightText.Text = diagramName + "\n" + diagramAuthor;

        leftText.Position = new PointF (this.Position.X,
                                        this.Position.Y);
        // The right text starts 5 units past the width of the left text. For example, at position
        // (100, 20) with a left text 60 wide, it is placed at (165, 20).
        rightText.Position = new PointF (this.Position.X
                                          + leftText.Width
                                          + 5,
                                        this.Position.Y);
      }
    }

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
      // Returns the same value as EntityId.
      return this.entityId;
    }

    #endregion
  }
}
