/*
 * Handles two diagram editing features for a composition type. The first adds to the diagram the
 * components and outer ports that sit at the far end of connectors touching selected ports. The
 * second converts the selected component prototypes into a new nested composition. Both work on
 * the view's Selection, CompositionSwComponentType and the diagram document. For conversion, the
 * Check methods must pass, existing element positions are captured by short name, and the
 * conversion and new diagram are built. Only after that are the selected nodes removed from this
 * diagram.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Exceptions;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    internal partial class CompositionDiagramView : DiagramView
    {
        /// <summary>
        /// Keys of ports pair the owning component, or the composition itself, with a port. Two
        /// passes over the connectors collect far-end elements for connectors that have exactly one
        /// end selected and are not yet drawn. Everything collected is created in one step at the
        /// end.
        /// </summary>
        private void AddConnectedElementsCompositionTypeDiagram(Dictionary<KeyValuePair<IIdentifiable, IPortPrototype>, DiagramBasePort> ports)
        {
            // Maps each connector already shown in the diagram to its connection element, so
            // connectors that are already drawn can be skipped.
            var connections = doc.GetEntityToDiagramElementDictionary<ISwConnector, ConnectionInDiagramBasics>(doc.GetDiagramConnections());
            var softwareComponents = new List<ISwComponentPrototype>();
            var ports2 = new List<IPortPrototype>();
            foreach (ISwConnector connection in CompositionSwComponentType.Connectors)
            {
                if (connection is IAssemblySwConnector)
                {
                    var rCon = (IAssemblySwConnector)connection;
                    // A connector with either instance reference unresolvable or null is ignored
                    // rather than partly processed.
                    if ((rCon.ProviderIref.CheckGet() && rCon.RequesterIref.CheckGet()) && rCon.ProviderIref.Value != null && rCon.RequesterIref.Value != null)
                    {
                        var port11 = rCon.ProviderIref.Value.TargetPPortRef.Value;
                        var port21 = rCon.RequesterIref.Value.TargetRPortRef.Value;
                        var softwareComponent1 = rCon.ProviderIref.Value.ContextComponentRef.Value;
                        var softwareComponent2 = rCon.RequesterIref.Value.ContextComponentRef.Value;
                        // The port is keyed together with its context prototype because the same
                        // port prototype exists on every instance of a component type.
                        var port1 = new KeyValuePair<IIdentifiable, IPortPrototype>(softwareComponent1, port11);
                        var port2 = new KeyValuePair<IIdentifiable, IPortPrototype>(softwareComponent2, port21);
                        bool port1IsSelected = ports.ContainsKey(port1);
                        bool port2IsSelected = ports.ContainsKey(port2);
                        AddConnectedElementsRememberNewElements(rCon, softwareComponent1, softwareComponent2, port1IsSelected, port2IsSelected, connections, softwareComponents);
                    }
                }
            }

            // The second pass handles delegation connectors, whose outer end is a port of the
            // composition type itself rather than of a prototype.
            foreach (ISwConnector sconnection in CompositionSwComponentType.Connectors)
            {
                if (sconnection is IDelegationSwConnector)
                {
                    var rCon = (IDelegationSwConnector)sconnection;
                    // Delegation connectors that are already drawn are skipped before their
                    // references are resolved.
                    if (connections.ContainsKey(rCon)) continue;
                    if ((rCon.OuterPortRef.CheckGet() && rCon.InnerPortIref.CheckGet()) && rCon.InnerPortIref.Value != null)
                    {
                        IPortPrototype port21;
                        ISwComponentPrototype softwareComponent2;
                        // The inner end can be a provider or a requester port, so the port and its
                        // context prototype are read through the matching instance reference type.
                        if (rCon.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                        {
                            port21 = (rCon.InnerPortIref.Value as IPPortInCompositionInstanceRef).TargetPPortRef.Value;
                            softwareComponent2 = (rCon.InnerPortIref.Value as IPPortInCompositionInstanceRef).ContextComponentRef.Value;
                        }
                        else
                        {
                            port21 = (rCon.InnerPortIref.Value as IRPortInCompositionInstanceRef).TargetRPortRef.Value;
                            softwareComponent2 = (rCon.InnerPortIref.Value as IRPortInCompositionInstanceRef).ContextComponentRef.Value;
                        }

                        var port11 = (IPortPrototype)rCon.OuterPortRef.Value;
                        var softwareComponent = CompositionSwComponentType;
                        // The outer end is keyed with the composition type, because it has no
                        // component prototype.
                        var port1 = new KeyValuePair<IIdentifiable, IPortPrototype>(softwareComponent, port11);
                        var port2 = new KeyValuePair<IIdentifiable, IPortPrototype>(softwareComponent2, port21);
                        bool port1IsSelected = ports.ContainsKey(port1);
                        bool port2IsSelected = ports.ContainsKey(port2);

                        AddConnectedElementsRememberNewElements(connections, softwareComponents, rCon, port11, softwareComponent2, port1IsSelected, port2IsSelected, ports2);
                    }
                }
            }
            // Creation waits until both passes finish, so the duplicate checks in the collecting
            // methods see every candidate first.
            AddConnectedElementsCreateElements(softwareComponents, ports2);
            doc.UpdateDiagram();
        }

        /// <summary>
        /// Delegation variant of the collector. If only the inner port is selected, the outer port
        /// goes into newPorts. If only the outer port is selected, the inner component goes into
        /// newComponents.
        /// </summary>
        private void AddConnectedElementsRememberNewElements(Dictionary<ISwConnector, ConnectionInDiagramBasics> connections, List<ISwComponentPrototype> newComponents, IDelegationSwConnector connection, IPortPrototype port1, ISwComponentPrototype softwareComponent2, bool port1IsSelected, bool port2IsSelected, List<IPortPrototype> newPorts)
        {
            // Exactly one end must be selected: with both selected there is nothing to add, and
            // with neither selected the connector is unrelated to the selection.
            if (!port1IsSelected && port2IsSelected || port1IsSelected && !port2IsSelected)
            {
                if (!connections.ContainsKey(connection))
                {
                    // The Contains checks keep each port or component once when several selected
                    // ports lead to it.
                    if (!port1IsSelected && !newPorts.Contains(port1))
                    {
                        newPorts.Add(port1);
                    }
                    if (!port2IsSelected && !newComponents.Contains(softwareComponent2))
                    {
                        newComponents.Add(softwareComponent2);
                    }
                }
            }
        }

        /// <summary>
        /// Assembly variant of the collector. Both ends are component prototypes, so the unselected
        /// end's component is queued. For example, if a provider port on A is selected and the
        /// requester on B is not, B is added once, however many such connectors lead to it.
        /// </summary>
        private void AddConnectedElementsRememberNewElements(IAssemblySwConnector connection, ISwComponentPrototype softwareComponent1, ISwComponentPrototype softwareComponent2, bool port1IsSelected, bool port2IsSelected, Dictionary<ISwConnector, ConnectionInDiagramBasics> connections, List<ISwComponentPrototype> newComponents)
        {
            if (!port1IsSelected && port2IsSelected || port1IsSelected && !port2IsSelected)
            {
                if (!connections.ContainsKey(connection))
                {
                    if (!port1IsSelected && !newComponents.Contains(softwareComponent1))
                    {
                        newComponents.Add(softwareComponent1);
                    }
                    if (!port2IsSelected && !newComponents.Contains(softwareComponent2))
                    {
                        newComponents.Add(softwareComponent2);
                    }
                }
            }
        }

        /// <summary>
        /// True only when exactly one element is selected, its entity is an atomic component type,
        /// and the composition type agrees that this component can be converted.
        /// </summary>
        internal bool CheckConvertAtomicComponentToComposition()
        {
            if (Selection != null && !Selection.IsEmpty && Selection.Count == 1 && CompositionSwComponentType != null)
            {
                GoObject obj = Selection.Primary;
                if (obj is IDiagramElementWithEntity)
                {
                    IBaseElement entity = ((IDiagramElementWithEntity)obj).Entity;
                    var atomicSoftwareComponent = entity as IAtomicSwComponentType;
                    if (atomicSoftwareComponent != null)
                    {
                        return CompositionSwComponentType.CheckConvertAtomicSoftwareComponentPartToComposition(atomicSoftwareComponent);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Yields false when GetSelectedComponentParts returns null, meaning the selection holds
        /// something other than component types and connectors, or returns an empty list.
        /// </summary>
        internal bool CheckConvertComponentsToComposition()
        {
            if (CompositionSwComponentType != null)
            {
                List<ISwComponentPrototype> softwareComponents = GetSelectedComponentParts();
                if (softwareComponents != null && softwareComponents.Count > 0)
                {
                    return CompositionSwComponentType.CheckConvertAtomicSoftwareComponentPartToComposition(softwareComponents);
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a short-name lookup of every non-connection element in the document. When two
        /// elements share a short name, the first one found is kept.
        /// </summary>
        private Dictionary<string, GoObject> GetDiagramElementPositions()
        {
            var dict = new Dictionary<string, GoObject>();
            // Connections are excluded, so only nodes and ports end up in the position lookup.
            var list = Doc.GetDiagramElements<IDiagramElementWithEntity>(Doc, false).Where(item => !(item is ConnectionInDiagramBasics)).ToList();
            foreach (IDiagramElementWithEntity view in list)
            {
                IIdentifiable obj = view.Entity;
                if (obj != null && !dict.ContainsKey((obj).ShortName.Value))
                {
                    dict.Add((obj).ShortName.Value, (GoObject)view);
                }
            }
            return dict;
        }

        /// <summary>
        /// Connectors in the selection are ignored. Component entities are collected only if they
        /// are also prototypes. An empty selection, or no composition type, gives an empty list
        /// rather than null.
        /// </summary>
        private List<ISwComponentPrototype> GetSelectedComponentParts()
        {
            var componentParts = new List<ISwComponentPrototype>();
            if (Selection != null && !Selection.IsEmpty && CompositionSwComponentType != null)
            {
                foreach (GoObject obj in Selection)
                {
                    if (obj is IDiagramElementWithEntity)
                    {
                        IBaseElement entity = ((IDiagramElementWithEntity)obj).Entity;
                        if (entity is ISwConnector) continue;
                        // One selected element that is not a component type makes the whole result
                        // null, which makes the Check methods report that conversion is not
                        // possible.
                        if (!(entity is ISwComponentType)) return null;
                        var element = entity as ISwComponentPrototype;
                        if (element != null)
                        {
                            componentParts.Add(element);
                        }
                    }
                    else return null;
                }
            }
            return componentParts;
        }

        /// <summary>
        /// Same short-name lookup as GetDiagramElementPositions, but limited to selected component
        /// prototypes, with the first one found kept for each name.
        /// </summary>
        private Dictionary<string, GoObject> GetSelectedElementPositions()
        {
            var dict = new Dictionary<string, GoObject>();
            if (Selection != null && !Selection.IsEmpty && CompositionSwComponentType != null)
            {
                foreach (GoObject obj in Selection)
                {
                    if (obj is IDiagramElementWithEntity)
                    {
                        IIdentifiable entity = ((IDiagramElementWithEntity)obj).Entity;
                        var element = entity as ISwComponentPrototype;
                        if (element != null && !dict.ContainsKey((element).ShortName.Value))
                        {
                            dict.Add(element.ShortName.Value, obj);
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// The whole conversion runs in one user transaction that is not displayed.
        /// </summary>
        internal void ConvertComponentsToComposition_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var ut = UserTransactionManager.CreateTransaction(UserTransactionType.NotDisplayed))
            {
                if (CheckConvertComponentsToComposition())
                {
                    // Positions are captured before conversion, because the selected nodes are
                    // removed from the diagram afterward.
                    Dictionary<string, GoObject> positions = GetDiagramElementPositions();
                    if (CompositionSwComponentType != null)
                    {
                        ConvertComponentTypesToComposition(positions);
                    }
                    if (Selection != null)
                    {
                        // The selection is copied with ToList before nodes are removed, so removal
                        // cannot change the collection while it is being enumerated.
                        foreach (IDiagramElement node in Selection.OfType<IDiagramElement>().ToList())
                        {
                            node.RemoveFromDiagram();
                        }
                    }
                    Doc.UpdateDiagram();
                }
            }
        }

        /// <summary>
        /// Replaces the selected prototypes with one new prototype of a new composition type and
        /// places it at the last input point. It then opens a new composition diagram for that type
        /// and adds its components first, then its ports.
        /// </summary>
        private void ConvertComponentTypesToComposition(Dictionary<string, GoObject> positions)
        {
            List<ISwComponentPrototype> selectedComponents = GetSelectedComponentParts();
            if (selectedComponents != null && selectedComponents.Count > 0)
            {
                ISwComponentPrototype softwareComponent = CompositionSwComponentType.ConvertSubsetToComposition(selectedComponents);

                if (CheckAddNewComposition(softwareComponent, LastInput.DocPoint))
                {
                    KeyValuePair<IIdentifiable, object> pair = AddNewComposition(softwareComponent, LastInput.DocPoint);
                    // A default pair means AddNewComposition added nothing, so there is no node
                    // whose width needs adjusting.
                    if (!pair.Equals(new KeyValuePair<IIdentifiable, object>()))
                    {
                        var view = pair.Value as DiagramBaseNode;
                        if (view != null) view.SetMinimumComponentWidth();
                    }
                }
                // The new prototype's type is cast to a composition type, so
                // ConvertSubsetToComposition has to return a prototype typed by a composition.
                var composition = (ICompositionSwComponentType)softwareComponent.TypeTref.Value;
                if (composition.CompositionDiagrams.CheckAddNew())
                {
                    IGraphicalCompositionDiagram diagram = composition.CompositionDiagrams.AddNew();
                    var view = DiagramManagerPart.CreateDiagramOrBringToFront(diagram) as CompositionDiagramView;
                    // The placement point starts at 30,30 and is passed by ref, so each
                    // AddConvertedElement call can move it along for the next element.
                    var point = new System.Drawing.PointF(30, 30);

                    foreach (ISwComponentPrototype vifPrototype in composition.Components)
                    {
                        AddConvertedElement(view, vifPrototype, positions, ref point);
                    }
                    foreach (IPortPrototype port in composition.Ports)
                    {
                        AddConvertedElement(view, port, positions, ref point);
                    }
                }
            }
        }
    }
}
