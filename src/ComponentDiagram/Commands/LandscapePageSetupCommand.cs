/*
 * Switches the component diagram's page setup to landscape. CanExecute requires an active window,
 * a view, a view print command that can run and printing allowed on the view, and stores the
 * result that Execute checks. Execute acts only when the paper is not already landscape. It checks
 * the landscape item, unchecks the portrait item, rotates the paper definition and refreshes the
 * print preview grid. Any exception is shown to the user as an unspecified error message instead
 * of propagating.
 */
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using System;
using System.Printing;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="LandscapePageSetupCommand"/>.
  /// </summary>
  internal class LandscapePageSetupCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="LandscapePageSetupCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The componentDiagram.</param>
    public LandscapePageSetupCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      // The view's own print command is consulted, so landscape setup is offered only when
      // printing itself can run.
      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && (this.componentDiagram.componentDiagramView != null) && this.componentDiagram.componentDiagramView.CommandHandler.PrintCommand.CanExecute(null) && this.componentDiagram.componentDiagramView.AllowPrint;
      return this.canExecute;
    }

    /// <inheritdoc cref="ICleanableCommand.CleanUpInstances" />
    public override void CleanUpInstances() => this.componentDiagram = null;

    /// <summary>
    /// The execute.
    /// </summary>
    public override void Execute()
    {
      if (this.componentDiagram == null || !this.canExecute)
        return;

      try
      {
        // Rotate is applied only from a non-landscape orientation, so a second click on a page
        // that is already landscape changes nothing.
        if (this.componentDiagram.PaperSizeDefinition.Orientation != PaperOrientation.Landscape)
        {
          this.componentDiagram.LandscapePageFormatBarCheckItem.IsChecked = true;
          this.componentDiagram.PortraitPageFormatBarCheckItem.IsChecked = false;
          this.componentDiagram.PaperSizeDefinition = PaperSizeDefinition.Rotate(this.componentDiagram.PaperSizeDefinition);
          // Runs after the rotated definition is stored, so the grid is rebuilt from the new paper
          // size.
          this.componentDiagram.UpdatePrintPreviewGrid();
        }
      }
      catch (System.Exception ex)
      {
        // The exception text is shown in a message and not rethrown, so a failed switch stays
        // inside the command.
        DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit().Display();
      }
    }
  }
}
