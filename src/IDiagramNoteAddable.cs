#nullable enable

using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the creation of diagram notes.
	/// </summary>
	internal interface IDiagramNoteAddable
	{
		/// <summary>
		/// The diagram note is added at a configured default position.
		/// </summary>
		DiagramNoteViewModel? AddDiagramNote();

		/// <summary>
		/// Is diagram note adding allowed.
		/// </summary>
		bool CanAddDiagramNote();
	}
}
