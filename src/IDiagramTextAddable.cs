#nullable enable

using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager
{
	/// <summary>
	/// 	This interface must be implemented by all instances which support the creation of diagram texts.
	/// </summary>
	internal interface IDiagramTextAddable
	{
		/// <summary>
		/// The diagram text is added at a configured default position.
		/// </summary>
		DiagramTextViewModel? AddDiagramText();

		/// <summary>
		/// Is diagram text adding allowed.
		/// </summary>
		bool CanAddDiagramText();
	}
}
