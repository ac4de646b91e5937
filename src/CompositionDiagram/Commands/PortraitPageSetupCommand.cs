namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.Messages;
    using Northwoods.GoXam;
    using System;

    /// <summary>
    ///     A command to change the display of a CompositionDiagram from landscape to portrait.
    /// </summary>
    internal class PortraitPageSetupCommand : AbstractCleanableCommand
    {
        /// <summary>
        ///     The composition diagram to which this command is bound.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="PortraitPageSetupCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public PortraitPageSetupCommand(CompositionDiagram compositionDiagram) : base()
        {
            this.compositionDiagram = compositionDiagram;
        }

        // <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// Returns a value indicating whether the command can execute in its current state.
        /// </returns>
        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            // Enabled only when both the diagram and its window are active and the view allows
            // printing. The result is cached for Execute.
            return this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive ? this.compositionDiagram.compositionDiagramView.AllowPrint : false;
        }

        // <summary>
        /// Cleans up instances before the plugin is unloaded.
        /// </summary>
        public override void CleanUpInstances()
        {
            this.compositionDiagram = null;
        }

        // <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                try
                {
                    // This guard stops a second invocation from rotating a page that is already
                    // portrait.
                    if (this.compositionDiagram.PaperSizeDefinition.Orientation != PaperOrientation.Portrait)
                    {
                        // Keeps the landscape and portrait bar check items in step with the
                        // orientation about to be applied.
                        this.compositionDiagram.LandscapePageFormatBarCheckItem.IsChecked = false;
                        this.compositionDiagram.PortraitPageFormatBarCheckItem.IsChecked = true;
                        this.compositionDiagram.PaperSizeDefinition = PaperSizeDefinition.Rotate(this.compositionDiagram.PaperSizeDefinition);
                        // Runs after the rotated paper size is assigned, so the preview grid is
                        // rebuilt with the new dimensions.
                        this.compositionDiagram.UpdatePrintPreviewGrid();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while switching is shown to the user as an unspecified error
                    // instead of propagating out of the command.
                    DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit().Display();
                }
            }
        }
    }
}
