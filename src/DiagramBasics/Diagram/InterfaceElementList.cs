/*
 * A borderless, unfilled, shadowed list group that holds interface elements and reports itself to
 * the framework as collapsible but always expanded. CreateNew is the only way to build one; it
 * runs Init inside an InitializeHelper scope, so the property changes there are made while the
 * group is marked as initializing. The collapsible members are fixed: Collapsible always reads
 * true and ignores writes, IsExpanded is a constant true, and Expand and Collapse do nothing, so
 * this interface can never collapse the list.
 */
using System;

using Northwoods.Go;

using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   Subgroup for all interface elements.</summary>
  ///-------------------------------------------------------------
  internal class InterfaceElementList : GoListGroup, IGoCollapsible
  {
    /// <summary>
    /// A compile-time constant, so IsExpanded cannot change at run time.
    /// </summary>
    const Boolean isExpanded = true;

    ///-------------------------------------------------------------
    /// <summary>    Factory.</summary>
    ///-------------------------------------------------------------
    internal static InterfaceElementList CreateNew ()
    {
      InterfaceElementList interfaceElementList
                         = new InterfaceElementList ();
      interfaceElementList.Init ();

      return interfaceElementList;
    }

    ///-------------------------------------------------------------
    /// <summary>    Hidden to disallow use without parameters.</summary>
    ///-------------------------------------------------------------
    private InterfaceElementList ()
    {
    }

    ///-------------------------------------------------------------
    /// <summary>
    ///   Set up the look of the GoListGroup.
    /// </summary>
    ///-------------------------------------------------------------
    private void Init ()
    {
      // Sets the initializing flag only if it was not already set, and clears it on dispose only
      // in that case, so a caller that was already initializing keeps its state.
      using (new InitializeHelper (this))
      {
        this.Selectable = false;
        // DragsNode lets a drag on this unselectable list move the enclosing node instead.
        this.DragsNode  = true;
        this.Resizable  = false;

        // With no border pen and no brush, the group draws no frame or fill of its own.
        this.BorderPen        = null;
        this.Shadowed         = true;
        this.Brush            = null;

        // Set a margin
        this.TopLeftMargin
          = new System.Drawing.SizeF (CommonDiagramConstants.InterfaceElementListLeftMargin,
                                      CommonDiagramConstants.InterfaceElementListTopMargin);

        // Together with the top-left margin, this sets the gap between the group's bounds and the
        // items it lists.
        this.BottomRightMargin
          = new System.Drawing.SizeF (CommonDiagramConstants.InterfaceElementListRightMargin,
                                      CommonDiagramConstants.InterfaceElementListBottomMargin);
      }
    }

    #region IGoCollapsible Members

    ///-------------------------------------------------------------
    /// <summary>    Property for IGoCollapsible interface.</summary>
    ///-------------------------------------------------------------
    public Boolean Collapsible
    {
      get
      {
        return true;
      }
      set
      {
      }
    }

    ///-------------------------------------------------------------
    /// <summary>    Property for IGoCollapsible interface.</summary>
    ///-------------------------------------------------------------
    public Boolean IsExpanded
    {
      get
      {
        return isExpanded;
      }
    }

    ///-------------------------------------------------------------
    /// <summary>   We don´t need a delete button.</summary>
    ///-------------------------------------------------------------
    internal void Delete ()
    {
    }

    ///-------------------------------------------------------------
    /// <summary>   Expand this group.</summary>
    ///-------------------------------------------------------------
    public virtual void Expand ()
    {
      // no effect
    }

    ///-------------------------------------------------------------
    /// <summary>   Collapse this group.</summary>
    ///-------------------------------------------------------------
    public virtual void Collapse ()
    {
      // no effect
    }

    #endregion
  }
}
