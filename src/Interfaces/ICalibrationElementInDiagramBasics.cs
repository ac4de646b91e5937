namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A calibration element of a calibration interface shown in a diagram.
	/// </summary>
	public interface ICalibrationElementInDiagramBasics : IInterfaceElementInDiagramBasics
	{
	}
}
