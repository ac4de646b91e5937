/*
 * Line styles for connections, with Undefined added for no style.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	public enum ConnectionLineStyleInDiagram
	{
		Dashed,
		Dotted,
		Solid,
		Undefined
	}
}
