using System;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   Base class for all icons.</summary>
  ///-------------------------------------------------------------
  internal abstract class DiagramIcon : Northwoods.Go.GoImage
  {
    ///-------------------------------------------------------------
    /// <summary>    Init shared stuff.    </summary>
    ///-------------------------------------------------------------
    protected virtual void Init ()
    {
      // Common initialization for all icons.
      Selectable  = false;
      // The icon cannot be selected, moved, copied or deleted on its own. Dragging it drags the
      // node that contains it.
      DragsNode   = true;
      Deletable   = false;
      AutoResizes = false;
      // With auto-resizing and rescaling off, the icon keeps IconSize when its node is resized.
      AutoRescales = false;
      Copyable    = false;
      Movable     = false;

      // Size the icons
      Size = DiagramBasicsConstants.IconSize;
    }

    ///-------------------------------------------------------------
    /// <summary>    Property to control icons visibility.
    ///              Overridden, because we need the corresponding 
    ///              printable behaviour, too.</summary>
    ///-------------------------------------------------------------
    public override Boolean Visible 
    {  
      get 
      {
        return base.Visible;
      }
      set 
      {
        // Printable follows Visible, so a hidden icon is also left out of printing.
        base.Visible = value;
        Printable    = value;
      }
    }
  }
}
