/*
 * Wraps a hideable item as a checkbox row whose checked state is staged rather than applied at
 * once. The constructor seeds the state from the item's visibility, IsChecked changes only the
 * staged value, and ApplyCurrentValue writes it back to the item. Bindings follow every change
 * through PropertyChanged.
 */
using System.ComponentModel;
using System.Windows;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal class CheckedListItem<T> : INotifyPropertyChanged where T : IHideable
    {
        private T item;

        private bool valueToApply;

        public CheckedListItem(T item)
        {
            this.item = item;
            // Hidden and Collapsed both start the row unchecked; only Visible starts it checked.
            valueToApply = this.item.IsVisible == Visibility.Visible;
        }

        public bool IsChecked
        {
            get
            {
                return valueToApply;
            }
            set
            {
                valueToApply = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
            }
        }

        public bool IsEnabled
        {
            get
            {
                return item.CanHide();
            }
        }

        public T Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                // Replacing the item keeps the staged value; it is not re-read from the new item's
                // visibility.
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void ApplyCurrentValue()
        {
            // Unchecked maps to Hidden, never Collapsed, so a row toggled off and applied ends up
            // Hidden.
            item.IsVisible = ((!valueToApply) ? Visibility.Hidden : Visibility.Visible);
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
        }
    }
}
