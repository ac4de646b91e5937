/*
 * Decides whether a link the user draws between two nodes of a composition diagram may be created,
 * collects keys for every port end used by a connector, copies selected elements to the
 * clipboards, deletes a component prototype node with its attached links, and writes the diagram
 * to an XML file. CheckValidLink runs a chain of early-return checks and, for real connector
 * kinds, leaves the final verdict to the composition's CheckAddNew… methods.
 * ComputeConnectionHashset builds string keys from component and port SdIds for assembly,
 * delegation and pass-through connectors. Copy fills the system clipboard,
 * DiagramManagerClipboardStore and the project clipboard service together. Link checking, copying
 * and export each run inside a user transaction, while deletion uses a
 * StartTransaction/CommitTransaction pair.
 */
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using System.Xml;
using System.Xml.Linq;
using Northwoods.GoXam.Tool;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Services;
using torneTec.SystemDesk.GuiFoundation;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable, IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        /// <summary>
        /// Returns true only where a check explicitly passes; any combination that reaches the end
        /// gets false. The checks run in order: same port on the same node, an existing link in
        /// either direction, notice and temporary port interface endpoints, then connector-specific
        /// rules.
        /// </summary>
        public bool CheckValidLink(DiagramBaseNodeViewModel fromnode, string fromport, DiagramBaseNodeViewModel tonode,string toport)
        {
            // The checks run inside an Attribute-type user transaction, and every return leaves
            // the using block, which disposes it.
            using (var transaction =  UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("CheckValidLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.IsValidLinkTransaction, GetDiagram()), Core.Enumerations.UserTransactionType.Attribute))
            {
                #region Connection to a port on the same component is not allowed.
                // Ports are compared as strings, so for example "P1" to "P1" on one node is
                // rejected, while two different ports on the same node pass this check.
                if (fromport != null && toport != null && fromnode ==tonode && Object.Equals(fromport, toport))
                {
                    return false;
                }
                #endregion
                #region Check if there already exists a diagram link from the source node to the target node or vice versa.

                // Both directions are checked, so an existing link from A to B also blocks drawing
                // B to A.
                if (IsLinked(fromnode, fromport, tonode, toport) || IsLinked(tonode, toport, fromnode, fromport))
                {
                    return false;
                }
                #endregion
                #region Check if the target node is a unconnected FreeTextNotice

                // Exclusive or: accepted when exactly one end is a FreeTextNoticeViewModel. Two
                // notices fall through, and no later branch accepts them, so they end at the final
                // false.
                if (fromnode is FreeTextNoticeViewModel ^ tonode is FreeTextNoticeViewModel)
                {
                    return true;
                }
                #endregion
                
                #region Check if the target node is a unconnected TemporarilyPortInterfaceViewModel

                // Same exclusive-or rule for temporary port interface nodes: one such end is
                // accepted outright.
                if (fromnode is TemporarilyPortInterfaceViewModel ^ tonode is TemporarilyPortInterfaceViewModel)
                {
                    return true;
                }
                #endregion

                #region Sort source and target node
                // When target node, target port and source node are all set, the ends are
                // exchanged, so from here on the "from" variables hold the node and port the link
                // was drawn to. With a null target port no exchange happens.
                if (tonode != null && toport != null && fromnode != null)
                {
                    DiagramBaseNodeViewModel tmpnode = tonode;
                    string tmpport = toport;
                    tonode = fromnode;
                    toport = fromport;
                    fromnode = tmpnode;
                    fromport = tmpport;
                }
                #endregion
                #region create assembly connector
                // This region needs a source port; a null target port is allowed and means the
                // target end has no port yet.
                if ((fromnode != null && fromport != null) && (tonode != null))
                {
                    SwComponentPrototypeViewModel fromSwc = fromnode as SwComponentPrototypeViewModel;
                    SwComponentPrototypeViewModel toSwc = tonode as SwComponentPrototypeViewModel;

                    DelegationPortPrototypeViewModel fromDelegation = fromnode as DelegationPortPrototypeViewModel;
                    DelegationPortPrototypeViewModel toDelegation = tonode as DelegationPortPrototypeViewModel;

                    // Without a CompositionDiagramModel behind the diagram no connector can be
                    // checked, so the link is rejected.
                    CompositionDiagramModel diagModel = Diagram.Model as CompositionDiagramModel;
                    if (diagModel == null)
                    {
                        return false;
                    }
                    // if one of the nodes is a DelegationPortPrototypeViewModel:
                    if (fromDelegation != null || toDelegation != null)
                    {
                        // If a delegation port is involved, at least one of the delegation or
                        // pass-through connector kinds must be addable in this diagram.
                        if (!diagModel.CanAddDelegationSwConnetors() && !diagModel.CanAddPassThroughtSwConnetors())
                        {
                            return false;
                        }
                    }

                    // if target- and source-node are a SwComponentPrototypeViewModel:
                    if (fromSwc != null && toSwc != null)
                    {
                        // check AutosarTypeTrefs from component prototypes:
                        if (toSwc.SwComponentPrototype?.TypeTref?.Value == null || fromSwc.SwComponentPrototype?.TypeTref?.Value == null)
                        {
                            return false;
                        }
                        // Rejected only when neither prototype may be edited; one editable side is
                        // enough here.
                        if (!MayEdit(toSwc.SwComponentPrototype) && !MayEdit(fromSwc.SwComponentPrototype))
                        {
                            return false;
                        }
                        // Port view models are looked up by the given port strings; either may be
                        // null when that port is not shown on the component.
                        AssemblyPortPrototypeViewModel fromPort = fromSwc.FindPortPrototypeViewModel(fromport);
                        AssemblyPortPrototypeViewModel toPort = toSwc.FindPortPrototypeViewModel(toport);
                        // A further link check that uses the port SdIds instead of the passed
                        // strings.
                        if (fromPort != null && toPort != null && Diagram.Model.IsLinked(toSwc, toPort.SdId, fromSwc, fromPort.SdId))
                        {
                            return false;
                        }
                        // check assembly connector
                        if (fromPort != null && toPort != null)
                        {
                            // With both ports present, the composition decides whether an assembly
                            // connector between them may be added; its result is cast to bool.
                            return (bool)diagModel.GraphicalCompositionDiagram.Composition.CheckAddNewAssemblyConnection(fromPort.PortPrototype,
                                                                                        toPort.PortPrototype,
                                                                                        fromSwc.SwComponentPrototype,
                                                                                        toSwc.SwComponentPrototype);
                        }
                        // check composition connectors, if the target port does not exist yet.
                        else if (fromPort != null && fromSwc.GetSwComponentTypeFromPrototype() != null && toSwc.GetSwComponentTypeFromPrototype() != null)
                        {
                            if (fromPort.PortPrototype is IPPortPrototype && !toSwc.CanAddRPortPrototype())
                            {
                                return false;
                            }
                            else if (fromPort.PortPrototype is IRPortPrototype && !toSwc.CanAddPPortPrototype())
                            {
                                return false;
                            }
                            else if (fromPort.PortPrototype is IPRPortPrototype && !toSwc.CanAddPrPortPrototype())
                            {
                                return false;
                            }
                            // The answer is whether the target prototype may be edited, since the
                            // new port would be added there.
                            return diagModel.MayEdit(toSwc.SwComponentPrototype);
                        }
                    }

                    //if a source node is a DelegationPortPrototypeViewModel:
                    if (fromDelegation != null)
                    {
                        //from element is parameter component is visible => to ppp should exist! 
                        if (toSwc?.GetSwComponentTypeFromPrototype() != null)
                        {
                            AssemblyPortPrototypeViewModel toPort = toSwc.FindPortPrototypeViewModel(toport);
                            SwComponentPrototypeViewModel componentPrototypeViewModel = tonode as SwComponentPrototypeViewModel;
                            // When the component on the target side is a parameter component type,
                            // the delegation entity must be a P port prototype.
                            if (componentPrototypeViewModel != null && componentPrototypeViewModel.GetSwComponentTypeFromPrototype() is IParameterSwComponentType)
                            {
                                if (!(fromDelegation.GetEntity() is IPPortPrototype))
                                {
                                    return false;
                                }
                            }
                            // With no port yet on the component, the link is allowed if the
                            // component may be edited so a port can be created; an existing port
                            // goes on to the checks further down.
                            if (toPort == null)
                            {
                                return diagModel.MayEdit(toSwc.SwComponentPrototype);
                            }
                        }
                    }

                    //if a target node is a DelegationPortPrototypeViewModel:
                    if (toDelegation != null)
                    {
                        //from element is parameter component is visible => to ppp should exist! 
                        if (fromSwc?.GetSwComponentTypeFromPrototype() != null)
                        {
                            AssemblyPortPrototypeViewModel fromPort = fromSwc.FindPortPrototypeViewModel(fromport);
                            SwComponentPrototypeViewModel componentPrototypeViewModel = fromnode as SwComponentPrototypeViewModel;
                            // Mirrors the source-delegation case above, with source and target
                            // roles exchanged.
                            if (componentPrototypeViewModel != null && componentPrototypeViewModel.GetSwComponentTypeFromPrototype() is IParameterSwComponentType)
                            {
                                if (!(toDelegation.GetEntity() is IPPortPrototype))
                                {
                                    return false;
                                }
                            }
                            if (fromPort == null)
                            {
                                return diagModel.MayEdit(fromSwc.SwComponentPrototype);
                            }
                        }
                    }

                    //if target- and source-node are a DelegationPortPrototypeViewModel:
                    if (fromDelegation != null && toDelegation != null)
                    {
                        // For two delegation ports only the target one has to be editable.
                        if (!MayEdit(toDelegation.PortPrototype))
                        {
                            return false;
                        }
                        // Existing links between the two delegation ports are checked by SdId in
                        // both directions.
                        if (Diagram.Model.IsLinked(fromDelegation, fromDelegation.SdId, toDelegation, toDelegation.SdId))
                        {
                            return false;
                        }
                        if (Diagram.Model.IsLinked(toDelegation, toDelegation.SdId, fromDelegation, fromDelegation.SdId))
                        {
                            return false;
                        }
                        // The composition decides whether a pass-through connector between the two
                        // port prototypes may be added.
                        return (bool)diagModel.GraphicalCompositionDiagram.Composition.CheckAddNewPassThoughtConnection(fromDelegation.PortPrototype,
                                                                                                                         toDelegation.PortPrototype);
                    }

                    //if one of the nodes is a DelegationPortPrototypeViewModel and the other a SwComponentPrototypeViewModel:
                    if (fromSwc != null || toSwc != null)
                    {
                        // Here one end is a component and the other a delegation port, because two
                        // delegation ports already returned above and a node cannot be of both
                        // kinds.
                        if (fromDelegation != null || toDelegation != null)
                        {
                            // The assembly port is looked up on whichever end holds the component,
                            // with that end's port string.
                            AssemblyPortPrototypeViewModel assemblyPort = fromSwc != null ? fromSwc.FindPortPrototypeViewModel(fromport) : toSwc.FindPortPrototypeViewModel(toport);
                            DelegationPortPrototypeViewModel delegationPort = fromDelegation ?? toDelegation;
                            SwComponentPrototypeViewModel swcPrototype = fromSwc ?? toSwc;
                            // Unlike the assembly case, both the component prototype and the
                            // delegation port must be editable.
                            if (!MayEdit(swcPrototype.SwComponentPrototype))
                            {
                                return false;
                            }
                            if (!MayEdit(delegationPort.PortPrototype))
                            {
                                return false;
                            }
                            // If the component has no matching port, this block gives no answer
                            // and the component-to-delegation pair ends at the final false.
                            if (assemblyPort != null)
                            {
                                if (Diagram.Model.IsLinked(swcPrototype, assemblyPort.SdId, delegationPort, delegationPort.SdId))
                                {
                                    return false;
                                }
                                if (Diagram.Model.IsLinked(delegationPort, delegationPort.SdId, swcPrototype, assemblyPort.SdId))
                                {
                                    return false;
                                }
                                return (bool)diagModel.GraphicalCompositionDiagram.Composition.CheckAddNewDelegationConnection(delegationPort.PortPrototype,
                                                                                                    assemblyPort.PortPrototype,
                                                                                                    swcPrototype.SwComponentPrototype);
                            }
                        }
                    }
                }
                #endregion
                #region Check if the target node is a unconnected paramter(viewModel)
                // Reached when the connector region gave no answer, for example when no source
                // port was given; only two component prototypes can be accepted here.
                if ((fromnode != null || tonode != null))
                {
                    if ((fromnode as SwComponentPrototypeViewModel )!= null)
                    {
                        if ((tonode as SwComponentPrototypeViewModel) != null)
                        {
                            // check AutosarTypeTrefs from component prototypes:
                            if ((tonode as SwComponentPrototypeViewModel).SwComponentPrototype?.TypeTref?.Value == null || (fromnode as SwComponentPrototypeViewModel).SwComponentPrototype?.TypeTref?.Value == null)
                            {
                                return false;
                            }
                            // A parameter component type is never accepted as the target end in
                            // this case.
                            if ((tonode as SwComponentPrototypeViewModel).GetSwComponentTypeFromPrototype() is IParameterSwComponentType)
                            {
                                return false;
                            }
                            // Here both prototypes must be editable, which is stricter than the
                            // one-side rule of the assembly check.
                            return MayEdit((fromnode as SwComponentPrototypeViewModel).SwComponentPrototype) && MayEdit((tonode as SwComponentPrototypeViewModel).SwComponentPrototype);
                        }
                    }
                }
                #endregion
                // Every other combination of nodes and ports is rejected.
                return false;
            }
        }

        /// <summary>
        /// Returns one key per connector end: the component SdId string joined with the port SdId
        /// string without separator, or the port SdId alone when an end has no component. The set
        /// stays empty without a diagram or composition, and duplicate keys collapse into one.
        /// </summary>
        public HashSet<string> ComputeConnectionHashset()
        {
            HashSet<string> hashset = new HashSet<string>();

            if (GraphicalCompositionDiagram == null)
            {
                return hashset;
            }
            if (GraphicalCompositionDiagram.Composition == null)
            {
                return hashset;
            }

            //Check assembly connections
            IList<IAssemblySwConnector> listAssemblies = GraphicalCompositionDiagram.Composition.Connectors.OfType<IAssemblySwConnector>().ToList();

            foreach (IAssemblySwConnector assemblyConnector in listAssemblies)
            {
                ISwComponentPrototype leftComponentPrototype = assemblyConnector.GetLeftComponentPrototype();
                IPortPrototype leftPortPrototype = assemblyConnector.GetLeftPortPrototype();

                ISwComponentPrototype rightComponentPrototype = assemblyConnector.GetRightComponentPrototype();
                IPortPrototype rightPortPrototype = assemblyConnector.GetRightPortPrototype();

                // An assembly connector with any missing component or port adds no key, not even
                // for its complete end.
                if (leftComponentPrototype != null && leftPortPrototype != null && rightComponentPrototype != null && rightPortPrototype != null)
                {
                    hashset.Add(leftComponentPrototype.SdId + leftPortPrototype.SdId.ToString());
                    hashset.Add(rightComponentPrototype.SdId + rightPortPrototype.SdId.ToString());
                }
            }

            //Check delegation connections
            IList<IDelegationSwConnector> listDelegations = GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>().ToList();

            foreach (IDelegationSwConnector delegationConnector in listDelegations)
            {
                ISwComponentPrototype leftComponentPrototype = delegationConnector.GetLeftComponentPrototype();
                IPortPrototype leftPortPrototype = delegationConnector.GetLeftPortPrototype();

                // A delegation end without a component prototype is keyed by its port SdId alone;
                // an end without a port adds nothing.
                if (leftComponentPrototype != null && leftPortPrototype != null)
                {
                    hashset.Add(leftComponentPrototype.SdId + leftPortPrototype.SdId.ToString());
                }
                else if (leftPortPrototype != null)
                {
                    hashset.Add(leftPortPrototype.SdId.ToString());
                }

                ISwComponentPrototype rightComponentPrototype = delegationConnector.GetRightComponentPrototype();
                IPortPrototype rightPortPrototype = delegationConnector.GetRightPortPrototype();

                // The right end follows the same rule independently, so one delegation connector
                // can add one key, two, or none.
                if(rightComponentPrototype!=null && rightPortPrototype!=null)
                {
                    hashset.Add(rightComponentPrototype.SdId + rightPortPrototype.SdId.ToString());
                }
                else if (rightPortPrototype != null)
                {
                    hashset.Add(rightPortPrototype.SdId.ToString());
                }

            }

            //Check passthrough connections
            IList<IPassThroughSwConnector> listPassThroughSwConnectors = GraphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>().ToList();

            foreach (IPassThroughSwConnector passThroughSwConnector in listPassThroughSwConnectors)
            {

                IPortPrototype leftPortPrototype = passThroughSwConnector.GetLeftPortPrototype();
                IPortPrototype rightPortPrototype = passThroughSwConnector.GetRightPortPrototype();

                // Pass-through connectors join two ports without component prototypes, so only
                // port SdIds are added, and only when both ends exist.
                if (leftPortPrototype != null && rightPortPrototype != null)
                {
                    hashset.Add(leftPortPrototype.SdId.ToString());
                    hashset.Add(rightPortPrototype.SdId.ToString());
                }
            }
            return hashset;
        }
        #region Copy
        /// <summary>
        /// Makes two passes over the elements, both skipping any element whose CanCopy returns
        /// false: the first collects the entities to clone, the second fills the graphical
        /// clipboard store once the clipboards have been cleared.
        /// </summary>
        public void Copy(List<ICopyable> elements)
        {
            // Runs inside an Insert-type user transaction.
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Copy"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.CopyTransaction, GetDiagram()), Core.Enumerations.UserTransactionType.Insert))
            {
                List<IBaseElement> entities = new List<IBaseElement>();
                foreach (ICopyable element in elements)
                {
                    if (element.CanCopy())
                    {
                        entities.AddRange(element.GetEntityCopyList());
                    }
                }

                // All three clipboards are cleared before filling; this happens even when nothing
                // is copyable, which leaves them empty.
                ClipboardManager.Clear();
                DiagramManagerClipboardStore.Clear();
                ServiceProvider.TryGetService<IProjectClipboardService>().ClearData();

                foreach (ICopyable element in elements)
                {
                    if (element.CanCopy())
                    {
                        // collect graphical elements to be copied
                        List<object> graphicalCopyListResult = element.GetGraphicalCopyList();

                        // collect associated graphical elements to be copied
                        List<GraphicalCopyItem> dependingElementsCopyList = element.GetDependingElementsCopyList();

                        DiagramManagerClipboardStore.AddElements(graphicalCopyListResult);
                        DiagramManagerClipboardStore.AddAssociatedElements(dependingElementsCopyList);
                    }
                }
                // The loop walks a ToList snapshot, so removing from Store inside it is allowed;
                // elements also recorded in AssociationStore are taken out of Store, leaving them
                // held only as associated items.
                foreach (var graphicalCopyListResultItem in DiagramManagerClipboardStore.Store.ToList())
                {
                    if (DiagramManagerClipboardStore.AssociationStore.Any(p => p.Element == graphicalCopyListResultItem))
                    {
                        DiagramManagerClipboardStore.Store.Remove(graphicalCopyListResultItem);
                    }
                }
                IBaseElement[] copyItems;
                // Clones are created inside the active project's DelayTargetResolve scope, which
                // is disposed once all clones exist.
                using (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DelayTargetResolve())
                {
                    copyItems = entities.Select(protocol => protocol.CreatePasteClone()).ToArray();
                }

                // sdIds and originalSdIds match by index, since copyItems is built from entities
                // in the same order.
                Guid[] sdIds = copyItems.Select(p => p.SdId).ToArray();
                Guid[] originalSdIds = entities.Select(p => p.SdId).ToArray();
                // Holds each distinct runtime type of the clones once.
                Type[] entityTypes = copyItems.GroupBy(p => p.GetType()).Select(g => g.Key).ToArray();

                // Both counts come from the same clones, so either is zero only when no entity was
                // collected; then nothing is placed on any clipboard.
                if (sdIds.Length > 0 && copyItems.Length > 0)
                {
                    // Custom formats carry the clone ids, their types, the original ids and the
                    // SdId of the composition's root AUTOSAR element; the explicit cast throws if
                    // the composition does not implement IEntityInRootAutosar.
                    DataObject dataObject = new DataObject("CF_EntityIds", sdIds);
                    dataObject.SetData("CF_EntityTypes", entityTypes);
                    dataObject.SetData("CF_OriginalEntityIds", originalSdIds);
                    dataObject.SetData("CF_AutosarRootId", ((IEntityInRootAutosar)GraphicalCompositionDiagram.Composition).RootAutosar.SdId);
                    // The text form lists each identifiable's name followed by "; ", so names A
                    // and B give "A; B; ".
                    IEnumerable<string> textDataObject = entities.OfType<IIdentifiable>().Select(p => $"{p.Name}; ");
                    dataObject.SetText(string.Concat(textDataObject));
                    ClipboardManager.SetDataObject(dataObject);

                    // The project clipboard service receives the clone objects themselves, not
                    // only their ids.
                    ServiceProvider.TryGetService<IProjectClipboardService>().SetData(copyItems);
                }
            }
        }
        #endregion
        #region DeleteSwComponentPrototypeViewModel
        /// <summary>
        /// Deletes a swComponentPrototypeViewModel.
        /// </summary>
        /// <param name="swComponentPrototypeViewModel"></param>
        public void DeleteSwComponentPrototypeViewModel(SwComponentPrototypeViewModel swComponentPrototypeViewModel)
        {
            // Order matters: attached notices first, then connectors, then the node, then the
            // change event, then the commit under the same name as the start.
            StartTransaction(nameof(DeleteSwComponentPrototypeViewModel));

            // Step 1 - delete all unconnected FreeTextNotices attached to current swc by FreeTextNoticeConnector
            foreach (FreeTextNoticeConnectorViewModel link in GetLinksForNode(swComponentPrototypeViewModel).OfType<FreeTextNoticeConnectorViewModel>())
            {
                FreeTextNoticeViewModel toNode = GetToNodeForLink(link) as FreeTextNoticeViewModel;
                if (toNode != null)
                {
                    toNode.Remove();
                }
            }
            foreach (FreeTextNoticeConnectorViewModel link in GetLinksForNode(swComponentPrototypeViewModel).OfType<FreeTextNoticeConnectorViewModel>())
            {
                FreeTextNoticeViewModel toNode = GetFromNodeForLink(link) as FreeTextNoticeViewModel;
                if (toNode != null)
                {
                    toNode.Remove();
                }
            }

            // Step 2 - delete all SwConnectors attached to current swc
            // Improvements are possible. Models going down are not checked for other attached SwConnectors of lower hierarchy levels.
            // This problem is delegated to the SwConnectorViewModel explicit delete function.
            foreach (SwConnectorViewModel link in GetLinksForNode(swComponentPrototypeViewModel).OfType<SwConnectorViewModel>().ToList())
            {
                link?.Remove();
            }
            // A second pass over links returned by GetToLinksForNode, removing any connector view
            // model among them.
            foreach (SwConnectorViewModel link in GetToLinksForNode(swComponentPrototypeViewModel).OfType<SwConnectorViewModel>().ToList())
            {
                link?.Remove();
            }

            // The node itself is deleted only after its notices and connectors.
            DeleteNode(swComponentPrototypeViewModel);
            // A RemoveNode change carrying the deleted view model is raised explicitly before the
            // transaction is committed.
            RaiseChanged(new ModelChangedEventArgs
            {
                Model = this,
                Change = ModelChange.RemoveNode,
                Data = swComponentPrototypeViewModel
            });
            CommitTransaction(nameof(DeleteSwComponentPrototypeViewModel));
        }
        #endregion
        #region ExportAsXml
        /// <summary>
        /// Exports the diagram as xml.
        /// </summary>
        /// <param name="filename">The file name.</param>
        /// <param name="showExportingRootMessage">If true, a message window is being shown. If false, no message is being shown and the error handling must be done in the calling code.</param>
        public bool ExportAsXml(string filename, bool showExportingRootMessage)
        {
            // Returns true on success; exceptions are caught and turned into an error message
            // instead of being thrown.
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ExportAsXml"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(torneTec.SystemDesk.Components.DiagramManager.Properties.Resource.ExportDiagramAsXmlTransaction, GetDiagram()), Core.Enumerations.UserTransactionType.Attribute))
            {
                // The extension is appended when missing and trailing whitespace is trimmed in
                // that case, so "plan " becomes "plan.diagram".
                if (!filename.TrimEnd().EndsWith(".diagram"))
                {
                    filename = filename.TrimEnd() + ".diagram";
                }
                // All export messages are collected under this root message, which is submitted
                // only on request.
                IRawMessage submittedMessages = DiagramManagerMessages.ExportDiagramMessage(filename);
                bool exportFailed = false;
                try
                {
                    // Output has no XML declaration, is indented and uses UTF-8.
                    XmlWriterSettings settings = new() { OmitXmlDeclaration = true, Indent = true, Encoding = Encoding.UTF8 };
                    using (XmlWriter xtw = XmlWriter.Create(filename, settings))
                    {
                        // The current route points of each connector link are copied into its view
                        // model before Save is called; links whose data is not a connector view
                        // model are skipped.
                        foreach (Link link in diagram.Links)
                        {
                            SwConnectorViewModel connectorViewModel = link.Data as SwConnectorViewModel;
                            if (connectorViewModel != null)
                            {
                                connectorViewModel.Points = new List<Point>(link.Route.Points);
                            }
                        }
                        // Root element CompositionDiagram with Element and Connection as the child
                        // element names handed to Save.
                        XElement element = Save<DiagramBaseNodeViewModel, SwConnectorViewModel>((XName)"CompositionDiagram", (XName)"Element", (XName)"Connection");
                        // The root gets Version, the environment's build version string, and Role,
                        // the diagram's composition role.
                        element.Add(new XAttribute((XName)"Version", ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersionString));
                        element.Add(new XAttribute((XName)"Role", (object)this.GetCompositionDiagramRole()));
                        // Id attributes are stripped from descendant elements before writing; the
                        // root's own attributes stay.
                        RemoveIdsFromXElements(element);
                        element.WriteTo(xtw);
                        // The success message is added only after the element has been written.
                        submittedMessages.AddChild(DiagramManagerMessages.ExportSuccessfullyMessage());
                    }

                }
                catch (Exception ex)
                {
                    // Any exception, including failure to create the file, marks the export as
                    // failed and adds the exception text as an error message.
                    exportFailed = true;
                    submittedMessages.AddChild(DiagramManagerMessages.UnspecifiedErrorMessage(ex.Message));
                }
                // When false, nothing is submitted and the caller must rely on the returned value.
                if (showExportingRootMessage)
                {
                    submittedMessages.Submit();
                }
                return !exportFailed;
            }
        }

        /// <summary>
        /// Helper function to remove all Id attributes from XElements. XML needs to be stored without id information.
        /// </summary>
        /// <param name="root">Root XElement whose Ids are to be removed.</param>
        private static void RemoveIdsFromXElements(XElement root)
        {
            // Descendants covers elements at every depth below root; an element without an Id
            // attribute is skipped by the null-conditional call.
            var descendants = root.Descendants();
            foreach (XElement descendant in descendants)
            {
                descendant.Attribute((XName)"Id")?.Remove();
                RemoveIdsFromXElements(descendant);
            }
        }
        #endregion
    }
}
