using System;
using System.Drawing;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------------------
  /// <summary>
  ///   Singly text element, part of a textual information container,
  ///   representing the name and the location of the diagram.
  /// </summary>
  ///-------------------------------------------------------------------------
  internal class DiagramInfoNoticeText : GoText
  {
    ///-------------------------------------------------------------------------
    /// <summary>
    /// Factory method for DiagramInfoNotice.
    /// </summary>
    /// <returns></returns>
    ///-------------------------------------------------------------------------
    internal static DiagramInfoNoticeText CreateNew ()
    {
      // Made through the private constructor, and then set up by the two init steps below.
      DiagramInfoNoticeText diagramInfoNoticeText = new DiagramInfoNoticeText ();

      diagramInfoNoticeText.Init ();
      diagramInfoNoticeText.InitAfterImport ();

      return diagramInfoNoticeText;
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramInfoNoticeText"/>
    /// class.
    /// </summary>
    ///-------------------------------------------------------------------------
    private DiagramInfoNoticeText ()
    {
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///  Initializations that have to be done once per instance creation.
    /// </summary>
    /// <remarks>
    ///   Overridden method initializations that have to be done once, when the
    ///   nodes is created, are to be called explicitly in this method.
    /// </remarks>
    ///-------------------------------------------------------------------------
    private void Init ()
    {
      using (new InitializeHelper (this))
      {
        // Starts with the default notice rectangle. AutoResizes, set later, then lets it grow to
        // fit the text.
        this.Bounds = CommonDiagramConstants.DefaultNoticeRect;
      }
    }

    ///-------------------------------------------------------------------------
    /// <summary>
    ///   Initializations that have to be redone at each import.
    /// </summary>
    /// <remarks>
    ///   Overridden method initializations that have to be redone each time
    ///   after a node has been imported are to be called explicitly in this
    ///   method.
    /// </remarks>
    ///-------------------------------------------------------------------------
    public void InitAfterImport ()
    {
      // Default behavior OK only except: enable text autoresizing
      // to prevent clipping!
      this.Wrapping              = false;
      // AutoResizes with wrapping off lets the box grow with its content instead of clipping it.
      // Multiline keeps the line breaks of the notice.
      this.AutoResizes           = true;
      this.Multiline             = true;
      this.Shadowed              = false;
      this.TransparentBackground = true;
      this.Visible               = true;
      this.EditorStyle           = GoTextEditorStyle.TextBox;
      // The text is read-only and cannot be handled on its own. DragsNode passes drags on to the
      // containing group.
      this.Selectable            = false;
      this.Editable              = false;
      this.Copyable              = false;
      this.Deletable             = false;
      this.Movable               = false;
      this.Resizable             = false;
      this.Reshapable            = false;
      this.DragsNode             = true;
      this.AutoRescales          = false;


      // If the text is trimmed, it ends in an ellipsis instead of being cut mid-character.
      this.StringTrimming        = StringTrimming.EllipsisCharacter;

      this.Clipping              = true;
      // The text is reset to empty on each call, so the owner has to set it afterwards.
      this.Text                  = String.Empty;
      // Font and color come from shared static values in DiagramBasicsConstants.
      this.Font                  = DiagramBasicsConstants.DiagramNoticeFont;
      this.TextColor             = DiagramBasicsConstants.DiagramNoticeTextColor;
    }
  }
}
