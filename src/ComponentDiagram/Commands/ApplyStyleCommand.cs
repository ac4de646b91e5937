/*
 * Applies the style held by StyleManager to the selected diagram elements. CanExecute accepts a
 * non-empty part selection whose data all accept that style, or else a non-empty port selection
 * that all accept it. Execute makes its changes inside a user transaction and, nested within it, a
 * graphical undo/redo transaction.
 */
using torneTec.SystemDesk.Components.DiagramManager.Layout;
#nullable enable
namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;
using System.Linq;

using DevExpress.Xpf.Bars;

using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;

internal class ApplyStyleCommand : AbstractCleanableCommand
{
	private ComponentDiagram? componentDiagram;

	public ApplyStyleCommand(ComponentDiagram? componentDiagram)
	{
		this.componentDiagram = componentDiagram;
	}

	public override bool CanExecute()
	{
		if (this.PauseCommand)
		{
			return false;
		}

		// For example, two selected parts that both accept the style enable the command even if a
		// selected port does not. If any selected part rejects the style, only the port test can
		// still enable the command.
		canExecute = componentDiagram?.Window != null && componentDiagram.Window.IsActive &&
		             componentDiagram.componentDiagramView is not null && 
		             (((componentDiagram.componentDiagramView.SelectedParts.Count != 0 &&
		             componentDiagram.componentDiagramView.SelectedParts.All(x => x.Data is IStyleApplieable style && style.CanApplyStyleFrom(StyleManager.Element))) || (componentDiagram.componentDiagramView.SelectedPorts.Count != 0 &&
		             componentDiagram.componentDiagramView.SelectedPorts.All(x => ((IStyleApplieable)x).CanApplyStyleFrom(StyleManager.Element)))));
		return canExecute;
	}

	public override void CleanUpInstances()
	{
		this.componentDiagram = null;
	}

	public override void Execute()
	{
		if (this.componentDiagram is not null && canExecute)
		{
			using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Execute"),
					   GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ApplyingStyleToDiagramElementTransaction, componentDiagram),
					   torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Implicit))
			{
				using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.componentDiagram, "Execute"))
				{
					// Execute re-checks CanApplyStyleFrom for each item below, so with a mixed
					// selection only the elements that accept the style are changed. Part data
					// that is not IStyleApplieable is filtered out here.
					var selectedParts = this.componentDiagram.componentDiagramView.SelectedParts.Select(part => part.Data).OfType<IStyleApplieable>().ToList();
					var selectedPorts = this.componentDiagram.componentDiagramView.SelectedPorts.OfType<IStyleApplieable>().ToList();
					foreach (var item in selectedParts)
					{
						if (item.CanApplyStyleFrom(StyleManager.Element))
						{
							item.ApplyStyleFrom(StyleManager.GraphicalProperties!);
						}
					}

					foreach (var item in selectedPorts)
					{
						if (item.CanApplyStyleFrom(StyleManager.Element))
						{
							item.ApplyStyleFrom(StyleManager.GraphicalProperties!);
						}
					}
				}
			}
		}
	}
}
