namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// An assembly connection between two component ports shown in a composition diagram.
	/// </summary>
	public interface IAssemblyConnectionInDiagramBasics : IConnectionInDiagramBasics
	{
	}
}
