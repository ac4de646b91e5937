#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Accesor for the primarily text of a diagram viewmodel.
	/// </summary>
	internal interface IPrimarilyTextOwner
	{
		/// <summary>
		/// Returns the label's primarily text.
		/// </summary>
		/// <returns>The label's primarily text.</returns>
		string GetPrimarilyText();
	}
}
