#nullable enable

using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the creation of boundaries.
	/// </summary>
	internal interface IBoundaryAddable
	{
		/// <summary>
		/// The boundary is added at a configured default position.
		/// </summary>
		BoundaryViewModel? AddBoundary();

		/// <summary>
		/// Is boundary adding allowed.
		/// </summary>
		bool CanAddBoundary();
	}
}
