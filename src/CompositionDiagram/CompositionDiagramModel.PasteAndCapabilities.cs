/*
 * Pastes and paste-links composition diagram content, and also answers capability queries, removes
 * nodes and rebuilds connectors for the composition diagram model. Paste reads two clipboard
 * sources. The first is a dictionary of domain elements from the project clipboard service, paired
 * by position with the entity ids stored under "CF_OriginalEntityIds". The second is the list of
 * loose diagram view models in DiagramManagerClipboardStore. Paste adds copies of component and
 * delegation port prototypes to the composition, while PasteAsLink looks up existing ones by id.
 * Both then add view models at the input position, copy attached free text notices, line the new
 * nodes up and select them. The remove methods and RebuildCompositionSwComponentConnections wrap
 * their changes in named model transactions, and RegisterEvents and UnregisterEvents manage the
 * Connectors handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Services;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable, IDiagramNoteAddable, IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors.IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        #region Public Methods and Operators
        /// <summary>
        /// Runs a SpaceLayouter in the chosen mode over the given view models. It opens no
        /// transaction of its own, unlike the remove methods further down.
        /// </summary>
        public void MakeSpaceLayout(SpaceLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            AbstractLayouter spaceLayouter = new SpaceLayouter(selectedViewModels, layoutMode);
            spaceLayouter.Layout();
        }

        /// <summary>
        /// This MayEdit overload and the two that follow allow editing of every port, connector and
        /// component prototype. Because they are virtual, a derived model can deny edits per
        /// element.
        /// </summary>
        public virtual bool MayEdit(IPortPrototype portprototype)
        {
            return true;
        }

        public virtual bool MayEdit(ISwConnector swConnector)
        {
            return true;
        }

        public virtual bool MayEdit(ISwComponentPrototype swComponentPrototype)
        {
            return true;
        }

        /// <summary>
        /// Pastes copies of the copied elements into this diagram in three passes: first component
        /// prototypes, then delegation port prototypes, then loose boundaries, texts and notices.
        /// All three passes run inside one user transaction and one graphical undo/redo
        /// transaction, so the paste is a single undo step.
        /// </summary>
        public void Paste(Point lastInputPosition)
        {
            // When CanPaste is false nothing happens at all, not even a change of selection.
            if (this.CanPaste())
            {
                List<Northwoods.GoXam.Part> listOfShapesToSelect = new List<Northwoods.GoXam.Part>();
                List<DiagramBaseNodeViewModel> allAddedNodeViewModels = new List<DiagramBaseNodeViewModel>();

                // Get clipboard object
                IDictionary<Guid, IBaseElement> domainModelClipboardObject = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();

                // The diagram's model is cast instead of using this. If it is not a
                // CompositionDiagramModel, nothing is pasted and the final Select receives an
                // empty list.
                var compositionDiagramModel = this.diagram.Model as CompositionDiagramModel;
                if (compositionDiagramModel != null)
                {
                    // Without a readable clipboard data object all pasting is skipped, and only
                    // the final Select runs, with an empty list.
                    if (ClipboardManager.CheckGetDataObject())
                    {
                        // This array is indexed with the same counter as the domain dictionary
                        // entries. The i-th id must therefore describe the i-th dictionary entry
                        // in enumeration order, because that id is the key used to find the
                        // notices for that entry.
                        Guid[] copiedElementsGuids = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");

                        // Returns early only when the domain data is unusable and the store of
                        // loose nodes is also empty. For example, with no domain elements but one
                        // copied boundary in the store, paste continues and only the store loop
                        // adds anything.
                        if (domainModelClipboardObject == null || copiedElementsGuids == null || domainModelClipboardObject.Count < 1)
                        {
                            if (DiagramManagerClipboardStore.Store.Count == 0)
                            {
                                return;
                            }
                        }

                        // The user-level data-modification transaction wraps the graphical
                        // undo/redo transaction opened inside it. Layout and selection run only
                        // after both have been disposed.
                        using (UserTransactionManager.CreateTransaction(
                                   UserTransactionManagerExtensions.GenerateTransactionName("Paste"),
                                   GraphicalUndoRedoManagerTransactionManager
                                       .CreateTransactionName(Resource.PasteTransaction, this.GetDiagram()),
                                   UserTransactionType.DataModification,
                                   true,
                                   false))
                        {
                            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, "Paste"))
                            {
                                // The dictionary can still be null here when a non-empty store let
                                // execution continue. In that case only loose nodes are pasted.
                                if (domainModelClipboardObject != null)
                                {
                                    List<KeyValuePair<Guid, IBaseElement>> clipboardObjectKeyValuePair;
                                    // Turns the entries into a list so they can be read by index,
                                    // in step with copiedElementsGuids.
                                    clipboardObjectKeyValuePair = domainModelClipboardObject.ToList();

                                    // This pass handles only component prototypes and the next
                                    // pass only port prototypes. Components are therefore added,
                                    // and listed for layout, before delegation ports, whatever
                                    // their order in the clipboard.
                                    for (int i = 0; i < domainModelClipboardObject.ToList().Count; i++)
                                    {
                                        KeyValuePair<Guid, IBaseElement> baseElementKeyValuePair = clipboardObjectKeyValuePair[i];
                                        if (baseElementKeyValuePair.Value is ISwComponentPrototype compositionSwComponentPrototype)
                                        {
                                            // A copy is added to this diagram's composition and is
                                            // used from here on in place of the clipboard element.
                                            ISwComponentPrototype newSwComponentPrototype = this.GraphicalCompositionDiagram.Composition.AddSwComponentPrototypeCopy(
                                                compositionSwComponentPrototype);

                                            // If a node keyed by the copy's SdId already exists,
                                            // the copy stays in the composition but gets no view
                                            // model and no notices.
                                            if (compositionDiagramModel.SwComponentPrototypeIsNotAlreadyAddedWithinDiagram(newSwComponentPrototype))
                                            {
                                                // Every pasted node starts at lastInputPosition.
                                                // Nodes overlap at that point until LineUpLayouter
                                                // arranges them after the transactions.
                                                SwComponentPrototypeViewModel currentAddedSwComponentPrototypeViewModel =
                                                    compositionDiagramModel.AddSwComponentPrototype(newSwComponentPrototype, lastInputPosition);

                                                // FreeTextNotice within SwComponentPrototype
                                                var freeTextNotices = copiedElementsGuids == null ? null : DiagramManagerClipboardStore.GetAssociatedElement(copiedElementsGuids[i].ToString()).OfType<FreeTextNoticeViewModel>();
                                                
                                                // freeTextNotices is null only when
                                                // copiedElementsGuids is null. In that case neither
                                                // component-level nor port-level notices are copied,
                                                // because the port loop sits inside this block.
                                                if (freeTextNotices != null)
                                                {
                                                    foreach (var ftn in freeTextNotices)
                                                    {
                                                        // Each copied notice gets the source's text, its
                                                        // style when CanApplyStyleFrom allows it, and its
                                                        // width and height. It is also listed so that layout
                                                        // and selection include it.
                                                        var addedFtn = currentAddedSwComponentPrototypeViewModel.AddFreeTextNotice();
                                                        allAddedNodeViewModels.Add(addedFtn);
                                                        addedFtn.Value = ftn.Value;
                                                        if (addedFtn.CanApplyStyleFrom(ftn))
                                                        {
                                                            addedFtn.ApplyStyleFrom(ftn);
                                                        }
                                                        addedFtn.Width = ftn.Width;
                                                        addedFtn.Height = ftn.Height;
                                                    }

                                                    // Port-level notices are looked up by the pair of
                                                    // the component's copied id and the new port view
                                                    // model's SdId. Matches therefore depend on the new
                                                    // ports carrying the SdIds under which the notices
                                                    // were stored.
                                                    foreach (var apViewModel in currentAddedSwComponentPrototypeViewModel.IterateAllPortPrototypes())
                                                    {
                                                        var ftns = copiedElementsGuids == null ? null : DiagramManagerClipboardStore.GetAssociatedElement(copiedElementsGuids[i].ToString(), apViewModel.SdId).OfType<FreeTextNoticeViewModel>();
                                                        if (ftns != null)
                                                        {
                                                            foreach (var freeTextNotice in ftns)
                                                            {
                                                                var addedFreeTextNotice = apViewModel.AddFreeTextNotice();
                                                                allAddedNodeViewModels.Add(addedFreeTextNotice);
                                                                addedFreeTextNotice.Value = freeTextNotice.Value;
                                                                if (addedFreeTextNotice.CanApplyStyleFrom(freeTextNotice))
                                                                {
                                                                    addedFreeTextNotice.ApplyStyleFrom(freeTextNotice);
                                                                }
                                                                addedFreeTextNotice.Width = freeTextNotice.Width;
                                                                addedFreeTextNotice.Height = freeTextNotice.Height;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The component view model is listed after its
                                                // notices. This list order is what LineUpLayouter
                                                // and the selection receive.
                                                allAddedNodeViewModels.Add(currentAddedSwComponentPrototypeViewModel);
                                            }
                                        }
                                    }

                                    // Uses index j into the same entry list and id array, keeping
                                    // the positional pairing with copiedElementsGuids.
                                    for (int j = 0; j < domainModelClipboardObject.ToList().Count; j++)
                                    {
                                        KeyValuePair<Guid, IBaseElement> baseElementPairOuter = clipboardObjectKeyValuePair[j];
                                        if (baseElementPairOuter.Value is IPortPrototype portPrototype)
                                        {
                                            // As with components, the copy is added to the
                                            // composition before the diagram check, so it stays in
                                            // the composition even when no node is created for it.
                                            IPortPrototype newPortPrototype = this.GraphicalCompositionDiagram.Composition.AddPortPrototypeCopy(portPrototype);
                                            // A node with the copy's SdId already in the diagram
                                            // means this port is skipped without any message.
                                            if (compositionDiagramModel.PortPrototypeIsNotAlreadyAddedWithinDiagram(newPortPrototype))
                                            {
                                                DelegationPortPrototypeViewModel delegationViewModel =
                                                    compositionDiagramModel.AddPortPrototype(newPortPrototype, lastInputPosition);

                                                // FreeTextNotice within DelegationPortPrototype
                                                var freeTextNotices = copiedElementsGuids == null ? null : DiagramManagerClipboardStore.GetAssociatedElement(copiedElementsGuids[j].ToString()).OfType<FreeTextNoticeViewModel>();
                                                // Delegation port notices are looked up only by the
                                                // element id. There is no second lookup per inner
                                                // port as there is for components.
                                                if (freeTextNotices != null)
                                                {
                                                    foreach (var freeTextNotice in freeTextNotices)
                                                    {
                                                        var addedFreeTextNotice = delegationViewModel.AddFreeTextNotice();
                                                        allAddedNodeViewModels.Add(addedFreeTextNotice);
                                                        // In this block the style is applied before the text
                                                        // is set, while the component blocks set the text
                                                        // first.
                                                        if (addedFreeTextNotice.CanApplyStyleFrom(freeTextNotice))
                                                        {
                                                            addedFreeTextNotice.ApplyStyleFrom(freeTextNotice);
                                                        }

                                                        addedFreeTextNotice.Value = freeTextNotice.Value;
                                                        addedFreeTextNotice.Width = freeTextNotice.Width;
                                                        addedFreeTextNotice.Height = freeTextNotice.Height;
                                                    }
                                                }
                                                // The delegation port view model is listed after its
                                                // notices, matching the order used for components.
                                                allAddedNodeViewModels.Add(delegationViewModel);
                                            }
                                        }
                                    }
                                }

                                // Loose nodes from the store are pasted whether or not domain data
                                // existed. Each entry becomes a new top-level node at
                                // lastInputPosition. The checks run in the order boundary, diagram
                                // text, free text notice, and entries of any other type are
                                // ignored.
                                foreach (object diagramNode in DiagramManagerClipboardStore.Store)
                                {
                                    var node = diagramNode as FreeTextNoticeViewModel;
                                    var diagramText = diagramNode as DiagramTextViewModel;
                                    var boundaryNode = diagramNode as BoundaryViewModel;
                                    if (boundaryNode != null)
                                    {
                                        // The new boundary receives the source's text, its style
                                        // when compatible, and its size.
                                        BoundaryViewModel addedBoundaryNode = compositionDiagramModel.AddBoundary(lastInputPosition);
                                        addedBoundaryNode.Value = boundaryNode.Value;
                                        if (addedBoundaryNode.CanApplyStyleFrom(boundaryNode))
                                        {
                                            addedBoundaryNode.ApplyStyleFrom(boundaryNode);
                                        }
                                        addedBoundaryNode.Width = boundaryNode.Width;
                                        addedBoundaryNode.Height = boundaryNode.Height;
                                        allAddedNodeViewModels.Add(addedBoundaryNode);
                                    } 
                                    else if (diagramText != null)
                                    {
                                        // Same copying steps as for a boundary, applied to a
                                        // free-standing diagram text.
                                        DiagramTextViewModel addedDiagramTextNode = compositionDiagramModel.AddDiagramText(lastInputPosition);
                                        addedDiagramTextNode.Value = diagramText.Value;
                                        if (addedDiagramTextNode.CanApplyStyleFrom(diagramText))
                                        {
                                            addedDiagramTextNode.ApplyStyleFrom(diagramText);
                                        }
                                        addedDiagramTextNode.Width = diagramText.Width;
                                        addedDiagramTextNode.Height = diagramText.Height;
                                        allAddedNodeViewModels.Add(addedDiagramTextNode);
                                    }
                                    else if (node != null)
                                    {
                                        // Creates a top-level free text notice, unlike the notices
                                        // attached to components and ports above.
                                        FreeTextNoticeViewModel addedNode = compositionDiagramModel.AddFreeTextNotice(lastInputPosition);
                                        addedNode.Value = node.Value;
                                        if (addedNode.CanApplyStyleFrom(node))
                                        {
                                            addedNode.ApplyStyleFrom(node);
                                        }
                                        addedNode.Width = node.Width;
                                        addedNode.Height = node.Height;
                                        allAddedNodeViewModels.Add(addedNode);
                                    }
                                }
                            }
                        }

                        // Arranges all added nodes, which were all placed at the same point.
                        // Layout is skipped whenever CanLayout reports that it cannot handle this
                        // set.
                        var lineUpLayouter = new LineUpLayouter(allAddedNodeViewModels);
                        if (lineUpLayouter.CanLayout())
                        {
                            lineUpLayouter.Layout();
                        }
                        // Maps each added view model to its GoXam part through PartManager, so
                        // that the new parts can be selected.
                        foreach (DiagramBaseNodeViewModel item in allAddedNodeViewModels)
                        {
                            listOfShapesToSelect.Add(this.diagram.PartManager.FindNodeForData(item, this.diagram.Model));
                        }
                    }
                }
                // Runs on every path past CanPaste except the early return. When nothing was
                // added, the list is empty.
                this.diagram.Select(listOfShapesToSelect);
            }
            
        }
        /// <summary>
        /// Adds existing component and delegation port prototypes of this composition, found by the
        /// copied ids, instead of creating copies. Ids whose element is already in the diagram, or
        /// not in the composition at all, are collected as child entries of one error message.
        /// </summary>
        public void PasteAsLink(Point lastInputPosition)
        {
            // Get clipboard object
            if (this.CanPasteAsLink())
            {
                List<Northwoods.GoXam.Part> listOfShapesToSelect = new List<Northwoods.GoXam.Part>();
                List<DiagramBaseNodeViewModel> allAddedNodeViewModels = new List<DiagramBaseNodeViewModel>();

                // Get clipboard object
                IDictionary<Guid, IBaseElement> domainModelClipboardObject = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();

                var compositionDiagramModel = this.diagram.Model as CompositionDiagramModel;
                if (compositionDiagramModel != null)
                {
                    // Here the domain dictionary is only tested for emptiness. The elements
                    // themselves are resolved by id from the composition, not taken from the
                    // dictionary.
                    if (domainModelClipboardObject == null || domainModelClipboardObject.Count < 1)
                    {
                        if (DiagramManagerClipboardStore.Store.Count == 0)
                        {
                            return;
                        }
                    }

                    // Only the user transaction is opened here. Paste also opens a graphical
                    // undo/redo transaction.
                    using (UserTransactionManager.CreateTransaction(
                               UserTransactionManagerExtensions.GenerateTransactionName("PasteAsLink"),
                               GraphicalUndoRedoManagerTransactionManager
                                   .CreateTransactionName(Resource.PasteAsLinkTransaction, this.GetDiagram()),
                               UserTransactionType.DataModification,
                               true,
                               false))
                    {
                        // The error message is created before the loop, and each failing id adds a
                        // child to it. It is shown only if at least one child exists.
                        RawMessage pasteAsLinkErrorMessage = DiagramManagerMessages.PasteAsLinkErrorMessage();
                        if (ClipboardManager.CheckGetDataObject())
                        {
                            Guid[] copiedElementsGuids = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");

                            // With no id array, only the loose nodes from the store are pasted.
                            if (copiedElementsGuids != null)
                            {
                                for (int i = 0; i < copiedElementsGuids.Length; i++)
                                {
                                    Guid copiedElementId = copiedElementsGuids[i];
                                    // Both lookups run for every id, and a component match takes
                                    // precedence over a port match. An id that matches neither is
                                    // reported as source not found.
                                    ISwComponentPrototype swComponentPrototype =
                                        this.GraphicalCompositionDiagram.Composition.SearchSwComponentPrototypeBySdId(copiedElementId.ToString());

                                    IPortPrototype portPrototype =
                                        this.GraphicalCompositionDiagram.Composition.SearchDelegationPortPrototypeBySdId(copiedElementId.ToString());
                                    if (swComponentPrototype != null)
                                    {
                                        // Unlike Paste, an element that is already in the diagram
                                        // is not skipped silently; it is reported through
                                        // ElementAlreadyExistsDuringPasteAsLinkErrorMessage.
                                        if (compositionDiagramModel.SwComponentPrototypeIsNotAlreadyAddedWithinDiagram(swComponentPrototype))
                                        {
                                            SwComponentPrototypeViewModel currentAddedSwComponentPrototypeViewModel =
                                                compositionDiagramModel.AddSwComponentPrototype(swComponentPrototype, lastInputPosition);

                                            // FreeTextNotice within SwComponentPrototype
                                            foreach (var ftn in DiagramManagerClipboardStore.GetAssociatedElement(copiedElementId.ToString()).OfType<FreeTextNoticeViewModel>())
                                            {
                                                // Here, and in every other copy made by PasteAsLink,
                                                // the style is applied without a CanApplyStyleFrom
                                                // check.
                                                var addedFtn = currentAddedSwComponentPrototypeViewModel.AddFreeTextNotice();
                                                allAddedNodeViewModels.Add(addedFtn);
                                                addedFtn.Value = ftn.Value;
                                                addedFtn.ApplyStyleFrom(ftn);
                                                addedFtn.Width = ftn.Width;
                                                addedFtn.Height = ftn.Height;
                                            }

                                            // Port-level notices are found by the pair of the
                                            // copied id and the port view model's SdId, in the
                                            // same way as in Paste.
                                            foreach (var apViewModel in currentAddedSwComponentPrototypeViewModel.IterateAllPortPrototypes())
                                            {
                                                foreach (var freeTextNotice in DiagramManagerClipboardStore.GetAssociatedElement(copiedElementId.ToString(), apViewModel.SdId).OfType<FreeTextNoticeViewModel>())
                                                {
                                                    var addedFreeTextNotice = apViewModel.AddFreeTextNotice();
                                                    allAddedNodeViewModels.Add(addedFreeTextNotice);
                                                    addedFreeTextNotice.Value = freeTextNotice.Value;
                                                    addedFreeTextNotice.ApplyStyleFrom(freeTextNotice);
                                                    addedFreeTextNotice.Width = freeTextNotice.Width;
                                                    addedFreeTextNotice.Height = freeTextNotice.Height;
                                                }
                                            }
                                            // The component view model is listed after its notices
                                            // for layout and selection.
                                            allAddedNodeViewModels.Add(currentAddedSwComponentPrototypeViewModel);
                                        }
                                        else
                                        {
                                            // Records the conflict and adds no node, so the
                                            // element keeps its single existing node.
                                            pasteAsLinkErrorMessage.AddChild(DiagramManagerMessages.ElementAlreadyExistsDuringPasteAsLinkErrorMessage(swComponentPrototype));
                                        }
                                    }
                                    else if (portPrototype != null)
                                    {
                                        // Uses the port found in the composition directly, with no
                                        // copy made.
                                        if (compositionDiagramModel.PortPrototypeIsNotAlreadyAddedWithinDiagram(portPrototype))
                                        {
                                            DelegationPortPrototypeViewModel delegationViewModel =
                                                compositionDiagramModel.AddPortPrototype(portPrototype, lastInputPosition);

                                            // FreeTextNotice within DelegationPortPrototype
                                            foreach (var freeTextNotice in DiagramManagerClipboardStore.GetAssociatedElement(copiedElementId.ToString()).OfType<FreeTextNoticeViewModel>())
                                            {
                                                var addedFreeTextNotice = delegationViewModel.AddFreeTextNotice();
                                                allAddedNodeViewModels.Add(addedFreeTextNotice);
                                                addedFreeTextNotice.Value = freeTextNotice.Value;
                                                addedFreeTextNotice.ApplyStyleFrom(freeTextNotice);
                                                addedFreeTextNotice.Width = freeTextNotice.Width;
                                                addedFreeTextNotice.Height = freeTextNotice.Height;
                                            }
                                            allAddedNodeViewModels.Add(delegationViewModel);
                                        }
                                        else
                                        {
                                            // Records that this delegation port already has a node
                                            // in the diagram.
                                            pasteAsLinkErrorMessage.AddChild(DiagramManagerMessages.ElementAlreadyExistsDuringPasteAsLinkErrorMessage(portPrototype));
                                        }
                                    }
                                    else
                                    {
                                        // The id matched neither a component prototype nor a
                                        // delegation port prototype in this composition.
                                        pasteAsLinkErrorMessage.AddChild(DiagramManagerMessages.ElementSourceNotFoundDuringPasteAsLinkErrorMessage(copiedElementId.ToString()));
                                    }
                                }
                            }

                            // Loose nodes are handled as in Paste, but this loop runs only inside
                            // the branch with a readable clipboard data object.
                            foreach (object diagramNode in DiagramManagerClipboardStore.Store)
                            {
                                var node = diagramNode as FreeTextNoticeViewModel;
                                var diagramText = diagramNode as DiagramTextViewModel;
                                var boundaryNode = diagramNode as BoundaryViewModel;
                                if (boundaryNode != null)
                                {
                                    BoundaryViewModel addedBoundaryNode = compositionDiagramModel.AddBoundary(lastInputPosition);
                                    addedBoundaryNode.Value = boundaryNode.Value;
                                    addedBoundaryNode.ApplyStyleFrom(boundaryNode);
                                    addedBoundaryNode.Width = boundaryNode.Width;
                                    addedBoundaryNode.Height = boundaryNode.Height;
                                    allAddedNodeViewModels.Add(addedBoundaryNode);
                                }
                                else if (diagramText != null)
                                {
                                    DiagramTextViewModel addedDiagramTextNode = compositionDiagramModel.AddDiagramText(lastInputPosition);
                                    addedDiagramTextNode.Value = diagramText.Value;
                                    addedDiagramTextNode.ApplyStyleFrom(diagramText);
                                    addedDiagramTextNode.Width = diagramText.Width;
                                    addedDiagramTextNode.Height = diagramText.Height;
                                    allAddedNodeViewModels.Add(addedDiagramTextNode);
                                }
                                else if (node != null)
                                {
                                    FreeTextNoticeViewModel addedNode = compositionDiagramModel.AddFreeTextNotice(lastInputPosition);
                                    addedNode.Value = node.Value;
                                    addedNode.ApplyStyleFrom(node);
                                    addedNode.Width = node.Width;
                                    addedNode.Height = node.Height;
                                    allAddedNodeViewModels.Add(addedNode);
                                }
                            }

                            // The collected problems are shown once, after all nodes have been
                            // added, and only if there are any.
                            if (pasteAsLinkErrorMessage.ChildMessages.Any())
                            {
                                pasteAsLinkErrorMessage.Submit().ShowDetails().Display();
                            }
                        }
                    }

                    // Layout and node lookup run after the user transaction has been disposed, and
                    // in the same way as in Paste.
                    var lineUpLayouter = new LineUpLayouter(allAddedNodeViewModels);
                    if (lineUpLayouter.CanLayout())
                    {
                        lineUpLayouter.Layout();
                    }
                    foreach (DiagramBaseNodeViewModel item in allAddedNodeViewModels)
                    {
                        listOfShapesToSelect.Add(this.diagram.PartManager.FindNodeForData(item, this.diagram.Model));
                    }
                }

                // Update SW connections
                this.UpdateCompositionSwComponentConnections();

                // Update compatibility information
                this.UpdateCompatibilityInformation();

                // Update port prototypes connected
                this.UpdatePortPrototypeConnectedInformation();

                // The three refresh calls above run before the selection, even when the model cast
                // failed and nothing was pasted.
                this.diagram.Select(listOfShapesToSelect);
            }
        }

        /// <summary>
        /// A null port counts as not present and yields true. Otherwise the port is absent when no
        /// node is keyed by its SdId string.
        /// </summary>
        public bool PortPrototypeIsNotAlreadyAddedWithinDiagram(IPortPrototype portPrototype)
        {
            return portPrototype != null ? (this.FindNodeByKey(portPrototype.SdId.ToString()) == null) : true;
        }

        /// <summary>
        /// Rebuilds the connector view models while keeping their look. It snapshots the existing
        /// connectors by Id, runs the three update steps, then reapplies the old style to each
        /// connector whose Id survived. All of this runs inside one named transaction.
        /// </summary>
        public void RebuildCompositionSwComponentConnections()
        {
            this.StartTransaction(nameof(this.RebuildCompositionSwComponentConnections));

            // Keeps each old connector view model as the style source for after the update.
            // Dictionary.Add throws ArgumentException if two connectors share an Id.
            var styleAppliables = new Dictionary<Guid, IStyleApplieable>();
            // ToList snapshots the links, so the dictionary is filled from the set as it was
            // before the update.
            foreach (var swConnector in this.LinksSource.OfType<SwConnectorViewModel>().ToList())
            {
                styleAppliables.Add(swConnector.Id, swConnector);
            }

            // Update SW connections
            this.UpdateCompositionSwComponentConnections();

            // Update compatibility information
            this.UpdateCompatibilityInformation();

            // Update port prototypes connected
            this.UpdatePortPrototypeConnectedInformation();

            // Connectors whose Id existed before get the old view model's style. New connectors
            // keep the style they were created with.
            foreach (var swConnector in this.LinksSource.OfType<SwConnectorViewModel>().ToList())
            {
                if (styleAppliables.TryGetValue(swConnector.Id, out var style))
                {
                    swConnector.ApplyStyleFrom(style);
                }
            }

            // Commits with the same name that StartTransaction received.
            this.CommitTransaction(nameof(this.RebuildCompositionSwComponentConnections));
        }

        /// <summary>
        /// Unregisters first so that repeated calls leave one subscription, since removing a
        /// handler that is not attached is a no-op for C# events. Unlike UnregisterEvents, this
        /// method reads Composition without a null check.
        /// </summary>
        public void RegisterEvents()
        {
            this.UnregisterEvents();

            // register events for specific compositions
            this.graphicalCompositionDiagram.Composition.Connectors.CollectionChanged += this.ConnectorsCollectionChanged;
        }

        /// <summary>
        /// Removal pattern shared with the next three methods: start a named transaction, delete
        /// the node, raise a RemovedNode change with this model and the removed view model, then
        /// commit under the same name.
        /// </summary>
        public override void RemoveBoundaryViewModel(BoundaryViewModel boundaryViewModel)
        {
            this.StartTransaction("RemoveBoundaryViewModel");

            this.DeleteNode(boundaryViewModel);
            this.RaiseChanged(
                new Northwoods.GoXam.Model.ModelChangedEventArgs
                {
                    Model = this,
                    Change = Northwoods.GoXam.Model.ModelChange.RemovedNode,
                    Data = boundaryViewModel
                });

            this.CommitTransaction("RemoveBoundaryViewModel");
        }

        /// <summary>
        /// Same removal steps as for a boundary; this method deletes no links.
        /// </summary>
        public override void RemoveDiagramNoteViewModel(DiagramNoteViewModel diagramNoteViewModel)
        {
            this.StartTransaction("RemoveDiagramNoteViewModel");

            this.DeleteNode(diagramNoteViewModel);
            this.RaiseChanged(
                new Northwoods.GoXam.Model.ModelChangedEventArgs
                {
                    Model = this,
                    Change = Northwoods.GoXam.Model.ModelChange.RemovedNode,
                    Data = diagramNoteViewModel
                });

            this.CommitTransaction("RemoveDiagramNoteViewModel");
        }

        /// <summary>
        /// Same removal steps as for a boundary, applied to a diagram text.
        /// </summary>
        public override void RemoveDiagramTextViewModel(DiagramTextViewModel diagramTextViewModel)
        {
            this.StartTransaction("RemoveDiagramTextViewModel");

            this.DeleteNode(diagramTextViewModel);
            this.RaiseChanged(
                new Northwoods.GoXam.Model.ModelChangedEventArgs
                {
                    Model = this,
                    Change = Northwoods.GoXam.Model.ModelChange.RemovedNode,
                    Data = diagramTextViewModel
                });

            this.CommitTransaction("RemoveDiagramTextViewModel");
        }

        /// <summary>
        /// A free text notice may have links, so all links from and to it are deleted before the
        /// node. This leaves no link whose end node has been removed.
        /// </summary>
        public override void RemoveFreeTextNoticeViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel)
        {
            this.StartTransaction("RemoveFreeTextNoticeViewModel");

            // - Delete all Links to and from node freeTextNoticeViewModel.
            foreach (DiagramElementConnectorViewModel fromLinks in this.GetFromLinksForNode(freeTextNoticeViewModel).ToList())
            {
                // ToList takes a snapshot of the links before any deletion, so DeleteLink does not
                // alter the sequence being enumerated.
                this.DeleteLink(fromLinks);
            }

            foreach (DiagramElementConnectorViewModel toLinks in this.GetToLinksForNode(freeTextNoticeViewModel).ToList())
            {
                this.DeleteLink(toLinks);
            }

            // - Delete node freeTextNoticeViewModel.
            this.DeleteNode(freeTextNoticeViewModel);

            // The change event is raised after the node and its links are gone.
            this.RaiseChanged(
                new Northwoods.GoXam.Model.ModelChangedEventArgs
                {
                    Model = this,
                    Change = Northwoods.GoXam.Model.ModelChange.RemovedNode,
                    Data = freeTextNoticeViewModel
                });

            this.CommitTransaction("RemoveFreeTextNoticeViewModel");
        }

        /// <summary>
        /// All Supports flags from here on return true, so this model accepts every listed
        /// component type reference and delegation port kind. A derived model can override them one
        /// by one.
        /// </summary>
        public virtual bool SupportsComponentPrototypeWithNvBlockSwComponentTypeReference()
        {
            return true;
        }

        public virtual bool SupportsDelegationPPortPrototype()
        {
            return true;
        }

        public virtual bool SupportsDelegationPrPortPrototype()
        {
            return true;
        }

        public virtual bool SupportsDelegationRPortPrototype()
        {
            return true;
        }

        /// <summary>
        /// Allows pasting of domain model entities. Like the other flags it is virtual and true
        /// here.
        /// </summary>
        public virtual bool SupportsPasteOfDomainModelEntities()
        {
            return true;
        }

        public virtual bool SupportsSwComponentPrototypeWithApplicationSwComponentTypeReference()
        {
            return true;
        }
        public virtual bool SupportsSwComponentPrototypeWithAdaptiveApplicationSwComponentTypeReference()
        {
            return true;
        }
        public virtual bool SupportsSwComponentPrototypeWithComplexDeviceDriverSwComponentTypeReference()
        {
            return true;
        }

        public virtual bool SupportsSwComponentPrototypeWithCompositionSwComponentTypeReference()
        {
            return true;
        }

        public virtual bool SupportsSwComponentPrototypeWithEcuAbstractionSwComponentTypeReference()
        {
            return true;
        }

        public virtual bool SupportsSwComponentPrototypeWithParameterSwComponentTypeReference()
        {
            return true;
        }
        public virtual bool SupportsSwComponentPrototypeWithSensorActuatorSwComponentTypeReference()
        {
            return true;
        }

        public virtual bool SupportsSwComponentPrototypeWithServiceProxySwComponentTypeReference()
        {
            return true;
        }

        public virtual bool SupportsSwComponentPrototypeWithServiceSwComponentTypeReference()
        {
            return true;
        }

        /// <summary>
        /// Unlike the port variant there is no null check, so a null argument throws
        /// NullReferenceException. PasteAsLink passes only non-null search results.
        /// </summary>
        public bool SwComponentPrototypeIsNotAlreadyAddedWithinDiagram(ISwComponentPrototype swComponentPrototype)
        {
            return this.FindNodeByKey(swComponentPrototype.SdId.ToString()) == null;
        }

        /// <summary>
        /// The null check on Composition lets this method run even when no composition is set.
        /// RegisterEvents calls it before subscribing.
        /// </summary>
        public void UnregisterEvents()
        {
            // UnRegister events for specific compositions
            if (this.graphicalCompositionDiagram.Composition != null)
            {
                this.graphicalCompositionDiagram.Composition.Connectors.CollectionChanged -= this.ConnectorsCollectionChanged;
            }
        }
        #endregion
    }
}
