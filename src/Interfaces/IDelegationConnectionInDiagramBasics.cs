namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A delegation connection between a composition port and a component port shown in a composition diagram.
	/// </summary>
	public interface IDelegationConnectionInDiagramBasics : IConnectionInDiagramBasics
	{
	}
}
