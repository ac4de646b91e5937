#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface allows access to a horizontal alignment correction offset.
	/// </summary>
	internal interface IHorizontalAlignmentCorrectionOffsetProvider
	{
		/// <summary>
		/// The horizontal alignment correction offset.
		/// </summary>
		double HorizontalAlignmentCorrectionOffset { get; }
	}
}
