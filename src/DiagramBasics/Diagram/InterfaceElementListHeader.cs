/*
 * A text node that shows a port interface's short name as the header of an interface list and
 * builds its tooltip from the list's items. Init replaces the default label with an
 * InterfaceElementListHeaderText for the interface and removes the four default ports, so the
 * header offers no link points. GetToolTip walks the parent's interfaceElementList and joins the
 * text of each InterfaceElementInDiagramBasics with line feeds.
 */
using System;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   The header of an interface element list.</summary>
  ///-------------------------------------------------------------
  internal class InterfaceElementListHeader : GoTextNode
  {
    private readonly IPortInterface interfaceInDiagram;

    internal static InterfaceElementListHeader
                       CreateNew (IPortInterface interfaceInDiagram)
    {

      InterfaceElementListHeader interfaceElementListHeader
                         = new InterfaceElementListHeader (interfaceInDiagram);
      interfaceElementListHeader.Init ();

      return interfaceElementListHeader;
    }

    private InterfaceElementListHeader (IPortInterface interfaceInDiagram)
    {
      this.interfaceInDiagram = interfaceInDiagram;
    }

    private InterfaceElementListHeader ()
    {
    }

    protected void Init ()
    {
      using (new InitializeHelper (this))
      {
        Brush = null;
        Pen = null;
        Selectable = false;
        DragsNode = true;

        this.Label = InterfaceElementListHeaderText.CreateNew (interfaceInDiagram);
        Remove (TopPort);
        Remove (BottomPort);
        Remove (LeftPort);
        Remove (RightPort);
        this.Add (Label);
      }
    }


    ///-------------------------------------------------------------
    /// <summary>    Call the system just like System.Object.ToString.</summary>
    ///-------------------------------------------------------------
    public override string GetToolTip (GoView view)
    {
      String toolTip                    = String.Empty;
      // Starts at FirstToolTipLineNumber so the first item gets no leading line feed, and each
      // added item advances the count; items "A" and "B" give "A\nB".
      Int32  toolTipLineCount           = DiagramBasicsConstants.FirstToolTipLineNumber;
      InterfaceInDiagramBasics listGroup
                                        = Parent as InterfaceInDiagramBasics;

      // Without an InterfaceInDiagramBasics parent, the loop is skipped and the text stays empty.
      if (null != listGroup)
      {
        foreach (GoObject goObject in listGroup.interfaceElementList)
        {
          // Needed Because the contains Title also which will not show up in the tooltip.
          InterfaceElementInDiagramBasics interfaceElement
                                        = goObject as InterfaceElementInDiagramBasics;

          if (null != interfaceElement)
          {
            if (DiagramBasicsConstants.FirstToolTipLineNumber != toolTipLineCount)
            {
              toolTip                  += DiagramBasicsConstants.LineFeed;
            }
            toolTip                    += interfaceElement.Text;
            ++toolTipLineCount;
          }
        }
      }

      // An empty result, whether from no suitable parent, no matching items, or items whose texts
      // are all empty, falls back to the base node's tooltip.
      if (String.Empty == toolTip)
      {
        toolTip = base.GetToolTip (view);
      }

      return toolTip;
    }
  }
}
