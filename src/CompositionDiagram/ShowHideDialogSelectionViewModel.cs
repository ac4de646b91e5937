/*
 * Builds the checkbox tree for a composition diagram's show/hide dialog. The tree has one node per
 * diagram element: software component prototypes, ports, connectors, and boundaries, notes, texts
 * and free-text notices. Each node starts checked exactly when its diagram view model's Visibility
 * is Visible. The CreateTree override calls one Create helper per category, and those call Fill
 * helpers that read NodesSource or LinksSource of the diagram view. Each helper wraps every
 * matching element in a tree element view model, attaches it to a grouping parent, passes its
 * initial state to SelectionChanged, and records it in ElementToTreenodeMapping. The same element
 * can sit under several groups, so the mapping keeps a list of tree nodes per element. After the
 * elements are added, four filter categories are registered and the components category is
 * preselected.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using CCProperties = torneTec.SystemDesk.DomainModel.Properties;
using CCResource = torneTec.SystemDesk.Components.DiagramManager.Properties.Resource;
using System.Collections.Generic;
using System.Linq;
using wpfVisibility = System.Windows.Visibility;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// The show/hide dialog selection view model.
    /// </summary>
    internal class ShowHideDialogSelectionViewModel : CustomSelectionViewModel
    {
        /// <summary>
        /// Diagram the tree is built from: its view supplies NodesSource and LinksSource, and its
        /// model supplies the name used as the caption of the component and auxiliary root nodes.
        /// </summary>
        private readonly CompositionDiagram compositionDiagram;
        /// <summary>
        /// Keyed by each tree node's HideableElement. The value is a list because one diagram
        /// element is wrapped once per group it belongs to. For example, a component port that has
        /// a connector and is in one of its side lists gets three entries: All ports, Assembly
        /// ports and Connected ports. Entries are only ever added, during CreateTree, and nothing
        /// here clears them.
        /// </summary>
        private readonly Dictionary<IHideable, List<ShowHideDialogTreeElementViewModel>> elementToTreenodeMapping;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHideDialogSelectionViewModel"/> class.
        /// </summary>
        /// <param name="compositionDiagram">The composition diagram.</param>
        public ShowHideDialogSelectionViewModel(CompositionDiagram compositionDiagram)
        {
            this.compositionDiagram = compositionDiagram;
            // With checkbox multi-selection, each node's check state is its IsSelected, which
            // every helper below seeds from the element's current visibility.
            this.FilteredTreeViewModel.SelectionMode = SelectionMode.MultiSelectionWithCheckBox;
            this.ShowPropertyView = false;
            // Starts empty; it is filled only by AddElementToTreenodeMapping while the tree is
            // being built.
            this.elementToTreenodeMapping = new Dictionary<IHideable, List<ShowHideDialogTreeElementViewModel>>();
        }

        /// <summary>
        /// Gets the element to treenode mapping.
        /// </summary>
        /// <value>The element to treenode mapping.</value>
        public Dictionary<IHideable, List<ShowHideDialogTreeElementViewModel>> ElementToTreenodeMapping
        {
            // Returns the live dictionary held by this instance, so anything a caller changes in
            // it is seen here too.
            get { return this.elementToTreenodeMapping; }
        }

        /// <summary>
        /// Adds the element to treenode mapping.
        /// </summary>
        /// <param name="element">The element.</param>
        private void AddElementToTreenodeMapping(ShowHideDialogTreeElementViewModel element)
        {
            List<ShowHideDialogTreeElementViewModel> viewModelList;
            // Appends to the existing list when the element was already wrapped for another group,
            // otherwise starts a one-item list. For example, a connector first registered under
            // All connections and then under Compatible connections ends with a list of two tree
            // nodes under one key.
            if (this.ElementToTreenodeMapping.TryGetValue(element.HideableElement, out viewModelList))
            {
                viewModelList.Add(element);
            }
            else
            {
                viewModelList = new List<ShowHideDialogTreeElementViewModel> { element };
                this.ElementToTreenodeMapping.Add(element.HideableElement, viewModelList);
            }

        }

        /// <summary>
        /// Creates the tree.
        /// </summary>
        /// <param name="owner">The owner.</param>
        protected override void CreateTree(IBaseElement owner)
        {
            // Each predicate first casts the candidate to one tree element type; any other type
            // gives null, and a null FilterCategory never equals the enum value, so a category
            // matches only its own node type tagged with the expected FilterCategory.
            var swComponentPrototypeFilterList = new FilterCategoryItem(x => { return (x as SwComponentPrototypeTreeElementViewModel)?.FilterCategory == FilterCategory.SwComponentPrototypeElements; }, CCResource.ComponentsCaption, CCResource.ComponentsCategoryDescription);
            var portPrototypeFilterList = new FilterCategoryItem(x => { return (x as PortPrototypeTreeElementViewModel)?.FilterCategory == FilterCategory.PortPrototypeElements; }, CCResource.PortsCategoryCaption, CCResource.PortsCategoryDescription);
            var swConnectorFilterList = new FilterCategoryItem(x => { return (x as SwConnectorTreeElementViewModel)?.FilterCategory == FilterCategory.ConnectionElements; }, CCResource.ConnectionsCaption, CCResource.ConnectionsCategoryDescription);
            var auxilaryFilterList = new FilterCategoryItem(x => { return (x as AuxilaryTreeElementViewModel)?.FilterCategory == FilterCategory.AuxilaryElements; }, CCResource.AuxiliariesCategoryCaption, CCResource.AuxiliariesCategoryDescription);

            // The order of additions fixes the top-level order in the tree: the component root
            // first, then five port groups, then three connector groups, then the auxiliary root.
            this.FilteredTreeViewModel.Elements.Add((ITreeElementViewModel)this.CreateSwComponentPrototypeFilterCategoryItemValues());
            // The port and connector helpers each return several grouping nodes, so each one is
            // added separately rather than as a single root.
            this.CreatePortPrototypeFilterCategoryItemValues().ForEach(o => { this.FilteredTreeViewModel.Elements.Add(o); });
            this.CreateSwConnectorFilterCategoryItemValues().ForEach(o => { this.FilteredTreeViewModel.Elements.Add(o); });
            this.FilteredTreeViewModel.Elements.Add(this.CreateAuxilaryFilterCategoryItemValues());


            // Categories are registered only after every node has been built, so the
            // CategoryFilter each node copied at creation is whatever value FilteredTreeViewModel
            // held before these additions.
            this.FilteredTreeViewModel.Categories.Add(swComponentPrototypeFilterList);
            this.FilteredTreeViewModel.Categories.Add(portPrototypeFilterList);
            this.FilteredTreeViewModel.Categories.Add(swConnectorFilterList);
            this.FilteredTreeViewModel.Categories.Add(auxilaryFilterList);
            // Preselecting the components category means the dialog opens showing that category
            // first.
            this.FilteredTreeViewModel.SelectedCategory = swComponentPrototypeFilterList;
        }

        /// <summary>
        /// Creates the auxilary filter category item values.
        /// </summary>
        /// <returns>CustomTreeElementViewModel.</returns>
        private CustomTreeElementViewModel CreateAuxilaryFilterCategoryItemValues()
        {
            // Root of the auxiliary group, captioned with the graphical composition diagram's
            // name; it is returned even when the diagram has no auxiliary nodes, in which case it
            // has no children.
            var auxilaryItems = new CustomTreeElementViewModel(this.compositionDiagram.CompositionDiagramModel.GraphicalCompositionDiagram.Name.Value, CCProperties.DomainImages.GraphicalCompositionDiagram.Source);

            // Four passes over NodesSource, one per auxiliary type, so children appear grouped by
            // type: boundaries, then notes, then texts, then free-text notices, each in
            // NodesSource order.
            foreach (var boundary in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<Components.DiagramManager.ViewModels.BoundaryViewModel>())
            {
                var boundaryTreeNodeViewModel = new AuxilaryTreeElementViewModel(boundary, FilterCategory.AuxilaryElements, this)
                {
                    IsSelected = boundary.IsVisible == wpfVisibility.Visible,
                    Owner = auxilaryItems,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                auxilaryItems.Children.Add(boundaryTreeNodeViewModel);
                // The node is already attached to its parent and has its Owner set when it
                // receives its initial selection state.
                boundaryTreeNodeViewModel.SelectionChanged(boundaryTreeNodeViewModel.IsSelected);
                // Registering the node lets the diagram element be looked up from its tree node
                // list later.
                this.AddElementToTreenodeMapping(boundaryTreeNodeViewModel);
            }

            // Notes follow the same build, attach, SelectionChanged and register steps as the
            // boundaries above.
            foreach (var note in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<Components.DiagramManager.ViewModels.DiagramNoteViewModel>())
            {
                var noteTreeNodeViewModel = new AuxilaryTreeElementViewModel(note, FilterCategory.AuxilaryElements, this)
                {
                    IsSelected = note.IsVisible == wpfVisibility.Visible,
                    Owner = auxilaryItems,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                auxilaryItems.Children.Add(noteTreeNodeViewModel);
                noteTreeNodeViewModel.SelectionChanged(noteTreeNodeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(noteTreeNodeViewModel);
            }

            // Diagram texts are wrapped in the same AuxilaryTreeElementViewModel type and the same
            // AuxilaryElements category as the other auxiliary nodes.
            foreach (var text in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<Components.DiagramManager.ViewModels.DiagramTextViewModel>())
            {
                var textTreeNodeViewModel = new AuxilaryTreeElementViewModel(text, FilterCategory.AuxilaryElements, this)
                {
                    IsSelected = text.IsVisible == wpfVisibility.Visible,
                    Owner = auxilaryItems,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                auxilaryItems.Children.Add(textTreeNodeViewModel);
                textTreeNodeViewModel.SelectionChanged(textTreeNodeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(textTreeNodeViewModel);
            }

            // Free-text notices are the last auxiliary type, so they appear at the end of the
            // auxiliary group.
            foreach (var freeText in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<Components.DiagramManager.ViewModels.FreeTextNoticeViewModel>())
            {
                var freeTextTreeNodeViewModel = new AuxilaryTreeElementViewModel(freeText, FilterCategory.AuxilaryElements, this)
                {
                    IsSelected = freeText.IsVisible == wpfVisibility.Visible,
                    Owner = auxilaryItems,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                auxilaryItems.Children.Add(freeTextTreeNodeViewModel);
                freeTextTreeNodeViewModel.SelectionChanged(freeTextTreeNodeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(freeTextTreeNodeViewModel);
            }

            // Returned as a single node, which CreateTree adds as the last top-level element.
            return auxilaryItems;
        }

        /// <summary>
        /// Creates the SW component prototype filter category item values.
        /// </summary>
        /// <returns>CustomTreeElementViewModel.</returns>
        private CustomTreeElementViewModel CreateSwComponentPrototypeFilterCategoryItemValues()
        {
            // Single root for all component prototypes, also captioned with the diagram name.
            var swComponentPrototypesItems = new CustomTreeElementViewModel(this.compositionDiagram.CompositionDiagramModel.GraphicalCompositionDiagram.Name.Value, CCProperties.DomainImages.GraphicalCompositionDiagram.Source);

            // Every SwComponentPrototypeViewModel in NodesSource becomes a child in NodesSource
            // order; no component is skipped.
            foreach (var swComponentNodeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>())
            {
                
                var swComponentPrototypeTreeNodeViewModel = new SwComponentPrototypeTreeElementViewModel(swComponentNodeViewModel, FilterCategory.SwComponentPrototypeElements, this)
                {
                    IsSelected = swComponentNodeViewModel.IsVisible == wpfVisibility.Visible,
                    Owner = swComponentPrototypesItems,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                // The component node is attached under the shared root before it is given its
                // selection state and registered.
                swComponentPrototypesItems.Children.Add(swComponentPrototypeTreeNodeViewModel);
                swComponentPrototypeTreeNodeViewModel.SelectionChanged(swComponentPrototypeTreeNodeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(swComponentPrototypeTreeNodeViewModel);
            }

            return swComponentPrototypesItems;
        }

        /// <summary>
        /// Builds three sibling connector groups: all connectors, compatible ones and incompatible
        /// ones. The last two use IsCompatibleConnector and its negation, so any connector that is
        /// not skipped lands in All connections and in one of the other two, giving it two mapping
        /// entries.
        /// </summary>
        private List<CustomTreeElementViewModel> CreateSwConnectorFilterCategoryItemValues()
        {
            var allSwConnectorElements = new CustomTreeElementViewModel(CCResource.AllConnectionsCaption, CCProperties.DomainImages.ARPackage.Source);
            var allCompatibleSwConnectorElements = new CustomTreeElementViewModel(CCResource.CompatibleConnectionsCaption, CCProperties.DomainImages.ARPackage.Source);
            var allIncompatibleSwConnectorElements = new CustomTreeElementViewModel(CCResource.IncompatibleConnectionsCaption, CCProperties.DomainImages.ARPackage.Source);

            // Each group is filled independently with its own new tree node per connector, so no
            // tree node object is shared between groups.
            this.FillAllSwConnectorElements(allSwConnectorElements);
            this.FillAllCompatibleSwConnectorElements(allCompatibleSwConnectorElements);
            this.FillAllIncompatibleSwConnectorElements(allIncompatibleSwConnectorElements);

            // The list order here sets the order of the three groups in the tree.
            var treeElements = new List<CustomTreeElementViewModel>
            {
                allSwConnectorElements,
                allCompatibleSwConnectorElements,
                allIncompatibleSwConnectorElements
            };

            return treeElements;
        }

        /// <summary>
        /// Lists every SwConnectorViewModel in LinksSource except those whose end sits on a
        /// collapsed delegation port.
        /// </summary>
        private void FillAllSwConnectorElements(CustomTreeElementViewModel allSwConnectorElements)
        {
            foreach (var connector in this.compositionDiagram.compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>())
            {
                // A connector is skipped when either end is a DelegationPortPrototypeViewModel
                // with IsCollapsed set. This matches the port groups, which also leave out
                // collapsed delegation ports. A connector ending on an ordinary port is never
                // skipped by these checks.
                if (connector.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel fromDelegationPort && fromDelegationPort.IsCollapsed) continue;
                if (connector.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel toDelegationPort && toDelegationPort.IsCollapsed) continue;

                // The connector tree node is owned by the All connections group and starts checked
                // when the connector is Visible.
                var swConnectorNodeTreeViewModel = new SwConnectorTreeElementViewModel(connector, FilterCategory.ConnectionElements, this)
                {
                    IsSelected = connector.IsVisible == wpfVisibility.Visible,
                    Owner = allSwConnectorElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                // Attach, announce initial state, then register: the same sequence every other
                // group uses.
                allSwConnectorElements.Children.Add(swConnectorNodeTreeViewModel);
                swConnectorNodeTreeViewModel.SelectionChanged(swConnectorNodeTreeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(swConnectorNodeTreeViewModel);
            }
        }

        /// <summary>
        /// Same as FillAllSwConnectorElements, restricted to connectors for which
        /// IsCompatibleConnector returns true.
        /// </summary>
        private void FillAllCompatibleSwConnectorElements(CustomTreeElementViewModel allCompatibleSwConnectorElements)
        {
            // The compatibility filter runs before the collapsed-delegation checks, and both must
            // pass for a connector to be listed.
            foreach (var connector in this.compositionDiagram.compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>().Where(x => x.IsCompatibleConnector()))
            {
                if (connector.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel fromDelegationPort && fromDelegationPort.IsCollapsed) continue;
                if (connector.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel toDelegationPort && toDelegationPort.IsCollapsed) continue;

                var swConnectorNodeTreeViewModel = new SwConnectorTreeElementViewModel(connector, FilterCategory.ConnectionElements, this)
                {
                    IsSelected = connector.IsVisible == wpfVisibility.Visible,
                    Owner = allCompatibleSwConnectorElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                allCompatibleSwConnectorElements.Children.Add(swConnectorNodeTreeViewModel);
                swConnectorNodeTreeViewModel.SelectionChanged(swConnectorNodeTreeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(swConnectorNodeTreeViewModel);
            }

        }

        /// <summary>
        /// Holds the complement of the compatible group, using the same collapsed-delegation-port
        /// skipping.
        /// </summary>
        private void FillAllIncompatibleSwConnectorElements(CustomTreeElementViewModel allIncompatibleSwConnectorElements)
        {
            // Negating the same test used for the compatible group means no connector that passes
            // the skip checks is left out of both groups.
            foreach (var connector in this.compositionDiagram.compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>().Where(x => !x.IsCompatibleConnector()))
            {
                if (connector.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel fromDelegationPort && fromDelegationPort.IsCollapsed) continue;
                if (connector.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel toDelegationPort && toDelegationPort.IsCollapsed) continue;

                var swConnectorNodeTreeViewModel = new SwConnectorTreeElementViewModel(connector, FilterCategory.ConnectionElements, this)
                {
                    IsSelected = connector.IsVisible == wpfVisibility.Visible,
                    Owner = allIncompatibleSwConnectorElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                allIncompatibleSwConnectorElements.Children.Add(swConnectorNodeTreeViewModel);
                swConnectorNodeTreeViewModel.SelectionChanged(swConnectorNodeTreeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(swConnectorNodeTreeViewModel);
            }
        }
        /// <summary>
        /// Creates the port prototype filter category item values.
        /// </summary>
        /// <returns>CustomTreeElementViewModel.</returns>
        private List<CustomTreeElementViewModel> CreatePortPrototypeFilterCategoryItemValues()
        {
            // Five sibling port groups. The All ports, Connected ports and Unconnected ports
            // groups cover both component ports and non-collapsed delegation ports, while Assembly
            // ports and Delegation ports cover one kind each.
            var allPortPrototypeElements = new CustomTreeElementViewModel(CCResource.AllPortsCaption, CCProperties.DomainImages.ARPackage.Source);
            var allAssemblyPortPrototypeElements = new CustomTreeElementViewModel(CCResource.AssemblyPortsCaption, CCProperties.DomainImages.ARPackage.Source);
            var allDelegationPortPrototypeElements = new CustomTreeElementViewModel(CCResource.DelegationPortPrototyes, CCProperties.DomainImages.ARPackage.Source);

            var allConnectedPortPrototypeElements = new CustomTreeElementViewModel(CCResource.ConnectedPortsCaption, CCProperties.DomainImages.ARPackage.Source);
            var allUnconnectedPortPrototypeElements = new CustomTreeElementViewModel(CCResource.UnconnectedPortsCaption, CCProperties.DomainImages.ARPackage.Source);

            // The fill order differs from the list order below. The tree order comes from the
            // list, but mapping lists are appended in fill order, so a delegation port's
            // Delegation ports entry comes after its Connected or Unconnected entry.
            this.FillAllPortPrototypeElements(allPortPrototypeElements);
            this.FillAllAssemblyPortPrototypeElements(allAssemblyPortPrototypeElements);
            this.FillAllConnectedPortPrototypeElements(allConnectedPortPrototypeElements);
            this.FillAllUnconnectedPortPrototypeElements(allUnconnectedPortPrototypeElements);
            this.FillAllDelegationPortPrototypeElements(allDelegationPortPrototypeElements);


            // Delegation ports is third in the tree even though it is filled last.
            var treeElements = new List<CustomTreeElementViewModel>
            {
                allPortPrototypeElements,
                allAssemblyPortPrototypeElements,
                allDelegationPortPrototypeElements,
                allConnectedPortPrototypeElements,
                allUnconnectedPortPrototypeElements
            };

            return treeElements;
        }

        /// <summary>
        /// Lists every port of every component, as given by IterateAllPortPrototypes, followed by
        /// the delegation ports in NodesSource that are not collapsed.
        /// </summary>
        private void FillAllPortPrototypeElements(CustomTreeElementViewModel allPortPrototypeElements)
        {
            foreach (var swComponentNodeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>())
            {
                // Ports are grouped by their owning component, in NodesSource order, with no
                // connection or visibility filter.
                foreach (var portPrototype in swComponentNodeViewModel.IterateAllPortPrototypes())
                {
                    var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(portPrototype, FilterCategory.PortPrototypeElements, this)
                    {
                        IsSelected = portPrototype.IsVisible == wpfVisibility.Visible,
                        Owner = allPortPrototypeElements,
                        CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                    };

                    allPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                    portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                    this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);
                }
            }

            // Delegation ports are read directly from NodesSource because they are diagram nodes
            // in their own right, not children of a component.
            foreach (var delegationPortPrototypeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<DelegationPortPrototypeViewModel>())
            {
                // Collapsed delegation ports get no tree node in any group, and connectors
                // touching them are skipped as well.
                if (delegationPortPrototypeViewModel.IsCollapsed) continue;

                var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(delegationPortPrototypeViewModel, FilterCategory.PortPrototypeElements, this)
                {
                    IsSelected = delegationPortPrototypeViewModel.IsVisible == wpfVisibility.Visible,
                    Owner = allPortPrototypeElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                allPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);
            }
        }

        /// <summary>
        /// Lists only the non-collapsed DelegationPortPrototypeViewModel nodes, using the same
        /// collapse rule as the other port groups.
        /// </summary>
        private void FillAllDelegationPortPrototypeElements(CustomTreeElementViewModel allDelegationPortPrototypeElements)
        {

            foreach (var delegationPortPrototypeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<DelegationPortPrototypeViewModel>())
            {
                if (delegationPortPrototypeViewModel.IsCollapsed) continue;

                var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(delegationPortPrototypeViewModel, FilterCategory.PortPrototypeElements, this)
                {
                    IsSelected = delegationPortPrototypeViewModel.IsVisible == wpfVisibility.Visible,
                    Owner = allDelegationPortPrototypeElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                allDelegationPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);

            }
        }

        /// <summary>
        /// Lists ports that have at least one local connector, and
        /// FillAllUnconnectedPortPrototypeElements applies the exact negation. Each listed port
        /// therefore appears in exactly one of the two groups, as long as the connector lookups
        /// return the same result in both passes.
        /// </summary>
        private void FillAllConnectedPortPrototypeElements(CustomTreeElementViewModel allConnectedPortPrototypeElements)
        {
            foreach (var swComponentNodeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>())
            {
                // Links are fetched and materialised once per component and reused for each of its
                // ports, instead of being queried again for every port.
                var linksForNode = swComponentNodeViewModel.Model.GetLinksForNode(swComponentNodeViewModel).OfType<SwConnectorViewModel>().ToList();

                foreach (var portPrototype in swComponentNodeViewModel.IterateAllPortPrototypes())
                {
                    // The tree node is created before the connection test and simply dropped when
                    // the port has no connector, so only nodes added below are registered.
                    var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(portPrototype, FilterCategory.PortPrototypeElements, this)
                    {
                        IsSelected = portPrototype.IsVisible == wpfVisibility.Visible,
                        Owner = allConnectedPortPrototypeElements,
                        CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                    };

                    // A component port counts as connected when FilterLocalSwConnectorElements
                    // finds any connector in that component's links.
                    if (portPrototype.FilterLocalSwConnectorElements(linksForNode).Any())
                    {
                        allConnectedPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                        portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                        this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);

                    }
                }
            }

            // Delegation ports are handled separately because they have no owning component whose
            // links could be reused.
            foreach (var delegationPortPrototypeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<DelegationPortPrototypeViewModel>())
            {
                if (delegationPortPrototypeViewModel.IsCollapsed) continue;

                var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(delegationPortPrototypeViewModel, FilterCategory.PortPrototypeElements, this)
                {
                    IsSelected = delegationPortPrototypeViewModel.IsVisible == wpfVisibility.Visible,
                    Owner = allConnectedPortPrototypeElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                // Delegation ports ask for their own local connectors instead of filtering a
                // component's link list.
                if (delegationPortPrototypeViewModel.GetLocalSwConnectorElements().Any())
                {

                    allConnectedPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                    portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                    this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);
                }
            }
        }

        /// <summary>
        /// Mirrors FillAllConnectedPortPrototypeElements with each Any test negated, including the
        /// same collapsed-delegation skip.
        /// </summary>
        private void FillAllUnconnectedPortPrototypeElements(CustomTreeElementViewModel allUnconnectedPortPrototypeElements)
        {
            foreach (var swComponentNodeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>())
            {
                // Uses the same per-component link list as the connected group, so the two groups
                // split the ports by the same test.
                var linksForNode = swComponentNodeViewModel.Model.GetLinksForNode(swComponentNodeViewModel).OfType<SwConnectorViewModel>().ToList();

                foreach (var portPrototype in swComponentNodeViewModel.IterateAllPortPrototypes())
                {
                    // As in the connected group, the node is built first and only kept when the
                    // port has no connector.
                    var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(portPrototype, FilterCategory.PortPrototypeElements, this)
                    {
                        IsSelected = portPrototype.IsVisible == wpfVisibility.Visible,
                        Owner = allUnconnectedPortPrototypeElements,
                        CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                    };

                    // A port with an empty filtered connector list goes here. For example, a
                    // component with three ports, one of them wired, contributes two tree nodes to
                    // this group and one to the connected group.
                    if (!portPrototype.FilterLocalSwConnectorElements(linksForNode).Any())
                    {
                        allUnconnectedPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                        portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                        this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);

                    }
                }
            }

            // Non-collapsed delegation ports without local connectors are added here after all
            // component ports.
            foreach (var delegationPortPrototypeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<DelegationPortPrototypeViewModel>())
            {
                if (delegationPortPrototypeViewModel.IsCollapsed) continue;

                var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(delegationPortPrototypeViewModel, FilterCategory.PortPrototypeElements, this)
                {
                    IsSelected = delegationPortPrototypeViewModel.IsVisible == wpfVisibility.Visible,
                    Owner = allUnconnectedPortPrototypeElements,
                    CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                };

                // This negates the connected group's delegation test, so each listed delegation
                // port lands in exactly one of the two groups.
                if (!delegationPortPrototypeViewModel.GetLocalSwConnectorElements().Any())
                {
                    allUnconnectedPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                    portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                    this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);

                }
            }
        }

        /// <summary>
        /// Fills all assembly port prototype elements.
        /// </summary>
        /// <param name="allAssemblyPortPrototypeElements">All assembly port prototype elements.</param>
        private void FillAllAssemblyPortPrototypeElements(CustomTreeElementViewModel allAssemblyPortPrototypeElements)
        {
            // Only component ports are listed here, with no delegation ports.
            foreach (var swComponentNodeViewModel in this.compositionDiagram.compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>())
            {
                // Chaining Union merges the left, right, top and bottom port collections and drops
                // duplicates, so a port present in two side lists gets only one tree node in this
                // group.
                foreach (var assemblyPortPrototype in swComponentNodeViewModel.PortPrototypesLeft.Union(swComponentNodeViewModel.PortPrototypesRight).Union(swComponentNodeViewModel.PortPrototypesTop).Union(swComponentNodeViewModel.PortPrototypesBottom))
                {
                    var portPrototypeTreeNodeViewModel = new PortPrototypeTreeElementViewModel(assemblyPortPrototype, FilterCategory.PortPrototypeElements, this)
                    {
                        IsSelected = assemblyPortPrototype.IsVisible == wpfVisibility.Visible,
                        Owner = allAssemblyPortPrototypeElements,
                        CategoryFilter = this.FilteredTreeViewModel.CategoryFilter
                    };

                    // Each assembly port node is attached, seeded with its selection state and
                    // registered, so its element's mapping list grows by one.
                    allAssemblyPortPrototypeElements.Children.Add(portPrototypeTreeNodeViewModel);
                    portPrototypeTreeNodeViewModel.SelectionChanged(portPrototypeTreeNodeViewModel.IsSelected);
                    this.AddElementToTreenodeMapping(portPrototypeTreeNodeViewModel);
                }
            }
        }

        /// <summary>
        /// Called when [help button clicked].
        /// </summary>
        protected override void OnHelpButtonClicked()
        {
            // Opens the help page registered for the show/hide dialog context.
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.ShowHideDialog);
        }
    }
}
