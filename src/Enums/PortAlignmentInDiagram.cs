/*
 * Side of an element a port sits on, or Undefined.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	internal enum PortAlignmentInDiagram
	{
		Bottom,
		Left,
		Right,
		Top,
		Undefined
	}
}
