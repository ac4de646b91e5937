namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// The type of a calibration component shown in a component diagram.
	/// </summary>
	public interface ICalibrationComponentTypeInDiagramBasics : ICalibrationComponentInDiagramBasics
	{
	}
}
