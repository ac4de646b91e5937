/*
 * Code-behind for a modal dialog that lists port prototypes with checkboxes bound to a
 * ConnectPortPrototypesViewModel. Assigning Elements also sets the DataContext, so the view model
 * must be assigned before the bulk buttons are used, or their loops throw. Each bulk button sets
 * IsChecked on every row, and that change notification updates the checkboxes. Only OK sets
 * DialogResult to true, which lets the caller tell acceptance from cancellation.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Components.BarKeeper;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal partial class ConnectPortPrototypesDialog : DiagramPropertyWindow
    {
        private ConnectPortPrototypesViewModel elements;

        public ConnectPortPrototypesViewModel Elements
        {
            get
            {
                return elements;
            }
            set
            {
                elements = value;
                base.DataContext = elements;
            }
        }

        public ConnectPortPrototypesDialog()
        {
            InitializeComponent();
            base.Owner = BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void InvertAllClick(object sender, RoutedEventArgs e)
        {
            foreach (ConnectPortPrototypesListItem item in Elements.Elements)
            {
                // Each row is flipped on its own, so a mixed selection becomes its complement.
                item.IsChecked = !item.IsChecked;
            }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Cancel and the window's close button leave DialogResult unset, so ShowDialog then
            // returns false; only this path returns true.
            base.DialogResult = true;
            Close();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            WindowHelper.HideMaxButton(this);
            WindowHelper.HideMinButton(this);
        }

        private void SelectAllClick(object sender, RoutedEventArgs e)
        {
            foreach (ConnectPortPrototypesListItem item in Elements.Elements)
            {
                item.IsChecked = true;
            }
        }

        private void UnselectAllClick(object sender, RoutedEventArgs e)
        {
            foreach (ConnectPortPrototypesListItem item in Elements.Elements)
            {
                item.IsChecked = false;
            }
        }
    }
}
