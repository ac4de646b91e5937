/*
 * Base class for the nodes of a show/hide dialog tree. Each node links one hideable diagram
 * element to a filter category and to the selection view model that all nodes in the dialog share.
 * Subclasses look up the shared element-to-node mapping to find every tree node that shows a given
 * element, so a change on one node can be passed on to related nodes.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System.Collections.Generic;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal abstract class ShowHideDialogTreeElementViewModel : CustomTreeElementViewModel
    {
        private readonly FilterCategory filterCategory;
        private readonly IHideable hideableElement;
        private readonly ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel;

        /// <summary>
        /// The icon is optional and goes to the base class with the display name, so a node can be
        /// built without an image.
        /// </summary>
        protected ShowHideDialogTreeElementViewModel(IHideable hideableElement, string displayName, FilterCategory filterCategory, ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel, ImageSource icon = null) : base(displayName, icon)
        {
            this.filterCategory = filterCategory;
            this.hideableElement = hideableElement;
            this.showHideDialogSelectionViewModel = showHideDialogSelectionViewModel;
        }


        public FilterCategory FilterCategory => filterCategory;
        public IHideable HideableElement => hideableElement;

        public ShowHideDialogSelectionViewModel ShowHideDialogSelectionViewModel => showHideDialogSelectionViewModel;

        /// <summary>
        /// Returns the list found in the shared mapping. An element with no entry gets a new empty
        /// list, so callers can loop over the result without checking for null.
        /// </summary>
        protected List<ShowHideDialogTreeElementViewModel> GetTreenodeMappingForElement(IHideable element)
        {
            if (ShowHideDialogSelectionViewModel.ElementToTreenodeMapping.TryGetValue(element, out List<ShowHideDialogTreeElementViewModel> viewModels))
            {
                return viewModels;
            }

            return new List<ShowHideDialogTreeElementViewModel>();
        }
    }
}
