// Stand-in for DevExpress WPF navigation bar (DevExpress.Xpf.NavBar), not the real product: groups holding items;
// nothing is drawn.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.NavBar
{
    public class NavBarItem : ContentControl
    {
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(NavBarItem));
        public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
    }

    public enum ScrollMode { None, ScrollBar }

    public class NavBarGroup : DependencyObject
    {
        private int selectedItemIndex = -1;

        public string Name { get; set; }
        public object Header { get; set; }
        public bool IsExpanded { get; set; }
        public ScrollMode GroupScrollMode { get; set; }
        public ObservableCollection<NavBarItem> Items { get; } = new ObservableCollection<NavBarItem>();

        public int SelectedItemIndex
        {
            get => selectedItemIndex < Items.Count ? selectedItemIndex : -1;
            set => selectedItemIndex = value;
        }

        public NavBarItem SelectedItem
        {
            get => SelectedItemIndex >= 0 ? Items[SelectedItemIndex] : null;
            set => selectedItemIndex = Items.IndexOf(value);
        }
    }

    /// <summary>The view of a <see cref="NavBarControl"/>: finds the item under the mouse.</summary>
    public class NavBarViewBase
    {
        /// <summary>The item the event's source belongs to, or null.</summary>
        public NavBarItem GetNavBarItem(RoutedEventArgs e)
        {
            for (var d = e.OriginalSource as DependencyObject; d != null; d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
            {
                if (d is NavBarItem item) return item;
            }

            return null;
        }
    }

    public class NavBarControl : Control
    {
        private NavBarGroup selectedGroup;

        public ObservableCollection<NavBarGroup> Groups { get; } = new ObservableCollection<NavBarGroup>();
        public NavBarViewBase View { get; set; } = new NavBarViewBase();

        public NavBarGroup SelectedGroup
        {
            get => selectedGroup ?? (Groups.Count > 0 ? Groups[0] : null);
            set => selectedGroup = value;
        }

        public NavBarGroup ActiveGroup => SelectedGroup;
    }
}
