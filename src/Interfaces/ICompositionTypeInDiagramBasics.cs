namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// The type of a composition shown in a component diagram.
	/// </summary>
	public interface ICompositionTypeInDiagramBasics : ICompositionInDiagramBasics
	{
	}
}
