/*
 * Creates a plain diagram icon with no image set here; CreateNew calls Init before returning it.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal class InternalBehaviorIcon : DiagramIcon
	{
		internal static InternalBehaviorIcon CreateNew()
		{
			InternalBehaviorIcon instance = new InternalBehaviorIcon();
			instance.Init();
			return instance;
		}

		private InternalBehaviorIcon()
		{
		}
	}
}
