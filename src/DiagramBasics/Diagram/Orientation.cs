/*
 * Signed orientation: Undefined is 0, RightToLeft is -1 and LeftToRight is 1.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal enum Orientation
	{
		Undefined = 0,
		RightToLeft = -1,
		LeftToRight = 1
	}
}
