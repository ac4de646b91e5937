using torneTec.SystemDesk.Core;
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
    using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
    using torneTec.SystemDesk.Core.Progress;
    using System.Linq;

    /// <summary>
    ///     A command to Export the contents of the active CompositionDiagram as PNG picture.
    /// </summary>
    internal class SaveAsPngCommand : AbstractCleanableCommand
    {
        /// <summary>
        ///     The composition diagram to which this command is bound.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="SaveAsPngCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public SaveAsPngCommand(CompositionDiagram compositionDiagram) : base()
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

            // The diagram and its window must both be active. The command is also disabled when no
            // node's data is a DiagramBaseNodeViewModel, which covers an empty diagram.
            return this.canExecute = this.compositionDiagram != null && this.compositionDiagram.IsActive && this.compositionDiagram?.Window != null && this.compositionDiagram.Window.IsActive ? this.compositionDiagram.compositionDiagramView.Nodes.Any(x => x.Data is DiagramBaseNodeViewModel) : false;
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
            // This uses the canExecute value cached by the last CanExecute call, not a fresh
            // check.
            if (this.compositionDiagram != null && this.canExecute)
            {
                BitmapExport exporter = new BitmapExport(this.compositionDiagram.compositionDiagramView);

                SaveFileDialogConfiguration dialogConfiguration = new SaveFileDialogConfiguration
                {
                    Filter = Resource.ExportAsPngImageSaveFileDialogFilterText,
                };

                SaveFileDialogResult saveFileDialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.ImportExport, dialogConfiguration);

                // The dialog result is used directly as a condition. A cancelled dialog therefore
                // exports nothing and opens no progress bar.
                if (saveFileDialogResult)
                {
                    ProgressBarSettings settings = ProgressBarSettings.Create(Resource.ExportingCaption);

                    // The progress bar is opened immediately before the export and closed after
                    // Export returns.
                    ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(settings);

                    exporter.Export(saveFileDialogResult.FileName);
                    ProgressDialogManager.CloseProgressBar(progressBarSet);

                }
            }
        }
    }
}
