/*
 * Shows a paginated document in a window owned by the application main window, passing Document
 * straight through to the XAML document element.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
  /// <summary>
  /// Interaction logic for PrintPreviewDialog.xaml
  /// </summary>
  internal partial class PrintPreviewDialog : System.Windows.Window
  {
    public PrintPreviewDialog()
    {
      this.InitializeComponent();
      // Set after InitializeComponent, so the dialog stays above the main window and closes with
      // it.
      this.Owner = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow;
    }

    public IDocumentPaginatorSource Document
    {
      get { return document.Document; }
      set { document.Document = value; }
    }
  }
}
