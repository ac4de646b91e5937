/*
 * Flag values naming the kinds of element a component diagram can hold. Each member is a single
 * power of two, so kinds can be OR-ed into a mask and tested bit by bit. NvDataReceiverInterface
 * takes the sign bit (bit 31), which is why its value is negative. NvDataElement takes bit 22, the
 * one gap left below CalibrationElement.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
	/// <summary>
	/// Kinds of diagram elements in a component diagram.
	/// </summary>
	[Flags]
	internal enum ComponentDiagramDiagramElements
	{
		ComponentDiagram = 1,
		AtomicSoftwareComponent = 2,
		Composition = 4,
		Adapter = 8,
		AssemblyPort = 16,
		SenderInterface = 32,
		ReceiverInterface = 64,
		ClientInterface = 128,
		ServerInterface = 256,
		ModeSenderInterface = 512,
		ModeReceiverInterface = 1024,
		DataElement = 2048,
		EventMessage = 4096,
		Operation = 8192,
		ModeDeclarationGroup = 16384,
		Boundary = 32768,
		TextNote = 65536,
		DiagramNote = 131072,
		Text = 262144,
		DelegationPort = 524288,
		IAssemblySwConnector = 1048576,
		IDelegationSwConnector = 2097152,
		CalibrationElement = 8388608,
		CalibrationSenderInterface = 16777216,
		CalibrationReceiverInterface = 33554432,
		CalibrationComponent = 67108864,
		TriggerSenderInterface = 134217728,
		TriggerReceiverInterface = 268435456,
		TriggerElement = 536870912,
		NvDataSenderInterface = 1073741824,
		NvDataReceiverInterface = -2147483648,
		NvDataElement = 4194304
	}
}
