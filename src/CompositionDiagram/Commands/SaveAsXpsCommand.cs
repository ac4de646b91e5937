using torneTec.SystemDesk.Core;
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands
{
    using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
    using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
    using torneTec.SystemDesk.Components.DiagramManager.Messages;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Core.Progress;
    using System;
    using System.Linq;

    /// <summary>
    ///     A command to Export the contents of the active CompositionDiagram as XPS document.
    /// </summary>
    internal class SaveAsXpsCommand : AbstractCleanableCommand
    {
        /// <summary>
        ///     The composition diagram to which this command is bound.
        /// </summary>
        private CompositionDiagram compositionDiagram;

        // <summary>
        /// Initializes a new instance of the <see cref="SaveAsXpsCommand"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public SaveAsXpsCommand(CompositionDiagram compositionDiagram) : base()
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
            if (this.compositionDiagram != null && this.canExecute)
            {
                // Any exception from creating the exporter, from the settings dialog or from the
                // export is shown to the user as an unspecified error message. It does not
                // propagate.
                try
                {
                    XpsExport xpsExporter = new XpsExport(this.compositionDiagram.compositionDiagramView);
                    XpsExportViewModel settingDialog = new XpsExportViewModel();

                    // The dialog result is a nullable bool. Only an explicit true continues; false
                    // and null both cancel.
                    if (DialogManagerComponentAccess.DialogManager.ShowDialog(settingDialog) == true)
                    {
                        ProgressBarSettings settings = ProgressBarSettings.Create(Resource.ExportingCaption);

                        ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(settings);

                        // The target file and the width and height all come from the settings
                        // dialog. Nothing else in this command sets them.
                        xpsExporter.Export(settingDialog.ExportTargetFile, settingDialog.Width, settingDialog.Height);
                        ProgressDialogManager.CloseProgressBar(progressBarSet);
                    }
                }
                catch (Exception ex)
                {
                    DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit().Display();
                }
            }
        }
    }
}
