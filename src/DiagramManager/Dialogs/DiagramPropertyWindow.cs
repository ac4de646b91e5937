using System.Windows;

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
