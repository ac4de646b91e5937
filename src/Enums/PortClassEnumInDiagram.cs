/*
 * Port classes: single roles such as Client or Sender, combined roles such as ClientServer,
 * Undefined, and trigger and NvData roles.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.Enums
{
	public enum PortClassEnumInDiagram
	{
		Client,
		Receiver,
		Sender,
		CalibrationReceiver,
		CalibrationSender,
		ModeSwitchReceiver,
		ModeSwitchSender,
		Server,
		SinglePort,
		ClientServer,
		SenderReceiver,
		ModeSwitch,
		Calibration,
		Undefined,
		TriggerSender,
		TriggerReceiver,
		NvdataSender,
		NvdataReceiver
	}
}
