// Stand-in for DevExpress WPF bars (DevExpress.Xpf.Bars), not the real product: plain items, links and bars
// that keep their values and raise their events; no menus or toolbars are drawn.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    /// <summary>Arguments of <see cref="BarItem.ItemClick"/>.</summary>
    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A bar item: content, command and click event.</summary>
    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(BarItem));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BarItem));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(BarItem));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(BarItem), new FrameworkPropertyMetadata(true));

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        /// <summary>The links that show this item.</summary>
        public ObservableCollection<BarItemLink> Links { get; } = new ObservableCollection<BarItemLink>();

        public event ItemClickEventHandler ItemClick;

        /// <summary>Clicks the item: raises <see cref="ItemClick"/> and runs <see cref="Command"/>.</summary>
        public virtual void PerformClick()
        {
            if (!IsEnabled) return;
            OnClick();
            // ItemClick here always carries a null link. Since nothing in this stub clicks a link,
            // PerformClick is the only thing that raises it. In DevExpress, a click on a shown
            // link passes that link.
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, null));
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }

        protected virtual void OnClick() { }

        internal virtual BarItemLink CreateLink() => new BarButtonItemLink();
    }

    public class BarButtonItem : BarItem { }

    public class BarStaticItem : BarItem { }

    public class BarSplitButtonItem : BarButtonItem
    {
        internal override BarItemLink CreateLink() => new BarSplitButtonItemLink();
    }

    /// <summary>A check item; a click toggles <see cref="IsChecked"/>.</summary>
    public class BarCheckItem : BarItem
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(BarCheckItem), new FrameworkPropertyMetadata(false));

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        protected override void OnClick() => IsChecked = IsChecked != true;

        internal override BarItemLink CreateLink() => new BarCheckItemLink();
    }

    /// <summary>A sub menu holding items.</summary>
    [ContentProperty(nameof(Items))]
    public class BarSubItem : BarItem
    {
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
    }

    /// <summary>An item holding an editor value.</summary>
    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, (d, e) => ((BarEditItem)d).EditValueChanged?.Invoke(d, new Editors.EditValueChangedEventArgs(e.OldValue, e.NewValue))));
        public static readonly DependencyProperty Content2Property = DependencyProperty.Register(nameof(Content2), typeof(object), typeof(BarEditItem));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public object Content2 { get => GetValue(Content2Property); set => SetValue(Content2Property, value); }
        public double EditWidth { get; set; } = double.NaN;
        public DataTemplate EditTemplate { get; set; }

        public event Editors.EditValueChangedEventHandler EditValueChanged;

        internal override BarItemLink CreateLink() => new BarEditItemLink();
    }

    /// <summary>A link showing a bar item, found by <see cref="BarItemName"/> or set as <see cref="Item"/>.</summary>
    public class BarItemLink : FrameworkContentElement
    {
        public string BarItemName { get; set; }
        public BarItem Item { get; set; }
        public bool IsVisible { get; set; } = true;
    }

    public class BarButtonItemLink : BarItemLink { }
    public class BarCheckItemLink : BarItemLink { }
    public class BarEditItemLink : BarItemLink { }
    public class BarSplitButtonItemLink : BarButtonItemLink { }

    public enum BarContainerType { None, Top }

    public class BarDockInfo : DependencyObject
    {
        public BarContainerType ContainerType { get; set; }
    }

    /// <summary>A tool bar: its items, each shown by a link in <see cref="ItemLinks"/>.</summary>
    [ContentProperty(nameof(Items))]
    public class Bar : FrameworkContentElement
    {
        public Bar()
        {
            Items.CollectionChanged += (s, e) =>
            {
                // Only added items are handled. Removing or replacing an item leaves its link in
                // ItemLinks and in the item's Links, whereas DevExpress drops an item's links when
                // the item is removed.
                foreach (BarItem item in e.NewItems ?? new BarItem[0])
                {
                    var link = item.CreateLink();
                    link.Item = item;
                    item.Links.Add(link);
                    ItemLinks.Add(link);
                }
            };
        }

        public string Caption { get; set; }
        public BarDockInfo DockInfo { get; set; }
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
        public ObservableCollection<BarItemLink> ItemLinks { get; } = new ObservableCollection<BarItemLink>();
    }

    /// <summary>Holds bars and items around its content; after loading, links find their items by name.</summary>
    public class BarManager : ContentControl
    {
        public ObservableCollection<Bar> Bars { get; } = new ObservableCollection<Bar>();
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();

        public override void EndInit()
        {
            base.EndInit();
            // Links are resolved once, at EndInit, and only against this manager's Items. Links
            // added later, or naming no item, keep a null Item, while DevExpress also finds the
            // items of links added after loading.
            foreach (var link in Bars.SelectMany(b => b.ItemLinks).Where(l => l.Item == null))
            {
                link.Item = Items.FirstOrDefault(i => i.Name == link.BarItemName);
                link.Item?.Links.Add(link);
            }
        }
    }

    /// <summary>A context menu made of links.</summary>
    public class PopupMenu : FrameworkContentElement
    {
        /// <summary>
        /// This is a plain content element that cannot be opened, unlike the DevExpress PopupMenu,
        /// which is a popup that shows its links.
        /// </summary>
        public ObservableCollection<BarItemLink> ItemLinks { get; } = new ObservableCollection<BarItemLink>();
    }
}
