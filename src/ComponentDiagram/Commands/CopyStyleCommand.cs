/*
 * Picks up the style of one selected element into the shared StyleManager, which ApplyStyleCommand
 * reads from. CanExecute needs exactly one selected part whose data is IStyleApplieable, or
 * exactly one selected port.
 */
using System.Linq;

using DevExpress.Xpf.Bars;

using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;

internal class CopyStyleCommand : AbstractCleanableCommand
{
	private ComponentDiagram? componentDiagram;

	public CopyStyleCommand(ComponentDiagram? componentDiagram)
	{
		this.componentDiagram = componentDiagram;
	}

	public override bool CanExecute()
	{
		if (this.PauseCommand)
		{
			return false;
		}

		canExecute = componentDiagram?.Window != null && componentDiagram.Window.IsActive &&
		             componentDiagram.componentDiagramView is not null && 
		             ((componentDiagram.componentDiagramView.SelectedParts.Count == 1 && componentDiagram.componentDiagramView.SelectedParts.All(x => x.Data is IStyleApplieable)) || componentDiagram.componentDiagramView.SelectedPorts.Count == 1);
		return canExecute;
	}

	public override void CleanUpInstances()
	{
		this.componentDiagram = null;
	}

	public override void Execute()
	{
		if (componentDiagram is not null && canExecute)
		{
			// Parts take precedence: once any part is selected, the port branch is skipped, even
			// when no part data is IStyleApplieable.
			if (componentDiagram.componentDiagramView.SelectedParts.Any())
			{
				var selectedStyleApplicable = componentDiagram.componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().FirstOrDefault();

				if (selectedStyleApplicable != null)
				{
					StyleManager.Set(selectedStyleApplicable);
					return;
				}
			}
			else if (componentDiagram.componentDiagramView.SelectedPorts.Any())
			{
				// A port counts only if the port object itself implements IStyleApplieable.
				// Otherwise FirstOrDefault yields null and StyleManager is left unchanged.
				var selectedPortStylebale = componentDiagram.componentDiagramView.SelectedPorts.OfType<IStyleApplieable>().FirstOrDefault();

				if (selectedPortStylebale != null)
				{
					StyleManager.Set(selectedPortStylebale);
				}
			}
		}
	}
}
