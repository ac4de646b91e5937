/*
 * Whether a port is provided or required.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	public enum PortDirection
	{
		Provided,
		Required
	}
}
