namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A mode declaration group type that a mode switch interface of a diagram can be given.
	/// </summary>
	public interface IModeDeclarationGroupTypeInDiagramBasics
	{
	}
}
