/*
 * Compass directions used by the composition diagram layout, plus Unknown and StartNode.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramLayout
{
	internal enum Direction
	{
		North,
		South,
		West,
		East,
		Unknown,
		StartNode
	}
}
