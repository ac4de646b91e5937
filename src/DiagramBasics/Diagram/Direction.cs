/*
 * Four screen directions (left, right, up, down) used for diagram elements.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	/// <summary>
	/// Direction.
	/// </summary>
	internal enum Direction
	{
		Left,
		Right,
		Up,
		Down
	}
}
