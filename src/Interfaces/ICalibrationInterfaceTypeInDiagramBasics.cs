namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A calibration interface type that a port of a diagram can be given.
	/// </summary>
	public interface ICalibrationInterfaceTypeInDiagramBasics
	{
	}
}
