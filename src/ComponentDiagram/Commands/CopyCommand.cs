/*
 * Copies from the owning component diagram. The diagram's CanCopy decides what may be copied, and
 * its Copy method does the copying.
 */
using DevExpress.Xpf.Bars;

using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;

internal class CopyCommand : AbstractCleanableCommand
{
	private ComponentDiagram? componentDiagram;

	public CopyCommand(ComponentDiagram? componentDiagram)
	{
		this.componentDiagram = componentDiagram;
	}

	public override bool CanExecute()
	{
		if (this.PauseCommand)
		{
			return false;
		}

		if (componentDiagram?.Window != null && componentDiagram.Window.IsActive && componentDiagram.componentDiagramView is not null)
		{
            canExecute = componentDiagram.CanCopy();
			return canExecute;
		}

		// Storing false here, and not just returning it, keeps Execute from acting on a true value
		// cached while the window was still active.
		canExecute = false;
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
			componentDiagram.Copy();
		}
	}
}
