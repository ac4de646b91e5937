namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// The type of an atomic software component shown in a component diagram.
	/// </summary>
	public interface IAtomicSoftwareComponentTypeInDiagramBasics : IAtomicSoftwareComponentInDiagramBasics
	{
	}
}
