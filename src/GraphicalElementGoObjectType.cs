using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// Deprecated for SystemDesk 3.6, only used for old diagrams containing graphical elements.
	/// </summary>
	internal enum GraphicalElementGoObjectType
	{
		/// <summary>
		/// This is kept for old diagrams. Reordering the members changes their numeric values.
		/// </summary>
		Boundary,
		TextElement,
		TextNotice,
	}
}
