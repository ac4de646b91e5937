namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// The type of an adapter software component shown in a component diagram.
	/// </summary>
	public interface IAdapterSoftwareComponentTypeInDiagramBasics : IAdapterSoftwareComponentInDiagramBasics
	{
	}
}
