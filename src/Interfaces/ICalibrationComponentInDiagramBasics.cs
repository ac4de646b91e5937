namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// A calibration component shown in a diagram.
	/// </summary>
	public interface ICalibrationComponentInDiagramBasics : ISoftwareComponentInDiagramBasics
	{
	}
}
