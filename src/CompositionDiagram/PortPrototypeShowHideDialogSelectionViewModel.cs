/*
 * Builds the checkbox tree for a show/hide dialog that lists every port of the given component
 * prototype view models. The constructor stores the list and sets up the dialog for multiple
 * selection with checkboxes, with no property view and with resource-based title and header text.
 * CreateTree walks each component's left, bottom, right and top port lists, in that order. It
 * creates one tree element per port, places it under a single shared category node, and adds that
 * node to the tree. The help button opens the show/hide context help page.
 */
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System.Collections.Generic;
using System.Windows;


namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Displays the ports of the contained swcomponent prototypes in the selection tree. 
    /// </summary>
    internal class PortPrototypeShowHideDialogSelectionViewModel : CustomSelectionViewModel
    {
        #region Properties
        /// <summary>
        /// The list of SwComponentPrototypeViewModel.
        /// </summary>
        private readonly List<SwComponentPrototypeViewModel> swComponentPrototypeViewModels;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="swComponentPrototypeViewModels">The collection of SwComponentPrototypeViewModel.</param>
        public PortPrototypeShowHideDialogSelectionViewModel(List<SwComponentPrototypeViewModel> swComponentPrototypeViewModels)
        {
            // Only the reference is stored, so CreateTree sees whatever the list contains when the
            // tree is built.
            this.swComponentPrototypeViewModels = swComponentPrototypeViewModels;

            // Checkboxes let the user show or hide several ports at once.
            FilteredTreeViewModel.SelectionMode = SelectionMode.MultipleWithCheckboxes;

            ShowPropertyView = false;
            DialogTitle = Resource.ShowHideElementsDialogTitle;            
            HeaderInfoText = Resource.PortPrototypeShowHideDialogSelectionViewModelHeader;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the tree of the selection dialog.
        /// </summary>
        /// <param name="owner">Not used.</param>
        protected override void CreateTree(IBaseElement owner)
        {
            // There is one flat category for the ports of all components; ports are not grouped by
            // component.
            CustomTreeElementViewModel portPrototypesFilterCategory = new CustomTreeElementViewModel(Resource.PortPrototypesCaption, DiagramManagerImages.InvisiblePortPrototypeSymbol.Source);

            foreach (var componentPrototype in swComponentPrototypeViewModels)
            {
                // The four loops are identical apart from the side list they read. The loops for
                // bottom, right and top repeat this block.
                foreach (var port in componentPrototype.PortPrototypesLeft)
                {
                    var portElement = new DiagramTreeElementViewModel(port.EditorName, port, port.EditorIcon.Source);
                    // A port starts checked only if it is currently Visible. Any other Visibility
                    // value leaves it unchecked.
                    portElement.IsSelected = (port.IsVisible == Visibility.Visible);
                    // Ports whose CanHide returns false are shown disabled, so their checked state
                    // cannot be changed.
                    portElement.IsEnabled = port.CanHide();
                    portElement.Owner = portPrototypesFilterCategory;
                    portPrototypesFilterCategory.Children.Add(portElement);
                    // After the element is linked to its category, it is told its initial checked
                    // state.
                    portElement.SelectionChanged(portElement.IsSelected);
                }

                foreach (var port in componentPrototype.PortPrototypesBottom)
                {
                    var portElement = new DiagramTreeElementViewModel(port.EditorName, port, port.EditorIcon.Source);
                    portElement.IsSelected = (port.IsVisible == Visibility.Visible);
                    portElement.IsEnabled = port.CanHide();
                    portElement.Owner = portPrototypesFilterCategory;
                    portPrototypesFilterCategory.Children.Add(portElement);
                    portElement.SelectionChanged(portElement.IsSelected);
                }

                foreach (var port in componentPrototype.PortPrototypesRight)
                {
                    var portElement = new DiagramTreeElementViewModel(port.EditorName, port, port.EditorIcon.Source);
                    portElement.IsSelected = (port.IsVisible == Visibility.Visible);
                    portElement.IsEnabled = port.CanHide();
                    portElement.Owner = portPrototypesFilterCategory;
                    portPrototypesFilterCategory.Children.Add(portElement);
                    portElement.SelectionChanged(portElement.IsSelected);
                }

                foreach (var port in componentPrototype.PortPrototypesTop)
                {
                    var portElement = new DiagramTreeElementViewModel(port.EditorName, port, port.EditorIcon.Source);
                    portElement.IsSelected = (port.IsVisible == Visibility.Visible);
                    portElement.IsEnabled = port.CanHide();
                    portElement.Owner = portPrototypesFilterCategory;
                    portPrototypesFilterCategory.Children.Add(portElement);
                    portElement.SelectionChanged(portElement.IsSelected);
                }
            }
            // The category is added even when no component has any ports, in which case it has no
            // children.
            FilteredTreeViewModel.Elements.Add(portPrototypesFilterCategory);
        }

        /// <summary>
        /// Implementation of help button click.
        /// </summary>
        protected override void OnHelpButtonClicked()
        {
            // Opens the help page for the show/hide dialog.
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.ShowHideDialog);
        }
        #endregion
    }
}
