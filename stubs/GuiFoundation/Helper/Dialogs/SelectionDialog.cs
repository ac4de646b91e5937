// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
// Plain data: runs without WPF. The host's dialog manager shows the dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs
{
    /// <summary>What a selection dialog shows.</summary>
    public class SelectionDialogConfiguration
    {
        public string DialogTitle { get; set; }
        public string HeaderInfoText { get; set; }
        public double CategoryAreaWidth { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool ShowPropertyView { get; set; } = true;
        public bool IsExpanded { get; set; }
        public List<FilterCategoryItem> Categories { get; set; } = new List<FilterCategoryItem>();

        /// <summary>The element whose contents are offered (a domain element).</summary>
        public object RootElement { get; set; }
        public object ContextElement { get; set; }
        public object EcuConfiguration { get; set; }
    }

    /// <summary>A selection dialog offering elements of type <typeparamref name="T"/>.</summary>
    public class SelectionDialogConfiguration<T> : SelectionDialogConfiguration
    {
        /// <summary>Which elements are offered; null offers all.</summary>
        public Func<T, bool> ElementFilter { get; set; }
    }

    /// <summary>The outcome of a selection dialog; true when the user confirmed.</summary>
    public class SelectionDialogResult
    {
        private readonly List<object> selectedElements;

        public SelectionDialogResult(bool accepted, IEnumerable<object> selectedElements)
        {
            Accepted = accepted;
            this.selectedElements = selectedElements?.ToList() ?? new List<object>();
        }

        public bool Accepted { get; }

        public IEnumerable<object> GetSelectedElements() => selectedElements;

        public static implicit operator bool(SelectionDialogResult result) => result != null && result.Accepted;
    }
}
