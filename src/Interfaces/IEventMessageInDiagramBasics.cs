namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// An event message of a sender-receiver interface shown in a diagram.
	/// </summary>
	public interface IEventMessageInDiagramBasics : IInterfaceElementInDiagramBasics
	{
	}
}
