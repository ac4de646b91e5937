/*
 * Tree node for a software component prototype whose selection is passed on to related nodes. When
 * its selection value changes, the nodes for the component's assembly ports take the same value.
 * So do the nodes for free-text notices that refer to the component. Both are found through the
 * shared element-to-node mapping.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal class SwComponentPrototypeTreeElementViewModel : ShowHideDialogTreeElementViewModel
    {
        /// <summary>
        /// The display name comes from the component view model's editor name, and the icon comes
        /// from the WPF image source of its prototype.
        /// </summary>
        public SwComponentPrototypeTreeElementViewModel(SwComponentPrototypeViewModel swComponentPrototypeViewModel, FilterCategory filterCategory, ShowHideDialogSelectionViewModel showHideDialogSelectionViewModel) : base(swComponentPrototypeViewModel, swComponentPrototypeViewModel.EditorName, filterCategory, showHideDialogSelectionViewModel, swComponentPrototypeViewModel.SwComponentPrototype.ActualWpfImage.Source)
        {
        }

        public override bool? IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                // Only a real change is passed on, so setting the current value again touches no
                // other node.
                if (base.IsSelected != value)
                {
                    base.IsSelected = value;
                    // If the hideable element is of another type, only this node's own value
                    // changes and nothing is passed on.
                    if (HideableElement is SwComponentPrototypeViewModel swComponentPrototypeViewModel)
                    {
                        foreach (var assemblyPortPrototypeViewModel in swComponentPrototypeViewModel.GetAllAssemblyPortPrototypeViewModels())
                        {
                            foreach (var element in GetTreenodeMappingForElement(assemblyPortPrototypeViewModel))
                            {
                                // The value is nullable, so an indeterminate (null) state is
                                // copied to the port nodes as well.
                                element.IsSelected = value;
                            }
                        }

                        // Free-text notices that refer to this component follow its selection in
                        // the same way as its ports.
                        foreach (var freeTextViewModel in swComponentPrototypeViewModel.GetReferencingFreeTextNoticeElements())
                        {
                            foreach (var element in GetTreenodeMappingForElement(freeTextViewModel))
                            {
                                element.IsSelected = value;
                            }
                        }
                    }
                }
            }
        }
    }
}
