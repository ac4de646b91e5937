#nullable enable


namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// This interface must be implemented by port prototypes which support expanding.
	/// </summary>
	internal interface IPortPrototypeExpandable
	{
		/// <summary>
		/// Port prototype is expanded.
		/// </summary>
		void Expand();

		/// <summary>
		/// Determines whether expanding is allowed.
		/// </summary>
		/// <returns><c>true</c> if it is allowed to expand; otherwise, <c>false</c>.</returns>
		bool CanExpand();
	}
}
