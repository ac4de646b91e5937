// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
// Plain data: runs without WPF.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    /// <summary>How the nodes of a filtered tree are selected.</summary>
    public enum SelectionMode
    {
        Single,
        Multiple,
        MultiSelectionWithCheckBox,
        HierarchicalSelectionMode,

        // Other names of the same modes, as the callers spell them.
        MultiSelection = Multiple,
        MultipleSelection = Multiple,
        MultipleWithCheckboxes = MultiSelectionWithCheckBox,
    }

    /// <summary>A filter category: a predicate over the shown elements with its caption.</summary>
    public class FilterCategoryItem
    {
        public FilterCategoryItem(Func<object, bool> filter, string caption, string description, object icon = null)
        {
            Filter = filter;
            Caption = caption;
            Description = description;
            Icon = icon;
        }

        public Func<object, bool> Filter { get; }
        public string Caption { get; }
        public string Description { get; }
        public object Icon { get; }
    }

    /// <summary>The data of a filtered tree: its nodes, the filter categories and the selection.</summary>
    public class FilteredTreeViewModel : INotifyPropertyChanged
    {
        private FilterCategoryItem selectedCategory;
        private ITreeElementViewModel focusedElement;

        public FilteredTreeViewModel()
        {
            CategoryFilter = x => selectedCategory?.Filter == null || selectedCategory.Filter(x);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ITreeElementViewModel> Elements { get; } = new ObservableCollection<ITreeElementViewModel>();
        public ObservableCollection<FilterCategoryItem> Categories { get; } = new ObservableCollection<FilterCategoryItem>();

        /// <summary>Filters by the <see cref="SelectedCategory"/>; give it to the nodes.</summary>
        public Func<object, bool> CategoryFilter { get; }

        public FilterCategoryItem SelectedCategory
        {
            get => selectedCategory;
            set { selectedCategory = value; OnPropertyChanged(); }
        }

        public ITreeElementViewModel FocusedElement
        {
            get => focusedElement;
            set { focusedElement = value; OnPropertyChanged(); }
        }

        /// <summary>All nodes, children included, whose IsSelected is true.</summary>
        public IEnumerable<ITreeElementViewModel> SelectedTreeElements => Flatten(Elements).Where(x => x.IsSelected == true);

        public SelectionMode SelectionMode { get; set; }
        public bool ShowFilter { get; set; }
        public bool IsExpanded { get; set; }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private static IEnumerable<ITreeElementViewModel> Flatten(IEnumerable<ITreeElementViewModel> nodes) =>
            nodes.SelectMany(x => new[] { x }.Concat(Flatten(x.Children)));
    }
}
