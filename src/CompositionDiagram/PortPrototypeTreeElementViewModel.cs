/*
 * Represents one delegation or assembly port in the show/hide dialog tree and carries a change of
 * its checked state over to related tree nodes. Any change is copied to every node that
 * GetTreenodeMappingForElement returns for the same port. Unchecking, which includes setting the
 * indeterminate null state, also unchecks the nodes of the port's local connectors and of the
 * free-text notices that reference it. Checking an assembly port also checks its owning component
 * and its referencing notices. Checking a delegation port affects only the port's own nodes.
 */
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using System.Windows;


namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Extends the ShowHideDialogTreeElementViewModel with the implementation for port prototypes.
    /// </summary>
    internal class PortPrototypeTreeElementViewModel : ShowHideDialogTreeElementViewModel
    {
        #region Constructor
        /// <summary>
        /// Constructor for DelegationPortPrototype elements
        /// </summary>
        /// <param name="portPrototype">The port prototype.</param>
        /// <param name="filterCategory">The PortPrototypes filter category.</param>
        /// <param name="showHideDialogSelectionViewModel">The ShowHideDialogSelectionViewModel, used to identify the category.</param>
        public PortPrototypeTreeElementViewModel(DelegationPortPrototypeViewModel portPrototype, FilterCategory filterCategory, ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel)
            : base(portPrototype, portPrototype.EditorName, filterCategory, showHideDialogSelectionViewModel, portPrototype.PortPrototype.ActualWpfImage.Source)
        { }

        /// <summary>
        /// Constructor for AssemblyPortPrototype elements
        /// </summary>
        /// <param name="portPrototype">The port prototype.</param>
        /// <param name="filterCategory">The PortPrototypes filter category.</param>
        /// <param name="showHideDialogSelectionViewModel">The ShowHideDialogSelectionViewModel, used to identify the category.</param>
        public PortPrototypeTreeElementViewModel(AssemblyPortPrototypeViewModel portPrototype, FilterCategory filterCategory, ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel)
            : base(portPrototype, portPrototype.EditorName, filterCategory, showHideDialogSelectionViewModel, portPrototype.PortPrototype.ActualWpfImage.Source)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Extends base.IsSelected. Ensures the hiding of related elements, e.g. switching
        /// off the visibility of a SwComponentPrototypeViewModel hides all port prototypes
        /// and free text boxes presenting a requirement of the component.
        /// Ensures the showing of related elements, checking a port prototype resulting in
        /// checking the corresponding component but not any SwConnector.
        /// </summary>
        public override bool? IsSelected
        {
            get
            {
                // Returns the stored value unchanged; only the setter adds behaviour.
                return base.IsSelected;
            }
            set
            {
                // When the value does not change, the setter does nothing. This ends propagation
                // that comes back to a node already holding the value, such as this node being
                // reached again through its own mapping.
                if (base.IsSelected != value)
                {
                    // The own state is stored before propagating, so any re-entrant set on this
                    // node sees the new value and stops at the equality check.
                    base.IsSelected = value;
                    // Keeps every tree node that shows the same hideable element in step with this
                    // one.
                    foreach (ShowHideDialogTreeElementViewModel element in GetTreenodeMappingForElement(HideableElement))
                    {
                        ((TreeElementViewModel)element).IsSelected = value;
                    }

                    // Both false and null lead here, so an indeterminate state also unchecks the
                    // related connectors and notices.
                    if (value != true)
                    {
                        // The as-cast yields null for delegation ports, which skips this block.
                        AssemblyPortPrototypeViewModel assemblyPortPrototype = HideableElement as AssemblyPortPrototypeViewModel;
                        if (assemblyPortPrototype != null)
                        {
                            // Unchecks the node of each connector returned for this port, so
                            // hiding a port also hides the connectors at it.
                            foreach (SwConnectorViewModel element in assemblyPortPrototype.GetLocalSwConnectorElements())
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(element))
                                {
                                    ((TreeElementViewModel)treeElement).IsSelected = false;
                                }
                            }
                            // Free-text notices that reference the port are unchecked along with
                            // it.
                            foreach (FreeTextNoticeViewModel element in assemblyPortPrototype.GetReferencingFreeTextNoticeElements())
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(element))
                                {
                                    ((TreeElementViewModel)treeElement).IsSelected = false;
                                }
                            }
                        }

                        // This check is separate from the assembly check and has no else. A port
                        // of either kind takes exactly one branch, because an element that is an
                        // assembly port is not a delegation port here.
                        DelegationPortPrototypeViewModel portPrototype = HideableElement as DelegationPortPrototypeViewModel;
                        if (portPrototype != null)
                        {
                            // Same connector handling as for assembly ports, using the delegation
                            // port's local connectors.
                            foreach (SwConnectorViewModel element in portPrototype.GetLocalSwConnectorElements())
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(element))
                                {
                                    ((TreeElementViewModel)treeElement).IsSelected = false;
                                }
                            }
                            foreach (FreeTextNoticeViewModel element in portPrototype.GetReferencingFreeTextNoticeElements())
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(element))
                                {
                                    ((TreeElementViewModel)treeElement).IsSelected = false;
                                }
                            }
                        }
                    }
                    // Checking shows related elements only for assembly ports; a delegation port
                    // gets no extra handling here.
                    if (value == true)
                    {
                        AssemblyPortPrototypeViewModel assemblyPortPrototype = HideableElement as AssemblyPortPrototypeViewModel;
                        if (assemblyPortPrototype != null)
                        {
                            // Checks the owning component prototype so the shown port has a
                            // visible host. Connectors are left unchecked.
                            foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(assemblyPortPrototype.SwComponentPrototypeViewModel))
                            {
                                ((TreeElementViewModel)treeElement).IsSelected = true;
                            }
                            // Referencing free-text notices are shown again together with the
                            // port.
                            foreach (FreeTextNoticeViewModel element in assemblyPortPrototype.GetReferencingFreeTextNoticeElements())
                            {
                                foreach (ShowHideDialogTreeElementViewModel treeElement in GetTreenodeMappingForElement(element))
                                {
                                    ((TreeElementViewModel)treeElement).IsSelected = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
