/*
 * Base window that makes the application's main window its owner, so it stays above that window.
 */
using System.Windows;
using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class DiagramPropertyWindow : Window
    {
        public DiagramPropertyWindow()
        {
            base.Owner = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow;
        }
    }
}
