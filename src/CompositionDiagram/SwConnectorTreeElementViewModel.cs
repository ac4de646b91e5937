/*
 * Keeps the selection of a software connector's entry in the show/hide dialog tree in step with
 * related entries. Any change of the tri-state selection is copied to every tree node that the
 * mapping returns for the same connector. Checking the connector also checks the nodes of its
 * source and target ports, and for assembly ports the nodes of the owning component prototype.
 * Unchecking or clearing is not passed on to ports or components.
 */
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal class SwConnectorTreeElementViewModel : ShowHideDialogTreeElementViewModel
    {
        /// <summary>
        /// The connector is dereferenced here for its editor name and icon, so it must not be null,
        /// and its Connector must implement IContainsIcons or the cast throws.
        /// </summary>
        public SwConnectorTreeElementViewModel(SwConnectorViewModel swConnector, FilterCategory filterCategory, ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel) : base(swConnector, swConnector.EditorName, filterCategory, showHideDialogSelectionViewModel, ((IContainsIcons)swConnector.Connector).ActualWpfImage.Source)
        {

        }

        public override bool? IsSelected
        {
            get => base.IsSelected;
            set
            {
                // The guard also ends recursion: the base value is stored before the mapped nodes
                // are updated, so if the mapping leads back to this node, the nested setter sees
                // an equal value and returns.
                if (base.IsSelected != value)
                {
                    // The as cast yields null when the hideable element is not a connector view
                    // model; the port walk below is skipped in that case.
                    SwConnectorViewModel swConnector = HideableElement as SwConnectorViewModel;
                    base.IsSelected = value;

                    foreach (ShowHideDialogTreeElementViewModel treeElementViewModel in GetTreenodeMappingForElement(swConnector)) {
                        treeElementViewModel.IsSelected = value;
                    }

                    // Only a definite true spreads to ports and components; false or null leaves
                    // them as they are.
                    if(value == true && swConnector != null)
                    {
                        foreach (ShowHideDialogTreeElementViewModel treeElementViewModel in GetTreenodeMappingForElement(swConnector.FromPortPrototypeViewModel))
                        {
                            treeElementViewModel.IsSelected = true;
                            // The port's type decides how far the selection reaches. For an
                            // assembly port, this runs once for each mapped port node and selects
                            // the component's nodes as well; repeats only assign true again.
                            if (swConnector.FromPortPrototypeViewModel is AssemblyPortPrototypeViewModel assemblyPortPrototype)
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(assemblyPortPrototype))
                                {
                                    treeElement.IsSelected = true;

                                    foreach(ShowHideDialogTreeElementViewModel componentTreeElement in GetTreenodeMappingForElement(assemblyPortPrototype.SwComponentPrototypeViewModel))
                                    {
                                        componentTreeElement.IsSelected = true;
                                    }
                                }
                            }
                            // Delegation ports reach no further than their own tree nodes.
                            if (swConnector.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel delegationPortPrototype)
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(delegationPortPrototype))
                                {
                                    treeElement.IsSelected = true;
                                }
                            }
                        }
                        // The target port is handled the same way as the source port.
                        foreach (ShowHideDialogTreeElementViewModel treeElementViewModel in GetTreenodeMappingForElement(swConnector.ToPortPrototypeViewModel))
                        {
                            treeElementViewModel.IsSelected = true;
                            if (swConnector.ToPortPrototypeViewModel is AssemblyPortPrototypeViewModel assemblyPortPrototype)
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(assemblyPortPrototype))
                                {
                                    treeElement.IsSelected = true;

                                    foreach(ShowHideDialogTreeElementViewModel componentTreeElement in GetTreenodeMappingForElement(assemblyPortPrototype.SwComponentPrototypeViewModel))
                                    {
                                        componentTreeElement.IsSelected = true;
                                    }
                                }
                            }
                            if (swConnector.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel delegationPortPrototype)
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(delegationPortPrototype))
                                {
                                    treeElement.IsSelected = true;
                                }
                            }
                        }

                    }

                }
            }
        }
    }
}
