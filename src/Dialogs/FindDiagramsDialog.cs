/*
 * View for the find-diagrams dialog; its FilteredTreeViewModel forwards to the assigned
 * FindDiagramsViewModel.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    internal partial class FindDiagramsDialog : BaseView
    {
        private FindDiagramsViewModel viewModel;

        public FilteredTreeViewModel FilteredTreeViewModel
        {
            get
            {
                // Throws if read before ViewModel is assigned, so the view model must be set
                // before the view binds to this property.
                return ViewModel.FilteredTreeViewModel;
            }
        }

        public FindDiagramsViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                viewModel = value;
            }
        }

        public FindDiagramsDialog()
        {
            InitializeComponent();
        }
    }
}
