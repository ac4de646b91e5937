/*
 * Decides, while something is dragged over the composition diagram, whether dropping it at the
 * pointer is allowed, and reports the answer in the drag event's Effects as Move or None. The
 * handler first filters by data format, licence and drag source. It then opens an undo/redo user
 * transaction and hit-tests the diagram's nodes at the view's last mouse point. What lies there
 * picks one of four branches: empty canvas or another node, a component prototype's body, one of
 * that component's ports, or a delegation port node. Each branch asks the matching view model or
 * the CompositionDiagramModel whether the dragged toolbox item or domain element can be added
 * there.
 */
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Tool;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System;
using System.Drawing;
using System.Linq;
using Northwoods.GoXam;
using Part = Northwoods.GoXam.Part;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using Point = System.Windows.Point;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using Visual = System.Windows.Media.Visual;
using System.Windows.Controls;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Interaction logic for CompositionDiagram.xaml
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal partial class CompositionDiagram : UserControl, ICleanup, IDiagram
    {
        #region Event handling methods

        /// <summary>
        /// Runs on each DragOver event from the diagram view, so it is called again and again as
        /// the pointer moves; it only sets e.Effects and e.Handled and adds nothing to the model
        /// itself. Refusals mostly set Effects to None, mark the event handled and return; when a
        /// switch below has no case for the dragged toolbox item, Effects keeps the value it had on
        /// entry.
        /// </summary>
        private void CompositionDiagramViewOnDragOver(object sender, DragEventArgs e)
        {
            // Only three data formats are considered: entity ids, toolbox items and payloads
            // tagged with a drag-source string. Any other drag leaves e.Effects and e.Handled
            // untouched, so the event keeps routing unhandled.
            if (!(e.Data.GetDataPresent("CF_EntityIds") || e.Data.GetDataPresent("CF_Toolbox") ||
                  e.Data.GetDataPresent("CF_DragSource")))
            {
                return;
            }

            // When the licence does not allow operations for this DiagramKind, only a reduced set
            // of drags gets past this block, and the rest are refused before any hit test or
            // transaction happens.
            if (!LicenceManager.AllowOperation(DiagramKind))//General license table constraint
            {
                if (e.Data.GetDataPresent("CF_Toolbox"))
                {
                    // The toolbox format carries a boxed ToolboxItemType, which is unboxed
                    // directly after the presence check above.
                    var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox")!;
                    // Without the licence, only Boundary, Text, FreeTextNotice and DiagramNote may
                    // come from the toolbox; for example, dragging a PPort item is refused here,
                    // while a DiagramNote goes on to the normal checks below.
                    if (toolboxItemType is not ToolboxItemType.Boundary and not ToolboxItemType.Text
                        and not ToolboxItemType.FreeTextNotice and not ToolboxItemType.DiagramNote)
                    {
                        // Marking the refusal as handled keeps the None effect in force for this
                        // DragOver.
                        e.Effects = DragDropEffects.None;
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    // Non-toolbox data here means entity ids or a drag-source payload, whose
                    // domain elements are resolved from the data object.
                    var elements = DragDropHelper.GetDomainElements(e.Data);
                    // Every resolved element must be a software component prototype or a port
                    // prototype, and one element of any other kind refuses the whole drag. An
                    // empty result passes, since All returns true for an empty sequence.
                    if (!elements.All(x => x is ISwComponentPrototype or IPortPrototype))
                    {
                        e.Effects = DragDropEffects.None;
                        e.Handled = true;
                        return;
                    }
                }
            }

            if (e.Data.GetDataPresent("CF_DragSource"))
            {
                // The drag-source payload is compared as an object by Equals; drags from
                // AutosarProjectFiles or AUTOSARImportExportFiles are refused wherever the pointer
                // is and whatever the licence check decided.
                if (e.Data.GetData("CF_DragSource")!.Equals("AutosarProjectFiles")
                    || e.Data.GetData("CF_DragSource")!.Equals("AUTOSARImportExportFiles"))
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                    return;
                }
            }

            //self transaction for the drag over:Add this to enhance user experience
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("CompositionDiagramViewOnDragOver"),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DragOverTransaction, this),
                       UserTransactionType.UndoRedo,
                       false,
                       false)
                  )
            {
                // The three view models start null and are set only by the hit test; which of them
                // end up set picks the branch below. For example, a pointer over a component's
                // port sets both theSwComponentPrototype and draggedOverPortPrototype, while empty
                // canvas leaves all three null.
                AssemblyPortPrototypeViewModel draggedOverPortPrototype = null;
                SwComponentPrototypeViewModel theSwComponentPrototype = null;
                DelegationPortPrototypeViewModel theDelegationPortPrototypeViewModel = null;
                // Hit-tests at the diagram view's LastMousePointInModel, a point in model
                // coordinates, not at a position taken from the event. Only the Nodes layer is
                // searched, so links are never found. The predicate accepts every element, so the
                // topmost visual at that point is returned as it is.
                var visual = this.compositionDiagramView.Panel.FindElementAt<Visual>(this.compositionDiagramView.LastMousePointInModel, x => x, x =>
                {
                    return true;
                }, SearchLayers.Nodes);
                // Climbs from the hit visual to the Node containing it; that node's Data is the
                // view model bound to it.
                Node itsNode = Part.FindAncestor<Node>(visual);
                if (visual != null)
                {
                    // The node's data is tried against both view-model types; each as cast leaves
                    // its variable null when the node holds some other type.
                    theSwComponentPrototype = (itsNode as Part).Data as SwComponentPrototypeViewModel;
                    theDelegationPortPrototypeViewModel = (itsNode as Part).Data as DelegationPortPrototypeViewModel;
                    // GetPortId gives the port id of the hit element when that element is a port
                    // of its node, and null otherwise, so a hit on a component's body yields null
                    // here.
                    var portId = Node.GetPortId(visual);
                    if (theSwComponentPrototype != null && portId != null)
                    {
                        // Port view models are looked up by id only for component nodes; a
                        // delegation port node is handled through
                        // theDelegationPortPrototypeViewModel instead.
                        draggedOverPortPrototype = theSwComponentPrototype.FindPortPrototypeViewModel(portId);
                    }
                }

                // Pointer is on a component's body, or on a port the component could not resolve.
                // Only new ports can be dropped here, each gated by the component's own check; for
                // example, a PPort item becomes Move only when CanAddPPortPrototype returns true.
                if (theSwComponentPrototype != null && draggedOverPortPrototype == null)
                {
                    // Only toolbox drags can succeed on a component body.
                    if (e.Data.GetDataPresent("CF_Toolbox"))
                    {
                        var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox")!;
                        // These port checks run only when the view's model is a
                        // CompositionDiagramModel; with any other model, or with a toolbox item
                        // other than the three port kinds, Effects is left as it was.
                        if (this.compositionDiagramView.Model is CompositionDiagramModel)
                        {
                            switch (toolboxItemType)
                            {
                                case ToolboxItemType.PPort:
                                    e.Effects = theSwComponentPrototype.CanAddPPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.RPort:
                                    e.Effects = theSwComponentPrototype.CanAddRPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.PrPort:
                                    e.Effects = theSwComponentPrototype.CanAddPrPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;
                                    
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Non-toolbox data cannot be dropped on a component body. This return
                        // leaves the transaction's using block early and skips the final e.Handled
                        // assignment, so the event is not marked handled on this path.
                        e.Effects = DragDropEffects.None;
                        return;
                    }
                }
                else if (theSwComponentPrototype == null && theDelegationPortPrototypeViewModel == null)
                {
                    // Reached when the pointer is over empty canvas or over a node that is neither
                    // a component nor a delegation port. Each toolbox item kind maps to one CanAdd
                    // method of CompositionDiagramModel, and the result turns into Move or None.
                    if (e.Data.GetDataPresent("CF_Toolbox"))
                    {
                        var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox")!;
                        // The switch runs only when the model is a CompositionDiagramModel. With
                        // any other model, and for toolbox items that have no case here, such as
                        // SenderReceiverInterface or DataElement, Effects keeps its previous
                        // value.
                        var compositionDiagramModel = this.compositionDiagramView.Model as CompositionDiagramModel;
                        if (compositionDiagramModel != null)
                        {
                            switch (toolboxItemType)
                            {
                                // Each component-type item has its own check on the model, so one
                                // type can be allowed while another is refused; Move is the only
                                // positive effect this handler ever grants.
                                case ToolboxItemType.AdaptiveApplicationSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ApplicationSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithApplicationSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.CompositionSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithCompositionSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ParameterSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithParameterSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.EcuAbstractionSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.SensorActuatorSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ServiceProxySwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithServiceProxySwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ServiceSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithServiceSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ComplexDeviceDriverSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.NvBlockSwComponentType:
                                    e.Effects = compositionDiagramModel.CanAddSwComponentPrototypeWithNvBlockSwComponentTypeReference() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                // Port items dropped on the canvas are judged by the diagram
                                // model, unlike the same items dropped on a component body, which
                                // the component judges.
                                case ToolboxItemType.PPort:
                                    e.Effects = compositionDiagramModel.CanAddPPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.RPort:
                                    e.Effects = compositionDiagramModel.CanAddRPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.PrPort:
                                    e.Effects = compositionDiagramModel.CanAddPrPortPrototype() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                // These four items are the only toolbox items that pass the
                                // licence filter at the top, so without the licence they are the
                                // only toolbox drags that can still become Move, and only in this
                                // canvas branch.
                                case ToolboxItemType.DiagramNote:
                                    e.Effects = compositionDiagramModel.CanAddDiagramNote() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.Text:
                                    e.Effects = compositionDiagramModel.CanAddDiagramText() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.FreeTextNotice:
                                    e.Effects = compositionDiagramModel.CanAddFreeTextNotice() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.Boundary:
                                    e.Effects = compositionDiagramModel.CanAddBoundary() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Non-toolbox data on the canvas becomes Move only when elements were
                        // resolved, the model is a CompositionDiagramModel and
                        // CheckArElementsDragFromProjectManager accepts the whole set; if any of
                        // the three fails, the result is None.
                        var compositionDiagramModel = this.compositionDiagramView.Model as CompositionDiagramModel;
                        var elements = DragDropHelper.GetDomainElements(e.Data);
                        e.Effects = elements != null && compositionDiagramModel != null &&
                                    compositionDiagramModel.CheckArElementsDragFromProjectManager(elements) ? DragDropEffects.Move : DragDropEffects.None;
                    }
                }
                else if (draggedOverPortPrototype != null)
                {
                    // Pointer is on a port that the component resolved into
                    // draggedOverPortPrototype. Interfaces and interface members from the toolbox,
                    // or a single port interface as non-toolbox data, are judged by that port view
                    // model.
                    if (e.Data.GetDataPresent("CF_Toolbox"))
                    {
                        var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox")!;
                        if (this.compositionDiagramView.Model is CompositionDiagramModel)
                        {
                            switch (toolboxItemType)
                            {
                                // The port decides per item kind; for example, a
                                // ClientServerInterface item over a port whose
                                // CanAddClientServerInterface returns false gives None.
                                case ToolboxItemType.SenderReceiverInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddSenderReceiverInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ClientServerInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddClientServerInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ParameterInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddParameterInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.TriggerInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddTriggerInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.NvDataInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddNvDataInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ModeSwitchInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddModeSwitchInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.ServiceInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddServiceInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.DataElement:
                                    e.Effects = draggedOverPortPrototype.CanAddDataElement() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Operation:
                                    e.Effects = draggedOverPortPrototype.CanAddOperation() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.ModeDeclarationGroup:
                                    // A ModeDeclarationGroup needs both CanAddModeDeclarationGroup
                                    // and AddModeDeclarationGroupIsAllowed to return true, and
                                    // either one returning false gives None.
                                    e.Effects = draggedOverPortPrototype.CanAddModeDeclarationGroup() && draggedOverPortPrototype.AddModeDeclarationGroupIsAllowed() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Parameter:
                                    e.Effects = draggedOverPortPrototype.CanAddParameter() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Trigger:
                                    e.Effects = draggedOverPortPrototype.CanAddTrigger() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.NvData:
                                    e.Effects = draggedOverPortPrototype.CanAddNvData() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Method:
                                    e.Effects = draggedOverPortPrototype.CanAddMethod() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Field:
                                    e.Effects = draggedOverPortPrototype.CanAddField() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Event:
                                    e.Effects = draggedOverPortPrototype.CanAddEvent() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.SynchronizedTimeBaseConsumerInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddSynchronizedTimeBaseConsumerInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.SynchronizedTimeBaseProviderInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddSynchronizedTimeBaseProviderInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.PersistencyFileStorageInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddPersistencyFileStorageInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.PersistencyKeyValueStorageInterface:
                                    e.Effects = draggedOverPortPrototype.CanAddPersistencyKeyValueStorageInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                            }
                        }
                    }
                    else if (DragDropHelper.GetDomainElements(e.Data).FirstOrDefault() is IPortInterface &&
                             DragDropHelper.GetDomainElements(e.Data).Length == 1)
                    {
                        // Entered only when the data resolves to exactly one element and that
                        // element is an IPortInterface. Two interfaces dragged together give
                        // Length 2, skip this block and leave Effects unchanged. GetDomainElements
                        // is called anew on each use, so the data object is resolved up to three
                        // times here.
                        var compositionDiagramModel = this.compositionDiagramView.Model as CompositionDiagramModel;
                        var portInterface = DragDropHelper.GetDomainElements(e.Data).OfType<IPortInterface>().FirstOrDefault();
                        // The model must be a CompositionDiagramModel and the port's
                        // CheckPortInterfaceDragFromProjectManager must accept this interface for
                        // the result to be Move.
                        if (portInterface != null && compositionDiagramModel != null &&
                            draggedOverPortPrototype.CheckPortInterfaceDragFromProjectManager(portInterface))
                        {
                            e.Effects = DragDropEffects.Move;
                        }
                        else
                        {
                            e.Effects = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    // Remaining case: no component was hit, but the node holds a
                    // DelegationPortPrototypeViewModel, so theDelegationPortPrototypeViewModel is
                    // non-null here. The same item kinds as for component ports are checked, this
                    // time against the delegation port's view model.
                    if (e.Data.GetDataPresent("CF_Toolbox"))
                    {
                        var toolboxItemType = (ToolboxItemType)e.Data.GetData("CF_Toolbox")!;
                        if (this.compositionDiagramView.Model is CompositionDiagramModel)
                        {
                            switch (toolboxItemType)
                            {
                                case ToolboxItemType.SenderReceiverInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddSenderReceiverInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.ClientServerInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddClientServerInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.ParameterInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddParameterInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.TriggerInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddTriggerInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.ServiceInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddServiceInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.NvDataInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddNvDataInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.ModeSwitchInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddModeSwitchInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.DataElement:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddDataElement() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Operation:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddOperation() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.ModeDeclarationGroup:
                                    // As on component ports, both ModeDeclarationGroup checks of
                                    // the delegation port must pass for Move.
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddModeDeclarationGroup() && theDelegationPortPrototypeViewModel.AddModeDeclarationGroupIsAllowed() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Parameter:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddParameter() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Trigger:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddTrigger() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.NvData:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddNvData() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Method:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddMethod() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Field:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddField() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.Event:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddEvent() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.SynchronizedTimeBaseConsumerInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddSynchronizedTimeBaseConsumerInterface() ? DragDropEffects.Move : DragDropEffects.None;

                                    break;
                                case ToolboxItemType.SynchronizedTimeBaseProviderInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddSynchronizedTimeBaseProviderInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.PersistencyFileStorageInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddPersistencyFileStorageInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                                case ToolboxItemType.PersistencyKeyValueStorageInterface:
                                    e.Effects = theDelegationPortPrototypeViewModel.CanAddPersistencyKeyValueStorageInterface() ? DragDropEffects.Move : DragDropEffects.None;


                                    break;
                            }
                        }
                    }
                    else if (DragDropHelper.GetDomainElements(e.Data).FirstOrDefault() is IPortInterface &&
                             DragDropHelper.GetDomainElements(e.Data).Length == 1)
                    {
                        // Here too only a single IPortInterface as non-toolbox data can be
                        // dropped, and the delegation port's
                        // CheckPortInterfaceDragFromProjectManager makes the decision.
                        var compositionDiagramModel = this.compositionDiagramView.Model as CompositionDiagramModel;
                        var portInterface = DragDropHelper.GetDomainElements(e.Data).OfType<IPortInterface>().FirstOrDefault();
                        if (portInterface != null && compositionDiagramModel != null &&
                            theDelegationPortPrototypeViewModel.CheckPortInterfaceDragFromProjectManager(portInterface))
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
            // Reached after the using block has disposed the transaction. Every path that got past
            // the early filters without returning at the component-body check ends here, with the
            // event marked handled whatever Effects was set to.
            e.Handled = true;
        }
    
    #endregion
  }
}
