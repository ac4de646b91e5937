/*
 * Keeps a GoDiagrams document for a composition diagram in step with the AUTOSAR composition it
 * shows, and moves its elements to and from XML when they are copied and pasted. After each
 * change, UpdateDiagram adds missing component ports and removes connections whose ports are gone.
 * It then maps each (component, port) pair to its drawn port and uses that map to create, re-link
 * or remove connection figures for the composition's assembly and delegation connectors.
 * GetXmlFromElements and GetElementsFromXml use one lazily built static GoXmlWriter and
 * GoXmlReader, configured through InitReaderWriter and shared by every instance. A paste from the
 * same composition takes the pasted elements over as they are, while a paste from another
 * composition copies prototypes, ports and connectors into this one and rebuilds the free-standing
 * figures.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Northwoods.Go;
    using Northwoods.Go.Xml;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
    using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
    using torneTec.SystemDesk.Entities.Diagram;
    using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;
    using torneTec.SystemDesk.Entities.Diagrams;
    using System.Xml;
    using IGraphicalCompositionDiagram = torneTec.SystemDesk.Entities.Diagram.IGraphicalCompositionDiagram;

    /// <summary>
    /// The composition-diagram document used as a document for Northwoods.Go.GoView.
    /// </summary>
    internal class CompositionDiagramDocument : DiagramDocument
    {
        /// <summary>
        /// Composition owning the current diagram.
        /// </summary>
        private readonly ISwComponentType composition;
        /// <summary>
        /// The xml document writer.
        /// </summary>
        private static GoXmlWriter diagramXmlWriter;
        /// <summary>
        /// The xml document reader.
        /// </summary>
        private static GoXmlReader diagramXmlReader;

        /// <summary>
        /// Create a new diagram and a coresponding view for the given diagram.
        /// </summary>
        /// <param name="diagram">The related entity.</param>
        /// <param name="diagramView">A view finder interacting with the diagram.</param>
        /// <returns>The newly created view.</returns>
        internal static CompositionDiagramDocument CreateNew(IGraphicalCompositionDiagram diagram, CompositionDiagramView diagramView)
        {
            // Construction and Init are two separate steps: the constructor only resolves the
            // owning composition, and Init runs on every new instance before the caller receives
            // it.
            CompositionDiagramDocument diagramDocument = new CompositionDiagramDocument(diagram, diagramView);
            diagramDocument.Init();

            return diagramDocument;
        }

        /// <summary>
        /// Creates a ComponentDiagramDocument instance for a specified diagram.
        /// </summary>
        /// <param name="graphicalDiagram">Corresponding entity.</param>
        /// <param name="diagramBaseView">corresponding view.</param>
        private CompositionDiagramDocument(IGraphicalCompositionDiagram graphicalDiagram, DiagramBaseView diagramBaseView) : base(graphicalDiagram, diagramBaseView)
        {
            // graphicalDiagram is the field filled by the base constructor; it is cast again here
            // because the base stores it under a more general type.
            IGraphicalCompositionDiagram graphicalCompositionDiagram = this.graphicalDiagram as IGraphicalCompositionDiagram;

            if (graphicalCompositionDiagram != null)
            {
                // If the diagram is not a composition diagram, or its owner is not an
                // ISwComponentType, composition stays null; CompositionType and
                // InitEntityReferenceOwner then return null and the connector updates do nothing.
                this.composition = graphicalCompositionDiagram.Owner as ISwComponentType;
            }
        }


        /// <summary>
        /// Needed for creating a document from legacy xml format.
        /// </summary>
        private CompositionDiagramDocument()
        {
        }

        /// <summary>
        /// Checks if the primary entity of this diagram element is a child of the current composition.
        /// </summary>
        /// <param name="entity"> The entity.</param>
        /// <returns> If the entity is child of the composition.</returns>
        private bool CheckEntityOwnerIsComposition(IBaseElement entity)
        {
            // The recursion ends here when the owner chain runs out without meeting the
            // composition, so an entity with no owner, or a detached chain, yields false.
            if (entity == null)
            {
                return false;
            }

            // if the primary entity of this diagram element is a child of the current composition, 
            if (entity.Owner == this.composition)
            {
                // This is a reference comparison. It is true as soon as the current entity's
                // direct owner is the composition; if composition is null, it matches the first
                // entity in the chain that has no owner.
                return true;
            }

            // check if the primary entity of this diagram element owner is a child of the current composition.
           return this.CheckEntityOwnerIsComposition(entity.Owner);
        }

        /// <summary>
        /// Checks whether the element may still be shown in this diagram.
        /// </summary>
        /// <param name="element"> the diagram eleent</param>
        internal override void CheckEntityOwner(IDiagramElementWithEntity element)
        {
            // Only nodes, delegation ports and connections are checked; free text, boundaries and
            // other figures pass through untouched.
            if (element is DiagramBaseNode || element is DelegationPortInDiagramBasics || element is ConnectionInDiagramBasics)
            {
                // the current primary entity of this diagram element
                IBaseElement entity = element.Entity;
                // An element without an entity is kept, because there is no owner to test.
                if (entity != null)
                {
                    // the current primary entity owner of this diagram element
                    IBaseElement entityOwner = element.Entity.Owner;

                    // The helper receives the entity's owner, not the entity itself, so the
                    // element stays only if the composition appears above that owner in the owner
                    // chain.
                    if (!this.CheckEntityOwnerIsComposition(entityOwner))
                    {
                        // Removal is the only action taken; no replacement element is created for
                        // the entity.
                        element.RemoveFromDiagram();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the associated composition for this diagram.
        /// </summary>
        private ICompositionSwComponentType CompositionType
        {
            // Returns null when the owning type is not a composition type; both connector update
            // methods test for this and skip their work.
            get { return this.composition as ICompositionSwComponentType; }
        }

        /// <summary>
        /// Update diagram. It is always called by after some change in the diagram. This changes are free text,
        /// assembly and delegation connections and ports.
        /// </summary>
        internal override void UpdateDiagram()
        {
          // Nothing happens while SuspendUpdateDiagram or Initializing is set, so a later call has
          // to bring the diagram up to date after such a phase.
          if (!this.SuspendUpdateDiagram && !this.Initializing)
          {
            // The helper is disposed when the block ends, even if one of the update steps throws.
            using (InitializeHelper initializeHelper = new InitializeHelper(this))
            {
              // Every step needs the composition view; with any other view type the whole update
              // is skipped.
              CompositionDiagramView diagramView = this.DiagramView as CompositionDiagramView;
              if (diagramView != null)
              {
                // Maps the top-level nodes (flag false) by their entity, which is a component
                // prototype or a component type. This one map feeds both port creation and port
                // mapping below.
                Dictionary<IIdentifiable, DiagramBaseNode> childNodes =
                  this.GetEntityToDiagramElementDictionary<IIdentifiable, DiagramBaseNode>(
                    this.GetDiagramElements<DiagramBaseNode>(this, false));

                // Ports are created before any connector is matched, so that ports for newly added
                // or newly typed components already exist when the connection steps look them up.
                this.UpdateDiagramComponentPorts(childNodes);

                // Connections whose from or to port is no longer among the document's ports are
                // removed first; the connector dictionary is built after this, so it reflects the
                // removals.
                RemoveConnectionsWithMissingPorts(this.GetDiagramConnections(), this.GetDiagramElements<DiagramBasePort>(this, true));

                // Maps each model connector to its drawn connection; a connector missing from this
                // map still has to be drawn.
                Dictionary<ISwConnector, ConnectionInDiagramBasics> connections = this.GetEntityToDiagramElementDictionary<ISwConnector, ConnectionInDiagramBasics>(this.GetDiagramConnections());

                // The key is (owner, port). For ports on nodes it is the node's prototype or type
                // with one of its ports; for delegation ports on the diagram border it is the
                // composition itself with its own port.
                Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> nestedPortToDiagramPort = new Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort>();
                // The map is filled in place, so the return value is not needed here.
                this.GetPortMappings(nestedPortToDiagramPort, childNodes);

                // Both connection steps only read the two maps. Each connector is created,
                // re-linked or removed depending on whether both of its ends are found among the
                // drawn ports.
                this.UpdateDiagramAssemblyConnections(connections, nestedPortToDiagramPort);
                this.UpdateDiagramDelegationConnections(connections, nestedPortToDiagramPort);

                // Runs last, after all ports and connections have been settled.
                this.UpdateDiagramElements();
              }
            }
          }
        }

        /// <summary>
        /// Updates the geometry layout data (locations, width, height) in the document model.
        /// </summary>
        internal void UpdatePortConnetionLayoutInformation()
        {
            // tell all ports with cached layout information to query the layout information of all port connections
            foreach (DiagramBasePort diagramBasePort in this.GetDiagramElements<DiagramBasePort>(this, true))
            {
                // Must happen before the UpdateDiagram call below, so that the update does not
                // work from the ports' previously cached connection data.
                diagramBasePort.ResetConnectedCache();
            }

            // If updates are suspended or the document is initializing, the call returns at once
            // and only the caches have been cleared.
            this.UpdateDiagram();
        }

        /// <summary>
        /// Builds the (owner, port) to drawn-port map used to match connectors. For each node in
        /// components it keys every child port by (node entity, port entity), then keys each
        /// top-level delegation port by (CompositionType, port). With portFilter, only drawn ports
        /// in that list are added. Example: a node for prototype P1 with ports A and B, plus a
        /// delegation port D, give the keys (P1,A), (P1,B) and (composition, D). The map is filled
        /// in place and also returned; Dictionary.Add throws if a pair is already present, so ports
        /// must not already hold these keys.
        /// </summary>
        internal Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> GetPortMappings(Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> ports, Dictionary<IIdentifiable, DiagramBaseNode> components, List<DiagramBasePort> portFilter = null)
        {
            foreach (KeyValuePair<IIdentifiable, DiagramBaseNode> component in components)
            {
                IIdentifiable owner = component.Key;
                DiagramBaseNode diagramNode = component.Value;
                // Only the ports directly under this node are taken (flag false).
                Dictionary<IPortPrototype, DiagramBasePort> portMappings = this.GetEntityToDiagramElementDictionary<IPortPrototype, DiagramBasePort>(this.GetDiagramElements<DiagramBasePort>(diagramNode, false));

                foreach (KeyValuePair<IPortPrototype, DiagramBasePort> portMapping in portMappings)
                {
                    IPortPrototype port = portMapping.Key;
                    DiagramBasePort portInDiagram = portMapping.Value;

                    // portFilter.Contains is a linear search, so each port costs one pass over the
                    // filter list.
                    if (portFilter == null || portFilter.Contains(portInDiagram))
                    {
                        ports.Add(new KeyValuePair<IIdentifiable, IPortPrototype>(owner, port), portInDiagram);
                    }
                }
            }

            // Delegation ports are queried at document level rather than under a node, because
            // they belong to the composition itself.
            Dictionary<IPortPrototype, DelegationPortInCompositionDiagram> delegationPortMappings = this.GetEntityToDiagramElementDictionary<IPortPrototype, DelegationPortInCompositionDiagram>(this.GetDiagramElements<DelegationPortInCompositionDiagram>(this, false));

            foreach (KeyValuePair<IPortPrototype, DelegationPortInCompositionDiagram> delegationPortMapping in delegationPortMappings)
            {
                IPortPrototype port = delegationPortMapping.Key;
                DiagramBasePort portInDiagram = delegationPortMapping.Value;

                if (portFilter == null || portFilter.Contains(portInDiagram))
                {
                    // If CompositionType is null, these keys have a null owner; the delegation
                    // update does nothing in that case anyway.
                    ports.Add(new KeyValuePair<IIdentifiable, IPortPrototype>(this.CompositionType, port), portInDiagram);
                }
            }

            return ports;
        }

        /// <summary>
        /// Removes each connection whose from or to port, cast to DiagramBasePort, is not in
        /// diagramBasePorts. A port of another type casts to null and therefore counts as missing.
        /// A null port list turns the check off entirely.
        /// </summary>
        private static void RemoveConnectionsWithMissingPorts(IEnumerable<ConnectionInDiagramBasics> connections, IEnumerable<DiagramBasePort> diagramBasePorts)
        {
            foreach (ConnectionInDiagramBasics connection in connections)
            {
                DiagramBasePort fromPortInCompositionDiagram = connection.FromPort as DiagramBasePort;
                DiagramBasePort toPortInCompositionDiagram = connection.ToPort as DiagramBasePort;

                if (diagramBasePorts != null)
                {
                    // One missing end is enough to remove the connection. Each test scans the
                    // whole port sequence, so there are two scans per connection.
                    if (!diagramBasePorts.Contains(fromPortInCompositionDiagram) || !diagramBasePorts.Contains(toPortInCompositionDiagram))
                    {
                        connection.RemoveFromDiagram();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a drawn port for every model port that the node's entity has but the node does not
        /// yet show. Existing ports are neither moved nor removed. Prototypes take their port list
        /// from their resolved type, and nodes for a type use that type's own ports.
        /// </summary>
        private void UpdateDiagramComponentPorts(Dictionary<IIdentifiable, DiagramBaseNode> components)
        {
            foreach (KeyValuePair<IIdentifiable, DiagramBaseNode> component in components)
            {
                IIdentifiable owner = component.Key;
                DiagramBaseNode diagramNode = component.Value;

                // Nodes whose reference is unresolved are skipped, because no port list is
                // available for them.
                if (!(diagramNode is IUnresolvableReference) || !((IUnresolvableReference)diagramNode).IsUnresolved)
                {
                    // Existing ports of this node, keyed by port entity, are used to test which
                    // model ports are already drawn.
                    Dictionary<IPortPrototype, DiagramBasePort> portMappings = this.GetEntityToDiagramElementDictionary<IPortPrototype, DiagramBasePort>(this.GetDiagramElements<DiagramBasePort>(diagramNode, false));

                    // Exactly one of these two casts applies, depending on what the node stands
                    // for; if neither applies, the node gets no ports here.
                    ISwComponentPrototype prototype = owner as ISwComponentPrototype;
                    ISwComponentType type = owner as ISwComponentType;

                    if (prototype != null)
                    {
                        // Both the reference value and CheckGet must succeed before the type's
                        // ports are read, so a prototype with an unresolved type gets no new
                        // ports.
                        if (prototype.TypeTref.Value != null && prototype.TypeTref.CheckGet())
                        {
                            foreach (IPortPrototype port in prototype.TypeTref.Value.Ports)
                            {
                                if (!portMappings.ContainsKey(port))
                                {
                                    // Each new port is given PointF.Empty as its position and
                                    // diagramNode as its parent node.
                                    AssemblyPortInCompositionDiagram.CreateNew(port, this, PointF.Empty, diagramNode);
                                }
                            }
                        }
                    }
                    else if (type != null)
                    {
                        // The node stands for a component type rather than a prototype, so the
                        // type's own ports are used.
                        foreach (IPortPrototype port in type.Ports)
                        {
                            if (!portMappings.ContainsKey(port))
                            {
                                AssemblyPortInCompositionDiagram.CreateNew(port, this, PointF.Empty, diagramNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles each delegation connector of the composition. A connector that has both
        /// references set and no drawn connection is drawn between the delegation port keyed
        /// (composition, outer port) and the node port keyed (inner context component, inner port).
        /// An already drawn connector is removed when its context component or either port no
        /// longer resolves. A connector with either reference unset also loses its drawn
        /// connection.
        /// </summary>
        private void UpdateDiagramDelegationConnections(Dictionary<ISwConnector, ConnectionInDiagramBasics> connections, Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> ports)
        {
            if (this.CompositionType != null)
            {
                foreach (ISwConnector connection in this.CompositionType.Connectors)
                {
                    // Assembly connectors are skipped here; UpdateDiagramAssemblyConnections
                    // handles them.
                    if (connection is IDelegationSwConnector)
                    {
                        IDelegationSwConnector delegationConnector = (IDelegationSwConnector)connection;

                        // Both the inner instance reference and the outer port reference must be
                        // set; otherwise the final else branch removes any drawn connection.
                        if (delegationConnector.InnerPortIref.Value != null && delegationConnector.OuterPortRef.Value != null)
                        {
                            // Only connectors that are not yet drawn are built here; drawn ones go
                            // to the else branch, which only checks that their references still
                            // resolve.
                            if (!connections.ContainsKey(delegationConnector))
                            {
                                IPortPrototype innerPort;
                                ISwComponentPrototype innerComponent;

                                // The inner reference is either a provided-port or a required-port
                                // instance reference. Anything that is not the provided kind is
                                // cast to the required kind.
                                if (delegationConnector.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                                {
                                    innerPort = ((IPPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).TargetPPortRef.Value;
                                    innerComponent = ((IPPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).ContextComponentRef.Value;
                                }
                                else
                                {
                                    innerPort = ((IRPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).TargetRPortRef.Value;
                                    innerComponent = ((IRPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).ContextComponentRef.Value;
                                }

                                IPortPrototype outerPort = delegationConnector.OuterPortRef.Value;
                                // The composition owns the outer port, so it forms the owner half
                                // of the delegation port's key, matching how GetPortMappings keys
                                // delegation ports.
                                IIdentifiable innerOwner = this.composition;

                                // pairInner is the delegation port's key (composition, outer
                                // port); pairOuter is the nested component's port key (inner
                                // component, inner port).
                                KeyValuePair<IIdentifiable, IPortPrototype> pairInner = new KeyValuePair<IIdentifiable, IPortPrototype>(innerOwner, outerPort);
                                KeyValuePair<IIdentifiable, IPortPrototype> pairOuter = new KeyValuePair<IIdentifiable, IPortPrototype>(innerComponent, innerPort);

                                // If either end is not drawn yet, for example because the
                                // component is not in the diagram, nothing is created; a later
                                // update tries again.
                                if (ports.ContainsKey(pairInner) && ports.ContainsKey(pairOuter))
                                {
                                    // The kinds must match: the first end must be a delegation
                                    // port and the second a port on a node, or nothing is drawn.
                                    DelegationPortInCompositionDiagram portInDiagram1 = ports[pairInner] as DelegationPortInCompositionDiagram;
                                    AssemblyPortInCompositionDiagram portInDiagram2 = ports[pairOuter] as AssemblyPortInCompositionDiagram;

                                    if (portInDiagram1 != null && portInDiagram2 != null)
                                    {
                                        if (!connections.ContainsKey(delegationConnector))
                                        {
                                            // Draws the connection from the delegation port to the
                                            // inner component's port.
                                            ConnectionInCompositionDiagram.CreateNew(delegationConnector, portInDiagram1, portInDiagram2, this);
                                        }
                                        else
                                        {
                                            ConnectionInCompositionDiagram connectionInDiagram = connections[delegationConnector] as ConnectionInCompositionDiagram;

                                            if (connectionInDiagram != null)
                                            {
                                                SetConnectionPorts(portInDiagram1, portInDiagram2, connectionInDiagram);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For a connector that is already drawn, the three values read
                                // below are only tested for null.
                                IPortPrototype innerPort = delegationConnector.OuterPortRef.Value;

                                IPortPrototype outerPort;
                                ISwComponentPrototype outerComponent;

                                if (delegationConnector.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                                {
                                    outerPort = ((IPPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).TargetPPortRef.Value;
                                    outerComponent = ((IPPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).ContextComponentRef.Value;
                                }
                                else
                                {
                                    outerPort = ((IRPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).TargetRPortRef.Value;
                                    outerComponent = ((IRPortInCompositionInstanceRef)delegationConnector.InnerPortIref.Value).ContextComponentRef.Value;
                                }

                                // If the context component or either port no longer resolves, the
                                // drawn connection is removed. If all three resolve, the existing
                                // connection is left as it is, ports included.
                                if (outerComponent == null || innerPort == null || outerPort == null)
                                {
                                    ConnectionInDiagramBasics connectionInDiagram;

                                    if (connections.TryGetValue(delegationConnector, out connectionInDiagram))
                                    {
                                        connectionInDiagram.RemoveFromDiagram();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The connector's inner or outer reference is unset, so its drawn
                            // connection, if any, is removed.
                            ConnectionInDiagramBasics connectionInDiagram;

                            if (connections.TryGetValue(delegationConnector, out connectionInDiagram))
                            {
                                connectionInDiagram.RemoveFromDiagram();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles assembly connectors the same way. When both instance references and their
        /// context components are set and both target ports resolve, a connection is drawn between
        /// the ports keyed (provider component, provider port) and (requester component, requester
        /// port), or an existing one is re-linked and restyled. An unset reference or context
        /// removes the drawn connection. An unresolved target port leaves everything as it is.
        /// </summary>
        private void UpdateDiagramAssemblyConnections(Dictionary<ISwConnector, ConnectionInDiagramBasics> connections, Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> ports)
        {
            if (this.CompositionType != null)
            {
                foreach (ISwConnector connection in this.CompositionType.Connectors)
                {
                    if (connection is IAssemblySwConnector)
                    {
                        IAssemblySwConnector assemblyConnector = (IAssemblySwConnector)connection;

                        if (assemblyConnector.ProviderIref.Value != null && assemblyConnector.RequesterIref.Value != null)
                        {
                            // Both context components must be set; otherwise the else branch
                            // removes the drawn connection.
                            if (assemblyConnector.ProviderIref.Value.ContextComponentRef.Value != null && assemblyConnector.RequesterIref.Value.ContextComponentRef.Value != null)
                            {
                                IPortPrototype providerPort = assemblyConnector.ProviderIref.Value.TargetPPortRef.Value;
                                IPortPrototype requesterPort = assemblyConnector.RequesterIref.Value.TargetRPortRef.Value;

                                // If a target port no longer resolves, nothing is created and
                                // nothing is removed.
                                if (providerPort != null && requesterPort != null)
                                {
                                    ISwComponentPrototype providerComponent = assemblyConnector.ProviderIref.Value.ContextComponentRef.Value;
                                    ISwComponentPrototype requesterComponent = assemblyConnector.RequesterIref.Value.ContextComponentRef.Value;

                                    // Example: provider prototype P1 offering port A and requester
                                    // prototype P2 needing port B look up (P1,A) and (P2,B), the
                                    // same keys GetPortMappings built for the ports of those two
                                    // nodes.
                                    KeyValuePair<IIdentifiable, IPortPrototype> pairProvider = new KeyValuePair<IIdentifiable, IPortPrototype>(providerComponent, providerPort);
                                    KeyValuePair<IIdentifiable, IPortPrototype> pairRequester = new KeyValuePair<IIdentifiable, IPortPrototype>(requesterComponent, requesterPort);

                                    if (ports.ContainsKey(pairProvider) && ports.ContainsKey(pairRequester))
                                    {
                                        AssemblyPortInCompositionDiagram portInDiagram1 = ports[pairProvider] as AssemblyPortInCompositionDiagram;
                                        AssemblyPortInCompositionDiagram portInDiagram2 = ports[pairRequester] as AssemblyPortInCompositionDiagram;

                                        // Both ends must be ports on nodes; a delegation port
                                        // found under either key is not connected here.
                                        if (portInDiagram1 != null && portInDiagram2 != null)
                                        {
                                            if (!connections.ContainsKey(assemblyConnector))
                                            {
                                                // Creates the connection from the provider's port to
                                                // the requester's port.
                                                ConnectionInCompositionDiagram.CreateNew(assemblyConnector, portInDiagram1, portInDiagram2, this);
                                            }
                                            else
                                            {
                                                ConnectionInCompositionDiagram connectionInDiagram = connections[assemblyConnector] as ConnectionInCompositionDiagram;

                                                if (connectionInDiagram != null)
                                                {
                                                    SetConnectionPorts(portInDiagram1, portInDiagram2, connectionInDiagram);
                                                    // Runs on every update for each drawn assembly
                                                    // connection, whether or not SetConnectionPorts
                                                    // changed anything.
                                                    connectionInDiagram.SetLineStyle();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ConnectionInDiagramBasics connectionInDiagram;

                                if (connections.TryGetValue(assemblyConnector, out connectionInDiagram))
                                {
                                    connectionInDiagram.RemoveFromDiagram();
                                }
                            }
                        }
                        else
                        {
                            ConnectionInDiagramBasics connectionInDiagram;

                            if (connections.TryGetValue(assemblyConnector, out connectionInDiagram))
                            {
                                connectionInDiagram.RemoveFromDiagram();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-links a drawn connection only if it joins neither port1 to port2 nor port2 to port1.
        /// Example: with port1 = A and port2 = B, a connection From=B, To=A is accepted as it is,
        /// while From=A, To=C is reset to From=A, To=B.
        /// </summary>
        private static void SetConnectionPorts(AssemblyPortInCompositionDiagram portInDiagram1, AssemblyPortInCompositionDiagram portInDiagram2, ConnectionInCompositionDiagram connectionInDiagram)
        {
            if (connectionInDiagram.FromPort != portInDiagram1 || connectionInDiagram.ToPort != portInDiagram2)
            {
                // this condition needed because the case of assemblyconnection is select from profile info the diagram first port set, direction in connection metadata would not be evaluated
                if (connectionInDiagram.FromPort != portInDiagram2 || connectionInDiagram.ToPort != portInDiagram1)
                {
                    // Important: This is extremely costly! Only do it if needed!
                    connectionInDiagram.FromPort = portInDiagram1;
                    // From is assigned before To, and both are assigned together so the connection
                    // never ends up half re-linked after this method.
                    connectionInDiagram.ToPort = portInDiagram2;
                }
            }
        }

        /// <summary>
        /// Applies the same test as the other overload, with a delegation port as the first end; a
        /// connection drawn in the reverse direction is also left unchanged.
        /// </summary>
        private static void SetConnectionPorts(DelegationPortInCompositionDiagram portInDiagram1, AssemblyPortInCompositionDiagram portInDiagram2, ConnectionInCompositionDiagram connectionInDiagram)
        {
            if (connectionInDiagram.FromPort != portInDiagram1 || connectionInDiagram.ToPort != portInDiagram2)
            {
                // this condition needed because the case of assemblyconnection is select from profile info the diagram first port set, direction in connection metadata would not be evalated
                if (connectionInDiagram.FromPort != portInDiagram2 || connectionInDiagram.ToPort != portInDiagram1)
                {
                    // Important: This is extremely costly! Only do it if needed!
                    connectionInDiagram.FromPort = portInDiagram1;
                    connectionInDiagram.ToPort = portInDiagram2;
                }
            }
        }

        /// <summary>
        /// Get the prime entity of the diagram
        /// </summary>
        protected override object InitEntityReferenceOwner
        {
            // Returns the owning composition, or null. GetElementsFromXml passes it to
            // InitElementsAfterImport for pasted elements.
            get { return this.composition; }
        }

        /// <summary>
        /// Create the bounded entity for node, port, connection and generally iniatialize the reader and writer.
        /// </summary>
        /// <param name="rw">The xml writer and reader.</param>
        protected override void InitReaderWriter(GoXmlReaderWriterBase rw)
        {
            // Registers bindings into whichever reader or writer is passed in: first for this
            // document type, then for each element type that can appear in the XML. The two
            // properties below call this once each, when their shared instance is created.
            DiagramBaseDocument.InitBindingTransformer<CompositionDiagramDocument>(rw);

            // init model nodebs
            DiagramBaseNode.InitBindingTransformer<AtomicSoftwareComponentInCompositionDiagram>(rw);
            DiagramBaseNode.InitBindingTransformer<CalibrationComponentInCompositionDiagram>(rw);
            DiagramBaseNode.InitBindingTransformer<CompositionInCompositionDiagram>(rw);
            DiagramBaseNode.InitBindingTransformer<ConnectionInCompositionDiagram>(rw);

            // init model ports
            DiagramBasePort.InitBindingTransformer<AssemblyPortInCompositionDiagram>(rw);
            DiagramBasePort.InitBindingTransformer<DelegationPortInCompositionDiagram>(rw);

            // init model connections
            ConnectionInDiagramBasics.InitBindingTransformer<ConnectionInCompositionDiagram>(rw);

            // init model free figus
            Boundary.InitBindingTransformer(rw);

            // init model free text
            TextNodeText.InitBindingTransformer(rw);
            NoticeTextNodeFigure.InitBindingTransformer(rw);
            NoticeTextNode.InitBindingTransformer(rw);
            FreeTextFigure.InitBindingTransformer(rw);
            FreeTextNode.InitBindingTransformer(rw);

            // init diagram info notice
            DiagramInfoNotice.InitBindingTransformer(rw);
        }

        /// <summary>
        /// Get the xml document writer.
        /// </summary>
        protected override GoXmlWriter DiagramXmlWriter
        {
            get
            {
                // The writer is static, so the first access from any instance creates and
                // configures it, and every composition-diagram document then reuses it.
                if (CompositionDiagramDocument.diagramXmlWriter == null)
                {
                    CompositionDiagramDocument.diagramXmlWriter = new GoXmlWriter();
                    // Bindings are registered exactly once here, before the writer is first used.
                    this.InitReaderWriter(CompositionDiagramDocument.diagramXmlWriter);
                    // Makes Generate write all nodes before any links, so a reader meets the ports
                    // a link refers to before the link itself.
                    CompositionDiagramDocument.diagramXmlWriter.NodesGeneratedFirst = true;
                }

                return CompositionDiagramDocument.diagramXmlWriter;
            }
        }

        /// <summary>
        /// Get the xml document reader.
        /// </summary>
        protected override GoXmlReader DiagramXmlReader
        {
            get
            {
                // Uses the same lazy static pattern as the writer: one reader shared by every
                // instance, configured on first access.
                if (CompositionDiagramDocument.diagramXmlReader == null)
                {
                    CompositionDiagramDocument.diagramXmlReader = new GoXmlReader();
                    this.InitReaderWriter(CompositionDiagramDocument.diagramXmlReader);
                    CompositionDiagramDocument.diagramXmlReader.UseDOM = false;
                }

                return CompositionDiagramDocument.diagramXmlReader;
            }
        }

        /// <summary>
        /// Gets all items from the specified xml document and adds them to the document.
        /// </summary>
        /// <param name="xmlDocument"> the XMl document</param>
        /// <param name="sourceOwnercompositionGuid">The Guid of the owner composition where the elements were copied from</param>
        internal void GetElementsFromXml(XmlDocument xmlDocument,Guid sourceOwnercompositionGuid)
        {
            // A null document is ignored entirely, including the final UpdateDiagram.
            if (xmlDocument != null)
            {
                // Elements are first read into a separate document built with the parameterless
                // constructor, so nothing reaches this diagram until the branch below decides what
                // to do with it.
                CompositionDiagramDocument result = new CompositionDiagramDocument();

                // The reader is shared and static, so RootObject points at the temporary document
                // only for this one read.
                this.DiagramXmlReader.RootObject = result;
                this.DiagramXmlReader.Consume(xmlDocument);
                // Clearing the reader's shared and delayed state after each read keeps objects
                // from this paste from carrying over into the next use of the shared reader.
                this.DiagramXmlReader.ClearAllShareds();
                this.DiagramXmlReader.ClearAllDelayeds();
                this.DiagramXmlReader.RootObject = null; // avoid memory leaks

                // Check if the elements are for this diagram
                if (sourceOwnercompositionGuid == CompositionType.SdId)
                {
                    // This branch runs when the elements were copied from this same composition:
                    // the pasted elements are taken over as they are. Updates are held back while
                    // elements are removed and added; the UpdateDiagram call at the end of the
                    // method runs after this scope has closed.
                    using (SuspendUpdateDiagramHelper suspendUpdateDiagramHelper = new SuspendUpdateDiagramHelper(this, false))
                    {
                        List<IDiagramElement> newElements = new List<IDiagramElement>();
                        

                        // remove all existing elements
                        foreach (GoObject goObject in result)
                        {
                             // Objects that are not diagram elements are neither added nor
                             // selected.
                             IDiagramElement diagramElement = goObject as IDiagramElement;

                           if (diagramElement != null)
                           {
                              newElements.Add(diagramElement);

                              // An existing element for the same entity id is removed, so the
                              // pasted element replaces it instead of showing the entity twice.
                              IDiagramElement existingElement = GetDiagramElements<IDiagramElement>(this, false, diagramElement.EntityId);
                              if (existingElement != null)
                              {
                                  existingElement.RemoveFromDiagram();
                              }
                         }
                      }

                        // The lists of new items to init
                        result.Clear();
                        // result has just been cleared, so the elements now belong only to this
                        // document.
                        foreach (IDiagramElement newItem in newElements)
                        {
                            this.Add((GoObject)newItem);
                        }

                        // Passes this document's composition as the owner for the imported
                        // elements.
                        this.InitElementsAfterImport(newElements, InitEntityReferenceOwner);

                        // finally select everything
                        foreach (IDiagramElement newItem in newElements)
                        {
                            // Every pasted element ends up selected in the view.
                            this.DiagramView.Selection.Add(newItem as GoObject);
                        }
                    }
                }
                else
                {
                    // create a copy of the entities for each composition diagram element
                    // not in the new or external node list
                    // Externals and newNodes are removed from the diagram
                    List<GoObject> newItems = new List<GoObject>();
                    // This branch runs when the elements came from another composition. Each
                    // pasted node or delegation port gets a copied entity in this composition and
                    // a freshly built diagram element; free figures are rebuilt afterwards, and
                    // connectors are copied last.
                    List<IDiagramElement> newNodes = new List<IDiagramElement>();
                    // Maps a copied entity's old id to the drawn element that now stands for it
                    // here: either the removed existing element or the newly created copy. Later
                    // steps use it to attach notices and to rebuild connectors. Dictionary.Add
                    // throws if the same old id is recorded twice.
                    Dictionary<Guid, IDiagramElementWithEntity> mapOldIDsToEntities = new Dictionary<Guid, IDiagramElementWithEntity>();
                    foreach (GoObject goObject in result)
                    {
                        IDiagramElement diagramElement = goObject as IDiagramElement;

                        if (diagramElement != null)
                        {
                            // An existing element for the same entity id is removed before any
                            // copy is made.
                            IDiagramElement existingElement = GetDiagramElements<IDiagramElement>(this, false, diagramElement.EntityId);
                            if (existingElement != null)
                            {
                                // Delete the existing element
                                existingElement.RemoveFromDiagram();
                                if (existingElement is IDiagramElementWithEntity)
                                {
                                    // The removed element is recorded under the pasted element's
                                    // entity id.
                                    mapOldIDsToEntities.Add(new Guid(diagramElement.EntityId), (IDiagramElementWithEntity)existingElement);
                                }
                            }
                            // Fetches the clipboard map from copied entity ids to model entities;
                            // it is read again for each pasted element.
                            var entityToEntityMaps = ((CompositionDiagramView)this.DiagramView).DiagramManagerPart.RpProjectManager.GetClipboardData();

                            // create a node copy
                            if (diagramElement is DiagramBaseNode)
                            {
                                // The node's legacy entity id must be a key of the clipboard map,
                                // and the entity it maps to must be a component prototype;
                                // otherwise the lookup or the cast throws.
                                var protoSource = (ISwComponentPrototype)entityToEntityMaps[new Guid(diagramElement.GetLegacyEnitityId())];


                                // only copy prototypes whose type reference can be resolved
                                if (protoSource.TypeTref.CheckGet())
                                {
                                    // A new prototype needs to be created
                                    var proto = ((CompositionDiagramView)this.DiagramView).CompositionSwComponentType.AddSwComponentPrototypeCopy(protoSource);


                                    // A copy of the prototype was just added to the view's
                                    // composition type; this creates a new diagram node for that
                                    // copy. The pasted node serves only as the source of size,
                                    // colours, label settings and position.
                                    KeyValuePair<IIdentifiable, object> newElement =
                                       ((CompositionDiagramView)this.DiagramView).AddDiagramElementFromExistingEntity(proto, null);

                                    ((DiagramBaseNode)newElement.Value).Figure.Height = ((DiagramBaseNode)diagramElement).Figure.Height;
                                    ((DiagramBaseNode)newElement.Value).Figure.Width = ((DiagramBaseNode)diagramElement).Figure.Width;
                                    ((DiagramBaseNode)newElement.Value).Figure.Brush = ((DiagramBaseNode)diagramElement).Figure.Brush;
                                    ((DiagramBaseNode)newElement.Value).Figure.BrushStyle = ((DiagramBaseNode)diagramElement).Figure.BrushStyle;
                                    ((DiagramBaseNode)newElement.Value).Figure.BrushForeColor = ((DiagramBaseNode)diagramElement).Figure.BrushForeColor;
                                    ((DiagramBaseNode)newElement.Value).Figure.Pen = ((DiagramBaseNode)diagramElement).Figure.Pen;
                                    ((DiagramBaseNode)newElement.Value).Figure.PenColor = ((DiagramBaseNode)diagramElement).Figure.PenColor;
                                    ((DiagramBaseNode)newElement.Value).Figure.PenWidth = ((DiagramBaseNode)diagramElement).Figure.PenWidth;
                                    ((DiagramBaseNode)newElement.Value).LabelAlignment = ((DiagramBaseNode)diagramElement).LabelAlignment;
                                    ((DiagramBaseNode)newElement.Value).ShowLabel = ((DiagramBaseNode)diagramElement).ShowLabel;
                                    ((DiagramBaseNode)newElement.Value).ShowCategory = ((DiagramBaseNode)diagramElement).ShowCategory;
                                    ((GoObject)((DiagramBaseNode)newElement.Value)).Position = ((DiagramBaseNode)diagramElement).Figure.Location;

                                    // Text formatting is copied only when both the pasted node and
                                    // the new node have a text part.
                                    if (((DiagramBaseNode)diagramElement).NodeText != null && ((DiagramBaseNode)newElement.Value).NodeText != null)
                                    {
                                        ((DiagramBaseNode)newElement.Value).NodeText.Font = ((DiagramBaseNode)diagramElement).NodeText.Font;
                                        ((DiagramBaseNode)newElement.Value).NodeText.FontSize = ((DiagramBaseNode)diagramElement).NodeText.FontSize;
                                        ((DiagramBaseNode)newElement.Value).NodeText.TextColor = ((DiagramBaseNode)diagramElement).NodeText.TextColor;
                                    }

                                    // Save the old ID in order to keep connections alive
                                    mapOldIDsToEntities.Add(new Guid(diagramElement.GetLegacyEnitityId()), (IDiagramElementWithEntity)newElement.Value);
                                    // add to selection list
                                    newItems.Add(newElement.Value as GoObject);

                                    // Fix ports
                                    // Port Location? Set manually
                                    GoNodePortEnumerator portEnum = ((DiagramBaseNode)newElement.Value).Ports;

                                    // The new node's ports come from the copied prototype's type.
                                    // Each one takes position, colours and label visibility from
                                    // the pasted port with the same entity id.
                                    foreach (DiagramBasePort port in portEnum)
                                    {
                                        // find the same port in the copied element
                                        // and take over its position
                                        var ports = ((DiagramBaseNode)diagramElement).Ports.OfType<DiagramBasePort>();
                                        // FirstOrDefault returns null when no pasted port matches;
                                        // that port then keeps its defaults.
                                        var newPort =
                                          ports.Where(x => port.EntityId == x.EntityId).FirstOrDefault();

                                        if (newPort != null)
                                        {
                                            port.SetPosition(newPort.GetLegacyInitialPosition());

                                            port.Label.RotatedText.TextColor = newPort.GetLegacyTextColor();
                                            // The figure's pen takes the same legacy text colour
                                            // as the label; no separate figure colour is read from
                                            // the pasted port.
                                            port.Figure.PenColor = newPort.GetLegacyTextColor();
                                            
                                            port.ShowLabel = newPort.ShowLabel;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // create a port copy
                                if (diagramElement is DiagramBasePort && diagramElement is DelegationPortInCompositionDiagram && entityToEntityMaps[new Guid(diagramElement.GetLegacyEnitityId())] is IPortPrototype)
                                {
                                    // Only delegation ports whose clipboard entity is a port
                                    // prototype are copied. The port prototype is copied onto the
                                    // view's composition type, and a new delegation port is drawn
                                    // for the copy.
                                    IPortPrototype portSource = (IPortPrototype)entityToEntityMaps[new Guid(diagramElement.GetLegacyEnitityId())];
                                    IPortPrototype portPrototype = ((ISwComponentType)((CompositionDiagramView)this.DiagramView).CompositionSwComponentType).AddPortPrototypeCopy(portSource);

                                    KeyValuePair<IIdentifiable, object> newPort =
                                        ((CompositionDiagramView)this.DiagramView).AddDiagramElementFromExistingEntity(portPrototype, null);

                                    ((DiagramBasePort)newPort.Value).SetPosition(((DelegationPortInCompositionDiagram)diagramElement).GetLegacyInitialPosition());

                                    ((DiagramBasePort)newPort.Value).Label.RotatedText.TextColor = ((DelegationPortInCompositionDiagram)diagramElement).GetLegacyTextColor();
                                    ((DiagramBasePort)newPort.Value).Figure.PenColor = ((DelegationPortInCompositionDiagram)diagramElement).GetLegacyTextColor();

                                    ((DiagramBasePort)newPort.Value).ShowLabel = ((DelegationPortInCompositionDiagram)diagramElement).ShowLabel;

                                    // The label's visibility is copied only when the pasted port
                                    // has a label.
                                    if (((DelegationPortInCompositionDiagram)diagramElement).Label != null)
                                    {
                                        ((DiagramBasePort)newPort.Value).Label.Visible = ((DelegationPortInCompositionDiagram)diagramElement).Label.Visible;
                                    }
                                    
                                    // Save the old ID in order to keep connections alive
                                    mapOldIDsToEntities.Add(new Guid(diagramElement.GetLegacyEnitityId()), (IDiagramElementWithEntity)newPort.Value);
                                }
                            }
                        }
                    }
                    // Brings the diagram up to date with the copied prototypes and ports before
                    // the free figures below are rebuilt and attached to them.
                    this.Init();
                    this.DiagramView.Doc.UpdateDiagram();
                    this.DiagramView.Update();
                    this.DiagramView.UpdateView();
                    // Fix the element that were copied from another diagram and are external
                    foreach (GoObject goObject in result)
                    {
                        // This second pass over the same pasted elements rebuilds boundaries, free
                        // text, notices and the diagram info notice as new figures instead of
                        // moving the pasted ones over.
                        if (!newNodes.Contains(goObject as IDiagramElement))
                        {
                            IDiagramElement diagramElement = goObject as IDiagramElement;

                            if (diagramElement != null)
                            {
                                // create a new Boundary
                                if (diagramElement is Boundary)
                                {
                                    Boundary boundary = diagramElement as Boundary;
                                    // A new boundary is created at the pasted location with the
                                    // pasted caption, then takes over the pasted style and size.
                                    Boundary boundaryItem =
                                        (Boundary)((CompositionDiagramView)this.DiagramView).AddNewBoundary(
                                           boundary.Figure.Location, boundary.Caption.Text);

                                    boundaryItem.Figure.BorderStyle = boundary.Figure.BorderStyle;
                                    boundaryItem.Figure.BrushStyle = boundary.Figure.BrushStyle;
                                    boundaryItem.Figure.BrushForeColor = boundary.Figure.BrushForeColor;
                                    boundaryItem.Figure.Brush = boundary.Figure.Brush;

                                    // Don't use the caption colour, because the new ctor might set the colour from the app settings
                                    boundaryItem.Caption.Font = new Font(
                                            ((Boundary)diagramElement).Caption.FamilyName,
                                            ((Boundary)diagramElement).Caption.FontSize,
                                            ((Boundary)diagramElement).Caption.GetLegacyFontStyle());
                                    // The font is rebuilt from the family name, size and legacy
                                    // style, and the style is also set on its own.
                                    boundaryItem.Caption.FontStyle = ((Boundary)diagramElement).Caption.GetLegacyFontStyle();
                                    boundaryItem.Caption.TextColor = ((Boundary)diagramElement).Caption.TextColor;

                                    boundaryItem.Figure.Width = boundary.Figure.Width;
                                    boundaryItem.Figure.Height = boundary.Figure.Height;
                                    boundaryItem.Figure.Pen = boundary.Figure.Pen;

                                    // The rebuilt boundary is initialized in the same way as an
                                    // imported element and then joins the selection.
                                    boundaryItem.InitAfterImport();
                                    newItems.Add(boundaryItem);
                                }

                                // update the Guid of the Free Text
                                if (diagramElement is FreeTextNode)
                                {
                                    FreeTextNode item = diagramElement as FreeTextNode;

                                    // Free text is handled the same way: a new node at the pasted
                                    // location with the pasted text, then pen, brush, font and
                                    // size are copied over.
                                    FreeTextNode newItem =
                                        (FreeTextNode)this.DiagramView.AddNewFreeTextNode(
                                           item.TextNodeFigure.Location, item.Text);

                                    newItem.TextNodeFigure.PenColor = item.TextNodeFigure.PenColor;
                                    newItem.TextNodeFigure.PenWidth = item.TextNodeFigure.PenWidth;
                                    newItem.TextNodeFigure.BrushStyle = item.TextNodeFigure.BrushStyle;
                                    newItem.TextNodeFigure.BrushColor = item.TextNodeFigure.BrushColor;
                                    newItem.TextNodeFigure.Brush = item.TextNodeFigure.Brush;

                                    // Don't use the label colour, because the new ctor might set the colour from the app settings
                                    newItem.TextNodeText.Font
                                      = new Font(
                                            item.TextNodeText.FamilyName,
                                            item.TextNodeText.FontSize,
                                            item.TextNodeText.GetLegacyFontStyle());
                                    newItem.TextNodeText.FontSize = item.TextNodeText.FontSize;
                                    newItem.TextNodeText.FontStyle = item.TextNodeText.FontStyle;
                                    newItem.TextNodeText.TextColor = item.TextNodeText.TextColor;

                                    newItem.TextNodeFigure.Width = item.TextNodeFigure.Width;
                                    newItem.TextNodeFigure.Height = item.TextNodeFigure.Height;

                                    newItems.Add(newItem);
                                }

                                // update the Guid of the Notice
                                if (diagramElement is NoticeTextNode)
                                {
                                    // A notice bound to an element must be bound to that element's
                                    // counterpart here. If the target's old id is in
                                    // mapOldIDsToEntities, the notice goes on the mapped node or
                                    // port. If the target's legacy id is empty, it becomes a
                                    // diagram-level notice. Otherwise the document's ports are
                                    // searched for one with the same entity id.
                                    NoticeTextNode newItem = null;
                                    NoticeTextNode item = (NoticeTextNode)diagramElement;

                                    // A notice bound to no element becomes a diagram-level notice
                                    // at its pasted location (the else branch).
                                    if (item.DiagramElement != null)
                                    {
                                        if (mapOldIDsToEntities.ContainsKey(new Guid(item.DiagramElement.GetLegacyEnitityId())))
                                        {
                                            DiagramBaseNode diagramNode =
                                                mapOldIDsToEntities[new Guid(item.DiagramElement.GetLegacyEnitityId())] as DiagramBaseNode;
                                            DiagramBasePort diagramPort =
                                                mapOldIDsToEntities[new Guid(item.DiagramElement.GetLegacyEnitityId())] as DiagramBasePort;

                                            // Node notices keep their pasted location; port
                                            // notices are created from the text alone.
                                            if (diagramNode != null)
                                            {
                                                // Create a new Notice for diagram node
                                                newItem = (NoticeTextNode)diagramNode.AddNewNoticeTextNode(item.TextNodeFigure.Location, item.Text);
                                            }
                                            else if (diagramPort != null)
                                            {
                                                // Create a new Notice for diagram port
                                                newItem = (NoticeTextNode)diagramPort.AddNewNoticeTextNode(item.Text);
                                            }
                                        }
                                        else if (item.DiagramElement.GetLegacyEnitityId() == string.Empty)
                                        {
                                            // Create a new Notice for diagram object
                                            newItem = (NoticeTextNode)this.DiagramView.AddNewNoticeTextNode(item.TextNodeFigure.Location, item.Text);
                                        }
                                        else
                                        {
                                            // Walks the ports returned with the flag set to true,
                                            // looking for one whose entity id equals the notice
                                            // target's legacy id.
                                            foreach (DiagramBasePort diagramPort in
                                                this.DiagramView.Doc.GetDiagramElements<DiagramBasePort>(this, true))
                                            {
                                                // Find the port
                                                if (diagramPort.EntityId == item.DiagramElement.GetLegacyEnitityId())
                                                {
                                                    // Need to check, since name would be same for a node in same diagram
                                                    String parentNodeId = mapOldIDsToEntities[new Guid(((DiagramBaseNode)((DiagramBasePort)item.DiagramElement).ParentNode).GetLegacyEnitityId())].EntityId;

                                                    // The same port entity appears on every node of that
                                                    // type, so the pasted port's parent node is looked
                                                    // up in mapOldIDsToEntities, which throws if its old
                                                    // id was not recorded. Only the port whose parent
                                                    // prototype has that mapped id gets the notice.
                                                    // Example: P1 and P2 both show port A; a notice on A
                                                    // of P2 goes only to the A whose parent prototype id
                                                    // equals the id recorded for P2.
                                                    if (((IPrototypeable)diagramPort.ParentNode).Prototype.SdId == new Guid(parentNodeId))
                                                    {
                                                        // Create a new Notice diagram port
                                                        newItem = (NoticeTextNode)diagramPort.AddNewNoticeTextNode(item.Text);

                                                    }

                                                }

                                            }

                                        }
                                    }
                                    else
                                    {
                                        // Create a new Notice for diagram object
                                        newItem = (NoticeTextNode)this.DiagramView.AddNewNoticeTextNode(item.TextNodeFigure.Location, item.Text);
                                    }

                                    // Set the colour, because the new ctor might set the colour from the app settings
                                    if (newItem != null)
                                    {
                                        // Appearance is copied only when a notice was created; a
                                        // notice whose target was not found is dropped.
                                        newItem.TextNodeFigure.PenColor = item.TextNodeFigure.PenColor;
                                        newItem.TextNodeFigure.PenWidth = item.TextNodeFigure.PenWidth;
                                        newItem.TextNodeFigure.BrushStyle = item.TextNodeFigure.BrushStyle;
                                        newItem.TextNodeFigure.BrushColor = item.TextNodeFigure.BrushColor;

                                        // Don't use the label colour, because the new ctor might set the colour from the app settings
                                        newItem.TextNodeText.Font
                                          = new Font(
                                                item.TextNodeText.FamilyName,
                                                item.TextNodeText.FontSize,
                                                item.TextNodeText.GetLegacyFontStyle());
                                        newItem.TextNodeText.FontSize = item.TextNodeText.FontSize;
                                        newItem.TextNodeText.FontStyle = item.TextNodeText.FontStyle;
                                        newItem.TextNodeText.TextColor = item.TextNodeText.TextColor;

                                        newItem.TextNodeFigure.Width = item.TextNodeFigure.Width;
                                        newItem.TextNodeFigure.Height = item.TextNodeFigure.Height;

                                        newItems.Add(newItem);
                                    }
                                }

                                // update the DiagramInfoNotice
                                if (diagramElement is DiagramInfoNotice)
                                {
                                    // The diagram holds at most one info notice: a new one is
                                    // added at the pasted location only if none exists, otherwise
                                    // the pasted one is discarded.
                                    if (this.GetDiagramNotice() == null)
                                    {
                                        ((CompositionDiagramView)this.DiagramView).AddNewDiagramNotice(((GoObject)diagramElement).Location);
                                    }
                                }
                            }
                        }
                    }

                    // The temporary document is emptied once all of its elements have been
                    // handled.
                    result.Clear();

                    // The lists of new items to init
                    foreach (IDiagramElement newItem in newNodes)
                    {
                        this.Add((GoObject)newItem);
                        newItems.Add((GoObject)newItem);
                    }

                    // Passes this document's composition as the owner when initializing the listed
                    // elements.
                    this.InitElementsAfterImport(newNodes, this.InitEntityReferenceOwner);

                    var entitiesCopied = ((CompositionDiagramView)this.DiagramView).DiagramManagerPart.RpProjectManager.GetClipboardData();
                    // Connectors among the clipboard entities are rebuilt in this composition
                    // between the copied prototypes and ports, using mapOldIDsToEntities to go
                    // from each original component or port to its pasted counterpart.
                    foreach (var connectionSource in entitiesCopied.Values)
                    {
                        if (connectionSource is IDelegationSwConnector)
                        {
                            var connection = connectionSource as IDelegationSwConnector;

                            IPortPrototype innerPort = null;
                            IPortPrototype outerPort;
                            ISwComponentPrototype innerComponent;

                            // The outer port and the inner context component are read the same way
                            // for both kinds of instance reference; only the cast differs.
                            if (connection.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                            {
                                outerPort = connection.OuterPortRef.Value as IPortPrototype;
                                innerComponent = ((IPPortInCompositionInstanceRef)connection.InnerPortIref.Value).ContextComponentRef.Value;
                            }
                            else
                            {
                                outerPort = connection.OuterPortRef.Value as IPortPrototype;
                                innerComponent = ((IRPortInCompositionInstanceRef)connection.InnerPortIref.Value).ContextComponentRef.Value;
                            }

                            // the pasted inner component
                            var pairInner = mapOldIDsToEntities[innerComponent.SdId];
                            // The element recorded for the original inner component supplies the
                            // new type and prototype. The lookup just above throws
                            // KeyNotFoundException if that component was not pasted.
                            var innerComponentType = pairInner.Entity as ISwComponentType;
                            var protoInner = ((IPrototypeable)pairInner).Prototype;

                            // the pasted outer port
                            var newOuterPort = mapOldIDsToEntities[outerPort.SdId].Entity as IPortPrototype;

                            // The new inner port is the port of the pasted component's type that
                            // has the same id as the original target port, matched by kind: a
                            // required port for a required-port reference, a provided port for a
                            // provided one. If several match, the last one wins.
                            foreach (var port in innerComponentType.Ports)
                            {
                                if (port is IRPortPrototype && connection.InnerPortIref.Value is IRPortInCompositionInstanceRef)
                                {
                                    if (port.SdId == ((IRPortInCompositionInstanceRef)connection.InnerPortIref.Value).TargetRPortRef.Value.SdId)
                                    {
                                        innerPort = port;
                                    }
                                }
                                else if (port is IPPortPrototype && connection.InnerPortIref.Value is IPPortInCompositionInstanceRef && port.SdId == ((IPPortInCompositionInstanceRef)connection.InnerPortIref.Value).TargetPPortRef.Value.SdId)
                                {
                                    innerPort = port;
                                }
                            }

                            // The connector is added only when the inner port, the new outer port
                            // and the inner prototype were all found; otherwise it is skipped
                            // without notice.
                            if (innerPort != null && newOuterPort != null && protoInner != null)
                            {
                                // This adds the connector to the composition model only; the drawn
                                // connection appears with the UpdateDiagram call at the end of the
                                // method.
                                ICompositionSwComponentTypeExtension.AddNewDelegationConnection(this.CompositionType, newOuterPort, innerPort, protoInner);
                            }
                        }
                        else if (connectionSource is IAssemblySwConnector)
                        {
                            var connection = connectionSource as IAssemblySwConnector;

                            // Both original context components must have been pasted; the lookups
                            // below throw KeyNotFoundException otherwise. The mapped elements
                            // supply the new types and prototypes.
                            IPortPrototype providerPort = null;
                            IPortPrototype requesterPort = null;

                            // get the pasted components of the connection
                            var pairProvider = mapOldIDsToEntities[connection.ProviderIref.Value.ContextComponentRef.Value.SdId];
                            var pairRequester = mapOldIDsToEntities[connection.RequesterIref.Value.ContextComponentRef.Value.SdId];

                            var sourceProvider = pairProvider.Entity as ISwComponentType;
                            var sourceRequester = pairRequester.Entity as ISwComponentType;

                            var protoProvider = ((IPrototypeable)pairProvider).Prototype;
                            var protoRequester = ((IPrototypeable)pairRequester).Prototype;

                            // Picks the port of the new provider type whose id equals the original
                            // provided port's id; if several matched, the last one would be kept.
                            foreach (var portProvider in sourceProvider.Ports.Where(port => port.SdId == connection.ProviderIref.Value.TargetPPortRef.Value.SdId))
                            {
                                providerPort = portProvider;
                            }

                            // Does the same for the requester side, matching against the original
                            // required port's id.
                            foreach (var portReceiver in sourceRequester.Ports.Where(port => port.SdId == connection.RequesterIref.Value.TargetRPortRef.Value.SdId))
                            {
                                requesterPort = portReceiver;
                            }

                            // The connector is skipped unless both ports and both prototypes were
                            // found.
                            if (providerPort != null && requesterPort != null && protoProvider != null && protoRequester != null)
                            {
                                ICompositionSwComponentTypeExtension.AddNewAssemblyConnection(this.CompositionType, providerPort, requesterPort, protoProvider, protoRequester);
                            }
                        }

                    }
                    // Select everything
                    foreach (GoObject newItem in newItems)
                    {
                        // Selects copied nodes and the rebuilt boundaries, free text and notices;
                        // copied delegation ports are not in newItems.
                        this.DiagramView.Selection.Add(newItem);
                    }
                }
                // Runs in both branches, after any suspension scope has closed, so it draws
                // connections for connectors added above and ports for new nodes.
                this.UpdateDiagram();
            }
        }

        /// <summary>
        /// Get all elements specified in the list of selected elements in xml format.
        /// </summary>
        /// <param name="elements">Array containing the selected elements.</param>
        /// <returns>XML document containing all selected elements.</returns>
        internal XmlDocument GetXmlFromElements(List<IDiagramElement> elements)
        {
            // Stays null when generation fails, because any exception is caught and not passed on
            // to the caller.
            XmlDocument xmlDocument = null;

            try
            {
                // The shared writer holds the element list only for this call; Objects is reset
                // after a successful Generate so the writer does not keep the elements.
                this.DiagramXmlWriter.Objects = elements;
                xmlDocument = this.DiagramXmlWriter.Generate();
                this.DiagramXmlWriter.Objects = null;  // avoid memory leaks
            }
            catch (System.Exception)
            {
            }

            return xmlDocument;
        }
    }
}
