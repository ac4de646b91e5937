#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	///		This interface must be implemented by port prototypes which support collapsing.
	/// </summary>
	internal interface IPortPrototypeCollapsable
	{
		/// <summary>
		///		Port prototype is collapsed.
		/// </summary>
		void Collapse();

		/// <summary>
		///		Determines whether collapsing is allowed.
		/// </summary>
		/// <returns><c>true</c> if it is allowed to collapse; otherwise, <c>false</c>.</returns>
		bool CanCollapse();
	}
}
