using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// View-model which represents the tree element representing the
    /// auxilary diagram item.
    /// </summary>
    internal class AuxilaryTreeElementViewModel : ShowHideDialogTreeElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AuxilaryTreeElementViewModel"/> class.
        /// </summary>
        /// <param name="boundaryViewModel">
        /// The represented boundary.
        /// </param>
        /// <param name="filterCategory">
        /// The filter categories.
        /// </param>
        /// <param name="showHideDialogSelectionViewModel">
        /// The view model for the referenced show/hide dialog.
        /// </param>
        public AuxilaryTreeElementViewModel(BoundaryViewModel boundaryViewModel,
                                            FilterCategory filterCategory,
                                            ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel)
            : base(boundaryViewModel,
                   boundaryViewModel.EditorName,
                   filterCategory,
                   showHideDialogSelectionViewModel,
                    DiagramManagerImages.Boundary.Source)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AuxilaryTreeElementViewModel"/> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">
        /// The represented free text node.
        /// </param>
        /// <param name="filterCategory">
        /// The filter categories.
        /// </param>
        /// <param name="showHideDialogSelectionViewModel">
        /// The view model for the referenced show/hide dialog.
        /// </param>
        public AuxilaryTreeElementViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel,
                                            FilterCategory filterCategory,
                                            ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel)
            : base(freeTextNoticeViewModel,
                   freeTextNoticeViewModel.EditorName,
                   filterCategory,
                   showHideDialogSelectionViewModel,
                   DiagramManagerImages.FreeTextNote.Source)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AuxilaryTreeElementViewModel"/> class.
        /// </summary>
        /// <param name="diagramNoteViewModel">
        /// The represented diagram node.
        /// </param>
        /// <param name="filterCategory">
        /// The filter categories.
        /// </param>
        /// <param name="showHideDialogSelectionViewModel">
        /// The view model for the referenced show/hide dialog.
        /// </param>
        public AuxilaryTreeElementViewModel(DiagramNoteViewModel diagramNoteViewModel,
                                            FilterCategory filterCategory,
                                            ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel)
            : base(diagramNoteViewModel,
                   diagramNoteViewModel.EditorName,
                   filterCategory,
                   showHideDialogSelectionViewModel,
                   DiagramManagerImages.DiagramNote.Source)
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AuxilaryTreeElementViewModel"/> class.
        /// </summary>
        /// <param name="diagramTextViewModel">
        /// The represented text node.
        /// </param>
        /// <param name="filterCategory">
        /// The filter categories.
        /// </param>
        /// <param name="showHideDialogSelectionViewModel">
        /// The view model for the referenced show/hide dialog.
        /// </param>
        public AuxilaryTreeElementViewModel(DiagramTextViewModel diagramTextViewModel,
                                            FilterCategory filterCategory,
                                            ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel)
            : base(diagramTextViewModel,
                   diagramTextViewModel.EditorName,
                   filterCategory,
                   showHideDialogSelectionViewModel,
                   DiagramManagerImages.DiagramText.Source)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the
        /// <see cref="TreeElementViewModel"/> is selected.
        /// If the value is null along with
        /// <see cref="TreeElementViewModel.AreSelectionStatesConsistent"/>,
        /// some child nodes are selected and some not.
        /// </summary>
        public override bool? IsSelected
        {
            get
            {
                return base.IsSelected;
            }

            set
            {
                // Assigning the value the node already has does nothing, so the port's tree nodes
                // are not selected again.
                if (base.IsSelected != value)
                {
                    // Read before the base setter runs. The as-cast yields null for any element
                    // that is not a FreeTextNoticeViewModel, so only free text notices pass their
                    // selection on.
                    var freeTextNoticeViewModel = this.HideableElement as FreeTextNoticeViewModel;
                    // This node's own state is stored before any other tree node is touched.
                    base.IsSelected = value;

                    // Only selecting passes on. Clearing the selection (false) or the mixed state
                    // (null) leaves the port's tree nodes as they are.
                    if (value == true)
                    {
                        // Null when the element is not a free text notice or when the notice has
                        // no target port prototype; both cases stop here.
                        var port = freeTextNoticeViewModel?.TargetPortPrototypeViewModel;
                        if (port != null)
                        {
                            // A port may map to more than one tree node. Each of them is selected
                            // along with the notice, so the note and its target port are selected
                            // together.
                            var nodes = this.GetTreenodeMappingForElement(port);
                            foreach (var treenode in nodes)
                            {
                                treenode.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
