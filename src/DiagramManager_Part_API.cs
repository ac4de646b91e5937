/*
 * Creates a new model element on a composition or component diagram and, for ports and component
 * prototypes, its graphical view model as well. The generic type argument and the kind of parent
 * entity together decide what is created. The method maps the public diagram handle to its
 * internal diagram object and opens an undoable user transaction with a graphical undo/redo
 * transaction nested inside it. It then tries a fixed sequence of type checks, each guarded by a
 * matching Can or Check call. The first branch that succeeds applies the name if it is accepted
 * and returns the model object paired with its view model, or with null for port interfaces. A
 * request that no branch handles ends in
 * RemoteOperationNotSupportedForTheSpecifiedElementException.
 */
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.DiagramManager;

/// <summary>
/// The diagram manager component API.
/// </summary> 
public partial class DiagramManagerPart : ComponentPartBase<DiagramManagerComponent>, IDiagramManager
{
    #region Public methods

    /// <summary> 
    /// Adds a graphical element (e.g software component prototype, port prototype, port interface) to a given graphical diagram.
    /// </summary>
    /// <param name="diagram"> The diagram to which the element is added. This must be a composition or component diagram. </param>
    /// <param name="parentEntity"> The direct parent of the added element. This can be a diagram, a component type, a component prototype or a port prototype. </param> 
    /// <param name="name"> The Short Name of the added element. </param> 
    /// <typeparam name="T"> The type of the entity which should be added. Can be an interface, a graphical port prototype or a component type referenced by a new component prototype. </typeparam> 
    /// <returns> A pair that reflect the established references: first is the added object, second is the graphical model (when possible). </returns> 
    public KeyValuePair<IIdentifiable, object> AddGraphicalElement<T>(IGraphicalDiagram diagram, IBaseElement parentEntity, string name)
    {
        // Composition diagrams support three kinds of addition: port interfaces on a port
        // prototype parent, ports on the diagram or on a component prototype node, and new
        // component prototypes. Component diagrams are handled by the separate block further down.
        if (diagram is IGraphicalCompositionDiagram compositionDiagram)
        {
            // The public diagram handle is mapped to the internal diagram object. Its view exposes
            // the model that every addition below goes through, and the graphical undo/redo
            // transaction is opened on it.
            CompositionDiagram.CompositionDiagram? compositionDiagramInternal = FindGraphicalCompositionDiagram(compositionDiagram);
            
            // If the view's model is not a CompositionDiagramModel, nothing is added in this block
            // and control moves on to the component-diagram check and then to the exception.
            if (compositionDiagramInternal.compositionDiagramView.Model is CompositionDiagramModel diagramModel)
            {
                // The outer user transaction is created as undoable, so the model change made by
                // whichever branch runs can be undone as one step. Every return inside leaves this
                // using block, so the transaction is disposed on every exit path, including the
                // path where no branch applies.
                using (Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddGraphicalElement"), null, Core.Enumerations.UserTransactionType.Undoable, false, false))
                {
                    // The graphical undo/redo transaction is nested inside the model transaction
                    // and opened on the same internal diagram object. As the inner using, it is
                    // disposed before the user transaction, both on a return and on fall-through.
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagramInternal, "AddGraphicalElement"))
                    {
                        // A port prototype parent means a port interface is created for that port.
                        // T is only compared with typeof and never instantiated. The comparison is
                        // exact equality, so a type derived from one of the listed interfaces
                        // matches none of them.
                        if (parentEntity is IPortPrototype parentPortPrototype)
                        {
                            // Each interface branch needs two things: T must name that interface
                            // kind, and the matching CheckSetNew call on the parent port must
                            // allow it. When the check refuses, the else-if chain continues, and
                            // no later branch in this block matches the same T. The call then
                            // leaves the transactions with nothing added.
                            if (typeof(T) == typeof(ISenderReceiverInterface) && PortPrototypeExtension.CheckSetNewSenderReceiverInterface(parentPortPrototype))
                            {
                                // The interface comes from the port-prototype helper, not from the
                                // diagram model. No view model is produced, so the second half of
                                // the returned pair is null.
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewSenderReceiverInterface(parentPortPrototype);
                                // The name is applied only when ShortName.CheckSet accepts it. A
                                // refused name is not reported, and the element is still returned
                                // under the short name it was created with.
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                 
                                // Returning from inside both using blocks disposes the graphical
                                // transaction and then the user transaction. It also skips the
                                // ReorganizeZIndex call below.
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IClientServerInterface) && PortPrototypeExtension.CheckSetNewClientServerInterface(parentPortPrototype))
                            {
                                // This branch follows the sender-receiver pattern: guarded
                                // creation through PortPrototypeExtension, a conditional rename,
                                // and a pair whose view-model half is null.
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewClientServerInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }

                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IModeSwitchInterface) && PortPrototypeExtension.CheckSetNewModeSenderReceiverInterface(parentPortPrototype))
                            {
                                // A T of IModeSwitchInterface is served by the ModeSenderReceiver
                                // check and setter. Callers must pass IModeSwitchInterface to
                                // reach this branch.
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewModeSenderReceiverInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }

                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(ITriggerInterface) && PortPrototypeExtension.CheckSetNewTriggerInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewTriggerInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IParameterInterface) && PortPrototypeExtension.CheckSetNewParameterInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewParameterInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(INvDataInterface) && PortPrototypeExtension.CheckSetNewNvDataInterface(parentPortPrototype))
                            {
                                // Each remaining interface kind has its own CheckSetNew and SetNew
                                // pair on PortPrototypeExtension. Adding a new kind means adding
                                // another else-if branch with both calls, here and in the
                                // component-diagram block.
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewNvDataInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IServiceInterface) && PortPrototypeExtension.CheckSetNewServiceInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewServiceInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IPersistencyKeyValueStorageInterface) && PortPrototypeExtension.CheckSetNewPersistencyKeyValueStorageInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewPersistencyKeyValueStorageInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IPersistencyFileStorageInterface) && PortPrototypeExtension.CheckSetNewPersistencyFileStorageInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewPersistencyFileStorageInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(ISynchronizedTimeBaseProviderInterface) && PortPrototypeExtension.CheckSetNewSynchronizedTimeBaseProviderInterface(parentPortPrototype))
                            {
                                // The provider and consumer time base interfaces are separate
                                // branches with their own check and setter, so T alone decides
                                // which one is created for the port.
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewSynchronizedTimeBaseProviderInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(ISynchronizedTimeBaseConsumerInterface) && PortPrototypeExtension.CheckSetNewSynchronizedTimeBaseConsumerInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewSynchronizedTimeBaseConsumerInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                        }
                        
                        // Ports are added through view models, so these branches return both the
                        // model port and its graphical view model. For a P port, a diagram parent
                        // adds the port through the diagram model, and a component prototype
                        // parent adds it to that prototype's node.
                        if (typeof(T) == typeof(IPPortPrototype))
                        {
                            // The diagram parent is tested first. When the parent is not a diagram
                            // or CanAddPPortPrototype refuses, control falls through to the
                            // component-prototype test.
                            if (parentEntity is IGraphicalDiagram && diagramModel.CanAddPPortPrototype())
                            {
                                // AddPPortPrototype returns the graphical view model. Its
                                // PortPrototype property gives the model element that is renamed
                                // and returned as the pair's key.
                                IGraphicalPortPrototypeViewModel portPrototype = diagramModel.AddPPortPrototype();
                                if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                {
                                    portPrototype.PortPrototype.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                            }

                            // Example: with T = IPPortPrototype and a component prototype parent,
                            // the port-interface chain is skipped and the diagram test fails. The
                            // node is then found and, if it allows a P port, the new port and its
                            // view model are returned.
                            if (parentEntity is ISwComponentPrototype swComponentPrototype)
                            {
                                // The node is looked up by the string form of the prototype's
                                // SdId. The as cast yields null when no node has that key or the
                                // node is of another kind, and the branch is then skipped.
                                SwComponentPrototypeViewModel? swComponentPrototypeViewModel = diagramModel.FindNodeByKey(swComponentPrototype.SdId.ToString()) as SwComponentPrototypeViewModel;
                                if (swComponentPrototypeViewModel != null && swComponentPrototypeViewModel.CanAddPPortPrototype())
                                {
                                    // The port is created on the prototype's node view model, not
                                    // on the diagram model. The returned pair refers to the node's
                                    // new port.
                                    IGraphicalPortPrototypeViewModel portPrototype = swComponentPrototypeViewModel.AddPPortPrototype();
                                    if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                    {
                                        portPrototype.PortPrototype.ShortName.Set(name);
                                    }
                                    return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                                }
                            }
                        }

                        // R ports follow the same two-step choice as P ports: first the diagram
                        // model when the parent is the diagram, then the component prototype's
                        // node.
                        if (typeof(T) == typeof(IRPortPrototype))
                        {
                            if (parentEntity is IGraphicalDiagram && diagramModel.CanAddRPortPrototype())
                            {
                                IGraphicalPortPrototypeViewModel portPrototype = diagramModel.AddRPortPrototype();
                                if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                {
                                    portPrototype.PortPrototype.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                            }

                            if (parentEntity is ISwComponentPrototype swComponentPrototype)
                            {
                                // A component prototype whose node is missing or refuses an R port
                                // leaves this block without adding anything.
                                SwComponentPrototypeViewModel? swComponentPrototypeViewModel = diagramModel.FindNodeByKey(swComponentPrototype.SdId.ToString()) as SwComponentPrototypeViewModel;
                                if (swComponentPrototypeViewModel != null && swComponentPrototypeViewModel.CanAddRPortPrototype())
                                {
                                    IGraphicalPortPrototypeViewModel portPrototype = swComponentPrototypeViewModel.AddRPortPrototype();
                                    if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                    {
                                        portPrototype.PortPrototype.ShortName.Set(name);
                                    }
                                    return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                                }
                            }
                        }


                        // PR ports keep the same order as P and R ports: the diagram itself first,
                        // then the component prototype's node.
                        if (typeof(T) == typeof(IPRPortPrototype) && diagramModel.CanAddPrPortPrototype())
                        {
                            if (parentEntity is IGraphicalDiagram && diagramModel.CanAddPrPortPrototype())
                            {
                                IGraphicalPortPrototypeViewModel portPrototype = diagramModel.AddPrPortPrototype();
                                if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                {
                                    portPrototype.PortPrototype.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                            }

                            if (parentEntity is ISwComponentPrototype swComponentPrototype)
                            {
                                SwComponentPrototypeViewModel? swComponentPrototypeViewModel = diagramModel.FindNodeByKey(swComponentPrototype.SdId.ToString()) as SwComponentPrototypeViewModel;
                                if (swComponentPrototypeViewModel != null && swComponentPrototypeViewModel.CanAddPrPortPrototype())
                                {
                                    // The PR port is created on the node and returned together
                                    // with its view model, like the P and R cases.
                                    IGraphicalPortPrototypeViewModel portPrototype = swComponentPrototypeViewModel.AddPrPortPrototype();
                                    if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                    {
                                        portPrototype.PortPrototype.ShortName.Set(name);
                                    }
                                    return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                                }
                            }
                        }

                        // Component types are not added directly. Each of these branches adds a
                        // new component prototype with a reference of the type kind named by T,
                        // and only when the parent is the diagram itself. The diagram model has
                        // one Can/Add pair per type kind.
                        if (typeof(T) == typeof(IAdaptiveApplicationSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference())
                        {
                            // The returned view model wraps the new prototype. Its
                            // SwComponentPrototype property is the model element that is checked,
                            // renamed and returned.
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                // Unlike ports and interfaces, the name is checked on the model's
                                // ShortName but written through the view model's Name property.
                                swComponentPrototype.Name = name;
                            }
                            // The key is the model prototype taken from the view model, and the
                            // value is the view model itself.
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(IApplicationSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithApplicationSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithApplicationSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(IComplexDeviceDriverSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(IEcuAbstractionSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(ISensorActuatorSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithSensorActuatorSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        // Service and service proxy types are separate kinds here, each with its
                        // own Can/Add pair, so an IServiceSwComponentType request never produces a
                        // proxy prototype or the reverse.
                        if (typeof(T) == typeof(IServiceSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithServiceSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithServiceSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(IServiceProxySwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithServiceProxySwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithServiceProxySwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(INvBlockSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithNvBlockSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithNvBlockSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        if (typeof(T) == typeof(ICompositionSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithCompositionSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithCompositionSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }

                        // The parameter component type is the last kind tried. A T matching none
                        // of these kinds, or a refused Can check, leaves both using blocks with
                        // nothing added.
                        if (typeof(T) == typeof(IParameterSwComponentType) && parentEntity is IGraphicalDiagram && diagramModel.CanAddSwComponentPrototypeWithParameterSwComponentTypeReference())
                        {
                            SwComponentPrototypeViewModel swComponentPrototype = diagramModel.AddSwComponentPrototypeWithParameterSwComponentTypeReference();
                            if (swComponentPrototype.SwComponentPrototype.ShortName.CheckSet(name))
                            {
                                swComponentPrototype.Name = name;
                            }
                            return new KeyValuePair<IIdentifiable, object>(swComponentPrototype.SwComponentPrototype, swComponentPrototype);
                        }
                    }
                }

                // This line is reached only when no branch above returned. It runs after both
                // transactions have been disposed and only on the path where nothing was added.
                // The method then goes on to the component-diagram check and, failing that, to the
                // exception.
                diagramModel.ReorganizeZIndex();
            }
        }

        // On component diagrams, ports are added to the diagram's primary component and interfaces
        // to a port prototype parent. There is no branch here that adds component prototypes.
        if (diagram is IGraphicalComponentDiagram compositionComponentDiagram)
        {
            // This is the same handle-to-internal-object lookup as for composition diagrams. The
            // resulting object owns the componentDiagramView whose model is edited below and on
            // which the graphical transaction is opened.
            ComponentDiagram.ComponentDiagram? compositionDiagramInternal = FindGraphicalComponentDiagram(compositionComponentDiagram);

            // A model of another type skips straight to the exception.
            if (compositionDiagramInternal.componentDiagramView.Model is ComponentDiagramModel diagramModel)
            {
                // This uses the same transaction pair as the composition branch: an undoable user
                // transaction with the graphical undo/redo transaction nested inside, both
                // disposed on every return.
                using (Core.UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("AddGraphicalElement"), null, Core.Enumerations.UserTransactionType.Undoable, false, false))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagramInternal, "AddGraphicalElement"))
                    {
                        // The interface chain repeats the composition block case for case, in the
                        // same order and with the same mode-switch pairing. These branches never
                        // touch the diagram model.
                        if (parentEntity is IPortPrototype parentPortPrototype)
                        {
                            if (typeof(T) == typeof(ISenderReceiverInterface) && PortPrototypeExtension.CheckSetNewSenderReceiverInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewSenderReceiverInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }

                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IClientServerInterface) && PortPrototypeExtension.CheckSetNewClientServerInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewClientServerInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }

                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IModeSwitchInterface) && PortPrototypeExtension.CheckSetNewModeSenderReceiverInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewModeSenderReceiverInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }

                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(ITriggerInterface) && PortPrototypeExtension.CheckSetNewTriggerInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewTriggerInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IParameterInterface) && PortPrototypeExtension.CheckSetNewParameterInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewParameterInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(INvDataInterface) && PortPrototypeExtension.CheckSetNewNvDataInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewNvDataInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IServiceInterface) && PortPrototypeExtension.CheckSetNewServiceInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewServiceInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IPersistencyKeyValueStorageInterface) && PortPrototypeExtension.CheckSetNewPersistencyKeyValueStorageInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewPersistencyKeyValueStorageInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(IPersistencyFileStorageInterface) && PortPrototypeExtension.CheckSetNewPersistencyFileStorageInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewPersistencyFileStorageInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(ISynchronizedTimeBaseProviderInterface) && PortPrototypeExtension.CheckSetNewSynchronizedTimeBaseProviderInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewSynchronizedTimeBaseProviderInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                            else if (typeof(T) == typeof(ISynchronizedTimeBaseConsumerInterface) && PortPrototypeExtension.CheckSetNewSynchronizedTimeBaseConsumerInterface(parentPortPrototype))
                            {
                                IPortInterface interfaceItem = PortPrototypeExtension.SetNewSynchronizedTimeBaseConsumerInterface(parentPortPrototype);
                                if (interfaceItem.ShortName.CheckSet(name))
                                {
                                    interfaceItem.ShortName.Set(name);
                                }
                                return new KeyValuePair<IIdentifiable, object>(interfaceItem, null);
                            }
                        }

                        // parentEntity is only checked for being a component type and is not
                        // compared with anything. The port always goes onto the component returned
                        // by GetPrimarySwComponentOfDiagram.
                        if (typeof(T) == typeof(IPPortPrototype))
                        {
                            if (parentEntity is ISwComponentType)
                            {
                                // A null primary component, or one that refuses a P port, skips
                                // the branch and eventually leads to the exception.
                                SwComponentTypeViewModel? swComponentTypeViewModel = diagramModel.GetPrimarySwComponentOfDiagram();
                                if (swComponentTypeViewModel != null && swComponentTypeViewModel.CanAddPPortPrototype())
                                {
                                    // The port is created on the primary component's view model.
                                    // Its model element is renamed if the name is accepted and
                                    // returned with the view model.
                                    IGraphicalPortPrototypeViewModel portPrototype = swComponentTypeViewModel.AddPPortPrototype();
                                    if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                    {
                                        portPrototype.PortPrototype.ShortName.Set(name);
                                    }
                                    return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                                }
                            }
                        }

                        // R ports follow the same rule: the primary component receives the port
                        // whatever component type was passed as parent.
                        if (typeof(T) == typeof(IRPortPrototype))
                        {
                            if (parentEntity is ISwComponentType)
                            {
                                SwComponentTypeViewModel? swComponentTypeViewModel = diagramModel.GetPrimarySwComponentOfDiagram();
                                if (swComponentTypeViewModel != null && swComponentTypeViewModel.CanAddRPortPrototype())
                                {
                                    IGraphicalPortPrototypeViewModel portPrototype = swComponentTypeViewModel.AddRPortPrototype();
                                    if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                    {
                                        portPrototype.PortPrototype.ShortName.Set(name);
                                    }
                                    return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                                }
                            }
                        }


                        // PR ports close the list. Unlike the composition block, there is no
                        // diagram-level alternative here, so a diagram parent never matches.
                        if (typeof(T) == typeof(IPRPortPrototype))
                        {
                            if (parentEntity is ISwComponentType)
                            {
                                SwComponentTypeViewModel? swComponentTypeViewModel = diagramModel.GetPrimarySwComponentOfDiagram();
                                // A missing primary component or a refused PR port leaves the
                                // block with nothing added.
                                if (swComponentTypeViewModel != null && swComponentTypeViewModel.CanAddPrPortPrototype())
                                {
                                    IGraphicalPortPrototypeViewModel portPrototype = swComponentTypeViewModel.AddPrPortPrototype();
                                    if (portPrototype.PortPrototype.ShortName.CheckSet(name))
                                    {
                                        portPrototype.PortPrototype.ShortName.Set(name);
                                    }
                                    return new KeyValuePair<IIdentifiable, object>(portPrototype.PortPrototype, portPrototype);
                                }
                            }
                        }
                    }
                }

                // As in the composition block, this is reached only when nothing was returned,
                // after both transactions have been disposed.
                diagramModel.ReorganizeZIndex();
            }
        }

        // This exception is reached in several cases: the diagram is neither a composition nor a
        // component diagram, its model has the wrong type, T is not a listed kind, the parent does
        // not suit T, or a Can or Check call refused. Example: T =
        // IAdaptiveApplicationSwComponentType on a component diagram has no branch there and ends
        // here.
        throw new RemoteOperationNotSupportedForTheSpecifiedElementException();
    }
    #endregion
}
