/*
 * Keeps the composition diagram's view models in step with the domain composition and with display
 * settings, and reacts to view-model property changes. The refresh methods each open a
 * non-undoable user transaction and, inside it, a named model transaction, then walk the nodes or
 * links and refresh each one. UpdateCompositionSwComponentConnections turns assembly, pass-through
 * and delegation connectors into link view models when no link with the connector's id exists yet.
 * RemoveAllDiagramElements removes every link before any node. The overrides at the end translate
 * node and link property changes into model change notifications and mark the diagram and its
 * project as modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using SystemPrinting = System.Printing;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable, IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint,
        IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        /// <summary>
        /// Does nothing unless the ShowIncompatibleConnections setting is on; otherwise each
        /// SwConnectorViewModel among the links recomputes its own compatibility state.
        /// </summary>
        public void UpdateCompatibilityInformation()
        {
            if (Settings.Default.ShowIncompatibleConnections)
            {
                // The user transaction is marked NotUndoable and is named from a resource text and
                // the current diagram; it wraps the model transaction opened next.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(UpdateCompatibilityInformation)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.UpdateCompatibilityInformationTransaction, GetDiagram()), UserTransactionType.NotUndoable))
                {
                    // Start and commit use the same name, so all per-link updates form one model
                    // transaction; the commit is reached only when the loop finishes.
                    this.StartTransaction(nameof(UpdateCompatibilityInformation));
                    foreach (var item in this.LinksSource.OfType<SwConnectorViewModel>())
                    {
                        item.UpdateCompatibilityInformation();
                    }
                    this.CommitTransaction(nameof(UpdateCompatibilityInformation));
                }
            }
        }

        /// <summary>
        /// Updates the rendering of port prototypes inside a collapsed composition swcomponent
        /// </summary>
        public void UpdateCollapsedStateInformation()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(UpdateCollapsedStateInformation)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.UpdateCompatibilityInformationTransaction, GetDiagram()), UserTransactionType.NotUndoable))
            {
                this.StartTransaction(nameof(UpdateCollapsedStateInformation));
                // Only SwComponentPrototypeViewModel nodes are visited; other node kinds keep
                // their port rendering unchanged.
                foreach (var item in this.NodesSource.OfType<SwComponentPrototypeViewModel>())
                {
                    item.RefreshPortCollapsedState();
                }
                this.CommitTransaction(nameof(UpdateCollapsedStateInformation));
            }
        }

        /// <summary>
        /// Adds links only for connectors that have no link yet, matching a link's Id against the
        /// connector's SdId; links already present are neither removed nor rebuilt.
        /// </summary>
        public void UpdateCompositionSwComponentConnections()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(UpdateCompositionSwComponentConnections)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.UpdateCompositionSwComponentConnectionsTransaction, GetDiagram()), UserTransactionType.NotUndoable))
            {
                // This return happens inside the using block but before StartTransaction, so no
                // model transaction is opened when there is no composition, while the user
                // transaction is still disposed.
                if (this.graphicalCompositionDiagram?.Composition == null)
                    return;
                this.StartTransaction(nameof(UpdateCompositionSwComponentConnections));

                // The set is filled once, before any link is added, so links created later in this
                // call are not in it.
                HashSet<Guid> existingIds = new HashSet<Guid>();
                foreach (SwConnectorViewModel item in this.LinksSource.OfType<SwConnectorViewModel>())
                {
                    existingIds.Add(item.Id);
                }
                //architecture connector
                foreach (IAssemblySwConnector connector in this.graphicalCompositionDiagram.Composition.Connectors.OfType<IAssemblySwConnector>())
                {
                    if (!existingIds.Contains(connector.SdId))
                    {
                        IPortPrototype sourcePort = connector.GetLeftPortPrototype();
                        IPortPrototype destPort = connector.GetRightPortPrototype();
                        ISwComponentPrototype sourceElement = connector.GetLeftComponentPrototype();
                        ISwComponentPrototype destElement = connector.GetRightComponentPrototype();
                        // An assembly connector is drawn only when both ports and both component
                        // prototypes resolve; otherwise it is skipped without error.
                        if ((sourcePort != null) &&
                            (destPort != null) &&
                            (sourceElement != null) &&
                            (destElement != null))
                        {
                            // Node and port keys are the SdId GUIDs in string form, the same keys
                            // FindNodeByKey searches.
                            string sourcePortKey = sourcePort.SdId.ToString();
                            string destPortKey = destPort.SdId.ToString();
                            string sourceElementKey = sourceElement.SdId.ToString();
                            string destElementKey = destElement.SdId.ToString();

                            DiagramBaseNodeViewModel sourceVm = this.FindNodeByKey(sourceElementKey);
                            DiagramBaseNodeViewModel destVm = this.FindNodeByKey(destElementKey);
                            // Both component nodes must already be on the diagram and both
                            // prototypes must have a resolved type; a skipped connector stays
                            // absent from the links, so a later call can still add it.
                            if (sourceVm != null &&
                                destVm != null &&
                                (sourceElement.TypeTref.Value != null && destElement.TypeTref.Value != null))
                            {
                                // Argument order is source node key, source port key, destination
                                // node key, destination port key.
                                SwConnectorViewModel lvm = new SwConnectorViewModel(sourceElementKey, sourcePortKey, destElementKey, destPortKey, connector, this);
                                this.AddLink(lvm);
                                // Connected-port indicators are set only when the
                                // ShowConnectedPortPrototypes setting is on.
                                if (Settings.Default.ShowConnectedPortPrototypes)
                                {
                                    lvm.SetConnectedIndicatorForPortPrototypeViewModels();
                                }
                            }
                        }
                    }
                }
                //pass through connector
                foreach (IPassThroughSwConnector connector in this.graphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>())
                {
                    if (!existingIds.Contains(connector.SdId))
                    {
                        // A pass-through connector joins two outer port references, each shown as
                        // its own node.
                        IProvidedOuterPortRef providedOuterPortRef = connector.ProvidedOuterPortRef.Value;
                        IRequiredOuterPortRef requiredOuterPortRef = connector.RequiredOuterPortRef.Value;
                        if (providedOuterPortRef != null && requiredOuterPortRef != null)
                        {
                            string providedOuterPortRefId = providedOuterPortRef.SdId.ToString();
                            string requiredOuterPortRefId = requiredOuterPortRef.SdId.ToString();
                            DiagramBaseNodeViewModel providedOuterPortRefVm = this.FindNodeByKey(providedOuterPortRefId);
                            DiagramBaseNodeViewModel requiredOuterPortRefVm = this.FindNodeByKey(requiredOuterPortRefId);
                            if (providedOuterPortRefVm != null && requiredOuterPortRefVm != null)
                            {
                                // Each outer port reference is itself the endpoint, so its key is
                                // passed as both node key and port key.
                                SwConnectorViewModel lvm = new SwConnectorViewModel(providedOuterPortRefId, providedOuterPortRefId, requiredOuterPortRefId, requiredOuterPortRefId, connector, this);
                                this.AddLink(lvm);
                                if (Settings.Default.ShowConnectedPortPrototypes)
                                {
                                    lvm.SetConnectedIndicatorForPortPrototypeViewModels();
                                }
                            }
                        }
                    }
                }
                //delegation connector
                foreach (IDelegationSwConnector connector in this.graphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
                {
                    if (!existingIds.Contains(connector.SdId))
                    {
                        // A delegation connector joins a port of an inner component prototype with
                        // an outer port, which is itself a node; the code below works out which
                        // side is which.
                        string delegationId = null;
                        IPortPrototype containingElementPortPrototype = null;
                        string containingElementId = null;
                        IPortPrototype containingPackageId = connector.GetLeftPortPrototype();
                        IPortPrototype containingPackagePortId = connector.GetRightPortPrototype();
                        ISwComponentPrototype containingElementLeftCompoPrototype = connector.GetLeftComponentPrototype();
                        ISwComponentPrototype containingElementRightCompoPrototype = connector.GetRightComponentPrototype();

                        // Left-hand case: the left component has a resolved type and the right
                        // component is null, so the left port belongs to the inner component and
                        // the right port is the outer anchor. Example: left component C with port
                        // P and right outer port Q gives delegationId C, port P, anchor Q.
                        if (containingPackageId != null &&
                            containingPackagePortId != null &&
                            containingElementLeftCompoPrototype?.TypeTref.Value != null &&
                            containingElementRightCompoPrototype == null)
                        {
                            containingElementPortPrototype = containingPackageId;
                            containingElementId = containingPackagePortId.SdId.ToString();
                            delegationId = containingElementLeftCompoPrototype.SdId.ToString();
                        }
                        else if (containingPackageId != null &&
                                 containingPackagePortId != null &&
                                 containingElementRightCompoPrototype?.TypeTref.Value != null)
                        {
                            containingElementPortPrototype = containingPackagePortId;
                            containingElementId = containingPackageId.SdId.ToString();
                            delegationId = containingElementRightCompoPrototype.SdId.ToString();
                        }
                        // A null delegationId means neither orientation matched, and the connector
                        // is skipped.
                        if (delegationId != null)
                        {
                            DiagramBaseNodeViewModel containingElementAnchorVm = this.FindNodeByKey(containingElementId);
                            // The inner node must be a SwComponentPrototypeViewModel that actually
                            // shows the port being delegated, and the anchor node must exist.
                            if (this.FindNodeByKey(delegationId) is SwComponentPrototypeViewModel delegationVm && containingElementAnchorVm != null &&
                                delegationVm.FindPortPrototypeViewModel(containingElementPortPrototype) != null)
                            {
                                // The anchor's key is passed as both node key and port key, as for
                                // pass-through connectors.
                                SwConnectorViewModel lvm = new SwConnectorViewModel(delegationId, containingElementPortPrototype.SdId.ToString(), containingElementId, containingElementId, connector, this);
                                this.AddLink(lvm);
                                if (Settings.Default.ShowConnectedPortPrototypes)
                                {
                                    lvm.SetConnectedIndicatorForPortPrototypeViewModels();
                                }
                            }
                        }
                    }
                }
                // Reached only on the normal path; the early return above exits before any model
                // transaction starts.
                this.CommitTransaction(nameof(UpdateCompositionSwComponentConnections));
            }
        }
        /// <summary>
        /// Does nothing unless the ShowConnectedPortPrototypes setting is on.
        /// </summary>
        public void UpdatePortPrototypeConnectedInformation()
        {
            if (Settings.Default.ShowConnectedPortPrototypes)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(UpdatePortPrototypeConnectedInformation)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.UpdatePortPrototypeConnectedInformationTransaction, GetDiagram()), UserTransactionType.NotUndoable))
                {
                    // The connection set is computed once, before the model transaction, and the
                    // same set is handed to every delegation port node and component node.
                    HashSet<string> connectionHashset = this.ComputeConnectionHashset();
                    this.StartTransaction(nameof(UpdatePortPrototypeConnectedInformation));
                    foreach (DelegationPortPrototypeViewModel item in this.NodesSource.OfType<DelegationPortPrototypeViewModel>())
                    {
                        item.UpdatePortPrototypeConnectedInformation(connectionHashset);
                    }
                    foreach (SwComponentPrototypeViewModel itemComp in this.NodesSource.OfType<SwComponentPrototypeViewModel>())
                    {
                        itemComp.UpdatePortPrototypeConnectedInformation(connectionHashset);
                    }
                    this.CommitTransaction(nameof(UpdatePortPrototypeConnectedInformation));
                }
            }
        }
        /// <summary>
        /// Marks every link and node obsolete and removes it; when cleanUpElements is true, each
        /// element that implements ICleanup also gets Cleanup(false) after its removal.
        /// </summary>
        internal void RemoveAllDiagramElements(bool cleanUpElements = false)
        {
            this.StartTransaction(nameof(this.RemoveAllDiagramElements));

            // remove all links
            foreach (var diagramElementConnectorViewModel in this.LinksSource.OfType<DiagramElementConnectorViewModel>().ToList())
            {
                // Only links that implement IObsolete can be flagged; nodes are always flagged
                // because the base node type has IsObsolete.
                if (diagramElementConnectorViewModel is IObsolete obsoleteViewModel)
                {
                    obsoleteViewModel.IsObsolete = true;
                }
                this.DeleteLink(diagramElementConnectorViewModel);
                if (cleanUpElements)
                {
                    if (diagramElementConnectorViewModel is ICleanup diagramElementToCleanup)
                    {
                        diagramElementToCleanup.Cleanup(false);
                    }
                }
            }

            // remove all nodes
            foreach (var diagramBaseNodeViewModel in this.NodesSource.OfType<DiagramBaseNodeViewModel>().ToList())
            {
                diagramBaseNodeViewModel.IsObsolete = true;
                this.RemoveNode(diagramBaseNodeViewModel);
                if (cleanUpElements)
                {
                    if (diagramBaseNodeViewModel is ICleanup diagramElementToCleanup)
                    {
                        diagramElementToCleanup.Cleanup(false);
                    }
                }
            }

            this.CommitTransaction(nameof(this.RemoveAllDiagramElements));
        }

        /// <summary>
        /// After the base deletion the forced update runs, then the diagram and project are marked
        /// dirty only when change tracking is on and the diagram belongs to a project.
        /// </summary>
        protected override void DeleteNode(DiagramBaseNodeViewModel nodedata)
        {
            base.DeleteNode(nodedata);
            this.forceUpdateFunction();

            if (this.TrackChanges)
            {
                if (graphicalCompositionDiagram?.GetProject() != null)
                {
                    this.Modified = true;
                    graphicalCompositionDiagram.GetProject().IsProjectDirty = true;
                }
            }
        }

        /// <summary>
        /// Subclasses can override this to report another role; this class reports a plain
        /// composition diagram.
        /// </summary>
        protected virtual CompositionDiagramRole GetCompositionDiagramRole()
        {
            return CompositionDiagramRole.CompositionDiagram;
        }

        /// <summary>
        /// Marks the diagram and project dirty on the first tracked link change only; later changes
        /// are skipped once Modified is set.
        /// </summary>
        protected override void HandleLinkPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleLinkPropertyChanged(sender, e);
            // Changes to Points, StrokeDashArray and IncompatibleSymbolVisibility are excluded, so
            // compatibility refreshes from UpdateCompatibilityInformation do not dirty the
            // project.
            if (!this.Modified && this.TrackChanges && !e.PropertyName.Equals("Points") && !e.PropertyName.Equals("StrokeDashArray") &&
                !e.PropertyName.Equals("IncompatibleSymbolVisibility"))
            {
                IProject myProject = this.graphicalCompositionDiagram?.GetProject();
                if (graphicalCompositionDiagram != null && myProject != null)
                {
                    this.Modified = true;
                    myProject.IsProjectDirty = true;
                }
            }
        }

        /// <summary>
        /// Translates node property names into model change notifications, then marks the diagram
        /// and project dirty. Unlike the link handler, it marks dirty on every tracked change, even
        /// when Modified is already set.
        /// </summary>
        protected override void HandleNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleNodePropertyChanged(sender, e);
            // For nodes that are not component prototypes, compo is null and only the Spot,
            // IsVisible and dirty-marking checks below apply.
            SwComponentPrototypeViewModel compo = sender as SwComponentPrototypeViewModel;
            if (compo != null)
            {
                // Socket additions and removals only need the canvas updated.
                if (e.PropertyName == "AddedSocket" || e.PropertyName == "RemovedSocket")
                {
                    this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateCanvas, Data = compo });
                }
            }

            if (compo != null)
            {
                // nameof gives the property names "SoftwareComponentCategorySymbol" and
                // "ShowSwComponentIcon"; either one needs both the node style and the template
                // refreshed, in that order.
                if (e.PropertyName == nameof(compo.SoftwareComponentCategorySymbol) || (e.PropertyName == nameof(compo.ShowSwComponentIcon)))
                {
                    this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateNodeStyle, Data = compo });
                    this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateNodeTemplate, Data = compo });
                }
            }

            // A type reference change affects the canvas, style and template together, so all
            // three notifications are raised in that order.
            if (compo != null && e.PropertyName == "TypeTRef")
            {
                this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateCanvas, Data = compo });
                this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateNodeStyle, Data = compo });
                this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateNodeTemplate, Data = compo });
            }

            DiagramBaseNodeViewModel diagramBaseNodeViewModel = sender as DiagramBaseNodeViewModel;
            // Spot changes update the canvas for any diagram node, not just component prototypes.
            if (diagramBaseNodeViewModel != null && e.PropertyName == "Spot")
            {
                this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateCanvas, Data = diagramBaseNodeViewModel });
            }

            if (compo != null)
            {
                // A name or port icon change can alter the node's size, so a relayout is
                // requested.
                if (e.PropertyName == nameof(compo.Name) || e.PropertyName == "PortPrototypeIcon")
                {
                    this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.RelayoutNode, Data = compo });
                }
            }

            // Applies to any sender; the relayout is followed by the same forced update DeleteNode
            // uses.
            if (sender != null && e.PropertyName == nameof(DiagramBaseNodeViewModel.IsVisible))
            {
                this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.RelayoutNode, Data = sender });
                this.forceUpdateFunction();
            }
            if (compo != null)
            {
                // A position change of a component prototype updates the canvas.
                if (e.PropertyName == "Position")
                {
                    this.RaiseChanged(new ModelChangedEventArgs() { Model = this, Change = ModelChange.UpdateCanvas, Data = compo });
                }
            }

            if (this.TrackChanges)
            {
                if (graphicalCompositionDiagram?.GetProject() != null)
                {
                    // Changes to SubGraphKey, Stroke, HighlightColor and BorderColor never mark
                    // the diagram or project dirty.
                    if (!e.PropertyName.Equals("SubGraphKey") &&
                        !e.PropertyName.Equals("Stroke") &&
                        !e.PropertyName.Equals("HighlightColor") &&
                        !e.PropertyName.Equals("BorderColor"))
                    {
                        this.Modified = true;
                        graphicalCompositionDiagram.GetProject().IsProjectDirty = true;
                    }
                }
            }
        }
    }
}
