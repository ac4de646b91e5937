/*
 * Exports the component diagram as a PNG image file. CanExecute requires only an active window and
 * stores the result, and Execute returns unless it was true. Execute creates a BitmapExport for
 * the view and asks for a target file through the import/export save dialog with the PNG filter.
 * If the user confirms, it exports to the chosen file while a progress bar is open.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="SaveAsPngCommand"/>.
  /// </summary>
  internal class SaveAsPngCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="SaveAsPngCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The componentDiagram view model holder.</param>
    public SaveAsPngCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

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
      if (this.componentDiagram == null || !this.canExecute)
        return;

      // The exporter is created before the dialog opens, so it exists even when the user cancels.
      BitmapExport bitmapExport = new BitmapExport(this.componentDiagram.componentDiagramView);
      SaveFileDialogResult dialogResult = DialogManagerComponentAccess.DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.ImportExport,
        new SaveFileDialogConfiguration() { Filter = Resource.ExportAsPngImageSaveFileDialogFilterText }, null);

      // The dialog result is cast to bool; false means no file was confirmed, and nothing is
      // exported.
      if ((bool)dialogResult)
      {
        ProgressBarSettings progressBarSettings = ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100, 1, false, true, null);
        // The progress bar opens just before and closes just after the Export call, so it is
        // visible for the whole export.
        ProgressBarSet progressBar = ProgressDialogManager.OpenProgressBar(progressBarSettings);
        bitmapExport.Export(dialogResult.FileName);
        ProgressDialogManager.CloseProgressBar(progressBar);
      }
    }
  }
}
