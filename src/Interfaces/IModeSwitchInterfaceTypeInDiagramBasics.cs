namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A mode switch interface type that a port of a diagram can be given.
	/// </summary>
	public interface IModeSwitchInterfaceTypeInDiagramBasics
	{
	}
}
