/*
 * Builds the top-level entries of the composition diagram's context menu for the current selection
 * in `elements`, in one method that runs a fixed chain of checks from top to bottom. Each check
 * asks whether every selected element implements a capability interface. If so, it creates menu
 * items, sets their enabled, visible or checked state from per-element queries (often combined
 * with LicenceManager.AllowOperation for the diagram kind), and wires click handlers kept
 * elsewhere in this partial class. Creation commands are gathered in a "New" submenu that is
 * attached only when it ends up non-empty. The order of the blocks is the order the user sees.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.GuiFoundation;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramContextMenu
    {
        #region GenerateTopFunctionContextMenuItems
        /// <summary>
        /// Appends items to contextMenu and reads the fields elements, compositionDiagram and
        /// diagramModel without assigning them. LINQ All returns true on an empty sequence, so an
        /// empty selection passes every type test below, while the Count == 1 blocks are skipped.
        /// </summary>
        private void GenerateTopFunctionContextMenuItems(ContextMenu contextMenu)
        {          
            // Collects every creation command from the blocks below. It is added to contextMenu
            // only after all of them have run, and only if it received at least one item, so an
            // empty "New" entry never appears.
            var newMenu = new MenuItem() { Header = Resource.NewCaption };

            // Port prototype creation is offered only for a single selected element, so the All
            // test inside checks just that one element.
            if (elements.Count == 1)
            {
                if (elements.All(x => x is IPortPrototypeAddable))
                {
                    // The three single-kind items get domain icons, while the bulk-creation item
                    // has none.
                    var newPPortMenu = new MenuItem() { Header = Resource.PPortPrototyeCaption, Icon = DomainImages.PPortPrototype };
                    var newRPortMenu = new MenuItem() { Header = Resource.RPortPrototyeCaption, Icon = DomainImages.RPortPrototype };
                    var newPrPortMenu = new MenuItem() { Header = Resource.PRPortPrototyeCaption, Icon = DomainImages.PRPortPrototype };
                    var newMultiplePortMenu = new MenuItem() { Header = Resource.MultiplePortPrototypeCreationCaption };
                
                    // Each port kind is enabled only when the element reports it can take that
                    // kind and the licence allows editing this diagram kind. Handlers are attached
                    // to disabled items too; a disabled item simply cannot be clicked.
                    newPPortMenu.IsEnabled = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPPortPrototype()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                    newRPortMenu.IsEnabled = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddRPortPrototype()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                    newPrPortMenu.IsEnabled = elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPrPortPrototype()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                    // The bulk-creation entry is usable as soon as at least one single port kind
                    // is. For example, if only R ports can be added, the P and PR items are
                    // disabled but this one stays enabled.
                    newMultiplePortMenu.IsEnabled = (newPPortMenu.IsEnabled || newRPortMenu.IsEnabled || newPrPortMenu.IsEnabled) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);

                    newPPortMenu.Click += NewPPortPrototypeMenuItemClick;
                    newRPortMenu.Click += NewRPortPrototypeMenuItemClick;
                    newPrPortMenu.Click += NewPrPortPrototypeMenuItemClick;
                    newMultiplePortMenu.Click += MultiplePortPrototypeCreationMenuItemClick;

                    newMenu.Items.Add(newPPortMenu);
                    newMenu.Items.Add(newRPortMenu);
                    newMenu.Items.Add(newPrPortMenu);
                    newMenu.Items.Add(newMultiplePortMenu);
                }
            }

            // Interface creation works for any number of selected elements. Each item below is
            // enabled only when every selected element permits that interface kind.
            if (elements.All(x => x is IPortInterfaceAddable))
            {
                var newSenderMenu = new MenuItem() { Header = Resource.SenderReceiverInterfaceCaption, Icon = DomainImages.SenderReceiverInterface };
                var newClientMenu = new MenuItem() { Header = Resource.ClientServerInterfaceCaption, Icon = DomainImages.ClientServerInterface };
                var newParameterMenu = new MenuItem() { Header = Resource.ParameterInterfaceCaption, Icon = DomainImages.ParameterInterface };
                var newModeSwitchMenu = new MenuItem() { Header = Resource.ModeSwitchInterfaceCaption, Icon = DomainImages.ModeSwitchInterface };
                var newTriggerMenu = new MenuItem() { Header = Resource.TriggerInterfaceCaption, Icon = DomainImages.TriggerInterface };
                var newNvDataMenu = new MenuItem() { Header = Resource.NvDataInterfaceCaption, Icon = DomainImages.NvDataInterface };
                var newServiceMenu = new MenuItem() { Header = Resource.ServiceInterfaceCaption, Icon = DomainImages.ServiceInterface };
                var newPersistencyFileStorageProxyMenu = new MenuItem() { Header = Resource.PersistencyFileProxyInterfaceCaption, Icon = DomainImages.PersistencyFileStorageInterface };
                var newPersistencyKeyValueDatabaseMenu = new MenuItem() { Header = Resource.PersistencyKeyValueDatabaseInterfaceCaption, Icon = DomainImages.PersistencyKeyValueStorageInterface };
                var newTimeSynchronizationMasterMenu = new MenuItem() { Header = Resource.TimeSynchronizationMasterInterfaceCaption, Icon = DomainImages.SynchronizedTimeBaseProviderInterface };
                var newTimeSynchronizationSlaveMenu = new MenuItem() { Header = Resource.TimeSynchronizationSlaveInterfaceCaption, Icon = DomainImages.SynchronizedTimeBaseConsumerInterface };

                // For example, with two selected elements where one answers false to
                // CanAddClientServerInterface, the client-server item is disabled for both, even
                // though the other element could take it.
                newSenderMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddSenderReceiverInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                newClientMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddClientServerInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                newParameterMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddParameterInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                newModeSwitchMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddModeSwitchInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                newTriggerMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddTriggerInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                newNvDataMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddNvDataInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                newServiceMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddServiceInterface()) && LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                // For these four interface kinds the licence test sits inside the per-element
                // predicate rather than after it, so it is evaluated once for each selected
                // element.
                newPersistencyFileStorageProxyMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddPersistencyFileStorageInterface() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind));
                newPersistencyKeyValueDatabaseMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddPersistencyKeyValueStorageInterface() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind));
                newTimeSynchronizationMasterMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddSynchronizedTimeBaseProviderInterface() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind));
                newTimeSynchronizationSlaveMenu.IsEnabled = elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddSynchronizedTimeBaseConsumerInterface() && LicenceManager.AllowOperation(compositionDiagram.DiagramKind));
                
                newSenderMenu.Click += NewSenderReceiverInterfaceMenuItemClick;
                newClientMenu.Click += NewClientServerInterfaceMenuItemClick;
                newParameterMenu.Click += NewParameterInterfaceMenuItemClick;
                newModeSwitchMenu.Click += NewModeSwitchInterfaceMenuItemClick;
                newTriggerMenu.Click += NewTriggerInterfaceMenuItemClick;
                newNvDataMenu.Click += NewNvDataInterfaceMenuItemClick;
                newServiceMenu.Click += NewServiceInterfaceMenuItemClick;
                newPersistencyFileStorageProxyMenu.Click += NewPersistencyFileStorageInterfaceMenuItemClick;
                newPersistencyKeyValueDatabaseMenu.Click += NewPersistencyKeyValueStorageInterfaceMenuItemClick;
                newTimeSynchronizationMasterMenu.Click += NewSynchronizedTimeBaseProviderInterfaceMenuItemClick;
                newTimeSynchronizationSlaveMenu.Click += NewSynchronizedTimeBaseConsumerInterfaceMenuItemClick;

                // The cast cannot fail because the enclosing test already proved every element is
                // an IPortInterfaceAddable. The first group is listed only when every element
                // reports classic support, and its listing order differs from the creation order
                // above.
                if (elements.All(x => ((IPortInterfaceAddable)x).ElementContainsClassicSupport))
                {
                    newMenu.Items.Add(newSenderMenu);
                    newMenu.Items.Add(newClientMenu);
                    newMenu.Items.Add(newModeSwitchMenu);
                    newMenu.Items.Add(newParameterMenu);
                    newMenu.Items.Add(newNvDataMenu);
                    newMenu.Items.Add(newTriggerMenu);
                }
                
                // This group is checked independently of the previous one, so a selection
                // reporting both kinds of support gets both groups. The separator step runs first
                // to divide this group from items already in the submenu.
                if (elements.All(x => ((IPortInterfaceAddable)x).ElementContainsAdaptiveSupport))
                {
                    TryAddSeparator(newMenu.Items);

                    newMenu.Items.Add(newServiceMenu);
                    newMenu.Items.Add(newPersistencyFileStorageProxyMenu);
                    newMenu.Items.Add(newPersistencyKeyValueDatabaseMenu);
                    newMenu.Items.Add(newTimeSynchronizationMasterMenu);
                    newMenu.Items.Add(newTimeSynchronizationSlaveMenu);
                }
            }

            // For interface-element creation, capability is expressed through Visibility rather
            // than IsEnabled. Items the selection cannot take are collapsed, while IsEnabled is
            // set from the licence result.
            if (elements.All(x => x is IPortInterfaceElementAddedable))
            {
                // Several of these items share the VariableDataPrototype or ClientServerOperation
                // icon, so the headers are what tell them apart.
                var newDataMenu = new MenuItem() { Header = Resource.DataElementCaption, Icon = DomainImages.VariableDataPrototype };
                newDataMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newOperationMenu = new MenuItem() { Header = Resource.OperationCaption, Icon = DomainImages.ClientServerOperation };
                newOperationMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newModeDeclarationGroupMenu = new MenuItem() { Header = Resource.ModeDeclarationGroupCaption, Icon = DomainImages.ModeDeclarationGroupPrototype };
                newModeDeclarationGroupMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newParameterMenu = new MenuItem() { Header = Resource.ParameterCaption, Icon = DomainImages.ParameterDataPrototype };
                newParameterMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newNvDataMenu = new MenuItem() { Header = Resource.NvDataCaption, Icon = DomainImages.VariableDataPrototype };
                newNvDataMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newFieldMenu = new MenuItem() { Header = Resource.FieldCaption, Icon = DomainImages.Field };
                newFieldMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newEventMenu = new MenuItem() { Header = Resource.EventCaption, Icon = DomainImages.VariableDataPrototype };
                newEventMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newMethodMenu = new MenuItem() { Header = Resource.MethodCaption, Icon = DomainImages.ClientServerOperation };
                newMethodMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                var newTriggerMenu = new MenuItem() { Header = Resource.TriggerCaption, Icon = DomainImages.Trigger };
                newTriggerMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);

                // Each item is visible only when every selected element answers true for its
                // query. If every element accepts operations but nothing else, only the operation
                // item is visible.
                newDataMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddDataElement())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newOperationMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddOperation())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newModeDeclarationGroupMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddModeDeclarationGroup())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newParameterMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddParameter())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newNvDataMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddNvData())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newFieldMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddField())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newEventMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddEvent())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newMethodMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddMethod())
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                newTriggerMenu.Visibility =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.CanAddTrigger())
                        ? Visibility.Visible
                        : Visibility.Collapsed;

                // This assignment runs after the licence-based value set above and replaces it.
                // The mode declaration group item's final enabled state therefore comes only from
                // AddModeDeclarationGroupIsAllowed on every selected element.
                newModeDeclarationGroupMenu.IsEnabled =
                    elements.OfType<IPortInterfaceElementAddedable>().All(x => x.AddModeDeclarationGroupIsAllowed());

                newDataMenu.Click += NewDataElementMenuItemMenuItemClick;
                newOperationMenu.Click += NewOperationMenuItemMenuItemClick;
                newModeDeclarationGroupMenu.Click += NewModeDeclarationGroupMenuItemMenu;
                newParameterMenu.Click += NewParameterMenuItemMenuItemClick;
                newNvDataMenu.Click += NewNvDataMenuItemMenuItemClick;
                newFieldMenu.Click += NewFieldMenuItemMenuItemClick;
                newEventMenu.Click += NewEventMenuItemMenuItemClick;
                newMethodMenu.Click += NewMethodMenuItemMenuItemClick;
                newTriggerMenu.Click += NewTriggerMenuItemMenuItemClick;

                // When at least one item is visible, all nine are added together; collapsed ones
                // stay in the submenu but take no space. When none is visible, nothing is added,
                // not even the separator.
                if ((newDataMenu.Visibility == Visibility.Visible) ||
                    (newOperationMenu.Visibility == Visibility.Visible) ||
                    (newModeDeclarationGroupMenu.Visibility == Visibility.Visible) ||
                    (newParameterMenu.Visibility == Visibility.Visible) ||
                    (newNvDataMenu.Visibility == Visibility.Visible) ||
                    (newFieldMenu.Visibility == Visibility.Visible) ||
                    (newEventMenu.Visibility == Visibility.Visible) ||
                    (newMethodMenu.Visibility == Visibility.Visible) ||
                    (newTriggerMenu.Visibility == Visibility.Visible)
                    )
                {
                    // A plain Separator is added here directly rather than through
                    // TryAddSeparator, so this branch always puts one in front of its items.
                    newMenu.Items.Add(new Separator());

                    newMenu.Items.Add(newDataMenu);
                    newMenu.Items.Add(newOperationMenu);
                    newMenu.Items.Add(newModeDeclarationGroupMenu);
                    newMenu.Items.Add(newParameterMenu);
                    newMenu.Items.Add(newNvDataMenu);
                    newMenu.Items.Add(newFieldMenu);
                    newMenu.Items.Add(newEventMenu);
                    newMenu.Items.Add(newMethodMenu);
                    newMenu.Items.Add(newTriggerMenu);
                }
            }

            // The casts in the lambdas below rely on this outer type test. The entry appears only
            // when every element also reports that it supports adding delegation port prototypes.
            if (elements.All(x => x is IDelegationPortPrototypeAddable))
            {
                if (elements.All(x => ((IDelegationPortPrototypeAddable)x).SupportsAddDelegationPortPrototype()))
                {
                    TryAddSeparator(newMenu.Items);

                    // Enabled requires the diagram model to support at least one of the three
                    // delegation port kinds, and every element to allow adding one. For example, a
                    // model supporting only delegation R ports still enables the entry.
                    var isEnabled = (diagramModel.SupportsDelegationPPortPrototype()
                                     || diagramModel.SupportsDelegationRPortPrototype()
                                     || diagramModel.SupportsDelegationPrPortPrototype()) && elements.All(x => ((IDelegationPortPrototypeAddable)x).CanAddDelegationPortPrototype());
                    // The licence check is applied on top of isEnabled, so both must hold for the
                    // item to be clickable.
                    var ternarymenu = new MenuItem() { Header = Resource.CreateDelegationPortPrototypeCaption, IsEnabled = isEnabled && LicenceManager.AllowOperation(compositionDiagram.DiagramKind)};

                    ternarymenu.Click += CreateNewDelegationPortPrototypeMenuItemClick;
                    newMenu.Items.Add(ternarymenu);
                }
            }


            // The free text note entry has no licence gate. It is enabled only when every selected
            // element can take a note, and the separator step precedes it.
            if (elements.All(x => x is IFreeTextNoticeAddable))
            {
                var newTextcMenu = new MenuItem() { Header = Resource.TextNoteCaption, Icon = DiagramManagerImages.FreeTextNote};
                newTextcMenu.IsEnabled = elements.OfType<IFreeTextNoticeAddable>().All(x => x.CanAddFreeTextNotice());

                TryAddSeparator(newMenu.Items);

                newTextcMenu.Click += NewFreeTextNodeWithDiagramElementReferenceMenuItemMenuItemClick;
                newMenu.Items.Add(newTextcMenu);
            }

            // Attaching the submenu last lets every block above contribute items without any one
            // of them deciding whether "New" exists.
            if (newMenu.Items.Count > 0)
            {
                contextMenu.Items.Add(newMenu);
            }


            // Adding connected elements is enabled only if every selected element can determine
            // its depending elements. No licence check applies here.
            if (elements.All(x => x is IDependencyElementsAddable))
            {
                var isEnabled = elements.All(x => ((IDependencyElementsAddable)x).SupportsDependingElementsDetermination());
                var addMenu = new MenuItem() { Header = Resource.AddConntectedElementsCaption, IsEnabled = isEnabled };
                addMenu.Click += AddAllDependingElementsMenuItemClick;
                contextMenu.Items.Add(addMenu);
            }

            // Adding an existing port interface is limited to a single selection.
            if (elements.Count == 1)
            {
                if (elements.All(x => x is IPortInterfaceAddable)
                    && elements.First() is IPortInterfaceAddable)
                {
                    // Enabled needs both the licence and the element's own
                    // CanAddExistingPortInterface answer.
                    var addPortInterfaceMenu = new MenuItem() { Header = Resource.AddExistingPortInterfaceCaption, IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind) && elements.OfType<IPortInterfaceAddable>().All(x => x.CanAddExistingPortInterface()) };
                    addPortInterfaceMenu.Click += AddExistingPortInterfaceClick;
                    contextMenu.Items.Add(addPortInterfaceMenu);
                }
            }

            // Connecting port prototypes is gated only by the licence, not by any per-element
            // query.
            if (elements.All(x => x is IPortPrototypeConnectable))
            {
                var connectionMenu = new MenuItem() { Header = Resource.ConnectPortPrototypesCaption, Icon = DiagramManagerImages.ConnectPortPrototypes };
                connectionMenu.IsEnabled = LicenceManager.AllowOperation(compositionDiagram.DiagramKind);
                connectionMenu.Click += ConnectPortPrototypeMenuItemClick;
                contextMenu.Items.Add(connectionMenu);
            }

            // Update has no enabled condition, so it is clickable whenever it is shown.
            if (elements.All(x => x is IUpdatable))
            {
                var updateMenu = new MenuItem() { Header = Resource.UpdateCaption, Icon = DiagramManagerImages.Refresh };
                updateMenu.Click += UpdateMenuItemClick;
                contextMenu.Items.Add(updateMenu);
            }

            // With Count == 1, FirstOrDefault yields the only element. The as-cast and null check
            // repeat the type test to obtain a typed reference.
            if (elements.Count == 1 && elements.FirstOrDefault() is IComponentDiagramEntryPoint)
            {
                var diagramEntryPoint = elements.FirstOrDefault() as IComponentDiagramEntryPoint;
                if (diagramEntryPoint != null)
                {
                    // The entry is shown for any single entry-point element, but it is enabled
                    // only when that element can open its associated component diagram.
                    var openComponentDiagramMenu = new MenuItem()
                    {
                        Header = Resource.OpenComponentDiagramCaption,
                        Icon = DiagramManagerImages.ComponentDiagram,
                        IsEnabled = diagramEntryPoint.CanOpenAssociatedComponentDiagram()
                    };
                    // Bold marks this entry as the element's default open action.
                    if (diagramEntryPoint.OpenComponentDiagramAsDefault())
                    {
                        openComponentDiagramMenu.FontWeight = FontWeights.Bold;
                    }

                    openComponentDiagramMenu.Click += OpenComponentDiagramMenuItemMenuItemClick;
                    contextMenu.Items.Add(openComponentDiagramMenu);
                }
            }

            // Follows the same pattern as the component diagram entry. A single element
            // implementing both entry-point interfaces gets both open commands, and each can be
            // bold independently.
            if (elements.Count == 1 && elements.FirstOrDefault() is ICompositionDiagramEntryPoint)
            {
                var diagramEntryPoint = elements.FirstOrDefault() as ICompositionDiagramEntryPoint;
                if (diagramEntryPoint != null)
                {
                    var openDefaultCompositionDiagramMenu = new MenuItem()
                    {
                        Header = Resource.OpenDefaultCompositionDiagramCaption,
                        Icon = DiagramManagerImages.CompositionDiagram,
                        IsEnabled = diagramEntryPoint.SupportsOpenAssociatedDefaultCompositionDiagram()
                    };
                    if (diagramEntryPoint.OpenCompositionDiagramAsDefault())
                    {
                        openDefaultCompositionDiagramMenu.FontWeight = FontWeights.Bold;
                    }

                    openDefaultCompositionDiagramMenu.Click += OpenCompositionDiagramMenuItemMenuItemClick;
                    contextMenu.Items.Add(openDefaultCompositionDiagramMenu);
                }
            }

            // The Locate submenu is added for any single locatable element, even when all four of
            // its children turn out disabled.
            if (elements.Count == 1 && elements.FirstOrDefault() is ILocateable)
            {
                var element = elements.FirstOrDefault() as ILocateable;
                if (element != null)
                {
                    // Each of the four children gets its enabled state from its own query on the
                    // element, so any combination can be active.
                    var locateMenu = new MenuItem() { Header = Resource.LocateCaption };
                    var locateTypeInPmMenu = new MenuItem() { Header = Resource.LocateTypeInProjectManagerCaption };
                    var locateInPmMenu = new MenuItem() { Header = Resource.LocateInProjectManager };
                    var locateInAutosarProjectFilesMenu = new MenuItem() { Header = Resource.LocateInAutosarProjectFiles };
                    var locateTypeInAutosarProjectFilesMenu = new MenuItem() { Header = Resource.LocateTypeInAutosarProjectFilesCaption };
                    
                    locateMenu.Items.Add(locateInPmMenu);
                    locateMenu.Items.Add(locateTypeInPmMenu);
                    locateMenu.Items.Add(locateInAutosarProjectFilesMenu);
                    locateMenu.Items.Add(locateTypeInAutosarProjectFilesMenu);

                    locateTypeInPmMenu.IsEnabled = element.CanLocateTypeInProjectManager();
                    locateInPmMenu.IsEnabled = element.CanLocateInProjectManager();
                    locateInAutosarProjectFilesMenu.IsEnabled = element.CanLocateInAutosarProjectFiles();
                    locateTypeInAutosarProjectFilesMenu.IsEnabled = element.CanLocateTypeInAutosarProjectFiles();

                    locateTypeInPmMenu.Click += LocateTypeInProjectManagerMenuItemClick;
                    locateInPmMenu.Click += LocateInProjectManagerMenuItemClick;
                    locateInAutosarProjectFilesMenu.Click += LocateInAutosarProjectFilesMenuItemClick;
                    locateTypeInAutosarProjectFilesMenu.Click += LocateTypeInAutosarProjectFilesMenuItemClick;

                    contextMenu.Items.Add(locateMenu);
                }
            }

            // The dependency entry is for a single graphical port prototype.
            if (elements.Count == 1 && elements.FirstOrDefault() is IGraphicalPortPrototypeViewModel)
            {
                var element = elements.FirstOrDefault() as IGraphicalPortPrototypeViewModel;
                if (element != null)
                {
                    var portDependencyMenu = new MenuItem() { Header = Resource.PortDependencyContextmenu };
                    // Enabled only when GetLocalSwConnectorElements yields at least one element;
                    // Any stops at the first one found.
                    portDependencyMenu.IsEnabled = element.GetLocalSwConnectorElements().Any();
                    portDependencyMenu.Click += DependencyInformationMenuItemClick;
                    contextMenu.Items.Add(portDependencyMenu);
                }
            }

            // Separator step between the per-element commands above and the navigation group
            // below.
            TryAddSeparator(contextMenu);

            // Navigation to either end of a connector needs exactly one selected connector. Its
            // start and end items carry no enabled condition.
            if (elements.Count == 1 && elements.FirstOrDefault() is SwConnectorViewModel)
            {
                if (elements.FirstOrDefault() is SwConnectorViewModel)
                {
                    var navigationMenu = new MenuItem() { Header = Resource.NavigateCaption };
                    var leftPortPrototypeMenu = new MenuItem() { Header = Resource.StartPortPrototype };
                    var rightPortPrototypeMenu = new MenuItem() { Header = Resource.EndPortPrototype };

                    navigationMenu.Items.Add(leftPortPrototypeMenu);
                    navigationMenu.Items.Add(rightPortPrototypeMenu);

                    leftPortPrototypeMenu.Click += NavigateToLeftPortPrototypeInDiagramMenuItemClick;
                    rightPortPrototypeMenu.Click += NavigateToRightPortPrototypeInDiagramMenuItemClick;
                    contextMenu.Items.Add(navigationMenu);
                }
            }

            TryAddSeparator(contextMenu);

            // The port connector wizard's availability is decided by the system configurator for
            // the composition shown in this diagram, not by the selected elements.
            if (elements.All(x => x is ISupportsPortConnector))
            {
                var portConnectorMenu = new MenuItem() { Header = Resource.OpenPortConnectorWizard, Icon = DiagramManagerImages.PortConnector };
                portConnectorMenu.Click += PortConnectorMenuItemClick;
                // The enabled state is read once while the menu is built, so it reflects the
                // configurator's answer at that moment.
                portConnectorMenu.IsEnabled = SystemConfiguratorComponentAccess.SystemConfigurator.MayOpenPortConnector(compositionDiagram.GraphicalCompositionDiagram.Composition);
                contextMenu.Items.Add(portConnectorMenu);
            }

            TryAddSeparator(contextMenu);

            // Unlike most entries, collapse and expand use Any rather than All. With three
            // selected elements where only one reports CanCollapse true, the collapse entry is
            // still enabled.
            if (elements.All(x => x is IPortPrototypeCollapsable))
            {
                var collapseMenu = new MenuItem() { Header = Resource.CollapseDelegationPortsCaption, IsEnabled = elements.OfType<IPortPrototypeCollapsable>().Any(x => x.CanCollapse())};
                collapseMenu.Click += CollapseMenuItemClick;
                contextMenu.Items.Add(collapseMenu);
            }

            if (elements.All(x => x is IPortPrototypeExpandable))
            {
                var collapseMenu = new MenuItem() { Header = Resource.ExpandDelegationPortsCaption, IsEnabled = elements.OfType<IPortPrototypeExpandable>().Any(x => x.CanExpand()) };
                collapseMenu.Click += ExpandMenuItemClick;
                contextMenu.Items.Add(collapseMenu);
            }

            // Sorting by name needs at least two elements, all assembly port view models.
            if(elements.All(x => x is IGraphicalAssemblyPortPrototypeViewModel) && elements.Count > 1)
            {
                var castedElements = elements.OfType<IGraphicalAssemblyPortPrototypeViewModel>().ToList();
                var firstCastedElements = castedElements.FirstOrDefault();
                // All of them must share the first element's Side and the same parent view model,
                // compared by reference. Two ports on one side of one parent qualify; adding a
                // port from the other side or from another parent hides the entry.
                if (firstCastedElements != null
                    && castedElements.All(x => x.Side == firstCastedElements.Side && ReferenceEquals(x.ParentViewModel, firstCastedElements.ParentViewModel)))
                {
                    var sortMenu = new MenuItem
                    {
                        Header = Resource.SortPortPrototypesByNameCaption
                    };

                    sortMenu.Click += SortByPortPrototypeNameMenuItemClick;
                    contextMenu.Items.Add(sortMenu);
                }
            }

            // IHideable elements get Hide. Component prototype view models additionally get a
            // separate Show/Hide entry handled by VisibilityPortPrototypeMenuItemClick, so one
            // selection can receive both.
            if (elements.All(x => x is IHideable))
            {
                var hideMenu = new MenuItem() { Header = Resource.HideCaption };
                hideMenu.Click += HideMenuItemClick;
                contextMenu.Items.Add(hideMenu);
            }
  
            if (elements.All(x => x is SwComponentPrototypeViewModel))
            {
                var hideMenu = new MenuItem() {Header = Resource.ShowHideCaption};
                hideMenu.Click += VisibilityPortPrototypeMenuItemClick;
                contextMenu.Items.Add(hideMenu);
            }

            #region zOrderMenu

            // Items are created in the order bottom, top, back, forward but listed as top, bottom,
            // forward, back. The listed order is what the user sees.
            if (elements.All(x => x is IZOrderable))
            {
                var zOrderMenu = new MenuItem() {Header = Resource.ZOrderCaption};

                var sendToBottomMenu = new MenuItem() {Header = Resource.SendToBottomCaption, Icon = DiagramManagerImages.SendToBottom};
                var bringToTopMenu = new MenuItem() { Header = Resource.BringToTopCaption, Icon = DiagramManagerImages.BringToTop };
                var sendBackMenu = new MenuItem() {Header = Resource.SendBackCaption, Icon = DiagramManagerImages.SendBack};
                var bringForwardMenu = new MenuItem() {Header = Resource.BringForwardCaption, Icon = DiagramManagerImages.BringForward};

                sendToBottomMenu.Click += SendToBottomClick;
                bringToTopMenu.Click += BringToTopClick;
                sendBackMenu.Click += SendBackClick;
                bringForwardMenu.Click += BringForwardClick;

                zOrderMenu.Items.Add(bringToTopMenu);
                zOrderMenu.Items.Add(sendToBottomMenu);
                zOrderMenu.Items.Add(bringForwardMenu);
                zOrderMenu.Items.Add(sendBackMenu);

                contextMenu.Items.Add(zOrderMenu);
            }

            #endregion

            #region copy paste styles

            // Copying a style takes exactly one source element, while applying it below accepts
            // any number of targets.
            if (elements.Count == 1 && elements.FirstOrDefault() is IStyleApplieable)
            {
                var copyStyleMenu = new MenuItem() { Header = Resource.CopyElementStyleCaption, Icon = DiagramManagerImages.CopyStyle, InputGestureText = Resource.CopyStyleGesture};
                copyStyleMenu.Click += CopyElementStyleClick;
                contextMenu.Items.Add(copyStyleMenu);
            }

            if (elements.All(x => x is IStyleApplieable))
            {
                // Apply is enabled only when every target accepts the style from
                // StyleManager.Element. That value is read once, when the menu is built.
                var applyStyleMenu = new MenuItem() { Header = Resource.ApplyElementStyleCaption, Icon = DiagramManagerImages.ApplyStyle, IsEnabled = elements.OfType<IStyleApplieable>().All(x => x.CanApplyStyleFrom(StyleManager.Element)), InputGestureText  = Resource.PasteStyleGesture};
                applyStyleMenu.Click += ApplyElementStyleClick;
                contextMenu.Items.Add(applyStyleMenu);
            }

            #endregion

            #region graphicalPropertiesMenu

            // Appearance editing is offered only for a single element implementing the nested
            // IGraphicalPropertyEditable interface.
            if (elements.Count == 1 && elements.FirstOrDefault() is GraphicalPropertyDescriptors.IGraphicalPropertyEditable)
            {
                var graphicalPropertiesMenu = new MenuItem() {Header = Resource.AppearanceCaption};
                graphicalPropertiesMenu.Click += GraphicalPropertiesMenuItemClick;
                contextMenu.Items.Add(graphicalPropertiesMenu);
            }

            #endregion

            #region lineStyleMenu

            // Each routing item is checked only when every selected element uses that routing.
            // With mixed routing, such as one orthogonal and one direct connector, none of the
            // four items is checked.
            if (elements.All(x => x is ILineStyleDefineable))
            {
                var lineStyleMenu = new MenuItem() {Header = Resource.LineStyleCaption};

                var orthogonalLineMenu = new MenuItem() {Header = Resource.OrthogonalLineStyleCaption};
                orthogonalLineMenu.Click += SetOrthogonalStyleMenuItemClick;
                // IsChecked only displays the current state. Changing the routing is left to the
                // click handlers.
                orthogonalLineMenu.IsChecked = elements.OfType<ILineStyleDefineable>().All(x => x.IsOrthogonalRouting());
                lineStyleMenu.Items.Add(orthogonalLineMenu);

                var normalLineMenu = new MenuItem() {Header = Resource.NormalLineStyleCaption};
                normalLineMenu.Click += SetNormalStyleMenuItemClick;
                normalLineMenu.IsChecked = elements.OfType<ILineStyleDefineable>().All(x => x.IsDirectRouting());
                lineStyleMenu.Items.Add(normalLineMenu);

                var avoidNodesLineMenu = new MenuItem() { Header = Resource.AvoidsNodeLineStyleCaption };
                avoidNodesLineMenu.Click += SetAvoidNodesStyleMenuItemClick;
                avoidNodesLineMenu.IsChecked = elements.OfType<ILineStyleDefineable>().All(x => x.IsAvoidNodesRouting());
                lineStyleMenu.Items.Add(avoidNodesLineMenu);

                var customLineMenu = new MenuItem() {Header = Resource.CustomLineStyleCaption};
                customLineMenu.Click += SetCustomStyleMenuItemClick;
                customLineMenu.IsChecked = elements.OfType<ILineStyleDefineable>().All(x => x.IsCustomRouting());
                lineStyleMenu.Items.Add(customLineMenu);

                contextMenu.Items.Add(lineStyleMenu);
            }

            #endregion

            #region Points Menu

            // Point editing is limited to a single selected connector.
            if (elements.Count == 1)
            {
                if (elements.All(x => x is SwConnectorViewModel))
                {
                    var singleSwConnector = elements.First() as SwConnectorViewModel;
                    if (singleSwConnector != null)
                    {
                        var pointsMenu = new MenuItem() { Header = Resource.PointsCaption };
                        var insertPointMenu = new MenuItem() { Header = Resource.InsertPointCaption };
                        var removePointMenu = new MenuItem() { Header = Resource.RemovePointCaption };
                        var clearPointMenu = new MenuItem() { Header = Resource.ResetPointsCaption };

                        // The submenu is enabled only for Custom or Orthogonal routing; any other
                        // routing kind shows it disabled.
                        pointsMenu.IsEnabled = singleSwConnector.SwConnectorRoutingKind ==
                                               SwConnectorRoutingKind.Custom
                                               || singleSwConnector.SwConnectorRoutingKind ==
                                               SwConnectorRoutingKind.Orthogonal;

                        // The three child items have no enabled conditions of their own. Disabling
                        // the parent submenu is what blocks them.
                        insertPointMenu.Click += InsertPointClick;
                        removePointMenu.Click += RemovePoint;
                        clearPointMenu.Click += ClearCustomPointsClick;

                        pointsMenu.Items.Add(insertPointMenu);
                        pointsMenu.Items.Add(removePointMenu);
                        pointsMenu.Items.Add(clearPointMenu);

                        contextMenu.Items.Add(pointsMenu);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
