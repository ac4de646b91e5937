/*
 * Handles drag-over and drop on the component diagram, and keeps the zoom track bar in step with
 * the diagram panel's scale. Drag-over and drop use the same sequence: filter by data format,
 * apply the licence gate, hit-test the last mouse point, then sort the target into one of four
 * cases (component body, empty canvas or other node, port interface node, component port). In each
 * case drag-over only sets Effects from CanAdd checks, while drop calls the matching Add method
 * inside nested transactions. For the zoom bar, viewport changes write the scale into the track
 * bar, and track bar edits write the scale back to the panel; the edit handler is detached during
 * the first direction so the two do not feed each other. Handlers registered through
 * RegisterNewInitialLayoutCompletedEvent are also kept in a list so UnregisterEventHandlers can
 * detach them later.
 */
using DevExpress.Xpf.Bars;

using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;

using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Model;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Path = System.IO.Path;


namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram {
    internal partial class ComponentDiagram : ICleanup , IDiagram
    {
        /// <summary>
        /// Stores the handler in initialLayoutCompletedEvents as well as subscribing it, so
        /// UnregisterEventHandlers can later detach these exact handlers. Registering the same
        /// handler twice puts two entries in the list and two subscriptions on the event, and each
        /// entry removes one subscription.
        /// </summary>
        public void RegisterNewInitialLayoutCompletedEvent(EventHandler<DiagramEventArgs> handler)
        {
            this.initialLayoutCompletedEvents.Add(handler);
            this.componentDiagramView.InitialLayoutCompleted += handler;
        }

        private void PanelViewportBoundsChanged(object sender, RoutedPropertyChangedEventArgs<Rect> e)
        {
            // The edit handler is detached while the track bar is refreshed, because writing
            // EditValue would otherwise run ZoomTrackBarEditItemEditValueChanged and push the
            // value back into Panel.Scale. It is attached again afterwards.
            this.zoomTrackBarEditItem.EditValueChanged -= this.ZoomTrackBarEditItemEditValueChanged;
            this.UpdateZoomLevelConfigurationControl();
            this.zoomTrackBarEditItem.EditValueChanged += this.ZoomTrackBarEditItemEditValueChanged;
        }

        /// <summary>
        /// Copies the panel's scale into the zoom track bar as a percentage and into a label.
        /// Nothing changes unless the window exists, is active and the view has a panel.
        /// </summary>
        public void UpdateZoomLevelConfigurationControl()
        {
            if (this.window != null && this.window.IsActive)
            {
                if (this.componentDiagramView?.Panel != null)
                {
                    // Content2 is cleared first, and a new TextBlock is built on every call to
                    // replace the previous label.
                    this.zoomTrackBarEditItem.Content2 = null;
                    TextBlock zoomLevelLabel = new TextBlock
                    {
                        Width = 35,
                        TextAlignment = TextAlignment.Left
                    };
                    double editValue;
                    string zoomScaleString;
                    if (this.componentDiagramView.Panel != null)
                    {
                        // The label uses an int cast, which truncates: a scale of 0.756 gives
                        // 75.6, so the label shows "75%" while EditValue is 75.6. A scale of 1.999
                        // shows "199%".
                        var zoomScale = (decimal)this.componentDiagramView.Panel.Scale;
                        zoomScaleString = (int)(zoomScale * 100) + "%";
                        editValue = (double)zoomScale * 100;
                    }
                    else
                    {
                        // Fallback that matches a scale of 1, shown as 100 percent.
                        editValue = 100;
                        zoomScaleString = "100%";
                    }
                    zoomLevelLabel.Text = zoomScaleString;
                    this.zoomTrackBarEditItem.EditValue = editValue;
                    this.zoomTrackBarEditItem.Content2 = zoomLevelLabel;
                }
            }
        }
        /// <summary>
        /// Reverse of UpdateZoomLevelConfigurationControl: it turns the track bar percentage into a
        /// panel scale. For example, an EditValue of 150 becomes Scale 1.5. It acts only while the
        /// window is active and a panel exists.
        /// </summary>
        private void ZoomTrackBarEditItemEditValueChanged(object sender, EventArgs e)
        {
            if (this.window != null && this.window.IsActive)
            {
                if (this.componentDiagramView.Panel != null)
                {
                    if (sender is BarEditItem barEditItem)
                    {
                        // The unboxing cast requires EditValue to hold a double; any other boxed
                        // type throws here.
                        double editValue = (double)barEditItem.EditValue;
                        editValue = editValue / 100;
                        this.componentDiagramView.Panel.Scale = editValue;
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters all registered events
        /// </summary>
        private void UnregisterEventHandlers()
        {
            // Each handler recorded by RegisterNewInitialLayoutCompletedEvent, and each one in
            // layoutCompletedEvents, is removed from the view. The two lists themselves keep their
            // entries.
            foreach (EventHandler<DiagramEventArgs> function in this.layoutCompletedEvents)
            {
                this.componentDiagramView.LayoutCompleted -= function;
            }

            foreach (EventHandler<DiagramEventArgs> eventHandler in this.initialLayoutCompletedEvents)
            {
                this.componentDiagramView.InitialLayoutCompleted -= eventHandler;
            }

            // Each ManualResetEventSlim is disposed and its slot set to null before the list is
            // cleared, so the list ends up empty and holds no disposed instance.
            for (int i = 0; i < this.manualResetEventSlimList.Count; i++)
            {
                this.manualResetEventSlimList[i].Dispose();
                this.manualResetEventSlimList[i] = null;
            }
            this.manualResetEventSlimList.Clear();
        }

        /// <summary>
        /// Unregisters the event handlers.
        /// </summary>
        protected virtual void UnregisterEvents()
        {
            // Undoes the subscriptions on the owning component's short name, its deletion notice,
            // selection moves, the zoom bar and the panel viewport. Only zoomTrackBarEditItem and
            // Panel are checked for null; swComponentType and componentDiagramView must be set.
            this.swComponentType.ShortName.PropertyChanged -= GraphicalComponentDiagramNamePropertyChanged;
            this.swComponentType.NotifyDeleted -= OwnerComponentDeleted;
            this.componentDiagramView.SelectionMoved -= this.OnSelectionMoved;
            if (zoomTrackBarEditItem != null)
            {
                zoomTrackBarEditItem.EditValueChanged -= ZoomTrackBarEditItemEditValueChanged;
            }
            if (this.componentDiagramView.Panel != null)
            {
                this.componentDiagramView.Panel.ViewportBoundsChanged -= this.PanelViewportBoundsChanged;
            }
        }

        private void CollectBoundaryChildElements(BoundaryViewModel boundaryViewModel)
        {
            // Makes the boundary the parent of every other node whose rectangle lies wholly inside
            // it, by setting that node's SubGraphKey to the boundary's SdId. Example: with a
            // boundary at (0,0) sized 200x100, a node at (10,10) sized 50x20 is assigned, while a
            // node at (180,10) sized 50x20 reaches x=230 and is not.
            Rect boundaryRect = new Rect(boundaryViewModel.Location.X, boundaryViewModel.Location.Y, boundaryViewModel.Width, boundaryViewModel.Height);
            foreach (DiagramBaseNodeViewModel otherNode in this.componentDiagramView.NodesSource.OfType<DiagramBaseNodeViewModel>()
                         .Where(x => x != boundaryViewModel))
            {
                Rect otherNodeRect = new Rect(otherNode.Location.X, otherNode.Location.Y, otherNode.Width, otherNode.Height);

                // The case-insensitive comparison means a key that differs only in letter case
                // counts as already set and is not rewritten. Nodes that lie only partly inside
                // keep their current key; nothing here clears a key.
                if (boundaryRect.Contains(otherNodeRect) && !boundaryViewModel.SdId.Equals(otherNode.SubGraphKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    otherNode.SubGraphKey = boundaryViewModel.SdId;
                }
            }
        }

        private void ComponentDiagramViewOnContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            // Removes the view's context menu once it closes, so the view holds no menu until one
            // is assigned again.
            this.componentDiagramView.ContextMenu = null;
        }

        private void ComponentDiagramViewOnDragOver(object sender, DragEventArgs e)
        {
            // Only entity ids, toolbox items and drag-source data are handled. Drags in any other
            // format leave the event untouched so other handlers can process it.
            if (e.Data.GetDataPresent("CF_EntityIds") || e.Data.GetDataPresent("CF_Toolbox") ||
                e.Data.GetDataPresent("CF_DragSource"))
            {
                // Licence gate. When component diagrams are not allowed, toolbox drags are limited
                // to Boundary, Text, FreeTextNotice and DiagramNote. Other drags are refused when
                // every dragged element is a port interface or port prototype. All() returns true
                // on an empty sequence, so an empty element list is also refused.
                if (!LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                {
                    if (e.Data.GetDataPresent("CF_Toolbox"))
                    {
                        var data = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                        if (data != ToolboxItemType.Boundary && data != ToolboxItemType.Text && data != ToolboxItemType.FreeTextNotice && data != ToolboxItemType.DiagramNote)
                        {
                            e.Effects = DragDropEffects.None;
                            e.Handled = true;
                            return;
                        }
                    }
                    else
                    {
                        bool onlyPortsOrPortInterfaces = DragDropHelper.GetDomainElements(e.Data)
                            .All(x => x is IPortInterface || x is IPortPrototype);
                        if (onlyPortsOrPortInterfaces)
                        {
                            e.Effects = DragDropEffects.None;
                            e.Handled = true;
                            return;
                        }
                    }
                }
                // The checks below run inside a user transaction whose name comes from this
                // method's name.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(ComponentDiagramViewOnDragOver)), Resource.DragOverTransaction))
                {
                    var portInterfaceVm = (PortInterfaceViewModel)null;
                    var swComponentTypeViewModel = (SwComponentTypeViewModel)null;
                    AssemblyPortPrototypeViewModelInComponentDiagram pp = null;

                    // Hit-tests the nodes layer at the last mouse point in model coordinates and
                    // climbs to the owning Node. That node's data decides the target. When the
                    // visual under the pointer carries a port id, it is resolved to the
                    // component's port view model in pp.
                    Visual visual = this.componentDiagramView.Panel.FindElementAt<Visual>(this.componentDiagramView.LastMousePointInModel, (Visual v) => v, (Visual v) => true, SearchLayers.Nodes);
                    var node = Part.FindAncestor<Node>(visual);
                    if (visual != null)
                    {
                        swComponentTypeViewModel = ((Part)node).Data as SwComponentTypeViewModel;
                        portInterfaceVm = ((Part)node).Data as PortInterfaceViewModel;
                        var portId = Node.GetPortId(visual);
                        if (swComponentTypeViewModel != null && portId != null)
                        {
                            pp = swComponentTypeViewModel.FindPortPrototypeViewModel(portId);
                        }
                    }
                    // Case 1: the pointer is on a component body, not on a port. Toolbox drags are
                    // judged only for the three port kinds; any other toolbox type leaves Effects
                    // as it arrived. Dragged project elements are judged by the model's
                    // CheckArElementsDragFromProjectManager.
                    if (swComponentTypeViewModel != null && pp == null)
                    {
                        if (e.Data.GetDataPresent("CF_Toolbox"))
                        {
                            ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                            // The pattern switch sets nothing when the view's model is not a
                            // ComponentDiagramModel.
                            switch (this.componentDiagramView.Model)
                            {
                                case ComponentDiagramModel componentDiagramModel:

                                    switch (dataType)
                                    {
                                        //Port Prototype types

                                        case ToolboxItemType.PPort:
                                            e.Effects = swComponentTypeViewModel.CanAddPPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;
                                        case ToolboxItemType.RPort:
                                            e.Effects = swComponentTypeViewModel.CanAddRPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;
                                        case ToolboxItemType.PrPort:
                                            e.Effects = swComponentTypeViewModel.CanAddPrPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            var componentDiagramModel = this.componentDiagramView.Model as ComponentDiagramModel;
                            IList<IBaseElement> baseElements = DragDropHelper.GetDomainElements(e.Data);
                            // The result is Move only when the elements are present, the model is
                            // a ComponentDiagramModel and the model check passes; in every other
                            // case it is None.
                            e.Effects = baseElements != null && componentDiagramModel != null &&
                                        componentDiagramModel.CheckArElementsDragFromProjectManager(baseElements) ? DragDropEffects.Move : DragDropEffects.None;
                        }
                    }

                    // Case 2: empty canvas, or a node that is neither a component nor a port
                    // interface, such as a boundary. Only the four diagram-level items are judged
                    // here, and the explicit default sets None for any other toolbox type.
                    if (swComponentTypeViewModel == null && portInterfaceVm == null)
                    {
                        if (e.Data.GetDataPresent("CF_Toolbox"))
                        {
                            ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                            switch (this.componentDiagramView.Model)
                            {
                                case ComponentDiagramModel componentDiagramModel:
                                    switch (dataType)
                                    {
                                        case ToolboxItemType.DiagramNote:
                                            e.Effects = componentDiagramModel.CanAddDiagramNote() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Text:
                                            e.Effects = componentDiagramModel.CanAddDiagramText() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.FreeTextNotice:
                                            e.Effects = componentDiagramModel.CanAddFreeTextNotice() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Boundary:
                                            e.Effects = componentDiagramModel.CanAddBoundary() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;
                                        default:
                                            e.Effects = DragDropEffects.None;
                                            break;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            var componentDiagramModel = this.componentDiagramView.Model as ComponentDiagramModel;
                            IList<IBaseElement> baseElements = DragDropHelper.GetDomainElements(e.Data);
                            e.Effects = baseElements != null && componentDiagramModel != null &&
                                        componentDiagramModel.CheckArElementsDragFromProjectManager(baseElements) ? DragDropEffects.Move : DragDropEffects.None;
                        }
                    }

                    // Case 3: the pointer is on a port interface node, which accepts interface
                    // contents. ModeDeclarationGroup needs both CanAddModeDeclarationGroup and
                    // AddModeDeclarationGroupIsAllowed to pass. Non-toolbox drags leave Effects
                    // unchanged in this case.
                    if (portInterfaceVm != null)
                    {
                        if (e.Data.GetDataPresent("CF_Toolbox"))
                        {
                            ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                            switch (this.componentDiagramView.Model)
                            {
                                case ComponentDiagramModel componentDiagramModel:

                                    switch (dataType)
                                    {
                                        case ToolboxItemType.DataElement:
                                            e.Effects = portInterfaceVm.CanAddDataElement() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Operation:
                                            e.Effects = portInterfaceVm.CanAddOperation() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.ModeDeclarationGroup:
                                            e.Effects = portInterfaceVm.CanAddModeDeclarationGroup() &&
                                                        portInterfaceVm.AddModeDeclarationGroupIsAllowed() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Parameter:
                                            e.Effects = portInterfaceVm.CanAddParameter() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Trigger:
                                            e.Effects = portInterfaceVm.CanAddTrigger() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.NvData:
                                            e.Effects = portInterfaceVm.CanAddNvData() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Method:
                                            e.Effects = portInterfaceVm.CanAddMethod() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Field:
                                            e.Effects = portInterfaceVm.CanAddField() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.Event:
                                            e.Effects = portInterfaceVm.CanAddEvent() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;
                                    }
                                    break;
                            }
                        }
                    }

                    // Case 4: the pointer is on a port of a component, so toolbox interface types
                    // are judged by that port's CanAdd methods. The ModeDeclarationGroup case, and
                    // any type not listed, leaves Effects unchanged.
                    if (swComponentTypeViewModel != null && pp != null)
                    {
                        if (e.Data.GetDataPresent("CF_Toolbox"))
                        {
                            ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                            switch (this.componentDiagramView.Model)
                            {
                                case ComponentDiagramModel componentDiagramModel:
                                    switch (dataType)
                                    {
                                        case ToolboxItemType.ModeDeclarationGroup:
                                            break;

                                        case ToolboxItemType.SenderReceiverInterface:
                                            e.Effects = pp.CanAddSenderReceiverInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.ClientServerInterface:
                                            e.Effects = pp.CanAddClientServerInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.ParameterInterface:
                                            e.Effects = pp.CanAddParameterInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.TriggerInterface:
                                            e.Effects = pp.CanAddTriggerInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.NvDataInterface:
                                            e.Effects = pp.CanAddNvDataInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.ModeSwitchInterface:
                                            e.Effects = pp.CanAddModeSwitchInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.ServiceInterface:
                                            e.Effects = pp.CanAddServiceInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.PersistencyFileStorageInterface:
                                            e.Effects = pp.CanAddPersistencyFileStorageInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.PersistencyKeyValueStorageInterface:
                                            e.Effects = pp.CanAddPersistencyKeyValueStorageInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.SynchronizedTimeBaseProviderInterface:
                                            e.Effects = pp.CanAddSynchronizedTimeBaseProviderInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;

                                        case ToolboxItemType.SynchronizedTimeBaseConsumerInterface:
                                            e.Effects = pp.CanAddSynchronizedTimeBaseConsumerInterface() ? DragDropEffects.Move : DragDropEffects.None;
                                            break;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Only a drag of exactly one element, and that element a port
                            // interface, is judged here. For example, dragging one interface
                            // together with a component gives a length of 2 and leaves Effects
                            // unchanged.
                            if (DragDropHelper.GetDomainElements(e.Data).FirstOrDefault() is IPortInterface && DragDropHelper.GetDomainElements(e.Data).Length == 1)
                            {
                                var componentDiagramModel = this.componentDiagramView.Model as ComponentDiagramModel;
                                var draggedPi = DragDropHelper.GetDomainElements(e.Data).OfType<IPortInterface>().FirstOrDefault();

                                if (draggedPi != null && componentDiagramModel != null && pp.CheckPortInterfaceDragFromProjectManager(draggedPi))
                                {
                                    e.Effects = DragDropEffects.Move;
                                }
                                else
                                {
                                    e.Effects = DragDropEffects.None;
                                }
                            }
                        }
                    }
                }
                // Marks the event handled after all four cases, whichever of them ran.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mirrors ComponentDiagramViewOnDragOver with the same format filter, licence gate, hit
        /// test and four cases, but calls the Add methods instead of the CanAdd checks.
        /// </summary>
        private void ComponentDiagramViewOnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("CF_EntityIds") || e.Data.GetDataPresent("CF_Toolbox") ||
                e.Data.GetDataPresent("CF_DragSource"))
            {
                // Repeats the licence gate from drag-over, so a drop is refused under the same
                // rules whatever effect was shown during the drag.
                if (!LicenceManager.AllowOperation(DiagramKind.ComponentDiagram))
                {
                    if (e.Data.GetDataPresent("CF_Toolbox"))
                    {
                        var data = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                        if (data != ToolboxItemType.Boundary && data != ToolboxItemType.Text && data != ToolboxItemType.FreeTextNotice && data != ToolboxItemType.DiagramNote)
                        {
                            e.Effects = DragDropEffects.None;
                            e.Handled = true;
                            return;
                        }
                    }
                    else
                    {
                        bool onlyPortsOrPortInterfaces = DragDropHelper.GetDomainElements(e.Data)
                            .All(x => x is IPortInterface || x is IPortPrototype);
                        if (onlyPortsOrPortInterfaces)
                        {
                            e.Effects = DragDropEffects.None;
                            e.Handled = true;
                            return;
                        }
                    }
                }

                // Opens the view's "DropOperation" transaction first, then a redoable modifying
                // user transaction, then the graphical undo/redo transaction. The view transaction
                // is committed after the graphical scope ends but while the user transaction is
                // still open.
                this.componentDiagramView.StartTransaction("DropOperation");

                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ComponentDiagramViewOnDrop"),
                           GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddingElementsToDiagramTransaction, this), UserTransactionType.Modifying, redoable: true))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(ComponentDiagramViewOnDrop)))
                    {
                        // Moves focus to the view before any element is added.
                        this.componentDiagramView.Focus();
                        var portInterfaceVm = (PortInterfaceViewModel)null;
                        var swComponentTypeViewModel = (SwComponentTypeViewModel)null;
                        AssemblyPortPrototypeViewModelInComponentDiagram pp = null;

                        // Same hit test and case logic as drag-over, using the same last mouse
                        // point.
                        Visual visual = this.componentDiagramView.Panel.FindElementAt<Visual>(this.componentDiagramView.LastMousePointInModel, (Visual v) => v, (Visual v) => true, SearchLayers.Nodes);
                        var node = Part.FindAncestor<Node>(visual);
                        if (visual != null)
                        {
                            portInterfaceVm = ((Part)node).Data as PortInterfaceViewModel;
                            swComponentTypeViewModel = ((Part)node).Data as SwComponentTypeViewModel;
                            var portId = Node.GetPortId(visual);
                            if (swComponentTypeViewModel != null && portId != null)
                            {
                                pp = swComponentTypeViewModel.FindPortPrototypeViewModel(portId);
                            }
                        }
                        // Case 1: a toolbox port item dropped on a component body is added at the
                        // model-space drop point. Other toolbox types, and non-toolbox drops,
                        // cause no action here.
                        if (swComponentTypeViewModel != null && pp == null)
                        {
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                                switch (this.componentDiagramView.Model)
                                {
                                    case ComponentDiagramModel componentDiagramModel:

                                        switch (dataType)
                                        {
                                            //Port Prototype types

                                            case ToolboxItemType.PPort:
                                                swComponentTypeViewModel.AddPPortPrototype(this.componentDiagramView.LastMousePointInModel);
                                                break;
                                            case ToolboxItemType.RPort:
                                                swComponentTypeViewModel.AddRPortPrototype(this.componentDiagramView.LastMousePointInModel);
                                                break;
                                            case ToolboxItemType.PrPort:
                                                swComponentTypeViewModel.AddPrPortPrototype(this.componentDiagramView.LastMousePointInModel);
                                                break;
                                        }
                                        break;
                                }
                            }
                        }

                        // Case 2: the model adds the diagram-level item without a position. Its
                        // node is then looked up through PartManager.FindNodeForData and selected.
                        if (swComponentTypeViewModel == null && portInterfaceVm == null)
                        {
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                                switch (this.componentDiagramView.Model)
                                {
                                    case ComponentDiagramModel componentDiagramModel:
                                        switch (dataType)
                                        {
                                            case ToolboxItemType.DiagramNote:
                                                DiagramNoteViewModel diagramNoteViewModel = componentDiagramModel.AddDiagramNote();
                                                this.componentDiagramView.Select(this.componentDiagramView.PartManager.FindNodeForData(diagramNoteViewModel, this.componentDiagramView.Model));
                                                break;

                                            case ToolboxItemType.Text:
                                                DiagramTextViewModel diagramTextViewModel = componentDiagramModel.AddDiagramText();
                                                this.componentDiagramView.Select(this.componentDiagramView.PartManager.FindNodeForData(diagramTextViewModel, this.componentDiagramView.Model));
                                                break;

                                            case ToolboxItemType.FreeTextNotice:
                                                FreeTextNoticeViewModel freeTextNoticeViewModel = componentDiagramModel.AddFreeTextNotice();
                                                this.componentDiagramView.Select(this.componentDiagramView.PartManager.FindNodeForData(freeTextNoticeViewModel, this.componentDiagramView.Model));
                                                break;

                                            case ToolboxItemType.Boundary:
                                                BoundaryViewModel boundaryViewModel = componentDiagramModel.AddBoundary();
                                                this.componentDiagramView.Select(this.componentDiagramView.PartManager.FindNodeForData(boundaryViewModel, this.componentDiagramView.Model));
                                                break;
                                        }
                                        break;
                                }
                            }
                        }

                        // Case 3: the dropped content kind is added to the port interface under
                        // the pointer; types not listed are ignored.
                        if (portInterfaceVm != null)
                        {
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                                switch (this.componentDiagramView.Model)
                                {
                                    case ComponentDiagramModel componentDiagramModel:
                                        switch (dataType)
                                        {
                                            case ToolboxItemType.DataElement:
                                                portInterfaceVm.AddDataElement();
                                                break;

                                            case ToolboxItemType.Operation:
                                                portInterfaceVm.AddOperation();
                                                break;

                                            case ToolboxItemType.ModeDeclarationGroup:
                                                portInterfaceVm.AddModeDeclarationGroup();
                                                break;

                                            case ToolboxItemType.Parameter:
                                                portInterfaceVm.AddParameter();
                                                break;

                                            case ToolboxItemType.Trigger:
                                                portInterfaceVm.AddTrigger();
                                                break;

                                            case ToolboxItemType.NvData:
                                                portInterfaceVm.AddNvData();
                                                break;

                                            case ToolboxItemType.Method:
                                                portInterfaceVm.AddMethod();
                                                break;

                                            case ToolboxItemType.Field:
                                                portInterfaceVm.AddField();
                                                break;

                                            case ToolboxItemType.Event:
                                                portInterfaceVm.AddEvent();
                                                break;
                                        }
                                        break;
                                }
                            }
                        }

                        // Case 4: toolbox items create an interface for the port under the
                        // pointer. A single dragged port interface is assigned to the port only
                        // after the same CheckPortInterfaceDragFromProjectManager test used during
                        // drag-over.
                        if (swComponentTypeViewModel != null && pp != null)
                        {
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                ToolboxItemType? dataType = (ToolboxItemType?)e.Data.GetData("CF_Toolbox");
                                switch (this.componentDiagramView.Model)
                                {
                                    case ComponentDiagramModel componentDiagramModel:
                                        switch (dataType)
                                        {
                                            case ToolboxItemType.ModeDeclarationGroup:
                                                break;

                                            case ToolboxItemType.SenderReceiverInterface:
                                                pp.AddSenderReceiverInterface();
                                                break;

                                            case ToolboxItemType.ClientServerInterface:
                                                pp.AddClientServerInterface();
                                                break;

                                            case ToolboxItemType.ParameterInterface:
                                                pp.AddParameterInterface();
                                                break;

                                            case ToolboxItemType.TriggerInterface:
                                                pp.AddTriggerInterface();
                                                break;

                                            case ToolboxItemType.NvDataInterface:
                                                pp.AddNvDataInterface();
                                                break;

                                            case ToolboxItemType.ModeSwitchInterface:
                                                pp.AddModeSwitchInterface();
                                                break;

                                            case ToolboxItemType.ServiceInterface:
                                                pp.AddServiceInterface();
                                                break;

                                            case ToolboxItemType.PersistencyFileStorageInterface:
                                                pp.AddPersistencyFileStorageInterface();
                                                break;

                                            case ToolboxItemType.PersistencyKeyValueStorageInterface:
                                                pp.AddPersistencyKeyValueStorageInterface();
                                                break;

                                            case ToolboxItemType.SynchronizedTimeBaseProviderInterface:
                                                pp.AddSynchronizedTimeBaseProviderInterface();
                                                break;

                                            case ToolboxItemType.SynchronizedTimeBaseConsumerInterface:
                                                pp.AddSynchronizedTimeBaseConsumerInterface();
                                                break;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                if (DragDropHelper.GetDomainElements(e.Data).FirstOrDefault() is IPortInterface && DragDropHelper.GetDomainElements(e.Data).Length == 1)
                                {
                                    var componentDiagramModel = this.componentDiagramView.Model as ComponentDiagramModel;
                                    var draggedPi = DragDropHelper.GetDomainElements(e.Data).OfType<IPortInterface>().FirstOrDefault();

                                    if (draggedPi != null && componentDiagramModel != null && pp.CheckPortInterfaceDragFromProjectManager(draggedPi))
                                    {
                                        pp.SetPortInterfaceDragFromProjectManager(draggedPi);
                                    }
                                }
                            }
                        }

                        e.Handled = true;
                        // Overwrites the shared data object after handling: the toolbox entry
                        // becomes a plain object and the domain-element list is emptied. Later
                        // readers of this data object in the same drop therefore find neither a
                        // toolbox item type nor any elements.
                        e.Data.SetData("CF_Toolbox", new object());
                        DragDropHelper.SetDomainElements(e.Data, new List<IBaseElement>());
                    }
                    // Commits the view transaction opened before the user transaction, after the
                    // graphical undo/redo scope has been disposed.
                    this.componentDiagramView.CommitTransaction("DropOperation");
                }
                // Reorders the model's z-indices after the transactions close. This runs for every
                // drop in an accepted format that passes the licence gate, even one that added
                // nothing.
                this.Model.ReorganizeZIndex();
            }
        }
    }
}
