namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// An operation of a client-server interface shown in a diagram.
	/// </summary>
	public interface IOperationInDiagramBasics : IInterfaceElementInDiagramBasics
	{
	}
}
