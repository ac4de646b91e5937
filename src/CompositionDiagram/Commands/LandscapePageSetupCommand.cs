/*
 * This command switches the diagram's page to landscape. It sets the landscape check item, clears
 * the portrait one, rotates the paper size definition and refreshes the print preview grid. It is
 * enabled like the other print commands: an active diagram in an active window whose view allows
 * printing. Any exception in these steps is shown to the user as an unspecified error message
 * instead of propagating.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using System;
    using Dialogs;

    internal class LandscapePageSetupCommand : AbstractCleanableCommand
    {
        private CompositionDiagram compositionDiagram;

        public LandscapePageSetupCommand(CompositionDiagram compositionDiagram) => this.compositionDiagram = compositionDiagram;

        public override bool CanExecute()
        {
            if (this.PauseCommand)
            {
                return false;
            }

            this.canExecute = (this.compositionDiagram == null) ? false : ((this.compositionDiagram.IsActive) ? (((this.compositionDiagram.Window == null) ? false : this.compositionDiagram.Window.IsActive) ? this.compositionDiagram.compositionDiagramView.AllowPrint : false) : false);
            return this.canExecute;
        }

        public override void CleanUpInstances() => this.compositionDiagram = null;

        public override void Execute()
        {
            if (this.compositionDiagram != null && this.canExecute)
            {
                try
                {
                    // Rotation happens only when the page is not already landscape, so repeated
                    // runs never turn the page back to portrait.
                    if (this.compositionDiagram.PaperSizeDefinition.Orientation != PaperOrientation.Landscape)
                    {
                        this.compositionDiagram.LandscapePageFormatBarCheckItem.IsChecked = true;
                        this.compositionDiagram.PortraitPageFormatBarCheckItem.IsChecked = false;
                        // Rotate takes the current definition, and its result replaces the stored
                        // one before the print preview grid is updated.
                        this.compositionDiagram.PaperSizeDefinition = PaperSizeDefinition.Rotate(this.compositionDiagram.PaperSizeDefinition);
                        this.compositionDiagram.UpdatePrintPreviewGrid();
                    }
                }
                catch (Exception exception)
                {
                    Messages.DiagramManagerMessages.UnspecifiedErrorMessage(exception.Message).Submit().Display();
                }
            }
        }
    }
}
