using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   Icon that marks a component which refers to a type shown elsewhere.</summary>
  ///-------------------------------------------------------------
  internal class ReferenceIcon : DiagramIcon
  {
    ///-----------------------------------------------------------------------
    /// <summary>
    ///   Creates a new instance of ReferenceIcon.
    /// </summary>
    /// <returns>Returns the created instance.</returns>
    ///-----------------------------------------------------------------------
    internal static ReferenceIcon CreateNew ()
    {
      ReferenceIcon referenceIcon = new ReferenceIcon ();

      // Visibility stays as Init leaves it until SetIconVisibleState is called.
      referenceIcon.Init ();

      return referenceIcon;
    }

    ///-------------------------------------------------------------
    /// <summary>   Initialize image.</summary>
    ///-------------------------------------------------------------
    private ReferenceIcon ()
    {
    }

    ///-------------------------------------------------------------
    /// <summary>
    ///   Shows the icon when the component is a prototype whose type is
    ///   known, i.e. the node refers to a type that lives elsewhere.
    /// </summary>
    /// <param name="component">   the type shown by the node</param>
    /// <param name="isPrototype">   whether the node shows a prototype of the type</param>
    ///-------------------------------------------------------------
    internal void SetIconVisibleState (ISwComponentType component, bool isPrototype)
    {
      // Both conditions are needed: a prototype whose type is null keeps the icon hidden, and a
      // node that is not a prototype never shows it.
      Visible = isPrototype && component != null;
    }
  }
}
