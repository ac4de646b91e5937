namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram
{
	/// <summary>
	/// The entity id a diagram element with notices was saved with, asked of the element through its notices (a notice
	/// text node knows only this side of its element).
	/// </summary>
	internal static class DiagramElementWithNoticesExtensions
	{
		/// <summary>
		/// Returns null when the element is not also an IDiagramElement; otherwise returns the
		/// entity id that element reports.
		/// </summary>
		internal static string GetLegacyEnitityId(this IDiagramElementWithNotices element)
		{
			IDiagramElement diagramElement = element as IDiagramElement;
			return diagramElement != null ? diagramElement.GetLegacyEnitityId() : null;
		}
	}
}
