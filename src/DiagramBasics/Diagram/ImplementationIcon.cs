namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   Icon for Software implementation.</summary>
  ///-------------------------------------------------------------
  internal class ImplementationIcon : DiagramIcon
  {
    ///-----------------------------------------------------------------------
    /// <summary>
    ///   Creates a new instance of ImplementationIcon.
    /// </summary>
    /// <returns>Returns the created instance.</returns>
    ///-----------------------------------------------------------------------
    internal static ImplementationIcon CreateNew ()
    {
      // Init from DiagramIcon sets the shared flags and IconSize. This class assigns no image.
      ImplementationIcon implementationIcon = new ImplementationIcon ();

      implementationIcon.Init ();

      return implementationIcon;
    }

    ///-------------------------------------------------------------
    /// <summary>   Initialize image.</summary>
    ///-------------------------------------------------------------
    private ImplementationIcon ()
    {
    }
  }
}
