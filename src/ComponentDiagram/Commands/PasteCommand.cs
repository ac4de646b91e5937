namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="PasteCommand"/>.
  /// </summary>
  internal class PasteCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="PasteCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public PasteCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      // The null-conditional covers both a diagram cleared by CleanUpInstances and a missing view.
      if ((this.componentDiagram?.componentDiagramView != null) && this.componentDiagram.Window.IsActive)
      {
        this.canExecute = this.componentDiagram.CanPaste();
        return this.canExecute;
      }
      // Cleared explicitly so Execute cannot act on a true left over from an earlier check.
      this.canExecute = false;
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

      this.componentDiagram.Paste();
    }
  }
}
