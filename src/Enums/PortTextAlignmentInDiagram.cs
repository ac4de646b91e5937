/*
 * Side of a port where its text is placed, or Undefined.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	internal enum PortTextAlignmentInDiagram
	{
		Bottom,
		Left,
		Right,
		Top,
		Undefined
	}
}
