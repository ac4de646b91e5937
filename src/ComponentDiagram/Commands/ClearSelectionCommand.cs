/*
 * Clears both the selected parts and the selected ports of the owning component diagram. The
 * command is enabled only while the diagram's window is active and at least one part or port is
 * selected.
 */
using System.Linq;

using DevExpress.Xpf.Bars;

using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;
internal class ClearSelectionCommand : AbstractCleanableCommand
{
	private ComponentDiagram? componentDiagram;

	public ClearSelectionCommand(ComponentDiagram? componentDiagram)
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
		             (componentDiagram.componentDiagramView.SelectedParts.Any() || componentDiagram.componentDiagramView.SelectedPorts.Any());
		return canExecute;
	}

	public override void CleanUpInstances()
	{
		componentDiagram = null;
	}

	public override void Execute()
	{
		if (componentDiagram is not null && canExecute)
		{
			// Open editor instances are closed before the selection is dropped. Part and port
			// selections are held separately, so both must be cleared for nothing to stay
			// selected.
			componentDiagram.CloseEditorInstances();
			componentDiagram.componentDiagramView.ClearSelection();
			componentDiagram.componentDiagramView.RemovePortSelection();
		}
	}
}
