/*
 * Builds and runs a DevExpress NavBar toolbox for the diagram editor. CreateToolBoxItems adds four
 * category groups and an "All" group placed first. It fills each category with ToolboxItem
 * entries, each holding a ToolboxItemType, a caption and an image, then copies the category items
 * into "All" and selects that group. The preview mouse handlers record where a press on a toolbox
 * item began. Once the pointer moves past the system drag distance with the left button held, they
 * start a drag whose data is the item's ItemType under the "CF_Toolbox" format. SetItemsState
 * enables or disables the items, and SetFocus moves keyboard focus into the active group.
 */
using torneTec.SystemDesk.DomainModel.Properties;
using DevExpress.Xpf.NavBar;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Interaction logic for Toolbox.xaml
    /// </summary>
    internal partial class Toolbox : UserControl
    {
        public Toolbox()
        {
            // Loads the XAML, which creates the navigationBar control used by every other method;
            // the groups are not added here, so the toolbox stays empty until CreateToolBoxItems
            // is called.
            InitializeComponent();
        }

        /// <summary>
        /// Position of the last left press on a ToolboxItem, taken relative to the window's root
        /// element because GetPosition is passed null. The mouse-move handler compares against it
        /// to detect a drag. Until the first such press it keeps its default of (0,0).
        /// </summary>
        Point startPoint;

        /// <summary>
        /// Group that is inserted first, selected and expanded at startup. It holds its own copies
        /// of the items of every other group, made by CreateAllItems.
        /// </summary>
        readonly NavBarGroup all = new NavBarGroup
        {
            Name = "All",
            Header = DiagramManager.Properties.Resource.AllToolboxCaption
        };

        /// <summary>
        /// The four category groups below each get their items from a matching Create...Items
        /// method. Name is a fixed identifier, while Header is the caption taken from the
        /// component's resources.
        /// </summary>
        readonly NavBarGroup auxiliary = new NavBarGroup
        {
            Name = "Auxiliary",
            Header = DiagramManager.Properties.Resource.AuxiliaryToolboxCaption
        };

        readonly NavBarGroup components = new NavBarGroup
        {
            Name = "Components",
            Header = DiagramManager.Properties.Resource.ComponentsToolboxCaption
        };

        readonly NavBarGroup interfaceElements = new NavBarGroup
        {
            Name = "InterfaceElements",
            Header = DiagramManager.Properties.Resource.InterfaceElementsToolboxCaption
        };

        readonly NavBarGroup portAndInterfaces = new NavBarGroup
        {
            Name = "PortAndInterfaces",
            Header = DiagramManager.Properties.Resource.PortsAndInterfacesToolboxCaption
        };

        public void CreateToolBoxItems()
        {
            // Groups go in first because CreateAllItems walks navigationBar.Groups to find the
            // items to copy.
            AddGroups();
            CreateComponentItems();
            CreatePortsAndInterfaceItems();
            CreateInterfaceElementItems();
            CreateAuxiliaryItems();
            // Must run after the four builders, since it copies only the items the other groups
            // hold at that moment. The order inside All follows the order of navigationBar.Groups
            // (Components, Ports and Interfaces, Interface Elements, Auxiliary), not the order of
            // the calls above.
            CreateAllItems();

            // Shows All on first display. The builders in this class add 10 component, 14 port and
            // interface, 9 interface element and 4 auxiliary items, so All receives 37 copies from
            // them.
            navigationBar.SelectedGroup = all;
            all.IsExpanded = true;
        }

        public void SetItemsState(bool state)
        {
            // Walks every group, All included, so both an item and its copy in All get the same
            // state. OfType skips entries that are not ToolboxItems. A disabled item cannot start
            // a drag, because the mouse-move handler checks IsEnabled.
            foreach (NavBarGroup group in navigationBar.Groups)
            {
                foreach (var item in group.Items.OfType<ToolboxItem>())
                {
                    item.IsEnabled = state;
                }
            }
        }

        internal void SetFocus()
        {
            // The control itself is made focusable before Focus() is called, so the call can take
            // keyboard focus.
            Focusable = true;
            Focus();

            // ActiveGroup is dereferenced without a check, so a group must be active here. If it
            // has a selected item, focus goes to that item. Otherwise the first item is only
            // selected by index, and focus stays on the control.
            if (navigationBar.ActiveGroup.SelectedItem != null)
            {
                navigationBar.ActiveGroup.SelectedItem.Focusable = true;
                navigationBar.ActiveGroup.SelectedItem.Focus();
            }
            else
            {
                navigationBar.ActiveGroup.SelectedItemIndex = 0;
            }
        }

        private void AddGroups()
        {
            navigationBar.Groups.Add(components);
            navigationBar.Groups.Add(portAndInterfaces);
            navigationBar.Groups.Add(interfaceElements);
            navigationBar.Groups.Add(auxiliary);
            // All is inserted at index 0 after the category groups are added, so it heads the list
            // even though it joins last.
            navigationBar.Groups.Insert(0, all);

            // Every group gets a scroll bar when its items do not fit in the space available.
            foreach (var group in navigationBar.Groups)
            {
                group.GroupScrollMode = ScrollMode.ScrollBar;
            }
        }

        private void CreateAllItems()
        {
            foreach (NavBarGroup group in navigationBar.Groups)
            {
                // All is skipped so that it never copies its own items.
                if (!object.Equals(group, all))
                {
                    // The foreach casts each item to ToolboxItem, so a category group holding any
                    // other NavBarItem would throw an InvalidCastException here.
                    foreach (ToolboxItem item in group.Items)
                    {
                        // A new object is added instead of the source item, so entries in All are
                        // separate from their originals. Only ItemType, Content and ImageSource
                        // are carried over; other properties keep their defaults.
                        all.Items.Add(new ToolboxItem
                        {
                            ItemType = item.ItemType,
                            Content = item.Content,
                            ImageSource = item.ImageSource
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Fills Auxiliary with four diagram helpers (Text, FreeTextNotice, DiagramNote, Boundary).
        /// Unlike the other builders, it takes its images from DiagramManagerImages rather than
        /// DomainImages.
        /// </summary>
        private void CreateAuxiliaryItems()
        {
            var diagramText = new ToolboxItem
            {
                ItemType = ToolboxItemType.Text,
                Content = DiagramManager.Properties.Resource.DiagramTextCaption,
                ImageSource = DiagramManagerImages.DiagramText.Source
            };

            auxiliary.Items.Add(diagramText);

            var textNote = new ToolboxItem
            {
                ItemType = ToolboxItemType.FreeTextNotice,
                Content = DiagramManager.Properties.Resource.TextNoteCaption,
                ImageSource = DiagramManagerImages.FreeTextNote.Source
            };

            auxiliary.Items.Add(textNote);

            var diagramNote = new ToolboxItem
            {
                ItemType = ToolboxItemType.DiagramNote,
                Content = DiagramManager.Properties.Resource.DiagramNoteCaption,
                ImageSource = DiagramManagerImages.DiagramNote.Source
            };


            auxiliary.Items.Add(diagramNote);

            var boundary = new ToolboxItem
            {
                ItemType = ToolboxItemType.Boundary,
                Content = DiagramManager.Properties.Resource.BoundaryCaption,
                ImageSource = DiagramManagerImages.Boundary.Source
            };

            auxiliary.Items.Add(boundary);
        }

        private void CreateComponentItems()
        {
            // Adds ten software component types to Components. Each pairs a ToolboxItemType with a
            // resource caption and the DomainImages icon of the same name. The insertion order
            // here is the display order in both Components and All.
            var applicationSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.ApplicationSwComponentType,
                Content = DiagramManager.Properties.Resource.ApplicationSwComponentTypeCaption,
                ImageSource = DomainImages.ApplicationSwComponentType.Source
            };

            components.Items.Add(applicationSwComponentType);

            var compositionSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.CompositionSwComponentType,
                Content = DiagramManager.Properties.Resource.CompositionSwComponentTypeCaption,
                ImageSource = DomainImages.CompositionSwComponentType.Source
            };

            components.Items.Add(compositionSwComponentType);

            var parameterSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.ParameterSwComponentType,
                Content = DiagramManager.Properties.Resource.ParameterSwComponentTypeCaption,
                ImageSource = DomainImages.ParameterSwComponentType.Source
            };

            components.Items.Add(parameterSwComponentType);

            var complexDeviceDriverSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.ComplexDeviceDriverSwComponentType,
                Content = DiagramManager.Properties.Resource.ComplexDeviceDriverSwComponentTypeCaption,
                ImageSource = DomainImages.ComplexDeviceDriverSwComponentType.Source
            };

            components.Items.Add(complexDeviceDriverSwComponentType);

            var ecuAbstractionSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.EcuAbstractionSwComponentType,
                Content = DiagramManager.Properties.Resource.EcuAbstractionSwComponentTypeCaption,
                ImageSource = DomainImages.EcuAbstractionSwComponentType.Source
            };

            components.Items.Add(ecuAbstractionSwComponentType);

            var sensorActuatorSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.SensorActuatorSwComponentType,
                Content = DiagramManager.Properties.Resource.SensorActuatorSwComponentTypeCaption,
                ImageSource = DomainImages.SensorActuatorSwComponentType.Source
            };

            components.Items.Add(sensorActuatorSwComponentType);

            var serviceSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.ServiceSwComponentType,
                Content = DiagramManager.Properties.Resource.ServiceSwComponentTypeCaption,
                ImageSource = DomainImages.ServiceSwComponentType.Source
            };

            components.Items.Add(serviceSwComponentType);

            var serviceProxySwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.ServiceProxySwComponentType,
                Content = DiagramManager.Properties.Resource.ServiceProxySwComponentTypeCaption,
                ImageSource = DomainImages.ServiceProxySwComponentType.Source
            };

            components.Items.Add(serviceProxySwComponentType);

            var nvBlockSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.NvBlockSwComponentType,
                Content = DiagramManager.Properties.Resource.NvBlockSwComponentTypeCaption,
                ImageSource = DomainImages.NvBlockSwComponentType.Source
            };

            components.Items.Add(nvBlockSwComponentType);

            var adaptiveApplicationSwComponentType = new ToolboxItem
            {
                ItemType = ToolboxItemType.AdaptiveApplicationSwComponentType,
                Content = DiagramManager.Properties.Resource.AdaptiveApplicationSwComponentTypeCaption,
                ImageSource = DomainImages.AdaptiveApplicationSwComponentType.Source
            };

            components.Items.Add(adaptiveApplicationSwComponentType);
        }

        private void CreateInterfaceElementItems()
        {
            // Adds nine interface element types. Several share an icon: DataElement, NvData and
            // Event all use VariableDataPrototype, and Operation and Method both use
            // ClientServerOperation, so those entries differ only in caption and ItemType.
            var dataElement = new ToolboxItem
            {
                ItemType = ToolboxItemType.DataElement,
                Content = DiagramManager.Properties.Resource.DataElementCaption,
                ImageSource = DomainImages.VariableDataPrototype.Source
            };

            interfaceElements.Items.Add(dataElement);

            var operation = new ToolboxItem
            {
                ItemType = ToolboxItemType.Operation,
                Content = DiagramManager.Properties.Resource.OperationCaption,
                ImageSource = DomainImages.ClientServerOperation.Source
            };

            interfaceElements.Items.Add(operation);

            var modeDeclarationGroup = new ToolboxItem
            {
                ItemType = ToolboxItemType.ModeDeclarationGroup,
                Content = DiagramManager.Properties.Resource.ModeDeclarationGroupCaption,
                ImageSource = DomainImages.ModeDeclarationGroupPrototype.Source
            };

            interfaceElements.Items.Add(modeDeclarationGroup);

            var parameter = new ToolboxItem
            {
                ItemType = ToolboxItemType.Parameter,
                Content = DiagramManager.Properties.Resource.ParameterCaption,
                ImageSource = DomainImages.ParameterDataPrototype.Source
            };

            interfaceElements.Items.Add(parameter);

            var trigger = new ToolboxItem
            {
                ItemType = ToolboxItemType.Trigger,
                Content = DiagramManager.Properties.Resource.TriggerCaption,
                ImageSource = DomainImages.Trigger.Source
            };

            interfaceElements.Items.Add(trigger);

            var nvData = new ToolboxItem
            {
                ItemType = ToolboxItemType.NvData,
                Content = DiagramManager.Properties.Resource.NvDataCaption,
                ImageSource = DomainImages.VariableDataPrototype.Source
            };

            interfaceElements.Items.Add(nvData);

            var field = new ToolboxItem
            {
                ItemType = ToolboxItemType.Field,
                Content = DiagramManager.Properties.Resource.FieldCaption,
                ImageSource = DomainImages.Field.Source
            };

            interfaceElements.Items.Add(field);

            var aevent = new ToolboxItem
            {
                ItemType = ToolboxItemType.Event,
                Content = DiagramManager.Properties.Resource.EventCaption,
                ImageSource = DomainImages.VariableDataPrototype.Source
            };

            interfaceElements.Items.Add(aevent);

            var method = new ToolboxItem
            {
                ItemType = ToolboxItemType.Method,
                Content = DiagramManager.Properties.Resource.MethodCaption,
                ImageSource = DomainImages.ClientServerOperation.Source
            };

            interfaceElements.Items.Add(method);
        }

        private void CreatePortsAndInterfaceItems()
        {
            // Adds three port kinds (PPort, RPort, PrPort) followed by eleven interface kinds.
            // PrPort uses the general PortPrototype image rather than one of its own.
            var pPort = new ToolboxItem
            {
                ItemType = ToolboxItemType.PPort,
                Content = DiagramManager.Properties.Resource.PPortPrototyeCaption,
                ImageSource = DomainImages.PPortPrototype.Source
            };

            portAndInterfaces.Items.Add(pPort);

            var rPort = new ToolboxItem
            {
                ItemType = ToolboxItemType.RPort,
                Content = DiagramManager.Properties.Resource.RPortPrototyeCaption,
                ImageSource = DomainImages.RPortPrototype.Source
            };

            portAndInterfaces.Items.Add(rPort);

            var prPort = new ToolboxItem
            {
                ItemType = ToolboxItemType.PrPort,
                Content = DiagramManager.Properties.Resource.PRPortPrototyeCaption,
                ImageSource = DomainImages.PortPrototype.Source
            };

            portAndInterfaces.Items.Add(prPort);

            var senderReceiverInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.SenderReceiverInterface,
                Content = DiagramManager.Properties.Resource.SenderReceiverInterfaceCaption,
                ImageSource = DomainImages.SenderReceiverInterface.Source
            };

            portAndInterfaces.Items.Add(senderReceiverInterface);

            var clientServerInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.ClientServerInterface,
                Content = DiagramManager.Properties.Resource.ClientServerInterfaceCaption,
                ImageSource = DomainImages.ClientServerInterface.Source
            };

            portAndInterfaces.Items.Add(clientServerInterface);

            var modeSwitchInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.ModeSwitchInterface,
                Content = DiagramManager.Properties.Resource.ModeSwitchInterfaceCaption,
                ImageSource = DomainImages.ModeSwitchInterface.Source
            };

            portAndInterfaces.Items.Add(modeSwitchInterface);

            var parameterInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.ParameterInterface,
                Content = DiagramManager.Properties.Resource.ParameterInterfaceCaption,
                ImageSource = DomainImages.ParameterInterface.Source
            };

            portAndInterfaces.Items.Add(parameterInterface);

            var nvDataInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.NvDataInterface,
                Content = DiagramManager.Properties.Resource.NvDataInterfaceCaption,
                ImageSource = DomainImages.NvDataInterface.Source
            };

            portAndInterfaces.Items.Add(nvDataInterface);

            var triggerInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.TriggerInterface,
                Content = DiagramManager.Properties.Resource.TriggerInterfaceCaption,
                ImageSource = DomainImages.TriggerInterface.Source
            };

            portAndInterfaces.Items.Add(triggerInterface);

            // This and the next four images are read with ?., so if the DomainImages entry is null
            // the item is still added, only without an image.
            var serviceInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.ServiceInterface,
                Content = DiagramManager.Properties.Resource.ServiceInterfaceCaption,
                ImageSource = DomainImages.ServiceInterface?.Source
            };

            portAndInterfaces.Items.Add(serviceInterface);

            var persFileStoragInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.PersistencyFileStorageInterface,
                Content = DiagramManager.Properties.Resource.PersistencyFileProxyInterfaceCaption,
                ImageSource = DomainImages.PersistencyFileStorageInterface?.Source
            };

            portAndInterfaces.Items.Add(persFileStoragInterface);

            var persKeyValueInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.PersistencyKeyValueStorageInterface,
                Content = DiagramManager.Properties.Resource.PersistencyKeyValueDatabaseInterfaceCaption,
                ImageSource = DomainImages.PersistencyKeyValueStorageInterface?.Source
            };

            portAndInterfaces.Items.Add(persKeyValueInterface);

            var timeSyncBaseProviderInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.SynchronizedTimeBaseProviderInterface,
                Content = DiagramManager.Properties.Resource.TimeSynchronizationMasterInterfaceCaption,
                ImageSource = DomainImages.SynchronizedTimeBaseProviderInterface?.Source
            };

            portAndInterfaces.Items.Add(timeSyncBaseProviderInterface);

            var timeSyncBaseConsumerInterface = new ToolboxItem
            {
                ItemType = ToolboxItemType.SynchronizedTimeBaseConsumerInterface,
                Content = DiagramManager.Properties.Resource.TimeSynchronizationSlaveInterfaceCaption,
                ImageSource = DomainImages.SynchronizedTimeBaseConsumerInterface?.Source
            };

            portAndInterfaces.Items.Add(timeSyncBaseConsumerInterface);
        }

        private void NavigationBarPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only presses that land on a ToolboxItem record a start point. Setting Handled keeps
            // the press from reaching the NavBar's own mouse-down handling.
            if (navigationBar.View.GetNavBarItem(e) is ToolboxItem)
            {
                startPoint = e.GetPosition(null);
                e.Handled = true;
            }
        }

        private void NavigationBarPreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null);
            // The distance is measured from the last recorded press. If none has happened yet on
            // an item, it is measured from (0,0).
            Vector diff = startPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A drag starts once the pointer has moved further than the system minimum on
                // either axis. Example with a threshold of 4: a press at (100,50) and a move to
                // (105,50) gives |diff.X| = 5 and starts a drag, while a move to (103,52) gives 3
                // and 2 and does not.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    NavBarControl navigationBar = sender as NavBarControl;
                    // The item under the pointer at this moment is the one dragged. The local
                    // navigationBar comes from sender and hides the XAML field of the same name
                    // within this block.
                    ToolboxItem item = navigationBar?.View.GetNavBarItem(e) as ToolboxItem;
                    if (item != null && item.IsEnabled)
                    {
                        // The drag data is just the ItemType under the format name "CF_Toolbox",
                        // so a drop target must ask for that format to learn which kind of element
                        // to create.
                        var dataObj = new DataObject("CF_Toolbox", item.ItemType);

                        // DoDragDrop blocks until the drop completes or is cancelled, and it
                        // offers only the Move effect.
                        DragDrop.DoDragDrop(item, dataObj, DragDropEffects.Move);
                    }
                }
            }
        }
    }
}
