using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	/// <summary>
	/// AddTextNoticePort only adds a port, and LayoutTextNoticePorts sets the positions of all of
	/// them. Run it after ports are added.
	/// </summary>
	internal interface IDiagramElementWithNotices
	{
		/// <summary>
		/// Adds a new textnotice to a diagram element. Used for layout and compliance text notices.
		/// </summary>
		/// <returns></returns>
		TextNoticePort AddTextNoticePort();

		/// <summary>
		/// Layouts the position of all text notices.
		/// </summary>
		void LayoutTextNoticePorts();

		/// <summary>
		/// Gets all text notice ports for a diagram element.
		/// </summary>
		List<TextNoticePort> TextNoticePorts { get; }
	}
}
