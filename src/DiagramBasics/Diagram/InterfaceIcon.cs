/*
 * Wraps a diagram icon around a caller-supplied image, keeping the base image when null is passed;
 * CreateNew calls Init before returning.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	using System.Drawing;

	internal class InterfaceIcon : DiagramIcon
	{
		internal static InterfaceIcon CreateNew(Image image)
		{
			InterfaceIcon instance = new InterfaceIcon(image);
			instance.Init();
			return instance;
		}

		private InterfaceIcon(Image image)
		{
			if (image != null)
			{
				this.Image = image;
			}
		}
	}
}
