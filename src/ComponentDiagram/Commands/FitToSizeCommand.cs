namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="FitToSizeCommand"/>.
  /// </summary>
  internal class FitToSizeCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="FitToSizeCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public FitToSizeCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      // While paused the command reports itself disabled and leaves the cached flag untouched.
      if (this.PauseCommand)
        return false;

      // Cached for Execute, which acts only when the latest check passed. The null-conditional
      // also covers a diagram cleared by CleanUpInstances.
      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive;
      return this.canExecute;
    }

    /// <inheritdoc cref="ICleanableCommand.CleanUpInstances" />
    public override void CleanUpInstances() => this.componentDiagram = null;

    /// <summary>
    /// The execute.
    /// </summary>
    public override void Execute()
    {
      // Null after CleanUpInstances, so late invocations do nothing.
      if (this.componentDiagram == null || !this.canExecute)
        return;

      this.componentDiagram.SizeToWindow(0, 1, 100, 100);
    }
  }
}
