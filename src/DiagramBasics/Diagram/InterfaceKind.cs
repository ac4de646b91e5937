/*
 * Kinds of interface in a diagram, by role (client, server, sender, receiver and so on), plus
 * Undefined.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal enum InterfaceKind
	{
		ClientInterface,
		ServerInterface,
		SenderInterface,
		ModeReceiverInterface,
		ModeSenderInterface,
		CalibrationReceiverInterface,
		CalibrationSenderInterface,
		ReceiverInterface,
		Undefined
	}
}
