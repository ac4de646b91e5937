namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A data element of a sender-receiver interface shown in a diagram.
	/// </summary>
	public interface IDataElementInDiagramBasics : IInterfaceElementInDiagramBasics
	{
	}
}
