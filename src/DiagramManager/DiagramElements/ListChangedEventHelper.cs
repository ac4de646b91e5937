/*
 * Attaches caller-supplied CollectionChanged handlers to, and detaches them from, the child lists
 * of model elements. These lists are the ports of component types, the internal behaviors of
 * atomic types and the implementations of those behaviors, the element lists of each interface
 * kind, and the connectors of compositions. Every Create method removes the handler before adding
 * it, so repeated calls do not stack subscriptions. Every Delete method only removes. Null
 * elements and elements of unexpected types are ignored. Delete must get the same delegate
 * instance that Create got, because removal matches by delegate equality.
 */
using System.Collections.Specialized;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements
{
    internal static class ListChangedEventHelper
    {      
        /// <summary>
        /// Takes a component type either directly or through a prototype's type reference. The
        /// handler is attached to the type's Ports, so prototypes of the same type share one
        /// collection and hold one subscription per delegate.
        /// </summary>
        internal static void CreateSoftwareComponentListChangedEventHandler(IBaseElement element, NotifyCollectionChangedEventHandler assemblyPortsListChanged)
        {
            ISwComponentPrototype swComponent = element as ISwComponentPrototype;
            if (swComponent != null)
            {
                // If a prototype's type reference does not resolve to a component type, no
                // subscription is made.
                ISwComponentType swComponentType = swComponent.TypeTref.Value as ISwComponentType;
                if (swComponentType != null)
                {
                    // On a first call the removal does nothing and the add gives one subscription.
                    // On a second call with the same delegate the removal drops it (1 to 0) and
                    // the add restores it (0 to 1).
                    swComponentType.Ports.CollectionChanged -= assemblyPortsListChanged;
                    swComponentType.Ports.CollectionChanged += assemblyPortsListChanged; 
                }
            }
            else
            {
                // This branch runs only for non-prototypes. Anything that is neither a prototype
                // nor a component type, null included, falls through.
                ISwComponentType componentType = element as ISwComponentType;
                if (componentType != null)
                {
                    componentType.Ports.CollectionChanged -= assemblyPortsListChanged;
                    componentType.Ports.CollectionChanged += assemblyPortsListChanged; 
                }             
            }
        }

        /// <summary>
        /// Subscribes the internal behavior list and the implementation list of each behavior
        /// present at the time of the call. Unlike the port overload, it takes the atomic type
        /// itself and not a prototype.
        /// </summary>
        internal static void CreateSoftwareComponentListChangedEventHandler(IAtomicSwComponentType componentType, NotifyCollectionChangedEventHandler internalBehaviorEventHandler, NotifyCollectionChangedEventHandler implementationEventHandler)
        {
            if (componentType != null)
            {
                componentType.InternalBehaviors.CollectionChanged -= internalBehaviorEventHandler;
                componentType.InternalBehaviors.CollectionChanged += internalBehaviorEventHandler;

                // A behavior added to the list later gets the implementation handler only if
                // CreateImplementationChangedEventHandler is called for it.
                foreach (ISwcInternalBehavior behavior in componentType.InternalBehaviors)
                {
                    behavior.Implementations.CollectionChanged -= implementationEventHandler;
                    behavior.Implementations.CollectionChanged += implementationEventHandler;
                }
            }           
        }

        /// <summary>
        /// Subscribes one behavior's implementation list with the same remove-then-add guard. This
        /// covers behaviors the loop in the atomic-type overload did not reach.
        /// </summary>
        internal static void CreateImplementationChangedEventHandler(ISwcInternalBehavior element, NotifyCollectionChangedEventHandler implementationEventHandler)
        {           
            if (element != null)
            {
                element.Implementations.CollectionChanged -= implementationEventHandler;
                element.Implementations.CollectionChanged += implementationEventHandler;
            }
        }

        /// <summary>
        /// Counterpart of CreateImplementationChangedEventHandler. Removing a delegate that was
        /// never added has no effect.
        /// </summary>
        internal static void DeleteImplementationChangedEventHandler(ISwcInternalBehavior element, NotifyCollectionChangedEventHandler implementationEventHandler)
        {
            if(element != null)
            {
                element.Implementations.CollectionChanged -= implementationEventHandler;
            }
        }

        /// <summary>
        /// Resolves a prototype to its type in the same way as the Create method and removes the
        /// handler from that type's Ports. This also ends a subscription made through any other
        /// prototype of that type with the same delegate.
        /// </summary>
        internal static void DeleteSoftwareComponentListChangedEventHandler(IBaseElement element, NotifyCollectionChangedEventHandler assemblyPortsListChanged)
        {
            ISwComponentPrototype swComponent = element as ISwComponentPrototype;
            if (swComponent != null)
            {
                ISwComponentType swComponentType = swComponent.TypeTref.Value as ISwComponentType;
                if (swComponentType != null)
                {
                    swComponentType.Ports.CollectionChanged -= assemblyPortsListChanged;
                }
            }
            else
            {
                ISwComponentType componentType = element as ISwComponentType;
                if (componentType != null)
                {
                    componentType.Ports.CollectionChanged -= assemblyPortsListChanged;
                }
            }
        }

        /// <summary>
        /// Unlike its Create counterpart, this accepts a prototype or a component type and narrows
        /// it to IAtomicSwComponentType. Other component types are skipped.
        /// </summary>
        internal static void DeleteSoftwareComponentListChangedEventHandler(IBaseElement element, NotifyCollectionChangedEventHandler internalBehaviorEventHandler, NotifyCollectionChangedEventHandler implementationEventHandler)
        {
            ISwComponentPrototype swComponent = element as ISwComponentPrototype;
            if (swComponent != null)
            {              
                ISwComponentType swComponentType = swComponent.TypeTref.Value as ISwComponentType;
                if (swComponentType != null)
                {
                    IAtomicSwComponentType componentType = swComponentType as IAtomicSwComponentType;
                    if (componentType != null)
                    {
                        componentType.InternalBehaviors.CollectionChanged -= internalBehaviorEventHandler;

                        // Only behaviors still in the list are unsubscribed. A behavior removed
                        // from the list earlier keeps its implementation handler unless
                        // DeleteImplementationChangedEventHandler is called for it.
                        foreach (ISwcInternalBehavior behavior in componentType.InternalBehaviors)
                        {
                            behavior.Implementations.CollectionChanged -= implementationEventHandler;
                        }
                    }
                }
            }
            else
            {
                ISwComponentType swComponentType = element as ISwComponentType;
                if (swComponentType != null)
                {
                    IAtomicSwComponentType componentType = swComponentType as IAtomicSwComponentType;
                    if (componentType != null)
                    {                     
                        componentType.InternalBehaviors.CollectionChanged -= internalBehaviorEventHandler;

                        foreach (ISwcInternalBehavior behavior in componentType.InternalBehaviors)
                        {
                            behavior.Implementations.CollectionChanged -= implementationEventHandler;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the child list by interface kind: data elements, operations, parameters,
        /// triggers or NV data. Other elements and null are ignored.
        /// </summary>
        internal static void CreateInterfaceListChangedEventHandler(IBaseElement element, NotifyCollectionChangedEventHandler interfaceElementsListChanged)
        {
            // Kinds are tested in this order and only the first match is handled. For example, an
            // element implementing both ISenderReceiverInterface and IClientServerInterface would
            // get only its DataElements subscribed.
            ISenderReceiverInterface senderReciever = element as ISenderReceiverInterface;
            if(senderReciever != null)
            {
                senderReciever.DataElements.CollectionChanged -= interfaceElementsListChanged;
                senderReciever.DataElements.CollectionChanged += interfaceElementsListChanged;
            }
            else
            {
                IClientServerInterface clientServier = element as IClientServerInterface;
                if (clientServier != null)
                {
                    clientServier.Operations.CollectionChanged -= interfaceElementsListChanged;
                    clientServier.Operations.CollectionChanged += interfaceElementsListChanged;
                }
                else
                {
                    IParameterInterface parameter = element as IParameterInterface;
                    if (parameter != null)
                    {
                        parameter.Parameters.CollectionChanged -= interfaceElementsListChanged;
                        parameter.Parameters.CollectionChanged += interfaceElementsListChanged;
                    }
                    else
                    {
                        ITriggerInterface trigger = element as ITriggerInterface;
                        if (trigger != null)
                        {
                            trigger.Triggers.CollectionChanged -= interfaceElementsListChanged;
                            trigger.Triggers.CollectionChanged += interfaceElementsListChanged;
                        }
                        else
                        {
                            INvDataInterface nvDataInterface = element as INvDataInterface;
                            if (nvDataInterface != null)
                            {
                                nvDataInterface.NvDatas.CollectionChanged -= interfaceElementsListChanged;
                                nvDataInterface.NvDatas.CollectionChanged += interfaceElementsListChanged;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts any object, not only IBaseElement. It tests the kinds in the same order as the
        /// Create method, so it removes the handler from the same list it was added to.
        /// </summary>
        internal static void DeleteInterfaceListChangedEventHandler(object element, NotifyCollectionChangedEventHandler interfaceElementsListChanged)
        {
            ISenderReceiverInterface senderReciever = element as ISenderReceiverInterface;
            if (senderReciever != null)
            {
                senderReciever.DataElements.CollectionChanged -= interfaceElementsListChanged;
            }
            else
            {
                IClientServerInterface clientServier = element as IClientServerInterface;
                if (clientServier != null)
                {
                    clientServier.Operations.CollectionChanged -= interfaceElementsListChanged;
                }
                else
                {
                    IParameterInterface parameter = element as IParameterInterface;
                    if (parameter != null)
                    {
                        parameter.Parameters.CollectionChanged -= interfaceElementsListChanged;
                    }
                    else
                    {
                        ITriggerInterface trigger = element as ITriggerInterface;
                        if (trigger != null)
                        {
                            trigger.Triggers.CollectionChanged -= interfaceElementsListChanged;
                        }
                        else
                        {
                            INvDataInterface nvDataInterface = element as INvDataInterface;
                            if(nvDataInterface != null)
                            {
                                nvDataInterface.NvDatas.CollectionChanged -= interfaceElementsListChanged;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Watches a composition's connector list using the remove-then-add guard. A null
        /// composition is ignored.
        /// </summary>
        internal static void CreateCompositionListChangedEventHandler(ICompositionSwComponentType composition, NotifyCollectionChangedEventHandler connectionsListChanged)
        {
            if (composition != null)
            {
                composition.Connectors.CollectionChanged -= connectionsListChanged;
                composition.Connectors.CollectionChanged += connectionsListChanged;
            }
        }

        /// <summary>
        /// Removes the connector handler added by CreateCompositionListChangedEventHandler. The
        /// same delegate instance must be passed.
        /// </summary>
        internal static void DeleteCompositionListChangedEventHandler(ICompositionSwComponentType composition, NotifyCollectionChangedEventHandler connectionsListChanged)
        {
            if (composition != null)
            {
                composition.Connectors.CollectionChanged -= connectionsListChanged;
            }
        }
    }
}
