/*
 * Builds a small icon that shows a given image. CreateNew constructs it with the image and then
 * runs the shared DiagramIcon initialization, which fixes the icon size and turns off selecting,
 * moving, copying, deleting and rescaling.
 */
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
  ///-------------------------------------------------------------
  /// <summary>   InterfaceElementIcon
  ///
  ///             Icon for interface elements.</summary>
  ///-------------------------------------------------------------
  internal class InterfaceElementIcon : DiagramIcon
  {
    ///-------------------------------------------------------------
    /// <summary>    Factory.</summary>
    ///-------------------------------------------------------------
    internal static InterfaceElementIcon CreateNew (Image image)
    {
      InterfaceElementIcon interfaceElementIcon
                         = new InterfaceElementIcon (image);

      // Init runs after the image is set, so the fixed icon size it assigns is the size the icon
      // ends up with.
      interfaceElementIcon.Init ();

      return interfaceElementIcon;
    }

    ///-------------------------------------------------------------
    /// <summary>   constructor.</summary>
    ///-------------------------------------------------------------
    private InterfaceElementIcon (Image image)
    {
      this.SetImage (image);
    }

    ///-------------------------------------------------------------
    /// <summary>
    ///    Sets a new image.
    /// </summary>
    /// <param name="image"></param>
    ///-------------------------------------------------------------
    internal void SetImage (Image image)
    {
      // A null image is ignored and the current image stays unchanged.
      if (null != image)
      {
        base.Image = image;
      }
    }
  }
}
