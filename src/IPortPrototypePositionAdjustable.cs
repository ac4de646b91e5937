#nullable enable

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implmented by all port prototypes which supports side positioning.
	/// </summary>
	internal interface IPortPrototypePositionAdjustable
	{
		/// <summary>
		/// Adjusts the port prototype position.
		/// </summary>
		void AdjustPortPrototypePosition(bool updatePortLayout = true);
	}
}
