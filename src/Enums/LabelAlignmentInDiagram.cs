/*
 * Where a label sits relative to its element: bottom, center, left, right or top.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	internal enum LabelAlignmentInDiagram
	{
		Bottom,
		Center,
		Left,
		Right,
		Top
	}
}
