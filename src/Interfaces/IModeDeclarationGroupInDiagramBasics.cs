namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A mode declaration group of a mode switch interface shown in a diagram.
	/// </summary>
	public interface IModeDeclarationGroupInDiagramBasics : IInterfaceElementInDiagramBasics
	{
	}
}
