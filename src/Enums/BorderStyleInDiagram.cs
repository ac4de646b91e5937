/*
 * Line styles for element borders: dashed, dotted or solid.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	internal enum BorderStyleInDiagram
	{
		Dashed,
		Dotted,
		Solid
	}
}
