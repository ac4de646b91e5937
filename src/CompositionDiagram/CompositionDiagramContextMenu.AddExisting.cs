/*
 * Context menu handlers for a composition diagram, in one part of a partial class. The first
 * handler opens a multi-select dialog of component types, component prototypes and ports owned by
 * the diagram's composition, grouped into filter categories. It then adds the chosen elements as
 * diagram nodes at the last input position, lines them up and selects them. The second handler
 * lets the first selected element take an existing port interface. Both handlers wrap their work
 * in an outer user transaction, with an inner graphical undo/redo transaction that is opened only
 * after the dialog is confirmed. They share the instance fields diagramModel, diagram,
 * compositionDiagram, lastInputPosition and elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramContextMenu
    {
        #region EventHandling

        /// <summary>
        /// Click handler for adding existing elements. It builds the dialog configuration and
        /// gathers what is already shown, then shows the dialog. Each confirmed element becomes a
        /// node, and the graphical transaction is rolled back if none was added.
        /// </summary>
        private void AddExistingElementsToCompositionDiagramMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The outer user transaction spans the whole handler, including a cancelled dialog, so
            // the model changes made by the Add calls below are grouped under one named action.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(AddExistingElementsToCompositionDiagramMenuItemClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddExistingElementsTransaction, this.compositionDiagram)))
            {

                // Holds the SdIds of prototype and delegation port nodes already in the diagram,
                // so the categories below can hide elements that are already shown.
                HashSet<string> sdIdList = new HashSet<string>();
                // Holds the GoXam parts found for the new view models, which diagram.Select needs
                // in place of the view models themselves.
                List<Part> addedExistingElementsWithoutDiagramParts = new();
                // Holds the node view models returned by the Add calls, in insertion order; the
                // line-up layouter works on this list.
                List<DiagramBaseNodeViewModel> addedExistingElements = new();

                // Starts as every port of the composition; the connector loops below remove the
                // connected ones, leaving only the unconnected ports for the last category.
                List<IPortPrototype> delegationPortList = this.diagramModel.GraphicalCompositionDiagram.Composition.Ports.ToList();

                // Elements of the composition that already have a diagram of their own; the
                // "without diagram" categories exclude them.
                List<IBaseElement> allEntitiesWithDiagramWithhinCompositionList = ProvidedPorts.DiagramManager.GetAllUsedDiagramEntities(this.diagramModel.GraphicalCompositionDiagram.Composition);

                ICompositionSwComponentType compositionType = this.diagramModel.GraphicalCompositionDiagram.Composition;

                // Multiple selection rooted at the composition. The filter keeps any component
                // type, but keeps prototypes and ports only when the composition owns them.
                SelectionDialogConfiguration<torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable> selectionDialogConfiguration = new SelectionDialogConfiguration<torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable>()
                {
                    RootElement = compositionType,
                    SelectionMode = SelectionMode.Multiple,
                    ContextElement = this.diagramModel.ContextObject,
                    ShowPropertyView = false,
                    DialogTitle = Resource.AddExistingElementsCaption,
                    CategoryAreaWidth = 250,
                    IsExpanded = true,
                    ElementFilter = x => (x is ISwComponentPrototype && ((ISwComponentPrototype)x).Owner == compositionType) ||
                                                                                      x is ISwComponentType ||
                                                                                      (x is IPortPrototype && ((IPortPrototype)x).Owner == compositionType),
                    HeaderInfoText = Resource.AddExistingDialogHeaderInfoText
                };

                //first get all sdIDs
                foreach (var sdId in this.diagram.Model.NodesSource.OfType<SwComponentPrototypeViewModel>().Select(x => x.SdId).Union(this.diagram.Model.NodesSource.OfType<DelegationPortPrototypeViewModel>().Select(x => x.SdId)).ToList())
                {
                    // The union above already drops duplicate ids; the HashSet makes later
                    // Contains checks cheap.
                    sdIdList.Add(sdId);
                }

                // Each category is a predicate over a candidate element. The lambdas capture
                // sdIdList, delegationPortList and the diagram-entity list by reference, so they
                // see those collections as they are when the dialog evaluates them.
                selectionDialogConfiguration.Categories = new List<FilterCategoryItem>
                {

                    //Contains SWComponentPrototypes
                    new FilterCategoryItem(
                        x =>
                        {
                            if (x is ISwComponentPrototype selectedPrototype)
                            {
                                // The prototype's SdId is compared as a string, because the view
                                // models store their SdId as text.
                                if (!sdIdList.Contains(selectedPrototype.SdId.ToString()))
                                {
                                    // A prototype not yet on the diagram is offered only if
                                    // CheckArElementsDragFromProjectManager accepts it as a
                                    // one-element list.
                                    return this.diagramModel.CheckArElementsDragFromProjectManager(new List<IBaseElement>() { selectedPrototype });
                                }
                            }

                            return false;
                        }, Resource.SwComponentPrototypesCaption, Resource.AddExistingDialogHeaderSwComponentPrototypesCategoryDescription, DomainModel.Properties.DomainImages.GenericArElement.Source),

                    //Contains SWComponentPrototypes without diagram
                    new FilterCategoryItem(
                        x =>
                        {
                            if (x is ISwComponentPrototype selected)
                            {
                                // Owned by this composition, has no diagram of its own, and is not
                                // yet shown; all three conditions must hold.
                                return selected.Owner == this.diagramModel.GraphicalCompositionDiagram.Composition &&
                                       !allEntitiesWithDiagramWithhinCompositionList.Contains(x) &&
                                       !sdIdList.Contains(selected.SdId.ToString());
                            }

                            return false;
                        }, Resource.SwComponentPrototypesWithoutDiagramCaption, Resource.AddExistingDialogSwComponentPrototypesWithoutDiagramCategoryDescription, DomainModel.Properties.DomainImages.GenericArElement.Source),
                    //Contains SWComponentTypes
                    new FilterCategoryItem(
                        x =>
                        {
                            if (x is ISwComponentType selected)
                            {
                                // The composition itself is excluded, and any other type must pass
                                // CheckAddNewComponentPrototype; this keeps the composition from
                                // being offered as a prototype of itself.
                                return selected != diagramModel.GraphicalCompositionDiagram.Composition &&
                                    diagramModel.GraphicalCompositionDiagram.Composition.CheckAddNewComponentPrototype(selected);
                            }
                            else return false;
                        }, Resource.SwComponentTypesCaption, Resource.AddExistingDialogSwComponentTypesCategoryDescription, DomainModel.Properties.DomainImages.GenericArElement.Source),

                    //Contains Delegation PortPrototypes
                    new FilterCategoryItem(
                        x =>
                        {
                            if (x is IPortPrototype selected)
                            {
                                // Unlike the next category, this one also offers ports that
                                // already have their own diagram, as long as they are not yet
                                // shown here.
                                return selected.Owner == this.diagramModel.GraphicalCompositionDiagram.Composition &&
                                       !sdIdList.Contains(selected.SdId.ToString());
                            }
                            return false;
                        }, Resource.DelegationPortPrototypesCaption, Resource.AddExistingDialogDelegationPortPrototypesCategoryDescription, DomainModel.Properties.DomainImages.GenericArElement.Source),

                    //Contains Delegation PortPrototypes without diagram
                    new FilterCategoryItem(
                        x =>
                        {
                            if (x is IPortPrototype selected)
                            {
                                // Same test as the previous category, with the extra rule that the
                                // port has no diagram entry of its own.
                                return selected.Owner == this.diagramModel.GraphicalCompositionDiagram.Composition &&
                                       !allEntitiesWithDiagramWithhinCompositionList.Contains(x) &&
                                       !sdIdList.Contains(selected.SdId.ToString());
                            }
                            return false;
                        }, Resource.DelegationPortPrototypesWithoutDiagram, Resource.AddExistingDialogDelegationPortPrototypesWithoutDiagramCategoryDescription, DomainModel.Properties.DomainImages.GenericArElement.Source),

                    //Contains unconnected Delegation PortPrototypes
                    new FilterCategoryItem(
                        x =>
                        {
                            if (x is IPortPrototype delegationPort)
                            {
                                // This relies on delegationPortList after the connector loops
                                // below have pruned it. A port on the outer side of any delegation
                                // or pass-through connector no longer counts as unconnected.
                                return delegationPort.Owner == this.diagramModel.GraphicalCompositionDiagram.Composition &&
                                       delegationPortList.Contains(x) && !sdIdList.Contains(delegationPort.SdId.ToString());
                            }
                            return false;
                        }, Resource.UnconnectedDelegationPortPrototypesCaption, Resource.AddExistingDialogUnconnectedDelegationPortPrototypesCategoryDescription, DomainModel.Properties.DomainImages.GenericArElement.Source)

                };

                // Removes every outer port that a delegation connector references; connectors
                // whose reference is unset are skipped.
                foreach (var connectors in this.diagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
                {
                    if (connectors.OuterPortRef.Value != null)
                    {
                        delegationPortList.Remove(connectors.OuterPortRef.Value);
                    }
                }

                // A pass-through connector joins a provided and a required outer port, so both are
                // removed from the unconnected list.
                foreach (var connectors in this.diagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>())
                {
                    delegationPortList.Remove(connectors.ProvidedOuterPortRef.Value);
                    delegationPortList.Remove(connectors.RequiredOuterPortRef.Value);
                }

                ComplexSelectionViewModel selectionViewModel = new ComplexSelectionViewModel();
                // All pruning above finishes before the dialog is shown, so the "unconnected"
                // category sees the final list. A false result (cancel) skips all the changes
                // below.
                SelectionDialogResult selectionResult = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(selectionViewModel, selectionDialogConfiguration);
                if (selectionResult)
                {
                    // The graphical undo transaction groups every node added for this selection;
                    // it is aborted at the end if nothing was added.
                    using (GraphicalUndoRedoManagerTransaction transaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(AddExistingElementsToCompositionDiagramMenuItemClick)))
                    {
                        int count = 0;
                        // The progress maximum counts every selected type, prototype and port.
                        // Composition types rejected by the check below are skipped without
                        // counting, so the bar can stop short of its maximum.
                        ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(ProgressBarSettings.Create(Resource.AddElementsTransaction, 0, selectionResult.GetSelectedElements().Count(x => x is ISwComponentType || x is ISwComponentPrototype || x is IPortPrototype)));

                        //Add all common ISwComponentType (no CompositionTypes)
                        foreach (var item in selectionResult.GetSelectedElements().OfType<ISwComponentType>().Where(x => !(x is ICompositionSwComponentType)))
                        {
                            // Progress is reported as the number of items done so far, then the
                            // caption is updated with the element name.
                            ProgressDialogManager.ReportProgress(progressBarSet, count);
                            ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + item.ShortName.Value + Resource.DotsCaption);
                            // Plain component types are added without a further check here; the
                            // dialog's type category has already applied
                            // CheckAddNewComponentPrototype to them.
                            addedExistingElements.Add((DiagramBaseNodeViewModel)diagramModel.AddSwComponentType(item, this.lastInputPosition));
                            ++count;
                        }

                        //Add all CompositionTypes
                        foreach (var item in selectionResult.GetSelectedElements().OfType<ICompositionSwComponentType>())
                        {
                            // Composition types are checked again here, at the moment they are
                            // added. One that fails is skipped and not counted.
                            if (compositionDiagram.GraphicalCompositionDiagram.Composition.CheckAddNewComponentPrototype(item))
                            {
                                ProgressDialogManager.ReportProgress(progressBarSet, count);
                                ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + item.ShortName.Value + Resource.DotsCaption);
                                addedExistingElements.Add((DiagramBaseNodeViewModel)diagramModel.AddSwComponentType(item, this.lastInputPosition));
                                ++count;
                            }
                        }

                        //Add all SWComponentPrototypes
                        foreach (var item in selectionResult.GetSelectedElements().OfType<ISwComponentPrototype>())
                        {
                            ProgressDialogManager.ReportProgress(progressBarSet, count);
                            ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + item.ShortName.Value + Resource.DotsCaption);
                            // The returned node is cast to DiagramBaseNodeViewModel; every added
                            // node is collected for layout and selection.
                            addedExistingElements.Add((DiagramBaseNodeViewModel)diagramModel.AddSwComponentPrototype(item, this.lastInputPosition));
                            ++count;
                        }

                        //Add all PortPrototypes
                        foreach (var item in selectionResult.GetSelectedElements().OfType<IPortPrototype>())
                        {
                            ProgressDialogManager.ReportProgress(progressBarSet, count);
                            ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + item.ShortName.Value + Resource.DotsCaption);
                            // Ports are added last, after the component nodes, through
                            // AddPortPrototype at the same input position.
                            addedExistingElements.Add((DiagramBaseNodeViewModel)diagramModel.AddPortPrototype(item, this.lastInputPosition));
                            ++count;
                        }

                        //Close the progress bar
                        ProgressDialogManager.CloseProgressBar(progressBarSet);
                        // Clearing the reference keeps the closed progress set from being reused.
                        progressBarSet = null;

                        //Execute LineUpLayout
                        LineUpLayouter layouter = new LineUpLayouter(addedExistingElements);
                        // All nodes were placed at lastInputPosition, so the line-up layout
                        // spreads them out whenever the layouter reports that it can.
                        if (layouter.CanLayout())
                        {
                            layouter.Layout();
                        }

                        // Each view model is mapped to its GoXam node through the part manager, so
                        // that the whole batch can be selected at once.
                        foreach (var addedElement in addedExistingElements)
                        {
                            addedExistingElementsWithoutDiagramParts.Add(diagram.PartManager.FindNodeForData(addedElement, diagram.Model));
                        }

                        //Reorganize all z-indexes
                        this.diagramModel.ReorganizeZIndex();

                        // The compatibility and port-connection information is refreshed after the
                        // nodes exist, so the new ports are included.
                        this.diagramModel.UpdateCompatibilityInformation();
                        this.diagramModel.UpdatePortPrototypeConnectedInformation();

                        //Select all created Viewmodels
                        this.diagram.Select(addedExistingElementsWithoutDiagramParts);

                        //Revert Transaction if no element was added.
                        if (count == 0)
                        {
                            // Example: the user selects only one composition type, and it fails
                            // CheckAddNewComponentPrototype. Then count stays 0 and the graphical
                            // transaction is rolled back.
                            transaction.Abort();
                        }
                    }
                }
            }


        }

        /// <summary>
        /// MenuItem Click event for adding existing port interfaces.
        /// </summary>
        /// <param name="sender">Contains the reference to the sender.</param>
        /// <param name="e">Contains event arguments.</param>
        private void AddExistingPortInterfaceClick(object sender, RoutedEventArgs e)
        {
            // The outer user transaction encloses the dialog and the refresh calls at the end,
            // whether or not anything is chosen.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(AddExistingPortInterfaceClick)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddExistingPortInterfaceTransaction, this.compositionDiagram)))
            {
                // Only the first element of the context selection is considered. If it cannot take
                // a port interface, no dialog is shown, but the refresh calls below still run.
                if (this.elements.First() is IPortInterfaceAddable nodeViewModel)
                {
                    // The node view model's CanAddExistingPortInterface decides which interfaces
                    // the dialog lists.
                    SelectionDialogConfiguration<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface> selectionDialogConfiguration = new SelectionDialogConfiguration<torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface>()
                    {
                        RootElement = this.diagramModel.GraphicalCompositionDiagram.Composition,
                        ElementFilter = nodeViewModel.CanAddExistingPortInterface,
                        ContextElement = this.diagramModel.ContextObject
                    };

                    SelectionDialogResult selectionResult = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);
                    if (selectionResult)
                    {
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(AddExistingPortInterfaceClick)))
                        {
                            // Only the first selected element is used. If it is not an
                            // IPortInterface, the as-cast gives null and nothing is added.
                            torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface selectedPortInterface = selectionResult.GetSelectedElements().FirstOrDefault() as torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface;
                            if (selectedPortInterface != null)
                            {
                                nodeViewModel.AddExistingPortInterface(selectedPortInterface);
                            }
                        }
                    }
                }

                // These refresh calls run on every path through the outer transaction, including a
                // cancelled dialog or a non-addable element.
                this.diagramModel.UpdateCompatibilityInformation();
                this.diagramModel.UpdatePortPrototypeConnectedInformation();
            }
        }
        #endregion
    }

}
