namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="SelectAllCommand"/>.
  /// </summary>
  internal class SelectAllCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectAllCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public SelectAllCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      // Only an active window is required. The result is cached for Execute.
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

      // Selection is left to the view's command handler.
      this.componentDiagram.componentDiagramView.CommandHandler.SelectAll();
    }
  }
}
