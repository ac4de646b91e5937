/*
 * Lets the owning component diagram align the right edges of its elements, gated by an active
 * window and the diagram's own check for right alignment. The check's result is cached in
 * canExecute for Execute to read.
 */
using torneTec.SystemDesk.Components.DiagramManager.Layout;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;

using DevExpress.Xpf.Bars;

using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;

internal class AlignRightsCommand : AbstractCleanableCommand
{
	private ComponentDiagram? componentDiagram;

	public AlignRightsCommand(ComponentDiagram? componentDiagram)
	{
		this.componentDiagram = componentDiagram;
	}

	public override bool CanExecute()
	{
		if (this.PauseCommand)
		{
			return false;
		}

		canExecute = componentDiagram?.Window != null &&
		             componentDiagram.Window.IsActive &&
		             componentDiagram.CanMakeAlignmentLayout(AlignmentLayoutMode.Right);
		return canExecute;
	}

	public override void CleanUpInstances()
	{
		// With the reference dropped, every later CanExecute returns false and Execute does
		// nothing.
		this.componentDiagram = null;
	}

	public override void Execute()
	{
		if (this.componentDiagram is not null && canExecute)
		{
			this.componentDiagram.MakeAlignmentLayout(AlignmentLayoutMode.Right);
		}
	}
}
