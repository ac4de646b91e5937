namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// An adapter software component shown in a diagram.
	/// </summary>
	public interface IAdapterSoftwareComponentInDiagramBasics : ISoftwareComponentInDiagramBasics
	{
	}
}
