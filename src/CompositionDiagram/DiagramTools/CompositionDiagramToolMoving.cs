/*
 * Replaces the drag operation for composition diagrams when the selection is a single element
 * whose entity is a software component type. In that case the type is handed to Windows Forms drag
 * and drop instead of the diagram objects being moved; every other selection uses the base
 * behavior.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using Northwoods.Go;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramTools
{    
    internal class CompositionDiagramToolMoving : DiagramToolDragging
    {
        internal CompositionDiagramToolMoving(CompositionDiagramView view) : base(view) { }

		public override void DoDragDrop(IGoCollection coll, DragDropEffects allow)
		{
			if (View.Selection != null && View.Selection.Count == 1)
			{
				IDiagramElementWithEntity element = View.Selection.Primary as IDiagramElementWithEntity;
				if (element != null)
				{
					ISwComponentType type = element.Entity as ISwComponentType;
					if (type != null)
					{
						// The data object carries the type under the "CF_Entity" format, and Link
						// is added to the allowed effects so a drop target can accept it as a
						// link.
						DataObject dataObj = new DataObject("CF_Entity", type);
						View.DoDragDrop(dataObj, allow | DragDropEffects.Link);
					}
					else
					{
						base.DoDragDrop(coll, allow);
					}
				}
				else
				{
					base.DoDragDrop(coll, allow);
				}
			}
			else
			{
				base.DoDragDrop(coll, allow);
			}
		}
    }
}
