/*
 * An editable, bold text that shows a port interface's short name and writes edits back to it.
 * DoEndEdit runs the base end-edit and then checks the resulting Text against the short name: if
 * the check passes, the value is stored; if not, the check message is shown and Text is reset to
 * the stored name.
 */
using System.Drawing;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>
  ///   The text representing an interface elements list name.
  /// </summary>
  ///-------------------------------------------------------------
  internal class InterfaceElementListHeaderText : GoText
  {
    private readonly IPortInterface interfaceInDiagram;

    internal static InterfaceElementListHeaderText
                       CreateNew (IPortInterface interfaceInDiagram)
    {
      InterfaceElementListHeaderText interfaceElementListHeaderText
                         =
                           new InterfaceElementListHeaderText (interfaceInDiagram);
      interfaceElementListHeaderText.Init ();

      return interfaceElementListHeaderText;
    }

    private InterfaceElementListHeaderText (IPortInterface interfaceInDiagram)
    {
      this.interfaceInDiagram = interfaceInDiagram;
    }

    /// <summary>   Default constructor.</summary>
    private InterfaceElementListHeaderText ()
    {
    }

    /// <summary>   Inits this text element.</summary>
    private void Init ()
    {
      this.Selectable = false;
      this.Editable = true;
      this.Copyable = false;
      this.Deletable = false;
      this.Movable = false;
      this.Reshapable = false;
      this.DragsNode = true;

      FamilyName = "Microsoft Sans Serif";
      FontSize = DiagramBasicsConstants.PortTextFontSize;
      TextColor = CommonDiagramConstants.InterfaceTextColor;
      Bold = true;

      StringTrimming = StringTrimming.EllipsisCharacter;

      // Needs a non-null interface, because the text is read from its ShortName here at creation.
      this.Text = interfaceInDiagram.ShortName.Value;
    }

    public override void DoEndEdit (GoView view)
    {
      base.DoEndEdit (view);

      ElementCheckResult result = interfaceInDiagram.ShortName.CheckSet (Text);

      if (result)
      {
        interfaceInDiagram.ShortName.Set (Text);
      }
      else
      {
        result.Message.Submit ().Display ();
        // Restoring the stored name keeps the displayed text in line with the model after a
        // rejected value.
        Text = interfaceInDiagram.ShortName.Value;
      }

      // The view may be null; the mouse gesture is cancelled only when a view is present.
      if (null != view)
      {
        view.DoCancelMouse ();
      }
    }
  }
}
