namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A client-server interface type that a port of a diagram can be given.
	/// </summary>
	public interface IClientServerInterfaceTypeInDiagramBasics
	{
	}
}
