/*
 * Handles drops and right-clicks on the composition diagram view for the partial
 * CompositionDiagram class, and reports selection changes to the rest of the application. A drop
 * is first checked for a known data format and for the diagram licence. Then the node under the
 * last mouse point decides what the drop means: a new port on a component, a new element on the
 * canvas, or a new interface on a component port or delegation port. All changes run inside a view
 * transaction, a user transaction and a graphical undo/redo transaction, closed in reverse order.
 * A right-click gathers the current port and part selection and builds the context menu from it,
 * or shows none when it has no items.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using torneTec.SystemDesk.Components.DiagramManager.Layout;
    using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.GuiFoundation.Helper;

    using Northwoods.GoXam;

    internal partial class CompositionDiagram : ICleanup, IDiagram
    {
        /// <summary>
        /// Runs when something is dropped on the view and reads three clipboard-style formats:
        /// CF_EntityIds (domain elements, read through DragDropHelper), CF_Toolbox (a
        /// ToolboxItemType) and CF_DragSource. Drops are rejected without a transaction if they are
        /// unlicensed or come from the file sources. Otherwise the view transaction, user
        /// transaction and undo/redo transaction are opened in that order, one of four branches
        /// runs, and the data object is emptied so it cannot add the same items again.
        /// </summary>
        private void CompositionDiagramViewOnDrop(object sender, DragEventArgs e)
        {
            // check of available data types
            if (!e.Data.GetDataPresent("CF_EntityIds") && !e.Data.GetDataPresent("CF_Toolbox") && !e.Data.GetDataPresent("CF_DragSource"))
            {
                // Data in any other format is ignored: the event is neither marked handled nor
                // given a drop effect, so other handlers can still see it.
                return;
            }

            // check of diagram license
            if (!LicenceManager.AllowOperation(DiagramKind))
            {
               
                // Without a licence for this DiagramKind, a toolbox drop is allowed only for the
                // four annotation kinds listed below. A drop of domain elements is allowed only
                // when every element is a component prototype or a port prototype.
                if (e.Data.GetDataPresent("CF_Toolbox"))
                {
                    var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox");

                    // Example: dropping a PPort toolbox item on an unlicensed diagram fails this
                    // test, so the drop is refused here, before any transaction is opened.
                    if (toolboxItemType != ToolboxItemType.Boundary &&
                        toolboxItemType != ToolboxItemType.Text &&
                        toolboxItemType != ToolboxItemType.FreeTextNotice &&
                        toolboxItemType != ToolboxItemType.DiagramNote)
                    {
                        // Setting None tells the drag source that nothing was accepted, and
                        // Handled stops the routed event from reaching handlers further up.
                        e.Effects = DragDropEffects.None;
                        e.Handled = true;
                        return;
                    }
                }
                else if (!DragDropHelper.GetDomainElements(e.Data).All(x => x is ISwComponentPrototype || x is IPortPrototype))
                {
                    // A single element of any other kind, such as a port interface, rejects the
                    // whole drop.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                    return;
                }
            }

            // From here on, every path ends by committing this same view transaction, either in
            // the file-source branch or at the end of the method, so the view is not left inside
            // an open transaction.
            compositionDiagramView.StartTransaction("DropOperation");

            // Items dragged from the project file or import/export file lists are refused. The
            // view transaction that was just started is still committed before returning, and
            // ReorganizeZIndex is skipped.
            if (e.Data.GetDataPresent("CF_DragSource") &&
                (e.Data.GetData("CF_DragSource").Equals("AutosarProjectFiles")
                 || e.Data.GetData("CF_DragSource").Equals("AUTOSARImportExportFiles")))
            {
                e.Effects = DragDropEffects.None;
                compositionDiagramView.CommitTransaction("DropOperation");
                return;
            }
            else
            {
                // The user transaction gets its display name from a resource text and this
                // diagram, and is of type DialogOk. Everything the drop changes runs inside it,
                // and the graphical undo/redo transaction is nested within. Both using blocks
                // dispose their transactions, inner first, even if an add throws.
                using (UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("CompositionDiagramViewOnDrop"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                        Properties.Resource.AddingElementsToDiagramTransaction, this),
                    UserTransactionType.DialogOk,
                    true,
                    false))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "CompositionDiagramViewOnDrop"))
                    {
                        ((UIElement)compositionDiagramView).Focus();

                        // These three targets decide the branch: a component prototype node, a
                        // port on that component, or a delegation port node. All stay null when
                        // the drop point hits nothing.
                        AssemblyPortPrototypeViewModel portPrototypeViewModel = null;
                        SwComponentPrototypeViewModel swComponentPrototypeViewModel = null;
                        DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = null;

                        // Only the Nodes layer is searched at the last mouse point in model
                        // coordinates, so links are never drop targets. visual is the element
                        // found there, and node is the Node that contains it.
                        var visual = compositionDiagramView.Panel.FindElementAt(compositionDiagramView.LastMousePointInModel, x => x, x => true, SearchLayers.Nodes);
                        var node = Part.FindAncestor<Node>(visual);

                        // When visual is null, all three targets stay null and the drop is treated
                        // as a drop on the empty canvas.
                        if (visual != null)
                        {
                            swComponentPrototypeViewModel = node.Data as SwComponentPrototypeViewModel;
                            delegationPortPrototypeViewModel = node.Data as DelegationPortPrototypeViewModel;
                            // GetPortId is non-null only when visual is a port element of its
                            // node. That is how a drop on a component's port is told apart from a
                            // drop on the component's body.
                            var portId = Node.GetPortId(visual);
                            if (swComponentPrototypeViewModel != null && portId != null)
                            {
                                // The port id is turned back into the port's view model by the
                                // component view model, so the later branches can add interfaces
                                // to it.
                                portPrototypeViewModel = swComponentPrototypeViewModel.FindPortPrototypeViewModel(portId);
                            }
                        }

                        // The branches, checked in order: component body (component set, no port);
                        // canvas (neither component nor delegation port); component port (port
                        // set, which needs a component); otherwise a delegation port, the only
                        // case left because a port implies a component. Example: a drop on a port
                        // of a component sets both component and port, fails the first two tests
                        // and takes the third.
                        if (swComponentPrototypeViewModel != null && portPrototypeViewModel == null)
                        {
                            // On a component body, only the three port kinds from the toolbox do
                            // anything. Domain elements and other toolbox items dropped here
                            // change nothing, although the transactions still open and close.
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox");

                                // The model type check guards the adds, so a view holding any
                                // other model type ignores toolbox drops here.
                                if (compositionDiagramView.Model is CompositionDiagramModel)
                                {
                                    switch (toolboxItemType)
                                    {
                                        case ToolboxItemType.PPort:
                                            // Each new port is given the drop point, unlike the
                                            // canvas branch below, which creates its nodes without
                                            // a position argument.
                                            swComponentPrototypeViewModel.AddPPortPrototype(compositionDiagramView.LastMousePointInModel);
                                            break;
                                        case ToolboxItemType.RPort:
                                            swComponentPrototypeViewModel.AddRPortPrototype(compositionDiagramView.LastMousePointInModel);
                                            break;
                                        case ToolboxItemType.PrPort:
                                            swComponentPrototypeViewModel.AddPrPortPrototype(compositionDiagramView.LastMousePointInModel);
                                            break;
                                    }
                                }
                            }
                        }
                        else if (swComponentPrototypeViewModel == null && delegationPortPrototypeViewModel == null)
                        {
                            // Canvas branch: a toolbox item creates a new element, while domain
                            // elements from the project tree are added as they are.
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox");

                                // The model is needed here because the canvas-level adds are model
                                // methods, not methods of a node's view model.
                                if (compositionDiagramView.Model is CompositionDiagramModel compositionDiagramModel)
                                {
                                    switch (toolboxItemType)
                                    {
                                        // Each component-type case creates a prototype whose type
                                        // reference is a new type of the named kind, then selects
                                        // only the new node. PartManager.FindNodeForData maps the
                                        // returned view model back to the Part the view shows.
                                        case ToolboxItemType.AdaptiveApplicationSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.ApplicationSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithApplicationSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.CompositionSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithCompositionSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.ParameterSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithParameterSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.EcuAbstractionSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.SensorActuatorSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.ServiceProxySwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithServiceProxySwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.ServiceSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithServiceSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.ComplexDeviceDriverSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.NvBlockSwComponentType:
                                            {
                                                var swComponentPrototypeViewModelTmp = compositionDiagramModel.AddSwComponentPrototypeWithNvBlockSwComponentTypeReference();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(swComponentPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        // Port items dropped on the canvas are created by the
                                        // model itself, not by a component view model as in the
                                        // component-body branch, and the new port node is
                                        // selected.
                                        case ToolboxItemType.PPort:
                                            {
                                                var portPrototypeViewModelTmp = compositionDiagramModel.AddPPortPrototype();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(portPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.RPort:
                                            {
                                                var portPrototypeViewModelTmp = compositionDiagramModel.AddRPortPrototype();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(portPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.PrPort:
                                            {
                                                var portPrototypeViewModelTmp = compositionDiagramModel.AddPrPortPrototype();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(portPrototypeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        // The annotation kinds (note, text, free text notice,
                                        // boundary) are the toolbox items that the licence check
                                        // lets through on an unlicensed diagram.
                                        case ToolboxItemType.DiagramNote:
                                            {
                                                var diagramNoteViewModelTmp = compositionDiagramModel.AddDiagramNote();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(diagramNoteViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.Text:
                                            {
                                                var diagramTextViewModelTmp = compositionDiagramModel.AddDiagramText();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(diagramTextViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        case ToolboxItemType.FreeTextNotice:
                                            {
                                                var freeTextNoticeViewModelTmp = compositionDiagramModel.AddFreeTextNotice();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(freeTextNoticeViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }

                                        // Toolbox kinds with no case, such as interface kinds
                                        // dropped on the canvas, do nothing in this branch.
                                        case ToolboxItemType.Boundary:
                                            {
                                                var boundaryViewModelTmp = compositionDiagramModel.AddBoundary();
                                                compositionDiagramView.Select(
                                                    (Part)compositionDiagramView.PartManager.FindNodeForData(boundaryViewModelTmp,
                                                        compositionDiagramView.Model));
                                                break;
                                            }
                                    }
                                }
                            }
                            else
                            {
                                // Collects the view models of every element added from the dropped
                                // domain elements, so they can be laid out and selected together
                                // afterwards.
                                var list = new List<DiagramBaseNodeViewModel>();

                                var compositionDiagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                                var elements = DragDropHelper.GetDomainElements(e.Data);
                                // Nothing is added unless the element set is present, the model is
                                // a CompositionDiagramModel and
                                // CheckArElementsDragFromProjectManager accepts the elements. A
                                // refused set leaves the diagram and the selection unchanged.
                                if (elements != null && compositionDiagramModel != null
                                                     && compositionDiagramModel.CheckArElementsDragFromProjectManager(elements))
                                {
                                    // Elements are added grouped by kind (component prototypes,
                                    // then component types, then port prototypes), so the list
                                    // order follows kind and not drag order. Each add is given the
                                    // same drop point.
                                    foreach (var swComponentPrototype in elements.OfType<ISwComponentPrototype>())
                                    {
                                        list.Add(compositionDiagramModel.AddSwComponentPrototype(swComponentPrototype,
                                            compositionDiagramView.LastMousePointInModel));
                                    }

                                    foreach (var swComponentType in elements.OfType<ISwComponentType>())
                                    {
                                        list.Add(compositionDiagramModel.AddSwComponentType(swComponentType,
                                            compositionDiagramView.LastMousePointInModel));
                                    }

                                    foreach (var portPrototype in elements.OfType<IPortPrototype>())
                                    {
                                        list.Add(compositionDiagramModel.AddPortPrototype(portPrototype,
                                            compositionDiagramView.LastMousePointInModel));
                                    }

                                    // Because every element was added with the same drop point,
                                    // the LineUpLayouter gets the whole list and rearranges it,
                                    // but only when CanLayout allows. Example: dropping three
                                    // prototypes passes all three view models to the layouter.
                                    var layouter = new LineUpLayouter(list);
                                    if (layouter.CanLayout())
                                    {
                                        layouter.Layout();
                                    }

                                    // Each view model is mapped back to its Part, so the entire
                                    // dropped group can be selected in a single call.
                                    var parts = new List<Part>();
                                    foreach (var viewModel in list)
                                    {
                                        parts.Add((Part)compositionDiagramView.PartManager.FindNodeForData(viewModel,
                                            compositionDiagramView.Model));
                                    }

                                    // Compatibility and connected-port information are refreshed
                                    // after all adds and before the selection, so they take the
                                    // new elements into account.
                                    UpdateCompatibilityInformation();
                                    UpdatePortPrototypeConnectedInformation();
                                    compositionDiagramView.Select(parts);
                                }
                            }
                        }
                        else if (portPrototypeViewModel != null)
                        {
                            // Component-port branch: toolbox items add a new interface of the
                            // named kind to the port, or a new element such as a data element,
                            // operation or event to its interface.
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox");

                                if (compositionDiagramView.Model is CompositionDiagramModel)
                                {
                                    switch (toolboxItemType)
                                    {
                                        // Toolbox kinds with no case here, such as component
                                        // types, are ignored on a port. Unlike the delegation-port
                                        // branch, this branch does not change the selection.
                                        case ToolboxItemType.SenderReceiverInterface:
                                            portPrototypeViewModel.AddSenderReceiverInterface();
                                            break;

                                        case ToolboxItemType.ClientServerInterface:
                                            portPrototypeViewModel.AddClientServerInterface();
                                            break;

                                        case ToolboxItemType.ParameterInterface:
                                            portPrototypeViewModel.AddParameterInterface();
                                            break;

                                        case ToolboxItemType.TriggerInterface:
                                            portPrototypeViewModel.AddTriggerInterface();
                                            break;

                                        case ToolboxItemType.NvDataInterface:
                                            portPrototypeViewModel.AddNvDataInterface();
                                            break;

                                        case ToolboxItemType.ModeSwitchInterface:
                                            portPrototypeViewModel.AddModeSwitchInterface();
                                            break;

                                        case ToolboxItemType.ServiceInterface:
                                            portPrototypeViewModel.AddServiceInterface();
                                            break;

                                        case ToolboxItemType.DataElement:
                                            portPrototypeViewModel.AddDataElement();
                                            break;

                                        case ToolboxItemType.Operation:
                                            portPrototypeViewModel.AddOperation();
                                            break;

                                        case ToolboxItemType.ModeDeclarationGroup:
                                            portPrototypeViewModel.AddModeDeclarationGroup();
                                            break;

                                        case ToolboxItemType.Parameter:
                                            portPrototypeViewModel.AddParameter();
                                            break;

                                        case ToolboxItemType.Trigger:
                                            portPrototypeViewModel.AddTrigger();
                                            break;

                                        case ToolboxItemType.NvData:
                                            portPrototypeViewModel.AddNvData();
                                            break;

                                        case ToolboxItemType.Method:
                                            portPrototypeViewModel.AddMethod();
                                            break;

                                        case ToolboxItemType.Field:
                                            portPrototypeViewModel.AddField();
                                            break;

                                        case ToolboxItemType.Event:
                                            portPrototypeViewModel.AddEvent();
                                            break;

                                        case ToolboxItemType.SynchronizedTimeBaseConsumerInterface:
                                            portPrototypeViewModel.AddSynchronizedTimeBaseConsumerInterface();
                                            break;

                                        case ToolboxItemType.SynchronizedTimeBaseProviderInterface:
                                            portPrototypeViewModel.AddSynchronizedTimeBaseProviderInterface();
                                            break;

                                        case ToolboxItemType.PersistencyFileStorageInterface:
                                            portPrototypeViewModel.AddPersistencyFileStorageInterface();
                                            break;

                                        case ToolboxItemType.PersistencyKeyValueStorageInterface:
                                            portPrototypeViewModel.AddPersistencyKeyValueStorageInterface();
                                            break;
                                    }
                                }
                            }
                            else if (DragDropHelper.GetDomainElements(e.Data).FirstOrDefault() is IPortInterface && DragDropHelper.GetDomainElements(e.Data).Length == 1)
                            {
                                // A domain-element drop on a port is accepted only when exactly
                                // one element is dragged and it is a port interface. Example:
                                // dragging two interfaces at once fails the Length test and adds
                                // nothing.
                                var compositionDiagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                                var portInterface = DragDropHelper.GetDomainElements(e.Data).OfType<IPortInterface>().FirstOrDefault();
                                // CheckPortInterfaceDragFromProjectManager has the final say on
                                // whether the port may take this existing interface.
                                if (portInterface != null && compositionDiagramModel != null
                                                          && portPrototypeViewModel.CheckPortInterfaceDragFromProjectManager(
                                                              portInterface))
                                {
                                    portPrototypeViewModel.AddExistingPortInterface(portInterface);
                                }
                            }
                        }
                        else
                        {
                            // Delegation-port branch, reached only when a delegation port node was
                            // hit. Its cases are the same as for component ports.
                            if (e.Data.GetDataPresent("CF_Toolbox"))
                            {
                                var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox");

                                if (compositionDiagramView.Model is CompositionDiagramModel)
                                {
                                    switch (toolboxItemType)
                                    {
                                        case ToolboxItemType.SenderReceiverInterface:
                                            delegationPortPrototypeViewModel.AddSenderReceiverInterface();
                                            // After each add, the delegation port node is selected
                                            // again. The node local holds the Node that was hit,
                                            // so the selection always lands on the port that
                                            // received the change.
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.ClientServerInterface:
                                            delegationPortPrototypeViewModel.AddClientServerInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.ParameterInterface:
                                            delegationPortPrototypeViewModel.AddParameterInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.TriggerInterface:
                                            delegationPortPrototypeViewModel.AddTriggerInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.NvDataInterface:
                                            delegationPortPrototypeViewModel.AddNvDataInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.ModeSwitchInterface:
                                            delegationPortPrototypeViewModel.AddModeSwitchInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.ServiceInterface:
                                            delegationPortPrototypeViewModel.AddServiceInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.DataElement:
                                            delegationPortPrototypeViewModel.AddDataElement();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.Operation:
                                            delegationPortPrototypeViewModel.AddOperation();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.ModeDeclarationGroup:
                                            delegationPortPrototypeViewModel.AddModeDeclarationGroup();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.Parameter:
                                            delegationPortPrototypeViewModel.AddParameter();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.Trigger:
                                            delegationPortPrototypeViewModel.AddTrigger();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.NvData:
                                            delegationPortPrototypeViewModel.AddNvData();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.Method:
                                            delegationPortPrototypeViewModel.AddMethod();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.Field:
                                            delegationPortPrototypeViewModel.AddField();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.Event:
                                            delegationPortPrototypeViewModel.AddEvent();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.SynchronizedTimeBaseConsumerInterface:
                                            delegationPortPrototypeViewModel.AddSynchronizedTimeBaseConsumerInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.SynchronizedTimeBaseProviderInterface:
                                            delegationPortPrototypeViewModel.AddSynchronizedTimeBaseProviderInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.PersistencyFileStorageInterface:
                                            delegationPortPrototypeViewModel.AddPersistencyFileStorageInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;

                                        case ToolboxItemType.PersistencyKeyValueStorageInterface:
                                            delegationPortPrototypeViewModel.AddPersistencyKeyValueStorageInterface();
                                            compositionDiagramView.Select((Part)node);
                                            break;
                                    }
                                }
                            }
                            else if (DragDropHelper.GetDomainElements(e.Data).FirstOrDefault() is IPortInterface && DragDropHelper.GetDomainElements(e.Data).Length == 1)
                            {
                                // Same one-element, port-interface-only rule as for component
                                // ports, checked again by the delegation port view model before
                                // the interface is assigned.
                                var compositionDiagramModel = compositionDiagramView.Model as CompositionDiagramModel;
                                var portInterface = DragDropHelper.GetDomainElements(e.Data).OfType<IPortInterface>().FirstOrDefault();
                                if (portInterface != null && compositionDiagramModel != null
                                                          && delegationPortPrototypeViewModel.CheckPortInterfaceDragFromProjectManager(
                                                              portInterface))
                                {
                                    delegationPortPrototypeViewModel.AddExistingPortInterface(portInterface);
                                    compositionDiagramView.Select((Part)node);
                                }
                            }
                        }

                        // Marked handled only on paths that reached the transactions, so handlers
                        // further up the route do not also process this drop.
                        e.Handled = true;

                        // reset toolboxItemType to avoid insert actions on drag within Diagram
                        e.Data.SetData("CF_Toolbox", new object());
                        // The domain-element list on the data object is replaced with an empty
                        // list, so a later read of this data object finds no elements to add
                        // again.
                        DragDropHelper.SetDomainElements(e.Data, new List<IBaseElement>());
                    }
                }
            }

            // Runs on every path that got past the file-source check, and inside the view
            // transaction, so the new z-order is committed together with the added elements.
            Model.ReorganizeZIndex();
            compositionDiagramView.CommitTransaction("DropOperation");
        }

        /// <summary>
        /// Builds the context menu when the right mouse button is released. Unlike a drop, the hit
        /// test also covers links and ports, and the menu reflects the selection as it stands after
        /// the click.
        /// </summary>
        private void CompositionDiagramViewOnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var selectedElements = new List<object>();
            var visual = compositionDiagramView.Panel.FindElementAt(compositionDiagramView.LastMousePointInModel, x => x, x => true, SearchLayers.Links | SearchLayers.Ports | SearchLayers.Nodes);
            // Called before the selection is read, so the menu is built after these diagram
            // elements have been removed.
            RemoveTemporarilyDigramElements();

            // A right-click on empty space clears both part and port selection, so the menu is
            // built for no elements.
            if (visual == null)
            {
                compositionDiagramView.ClearSelection();
                compositionDiagramView.RemovePortSelection();
            }

            // Selected ports come first in the list handed to the context menu, followed by the
            // data of the selected parts.
            if (compositionDiagramView.SelectedPorts.Any())
            {
                selectedElements.AddRange(compositionDiagramView.SelectedPorts);
            }

            if (compositionDiagramView.SelectedParts.Any())
            {
                // Part data that can be hidden is included only while it is visible, so hidden
                // elements get no menu entries. Data that cannot be hidden is always included.
                selectedElements.AddRange(compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<IHideable>().Where(x => x.IsVisible == Visibility.Visible));
                selectedElements.AddRange(compositionDiagramView.SelectedParts.Select(part => part.Data).Where(x => !(x is IHideable)));
            }

            // The context menu object receives the selected elements, the model (null if the model
            // is not a CompositionDiagramModel), the view and this diagram, and builds the actual
            // menu from them.
            var contextMenu = new CompositionDiagramContextMenu(selectedElements, compositionDiagramView.Model as CompositionDiagramModel, compositionDiagramView, this);
            var menu = contextMenu.GenerateContextMenu();
            // An empty menu is replaced by null, so a right-click with nothing applicable opens no
            // menu at all.
            compositionDiagramView.ContextMenu = menu.Items.Count != 0 ? menu : null;
        }

        /// <summary>
        /// Port selection and part selection changes share the same two updates, so the global
        /// selection and history list follow either kind of change.
        /// </summary>
        private void CompositionDiagramViewOnPortSelectionChanged(object sender, EventArgs e)
        {
            UpdateGlobalSelection();
            UpdateGlobalHistoryList();
        }

        private void CompositionDiagramViewOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateGlobalSelection();
            UpdateGlobalHistoryList();
        }

        /// <summary>
        /// Decides the single visibility to apply to a group of elements, as a toggle. Example:
        /// three visible elements that can all hide give Hidden; if one is hidden, or one cannot
        /// hide, the result is Visible. An empty sequence satisfies All and gives Hidden.
        /// </summary>
        private Visibility ComputeVisibility(IEnumerable<IHideable> elements)
        {
            // If all elements are visible, all elements become hidden.
            if (elements.All(
                    x => x.CanHide() &&
                    x.IsVisible == Visibility.Visible))
            {
                return Visibility.Hidden;
            }

            // If at least one element is not visible, all elements become visible.
            return Visibility.Visible;
        }
    }
}
