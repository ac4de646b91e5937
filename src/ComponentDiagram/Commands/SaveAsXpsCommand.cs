/*
 * Exports the component diagram to an XPS file at a size the user chooses. Execute creates an
 * XpsExport for the view and shows a dialog bound to an XpsExportViewModel. When the dialog
 * returns true, it writes to the target file with the dialog's width and height while a progress
 * bar is open. CanExecute stores whether the window is active and printing is allowed, and Execute
 * does nothing unless that was true. Any exception is caught and shown as an unspecified error
 * message.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramExport;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core.Progress;
using System;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands
{
  /// <summary>
  /// The <see cref="SaveAsXpsCommand"/>.
  /// </summary>
  internal class SaveAsXpsCommand : AbstractCleanableCommand
  {
    private ComponentDiagram componentDiagram;

    /// <summary>
    /// Initializes a new instance of the <see cref="SaveAsXpsCommand"/> class.
    /// </summary>
    /// <param name="componentDiagram">The diagram windows.</param>
    public SaveAsXpsCommand(ComponentDiagram componentDiagram) => this.componentDiagram = componentDiagram;

    /// <summary>
    /// The can execute.
    /// </summary>
    /// <returns>The <see cref="bool"/>.</returns>
    public override bool CanExecute()
    {
      if (this.PauseCommand)
        return false;

      this.canExecute = (this.componentDiagram?.Window != null) && this.componentDiagram.Window.IsActive && this.componentDiagram.componentDiagramView.AllowPrint;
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
        XpsExport xpsExport = new XpsExport(this.componentDiagram.componentDiagramView);
        XpsExportViewModel exportViewModel = new XpsExportViewModel();

        // A null dialog result is treated like false, so only an explicit true starts the export.
        if (DialogManagerComponentAccess.DialogManager.ShowDialog(exportViewModel) ?? false)
        {
          ProgressBarSettings progressBarSettings = ProgressBarSettings.Create(Resource.ExportingCaption, 0, 100, 1, false, true, null);
          ProgressBarSet progressBar = ProgressDialogManager.OpenProgressBar(progressBarSettings);
          // The target file, width and height all come from the view model the dialog edited.
          xpsExport.Export(exportViewModel.ExportTargetFile, exportViewModel.Width, exportViewModel.Height);
          ProgressDialogManager.CloseProgressBar(progressBar);
        }
      }
      catch (Exception ex)
      {
        // The exception text is shown in a message and not rethrown, so a failed export stays
        // inside the command.
        DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message).Submit().Display();
      }
    }
  }
}
