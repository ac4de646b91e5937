using torneTec.SystemDesk.Components.DiagramManager.Layout;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="MakeSameHeightsCommand"/>.
  /// </summary>
  internal class MakeSameHeightsCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="MakeSameHeightsCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public MakeSameHeightsCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      // Cached for Execute. The diagram decides whether a same-height layout is possible in its
      // current state.
      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && this.componentDiagram.CanMakeSameLayout(DimensionLayoutMode.Height);
      return this.canExecute;
    }

    /// <inheritdoc cref="ICleanableCommand.CleanUpInstances" />
    public override void CleanUpInstances() => this.componentDiagram = null;

    /// <summary>
    /// The execute.
    /// </summary>
    public override void Execute()
    {
      // Null after CleanUpInstances. A false cached by the last check also blocks the layout.
      if (this.componentDiagram == null || !this.canExecute)
        return;

      this.componentDiagram.MakeSameLayout(DimensionLayoutMode.Height);
    }
  }
}
