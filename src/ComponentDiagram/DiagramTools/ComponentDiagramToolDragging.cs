using System.Linq;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramTools
{
	/// <summary>
	/// Derived from <see cref="DiagramToolDragging"/> to adapt to the according diagram.
	/// </summary>
	internal class ComponentDiagramToolDragging : DiagramToolDragging
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ComponentDiagramToolDragging"/> class.
		/// </summary>
		/// <param name="view">The according diagram view.</param>
		internal ComponentDiagramToolDragging(ComponentDiagramView view)
			: base(view)
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Performs drag drop.
		/// </summary>
		/// <param name="coll">A collecton.</param>
		/// <param name="allow">The data object effects to allow.</param>
		public override void DoDragDrop(IGoCollection coll, System.Windows.Forms.DragDropEffects allow)
		{
			if (this.View.Selection != null && this.View.Selection.Count == 1)
			{
				IDiagramElementWithEntity dElement = this.View.Selection.Primary as IDiagramElementWithEntity;

				if (dElement != null)
				{
					IPortInterface port = dElement.Entity as IPortInterface;

					if (port != null)
					{
						IPortInterface interf = port;

						DataObject data = new DataObject("CF_Entity", interf);
						this.View.DoDragDrop(data, allow);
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

		#endregion Methods
	}
}
