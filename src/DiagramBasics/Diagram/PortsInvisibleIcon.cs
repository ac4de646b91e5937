namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   Icon that marks a component some of whose ports are hidden.</summary>
  ///-------------------------------------------------------------
  internal class PortsInvisibleIcon : DiagramIcon
  {
    ///-----------------------------------------------------------------------
    /// <summary>
    ///   Creates a new instance of PortsInvisibleIcon.
    /// </summary>
    /// <returns>Returns the created instance.</returns>
    ///-----------------------------------------------------------------------
    internal static PortsInvisibleIcon CreateNew ()
    {
      PortsInvisibleIcon portsInvisibleIcon = new PortsInvisibleIcon ();

      // Visible is set after Init, so the icon starts hidden whatever Init leaves it at.
      portsInvisibleIcon.Init ();
      // The owner has to set Visible itself once ports are hidden.
      portsInvisibleIcon.Visible = false;

      return portsInvisibleIcon;
    }

    ///-------------------------------------------------------------
    /// <summary>   Initialize image.</summary>
    ///-------------------------------------------------------------
    private PortsInvisibleIcon ()
    {
    }
  }
}
