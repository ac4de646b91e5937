// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    /// <summary>
    /// Shows a <see cref="FilteredTreeViewModel"/> (its data context): the category choice above the elements as a tree
    /// with their children, expanded as the view model says. The selected node is the view model's focused element and
    /// the only selected one.
    /// </summary>
    public class FilteredTreeControl : Control
    {
        public FilteredTreeControl()
        {
            var categories = new FrameworkElementFactory(typeof(ComboBox));
            categories.SetValue(DockPanel.DockProperty, Dock.Top);
            categories.SetValue(ItemsControl.DisplayMemberPathProperty, nameof(FilterCategoryItem.Caption));
            categories.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(FilteredTreeViewModel.Categories)));
            categories.SetBinding(ComboBox.SelectedItemProperty, new Binding(nameof(FilteredTreeViewModel.SelectedCategory)));
            categories.SetBinding(VisibilityProperty, new Binding(nameof(FilteredTreeViewModel.ShowFilter)) { Converter = new BooleanToVisibilityConverter() });

            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding(nameof(CustomTreeElementViewModel.DisplayName)));
            var node = new HierarchicalDataTemplate { ItemsSource = new Binding(nameof(ITreeElementViewModel.Children)), VisualTree = name };
            var expanded = new Binding("DataContext." + nameof(FilteredTreeViewModel.IsExpanded)) { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TreeView), 1), Mode = BindingMode.OneWay };
            var nodeStyle = new Style(typeof(TreeViewItem));
            nodeStyle.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, expanded));
            var tree = new FrameworkElementFactory(typeof(TreeView));
            tree.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(FilteredTreeViewModel.Elements)));
            tree.SetValue(ItemsControl.ItemTemplateProperty, node);
            tree.SetValue(ItemsControl.ItemContainerStyleProperty, nodeStyle);

            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(categories);
            panel.AppendChild(tree);
            Template = new ControlTemplate(typeof(FilteredTreeControl)) { VisualTree = panel };
            AddHandler(TreeView.SelectedItemChangedEvent, new RoutedPropertyChangedEventHandler<object>(OnSelectedItemChanged));
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.OldValue is ITreeElementViewModel oldElement)
            {
                oldElement.IsSelected = false;
            }

            if (e.NewValue is ITreeElementViewModel newElement)
            {
                newElement.IsSelected = true;
            }

            ((FilteredTreeViewModel)DataContext).FocusedElement = e.NewValue as ITreeElementViewModel;
        }
    }
}
