/*
 * Connects a Go diagram document to the AUTOSAR model entities its elements show, in four ways. It
 * routes context clicks to the view's context menu. It subscribes and unsubscribes deletion and
 * property-change handlers on entities, and on the reference objects nested inside assembly and
 * delegation connectors. It looks up model entities by short name or by id, relative to an owner
 * or to the component a component diagram is drawn for. It gathers typed diagram elements of this
 * document into entity/element pairs, which the many Get methods return for callers that need both
 * the model object and its graphical counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Northwoods.Go;
using Northwoods.Go.Xml;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Diagrams;
using IGraphicalDiagram = torneTec.SystemDesk.Entities.Diagrams.IGraphicalDiagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements
{
    /// <summary>
    /// Abstract base for diagram documents; both constructors only pass through to
    /// DiagramBaseDocument, and concrete subclasses must supply InitReaderWriter.
    /// </summary>
    internal abstract class DiagramDocument : DiagramBaseDocument
    {

        #region constructor and destructor

        internal DiagramDocument(IGraphicalDiagram graphicalComponentDiagram, DiagramBaseView diagramBaseView) : base(graphicalComponentDiagram, diagramBaseView)
        {

        }

        protected DiagramDocument()
        {

        }

        #endregion constructor and destructor

        #region diagram document events

        public override bool OnContextClickInternal(GoInputEventArgs evt, GoView view)
        {
            // Every context click opens the view's context menu, whatever object was clicked, and
            // false is handed back to the caller.
            DiagramView.OpenContextMenu(evt, view);
            return false;
        }

        #endregion diagram document events

        #region entity events

        /// <summary>
        /// Subscribes the handlers to the element and, for connectors, to the reference holders
        /// inside them, so an edit to a connector end reaches the handler, not just an edit to the
        /// connector itself. Objects that are not IBaseElement are ignored.
        /// </summary>
        internal override void CreateNotifyDeletedAndPropertyChangedEvents(object element, EventHandler notifyDeletedEventHandler, System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler)
        {
            IBaseElement baseElement = element as IBaseElement;

            if (baseElement != null)
            {
                // Removing before adding means a repeated call for the same element leaves one
                // subscription on the element, not a growing number of duplicate handler
                // invocations.
                baseElement.NotifyDeleted -= notifyDeletedEventHandler;
                baseElement.NotifyDeleted += notifyDeletedEventHandler;

                baseElement.PropertyChanged -= propertyChangedEventHandler;
                baseElement.PropertyChanged += propertyChangedEventHandler;

                // An element is treated as at most one connector kind: the assembly branch is
                // tried first and the delegation branch only in the else.
                IAssemblySwConnector asc = element as IAssemblySwConnector;
                IDelegationSwConnector dsc = element as IDelegationSwConnector;

                if (asc != null)
                {
                    // The iref holders are unsubscribed here but only resubscribed at the end of
                    // the block, after their nested references have been handled.
                    asc.ProviderIref.PropertyChanged -= propertyChangedEventHandler;
                    asc.RequesterIref.PropertyChanged -= propertyChangedEventHandler;
                    // The nested references exist only when the iref has a value; they are the
                    // ones present now, so if Value is replaced later the new value's references
                    // get no handler until this method runs again.
                    if (asc.ProviderIref.Value != null)
                    {
                        asc.ProviderIref.Value.TargetPPortRef.PropertyChanged -= propertyChangedEventHandler;
                        asc.ProviderIref.Value.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;

                        asc.ProviderIref.Value.TargetPPortRef.PropertyChanged += propertyChangedEventHandler;
                        asc.ProviderIref.Value.ContextComponentRef.PropertyChanged += propertyChangedEventHandler;
                    }

                    if (asc.RequesterIref.Value != null)
                    {
                        // On the requester side the handler is attached to the iref value itself
                        // as well as to its context component reference.
                        asc.RequesterIref.Value.PropertyChanged -= propertyChangedEventHandler;
                        asc.RequesterIref.Value.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;
                        asc.RequesterIref.Value.PropertyChanged += propertyChangedEventHandler;
                        asc.RequesterIref.Value.ContextComponentRef.PropertyChanged += propertyChangedEventHandler;
                    }

                    asc.ProviderIref.PropertyChanged += propertyChangedEventHandler;
                    asc.RequesterIref.PropertyChanged += propertyChangedEventHandler;
                }
                else {
                    // Delegation connectors are handled through their inner port iref and outer
                    // port reference.
                    if (dsc != null)
                    {
                        dsc.InnerPortIref.PropertyChanged -= propertyChangedEventHandler;
                        dsc.InnerPortIref.PropertyChanged -= propertyChangedEventHandler;

                        dsc.OuterPortRef.PropertyChanged -= propertyChangedEventHandler;
                        dsc.OuterPortRef.PropertyChanged -= propertyChangedEventHandler;

                        dsc.InnerPortIref.PropertyChanged += propertyChangedEventHandler;
                        dsc.InnerPortIref.PropertyChanged += propertyChangedEventHandler;

                        dsc.OuterPortRef.PropertyChanged += propertyChangedEventHandler;
                        dsc.OuterPortRef.PropertyChanged += propertyChangedEventHandler;

                        // The inner iref value is one of two reference kinds, so at most one of
                        // these casts gives a non-null result.
                        IPPortInCompositionInstanceRef pPortInComposition = dsc.InnerPortIref.Value as IPPortInCompositionInstanceRef;
                        IRPortInCompositionInstanceRef rPortInComposition = dsc.InnerPortIref.Value as IRPortInCompositionInstanceRef;

                        if (pPortInComposition != null)
                        {
                            pPortInComposition.TargetPPortRef.PropertyChanged -= propertyChangedEventHandler;
                            pPortInComposition.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;

                            pPortInComposition.TargetPPortRef.PropertyChanged += propertyChangedEventHandler;
                            pPortInComposition.ContextComponentRef.PropertyChanged += propertyChangedEventHandler;

                            // Returning here ends the method once the provided-port reference is
                            // wired, so the required-port case is not checked.
                            return;
                        }

                        if (rPortInComposition != null)
                        {
                            rPortInComposition.TargetRPortRef.PropertyChanged -= propertyChangedEventHandler;
                            rPortInComposition.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;

                            rPortInComposition.TargetRPortRef.PropertyChanged += propertyChangedEventHandler;
                            rPortInComposition.ContextComponentRef.PropertyChanged += propertyChangedEventHandler;

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes CreateNotifyDeletedAndPropertyChangedEvents for the same element and handlers.
        /// The nested references are reached through the irefs' current values, so this must run
        /// while they still hold the values present at subscription for those handlers to be
        /// removed. Removing a handler that was never attached has no effect.
        /// </summary>
        internal override void DeleteNotifyDeletedAndPropertyChangedEvents(object element, EventHandler notifyDeletedEventHandler, System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler)
        {
            IBaseElement elementBaseElement = element as IBaseElement;

            if (elementBaseElement != null)
            {
                elementBaseElement.NotifyDeleted -= notifyDeletedEventHandler;
                elementBaseElement.PropertyChanged -= propertyChangedEventHandler;

                IAssemblySwConnector asc = element as IAssemblySwConnector;
                IDelegationSwConnector dsc = element as IDelegationSwConnector;

                if (asc != null)
                {
                    asc.ProviderIref.PropertyChanged -= propertyChangedEventHandler;
                    asc.RequesterIref.PropertyChanged -= propertyChangedEventHandler;
                    // Guards mirror the create method: nested references are touched only when the
                    // iref currently has a value.
                    if (asc.ProviderIref.Value != null)
                    {
                        asc.ProviderIref.Value.TargetPPortRef.PropertyChanged -= propertyChangedEventHandler;
                        asc.ProviderIref.Value.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;
                    }
                    if (asc.RequesterIref.Value != null)
                    {
                        asc.RequesterIref.Value.PropertyChanged -= propertyChangedEventHandler;
                        asc.RequesterIref.Value.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;
                    }
                }
                else
                {
                    if (dsc != null)
                    {
                        dsc.InnerPortIref.PropertyChanged -= propertyChangedEventHandler;
                        dsc.InnerPortIref.PropertyChanged -= propertyChangedEventHandler;

                        dsc.OuterPortRef.PropertyChanged -= propertyChangedEventHandler;
                        dsc.OuterPortRef.PropertyChanged -= propertyChangedEventHandler;

                        // As on subscribe, the inner iref value decides which of the two nested
                        // reference pairs gets unsubscribed.
                        IPPortInCompositionInstanceRef pPortInComposition = dsc.InnerPortIref.Value as IPPortInCompositionInstanceRef;
                        IRPortInCompositionInstanceRef rPortInComposition = dsc.InnerPortIref.Value as IRPortInCompositionInstanceRef;

                        if (pPortInComposition != null)
                        {
                            pPortInComposition.TargetPPortRef.PropertyChanged -= propertyChangedEventHandler;
                            pPortInComposition.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;
                        }
                        else
                        {
                            if (rPortInComposition != null)
                            {
                                rPortInComposition.TargetRPortRef.PropertyChanged -= propertyChangedEventHandler;
                                rPortInComposition.ContextComponentRef.PropertyChanged -= propertyChangedEventHandler;
                            }
                        }
                    }
                }
            }
        }

        #endregion entity events

        /// <summary>
        /// Gives back the same object whether or not it implements IBaseElement; callers then test
        /// it with the is checks that follow.
        /// </summary>
        protected object GetOwner(object owner)
        {
            IBaseElement baseElement = owner as IBaseElement;
            if (baseElement != null)
                owner = baseElement;

            return owner;
        }

        /// <summary>
        /// Resolves a short name to a model entity in a fixed order, compared ordinally and so
        /// case-sensitively. A port match or a component-diagram match is returned at once and wins
        /// over the owned-member result; when nothing matches, the result is null.
        /// </summary>
        internal override object GetEntityByName(object owner, string name)
        {
            IBaseElement entity = null;

            owner = GetOwner(owner);

            // Null or empty names skip the owned-member search; the later checks still run and
            // compare against the name directly.
            if (owner is ICompositionSwComponentType && !String.IsNullOrEmpty(name))
            {
                IIdentifiable identifiable = owner as IIdentifiable;
                // The owned members are counted first so that an ambiguous name, for example two
                // members both named Ctrl, leaves entity null instead of picking one.
                var identifiableEntities = identifiable.OwnedMembers.Where(item => item.ShortName.Value.Equals(name, StringComparison.Ordinal)).ToList();

                // With exactly one match the sequence is searched again and that single member is
                // kept in entity, to be returned at the end unless a later check returns first.
                if (identifiableEntities.Count == 1)
                    entity = identifiable.OwnedMembers.Where(item => item.ShortName.Value.Equals(name, StringComparison.Ordinal)).FirstOrDefault();
            }

            // For any component type owner, the first port whose short name equals the name is
            // returned.
            if (owner is ISwComponentType)
            {
                foreach (var item in ((ISwComponentType)owner).Ports.Where(item => item.ShortName.Value.Equals(name, StringComparison.Ordinal)))
                {
                    return item;
                }
            }

            // Only component diagram documents fall back to the component the diagram is drawn
            // for, then its ports, then the interfaces typed on those ports.
            if (this is ComponentDiagram.DiagramElements.ComponentDiagramDocument)
            {
                var cd = (ComponentDiagram.DiagramElements.ComponentDiagramDocument)this;
                var composition = (ComponentDiagram.DiagramElements.ComponentDiagramView)cd.DiagramView;

                ISwComponentType swComponentType = composition.ComponentDiagram.SoftwareComponent;
                if (swComponentType.ShortName.Value.Equals(name, StringComparison.Ordinal))
                    return swComponentType;

                foreach (var item in swComponentType.Ports.Where(port => port.ShortName.Value.Equals(name, StringComparison.Ordinal)))
                {
                    return item;
                }

                // Ports are visited in order and the first provided or required interface with a
                // matching short name is returned; ports without an interface are skipped.
                foreach (IPortPrototype portPrototype in swComponentType.Ports)
                {
                    if (portPrototype is IPPortPrototype) {
                        IPPortPrototype port = (IPPortPrototype)portPrototype;
                        if (port.ProvidedInterfaceTref.Value == null || !port.ProvidedInterfaceTref.Value.ShortName.Value.Equals(name, StringComparison.Ordinal))
                            continue;

                        return port.ProvidedInterfaceTref.Value;
                    }
                    if (portPrototype is IRPortPrototype) {
                        IRPortPrototype port = (IRPortPrototype)portPrototype;
                        if (port.RequiredInterfaceTref.Value != null && port.RequiredInterfaceTref.Value.ShortName.Value.Equals(name, StringComparison.Ordinal))
                            return port.RequiredInterfaceTref.Value;
                    }
                }
            }

            return entity;
        }

        /// <summary>
        /// Builds the entity/element list that the Get methods below return. Elements equal to
        /// default(TDiagram), elements with no entity, and entities that are not TEntity are
        /// skipped; order is kept and an entity shown twice appears twice.
        /// </summary>
        protected internal List<KeyValuePair<IIdentifiable, object>> GetEntityToDiagramElementObjectList<TEntity, TDiagram>(IEnumerable<TDiagram> diagramElements)
            where TEntity : class, IIdentifiable
            where TDiagram : IDiagramElementWithEntity
        {
            var objects = new List<KeyValuePair<IIdentifiable, object>>();
            foreach (var diagramElement in diagramElements)
            {
                if(diagramElement.Equals(default(TDiagram))) continue;

                IBaseElement entity = diagramElement.Entity;
                if (entity == null) continue;
                TEntity typedEntity = entity as TEntity;
                if (typedEntity == null) continue;

                objects.Add(new KeyValuePair<IIdentifiable, object>(typedEntity, diagramElement));
            }
            return objects;
        }

        /// <summary>
        /// Like the list builder but keyed by entity. Elements implementing IPrototypeable are
        /// keyed by their Prototype instead of Entity; if several elements share one entity, the
        /// first one seen is kept and the others are dropped.
        /// </summary>
        protected internal Dictionary<TEntity, TDiagram> GetEntityToDiagramElementDictionary<TEntity, TDiagram>(IEnumerable<TDiagram> diagramElements)
            where TEntity : class, IBaseElement
            where TDiagram : IDiagramElementWithEntity
        {
            var objects = new Dictionary<TEntity, TDiagram>();
            foreach (var diagramElement in diagramElements)
            {
                if (diagramElement is IPrototypeable)
                {
                    if (diagramElement.Equals(default(TDiagram))) continue;

                    IBaseElement entity = ((IPrototypeable)diagramElement).Prototype;
                    if (entity == null) continue;
                    TEntity typedEntity = entity as TEntity;
                    if (typedEntity == null) continue;
                    // ContainsKey avoids the ArgumentException that Dictionary.Add throws on a
                    // duplicate key.
                    if (!objects.ContainsKey(typedEntity))
                        objects.Add(typedEntity, diagramElement);
                }
                else
                {
                    if (diagramElement.Equals(default(TDiagram))) continue;

                    IBaseElement entity = diagramElement.Entity;
                    if (entity == null) continue;
                    TEntity typedEntity = entity as TEntity;
                    if (typedEntity == null) continue;

                    if (!objects.ContainsKey(typedEntity))
                        objects.Add(typedEntity, diagramElement);
                }
            }
            return objects;
        }

        #region internal methods

        /// <summary>
        /// Resolves an id string to a model entity. A null or empty id gives null; any other id
        /// must be in a format the Guid constructor accepts, or that constructor throws a
        /// FormatException.
        /// </summary>
        internal override object GetEntityById(string id, object owner)
        {
            if (!String.IsNullOrEmpty(id))
            {
                Guid referenceId = new Guid(id);

                // A composition owner is searched for components, then connectors; the connector
                // search result is returned even when null, so composition owners never reach the
                // checks below.
                if (owner is ICompositionSwComponentType)
                {
                    foreach (var item in ((ICompositionSwComponentType)owner).Components.Where(item => item.SdId == referenceId))
                    {
                        return item;
                    }

                    return ((ICompositionSwComponentType)owner).Connectors.FirstOrDefault(item => item.SdId == referenceId);
                }

                if (owner is ISwComponentType)
                {
                    // Other component types are searched only by port SdId and fall through when
                    // nothing matches.
                    foreach (var item in ((ISwComponentType)owner).Ports.Where(item => item.SdId == referenceId))
                    {
                        return item;
                    }
                }

                if (this is ComponentDiagram.DiagramElements.ComponentDiagramDocument)
                {
                    var cd = (ComponentDiagram.DiagramElements.ComponentDiagramDocument)this;
                    var composition = (ComponentDiagram.DiagramElements.ComponentDiagramView)cd.DiagramView;

                    ISwComponentType swComponentType = composition.ComponentDiagram.SoftwareComponent;
                    // In a component diagram the diagram's own component is matched first, then
                    // its ports.
                    if (swComponentType.SdId == referenceId)
                        return swComponentType;

                    foreach (var item in swComponentType.Ports.Where(port => port.SdId == referenceId))
                    {
                        return item;
                    }

                    foreach (IPortPrototype portPrototype in swComponentType.Ports)
                    {
                        if (portPrototype is IPPortPrototype)
                        {
                            IPPortPrototype port = (IPPortPrototype)portPrototype;
                            // Interfaces are matched against the value CombineGUIDs derives from
                            // the port's SdId and the interface's SdId, not the interface's own
                            // SdId, so the same interface reached through two ports is found under
                            // two different ids.
                            if (port.ProvidedInterfaceTref.Value == null || 
                                DiagramBasics.DiagramElements.InterfaceInDiagramBasics.CombineGUIDs(port.SdId, port.ProvidedInterfaceTref.Value.SdId) != referenceId)
                                continue;

                            return port.ProvidedInterfaceTref.Value;
                        }
                        if (portPrototype is IRPortPrototype)
                        {
                            IRPortPrototype port = (IRPortPrototype)portPrototype;
                            if (port.RequiredInterfaceTref.Value != null && 
                                DiagramBasics.DiagramElements.InterfaceInDiagramBasics.CombineGUIDs(port.SdId, port.RequiredInterfaceTref.Value.SdId) == referenceId)
                                return port.RequiredInterfaceTref.Value;
                        }

                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Returns one pair per atomic component element whose entity is a component type.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetAtomicSoftwareComponents()
        {
            var atomicSoftwareComponents = GetDiagramElements<AtomicSoftwareComponentInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<ISwComponentType, AtomicSoftwareComponentInDiagramBasics>(atomicSoftwareComponents);
        }

        internal List<object> GetBoundaries()
        {
            // Boundaries, notices and free text nodes are returned as plain objects, with no
            // entity pairing.
            IEnumerable<Boundary> boundaries = GetDiagramElements<Boundary>(this, true);
            return boundaries.Cast<object>().ToList();
        }
        internal List<object> GetTextNotices()
        {
            IEnumerable<NoticeTextNode> noticeTextNodeItems = GetDiagramElements<NoticeTextNode>(this, true);
            return noticeTextNodeItems.Cast<object>().ToList();
        }
        internal List<object> GetFreeTextNotices()
        {
            IEnumerable<FreeTextNode> freeTextNodeItems = GetDiagramElements<FreeTextNode>(this, true);
            return freeTextNodeItems.Cast<object>().ToList();
        }

        internal List<object> GetTextNotices(GoObject goObject)
        {
            // Keeps only the notice nodes whose DiagramElement is this exact GoObject instance,
            // compared by reference.
            IEnumerable<NoticeTextNode> noticeTextNodeItems = GetDiagramElements<NoticeTextNode>(this, true).Where(x => x.DiagramElement == goObject);
            return noticeTextNodeItems.Cast<object>().ToList();
        }

        internal object GetDiagramNotice()
        {
            // Returns the first diagram info notice, or null when the document has none.
            IEnumerable<DiagramInfoNotice> diagramInfoNoticeItems = GetDiagramElements<DiagramInfoNotice>(this, false);
            return diagramInfoNoticeItems.Cast<object>().FirstOrDefault();
        }

        /// <summary>
        /// Returns zero or one pair: the list is empty unless goObject is a DiagramBasePort with a
        /// port interface that has a sender or receiver side, and the pairing step drops it again
        /// if its entity is not a sender-receiver interface.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetSenderReceiverInterfaces(object goObject)
        {
            List<InterfaceInDiagramBasics> senderReceiverInterfaces = new List<InterfaceInDiagramBasics>();

            var goObjectLeft = goObject as DiagramBasePort;

            if (goObjectLeft != null && goObjectLeft.PortInterface != null)
            {
                if (goObjectLeft.GetSenderInterface() != null || goObjectLeft.GetReceiverInterface() != null)
                 {
                     senderReceiverInterfaces.Add(goObjectLeft.PortInterface);
                 }
            }
            return GetEntityToDiagramElementObjectList<ISenderReceiverInterface, InterfaceInDiagramBasics>(senderReceiverInterfaces);
        }

        /// <summary>
        /// Same zero-or-one pattern as the sender-receiver lookup, for mode switch sender or
        /// receiver sides and IModeSwitchInterface entities.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetModeSwitchInterfaces(object goObject)
        {
            List<InterfaceInDiagramBasics> modeSwitchInterfaces = new List<InterfaceInDiagramBasics>();

            var goObjectLeft = goObject as DiagramBasePort;

            if (goObjectLeft != null && goObjectLeft.PortInterface != null)
            {
                if (goObjectLeft.GetModeSwitchSenderInterface() != null || goObjectLeft.GetModeSwitchReceiverInterface() != null)
                {
                    modeSwitchInterfaces.Add(goObjectLeft.PortInterface);
                }
            }
            return GetEntityToDiagramElementObjectList<IModeSwitchInterface, InterfaceInDiagramBasics>(modeSwitchInterfaces);
        }

        /// <summary>
        /// Same zero-or-one pattern, for client or server sides and IClientServerInterface
        /// entities.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetClientServerInterfaces(object goObject)
        {
            List<InterfaceInDiagramBasics> clientServerInterfaces = new List<InterfaceInDiagramBasics>();

            var goObjectLeft = goObject as DiagramBasePort;
            if (goObjectLeft != null && goObjectLeft.PortInterface != null)
            {
                if (goObjectLeft.GetClientInterface() != null || goObjectLeft.GetServerInterface() != null)
                {
                    clientServerInterfaces.Add(goObjectLeft.PortInterface);
                }
            }
            return GetEntityToDiagramElementObjectList<IClientServerInterface, InterfaceInDiagramBasics>(clientServerInterfaces);
        }

        /// <summary>
        /// Same zero-or-one pattern, for calibration sender or receiver sides, paired only when the
        /// entity is an IParameterInterface.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetCalPrmInterfaces(object goObject)
        {
            List<InterfaceInDiagramBasics> calPrmInterfaces = new List<InterfaceInDiagramBasics>();

            var goObjectLeft = goObject as DiagramBasePort;
            if (goObjectLeft != null && goObjectLeft.PortInterface != null)
            {
                if (goObjectLeft.GetCalibrationSenderInterface() != null || goObjectLeft.GetCalibrationReceiverInterface() != null)
                {
                    calPrmInterfaces.Add(goObjectLeft.PortInterface);
                }
            }
            return GetEntityToDiagramElementObjectList<IParameterInterface, InterfaceInDiagramBasics>(calPrmInterfaces);
        }

        /// <summary>
        /// Pairs the port's interface entity with its interface diagram element. When goObject is
        /// not a port or either part is missing, the default pair with null key and value is
        /// returned, so callers test Key for null rather than catching.
        /// </summary>
        internal KeyValuePair<IIdentifiable, object> GetInterface(object goObject)
        {
            var goObjectLeft = goObject as DiagramBasePort;
            if (goObjectLeft != null && goObjectLeft.PortInterface != null && goObjectLeft.GetInterface() != null)
                return new KeyValuePair<IIdentifiable, object>(goObjectLeft.GetInterface(), goObjectLeft.PortInterface);
            return default(KeyValuePair<IIdentifiable, object>);
        }

        /// <summary>
        /// Same as GetInterface, but the interface must also be of type T; a port typed with
        /// another interface kind gives the default pair.
        /// </summary>
        internal KeyValuePair<IIdentifiable, object> GetInterface<T>(object goObject)
        {
            var goObjectLeft = goObject as DiagramBasePort;
            if (goObjectLeft != null && goObjectLeft.PortInterface != null && goObjectLeft.GetInterface() != null && goObjectLeft.GetInterface() is T)
                return new KeyValuePair<IIdentifiable, object>(goObjectLeft.GetInterface(), goObjectLeft.PortInterface);
            return default(KeyValuePair<IIdentifiable, object>);
        }

        /// <summary>
        /// Pairs each delegation port element with its port prototype entity.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetDelegationPorts()
        {
            var assemblyPorts = GetDiagramElements<DelegationPortInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<IPortPrototype, DelegationPortInDiagramBasics>(assemblyPorts);
        }
        internal List<KeyValuePair<IIdentifiable, object>> GetAssemblyPorts()
        {
            var assemblyPorts = GetDiagramElements<AssemblyPortInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<IPortPrototype, AssemblyPortInDiagramBasics>(assemblyPorts);
        }

        /// <summary>
        /// Gives the same result as GetAssemblyPorts: assembly port elements of this whole
        /// document.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetPorts()
        {
            var assemblyPorts = GetDiagramElements<AssemblyPortInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<IPortPrototype, AssemblyPortInDiagramBasics>(assemblyPorts);
        }

        /// <summary>
        /// Collects assembly ports within the given collection, for example one component node. A
        /// non-collection argument gives null, not an empty list, so callers must check for null.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetPorts(object goComponent)
        {
            if (goComponent is IGoCollection)
            {
                var assemblyPorts = GetDiagramElements<AssemblyPortInDiagramBasics>((IGoCollection)goComponent, false);
                return GetEntityToDiagramElementObjectList<IPortPrototype, AssemblyPortInDiagramBasics>(assemblyPorts);
            }
            return null;
        }

        /// <summary>
        /// Pairs each composition element with its composition component type.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetCompositions()
        {
            var compositions = GetDiagramElements<CompositionInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<ICompositionSwComponentType, CompositionInDiagramBasics>(compositions);
        }

        /// <summary>
        /// Pairs each calibration component element with its parameter component type entity.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetCalPrmComponents()
        {
            var calPrmComponents = GetDiagramElements<CalibrationComponentInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<IParameterSwComponentType, CalibrationComponentInDiagramBasics>(calPrmComponents);
        }

        /// <summary>
        /// Pairs each connection element with its connector entity; connections whose entity is not
        /// a connector are skipped.
        /// </summary>
        internal List<KeyValuePair<IIdentifiable, object>> GetPortConnections()
        {
            var links = GetDiagramElements<ConnectionInDiagramBasics>(this, false);
            return GetEntityToDiagramElementObjectList<ISwConnector, ConnectionInDiagramBasics>(links);
        }

        #endregion internal methods

        /// <summary>
        /// Each concrete document must supply its own setup of the XML reader/writer it is given.
        /// </summary>
        protected abstract void InitReaderWriter(GoXmlReaderWriterBase rw);
    }
}
