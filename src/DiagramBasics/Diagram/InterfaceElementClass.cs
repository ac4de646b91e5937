/*
 * Pairs each interface element kind with its side of the connection, such as client and server
 * operation or sender and receiver data element. Undefined is last.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	internal enum InterfaceElementClass
	{
		ClientOperation,
        ServerOperation,
		SenderDataElement,
        ReceiverDataElement,
        SenderEventMessage,
        ReceiverEventMessage,
		ModeSenderModeDeclarationGroup,
		ModeReceiverModeDeclarationGroup,
		CalibrationSenderCalibrationElement,
		CalibrationReceiverCalibrationElement,
		Undefined
	}
	
}
