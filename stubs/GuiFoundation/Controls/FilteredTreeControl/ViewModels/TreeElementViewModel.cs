// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
// Plain data: runs without WPF.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels
{
    /// <summary>A node of a filtered tree.</summary>
    public interface ITreeElementViewModel : INotifyPropertyChanged
    {
        bool? IsSelected { get; set; }
        ObservableCollection<ITreeElementViewModel> Children { get; }
    }

    /// <summary>
    /// A tree node with a tri-state check: setting <see cref="IsSelected"/> sets the children, and a node's state
    /// follows its children (null when some are selected and some not).
    /// </summary>
    public abstract class TreeElementViewModel : ITreeElementViewModel
    {
        private bool? isSelected = false;
        private bool isEnabled = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public TreeElementViewModel Owner { get; set; }
        public ObservableCollection<ITreeElementViewModel> Children { get; } = new ObservableCollection<ITreeElementViewModel>();

        /// <summary>The filter of the selected category, by which the host's tree shows or hides the node.</summary>
        public Func<object, bool> CategoryFilter { get; set; }

        public virtual bool? IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value) return;
                isSelected = value;
                OnPropertyChanged();
                if (value.HasValue)
                {
                    foreach (var child in Children.ToList()) child.IsSelected = value;
                }

                SelectionChanged(value);
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set { isEnabled = value; OnPropertyChanged(); }
        }

        /// <summary>Tells the owner that this node's selection changed, so that the owner follows its children.</summary>
        public void SelectionChanged(bool? isSelected) => Owner?.UpdateFromChildren();

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void UpdateFromChildren()
        {
            var states = Children.Select(c => c.IsSelected).Distinct().ToList();
            var state = states.Count == 1 ? states[0] : null;
            if (state != isSelected)
            {
                isSelected = state;
                OnPropertyChanged(nameof(IsSelected));
                SelectionChanged(state);
            }
        }
    }

    /// <summary>A tree node with a name and an icon (an image source; kept as object so the node needs no WPF).</summary>
    public class CustomTreeElementViewModel : TreeElementViewModel
    {
        public CustomTreeElementViewModel(string displayName, object icon)
        {
            DisplayName = displayName;
            Icon = icon;
        }

        public string DisplayName { get; }
        public object Icon { get; }
    }
}
