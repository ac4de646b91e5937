// Stand-in for the SystemDesk host framework (the domain dialogs: selection dialogs over model elements), not the
// real one. The dialog itself is shown by the dialog manager; these are its view models, plain data.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    /// <summary>A selection dialog whose tree the plug-in builds itself.</summary>
    public abstract class CustomSelectionViewModel
    {
        public FilteredTreeViewModel FilteredTreeViewModel { get; } = new FilteredTreeViewModel();

        public bool ShowPropertyView { get; set; } = true;

        public string DialogTitle { get; set; }

        public string HeaderInfoText { get; set; }

        /// <summary>Called by the dialog manager before the dialog is shown.</summary>
        public void BuildTree(IBaseElement owner) => CreateTree(owner);

        protected abstract void CreateTree(IBaseElement owner);

        protected virtual void OnHelpButtonClicked()
        {
        }
    }

    /// <summary>The host's selection dialog over the elements its configuration names; the user picks from them.</summary>
    public partial class ComplexSelectionViewModel : CustomSelectionViewModel
    {
        protected override void CreateTree(IBaseElement owner)
        {
        }
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Model elements carried by a drag and drop (e.g. from the project manager).</summary>
    public static class DragDropHelper
    {
        private const string Format = "SystemDesk.DomainElements";

        public static IBaseElement[] GetDomainElements(System.Windows.IDataObject data) =>
            data?.GetDataPresent(Format) == true ? (IBaseElement[])data.GetData(Format) : new IBaseElement[0];

        public static void SetDomainElements(System.Windows.IDataObject data, IEnumerable<IBaseElement> elements) => data.SetData(Format, elements.ToArray());
    }
}
