/*
 * Handles the end of layout passes and fills the composition diagram from a selection dialog.
 * Layout-completed and layout-updated events both lead to FinnishLayoutProcess, which marks the
 * diagram as loaded and closes any pending reload progress bar. A separate auto-layout handler
 * removes itself after one run, snaps nodes to the grid, fits the view and forces orthogonal
 * routing on software connectors. PopulateDiagram runs inside one user transaction: it configures
 * and shows a selection dialog, adds the chosen types, prototypes and ports at the origin, then
 * refreshes derived information and runs a layered digraph layout. Wait handles are created unset
 * and appended to per-kind lists, and nothing in this part sets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Interaction logic for CompositionDiagram.xaml
    /// </summary>
    internal partial class CompositionDiagram : IDiagram
    {
        /// <summary>
        /// Only forwards to FinnishLayoutProcess, so a completed layout and a layout update end the
        /// same way.
        /// </summary>
        private void OnLayoutCompleted(object sender, DiagramEventArgs e)
        {
            FinnishLayoutProcess();
        }
        

        /// <summary>
        /// Repeated calls are harmless: the first call closes the reload progress bar and clears
        /// the field, and later calls only set the loaded flag again.
        /// </summary>
        private void FinnishLayoutProcess()
        {
            isCompletelyLoaded = true;
            if (reloadingProgressBarSet != null)
            {
                ProgressDialogManager.CloseProgressBar(reloadingProgressBarSet);
                // Clearing the field keeps the same progress bar from being closed a second time
                // when both layout events fire.
                reloadingProgressBarSet = null;
            }
        }
        private void OnAutolayoutCompleted(object sender, DiagramEventArgs e)
        {
            // Unsubscribing first makes this a one-shot handler, so later layout passes do not
            // snap nodes or reset connector routing again.
            this.compositionDiagramView.LayoutCompleted -= this.OnAutolayoutCompleted;

            // If the view's model is not a CompositionDiagramModel, the handler only unsubscribes
            // and does nothing else.
            if (this.compositionDiagramView.Model is CompositionDiagramModel hostInterface) 
            {
                foreach (DiagramBaseNodeViewModel diagramBaseNodeViewModel in hostInterface.NodesSource.OfType<DiagramBaseNodeViewModel>())
                {
                    // Every node view model is moved to the nearest snap-grid position that the
                    // model computes, so the layout result lines up with the grid.
                    diagramBaseNodeViewModel.Location = hostInterface.AdjustToSnapGrid(diagramBaseNodeViewModel.Location);
                }

                // Runs after snapping, so the view is fitted to the final node positions and not
                // to the raw layout output.
                SizeToWindow(null, 0.09f, 1, 100, 100);
                // Routing kind is set before the connections are rebuilt and again afterwards, so
                // connector view models that exist after RebuildCompositionSwComponentConnections
                // also end up orthogonal.
                SetAllSwConnectorViewModelSwConnectorRoutingKind(SwConnectorRoutingKind.Orthogonal);
                hostInterface.RebuildCompositionSwComponentConnections();
                SetAllSwConnectorViewModelSwConnectorRoutingKind(SwConnectorRoutingKind.Orthogonal);
                // Only links whose data is a SwConnectorViewModel are rerouted, and every other
                // link keeps its current route.
                foreach (var link in this.compositionDiagramView.Links.Where(x => x.Data is SwConnectorViewModel))
                {
                    // Links whose route is not a DiagramRoute are skipped, because the rollback
                    // check below is a DiagramRoute member.
                    if (link.Route is DiagramRoute diagramRoute && link.Data is SwConnectorViewModel model)
                    {
                        model.SetOrthogonalRouting();
                        // Clearing the points before updating them makes the route be computed
                        // again from scratch with orthogonal routing, and not adjusted from old
                        // points.
                        link.Route.ClearPoints();
                        link.Route.UpdatePoints();
                        // Stretch is set on the model before the correctness check, so the check
                        // runs against the final adjusting mode.
                        model.Adjusting = LinkAdjusting.Stretch;
                        // The callback repeats the clear, recompute and orthogonal steps, and
                        // CheckCorrectnessAndRollback decides when to invoke it.
                        diagramRoute.CheckCorrectnessAndRollback(() =>
                        {
                            diagramRoute.ClearPoints();
                            diagramRoute.UpdatePoints();
                            model.SetOrthogonalRouting();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// LayoutUpdated can fire many times, which FinnishLayoutProcess tolerates because it
        /// clears the progress-bar field after closing it.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            FinnishLayoutProcess();
        }

        /// <summary>
        /// Registers a new initial layout wait handler. For performance optimization, wait is a cooperative approach and must be undertaken before a relayout.
        /// The initial layout is made on window opening.
        /// </summary>
        public ManualResetEventSlim RegisterNewInitialLayoutWaitHandler()
        {
            // Created unsignaled, so a caller's Wait blocks until the handle is set elsewhere.
            var resetEvent = new ManualResetEventSlim(false);
            // Each call appends a new handle with no deduplication, so two calls give two
            // independent handles in the list.
            this.initialLayoutCompletedManualResetEventSlimList.Add(resetEvent);

            return resetEvent;
        }

        /// <summary>
        /// Registers a new relayout wait handler. For performance optimization, wait is a cooperative approach and must be undertaken before a relayout.
        /// </summary>
        public ManualResetEventSlim RegisterNewLayoutWaitHandler()
        {
            // Same pattern as the initial-layout registration, but the handle goes to the relayout
            // list instead.
            var resetEvent = new ManualResetEventSlim(false);
            this.layoutCompletedManualResetEventSlimList.Add(resetEvent);

            return resetEvent;
        }

        /// <summary>
        /// Triggers a refresh
        /// </summary>
        public void TriggerRefresh()
        {
            // Rebuilds the part manager's node elements from the current model, and does not
            // change the model data itself.
            this.compositionDiagramView.PartManager.RebuildNodeElements();
        }
        /// <summary>
        /// Shows the selection dialog and adds the selected elements. It returns the negated dialog
        /// result, so a confirmed selection yields false.
        /// </summary>
        public virtual bool PopulateDiagram()
        {
            // Everything below runs in this one transaction, including showing the dialog, whether
            // or not the user confirms.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PopulateDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PopulateDiagramTransaction, this), UserTransactionType.Generic, false, false))
            {
                // Starts as a copy of all the composition's ports. The connector loops below
                // remove the connected ones, leaving the unconnected ports for the last dialog
                // category.
                List<IPortPrototype> delegationPortList =
                    this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition.Ports.ToList();

                // Elements already used in some diagram; the two "without diagram" categories
                // exclude these.
                List<IBaseElement> allEntitiesWithDiagramWithhinCompositionList =
                    ProvidedPorts.DiagramManager.GetAllUsedDiagramEntities(this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition);

                var hostInterface = this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition;

                // The licensed and unlicensed configurations match except that only the licensed
                // one has a component-type category. That category lists types other than this
                // composition that pass CheckAddNewComponentPrototype. Both ElementFilters accept
                // prototypes and ports owned by this composition, plus any component type. The
                // category lambdas capture delegationPortList, so they see the removals made after
                // this point.
                SelectionDialogConfiguration<IIdentifiable> selectionDialogConfiguration = LicenceManager.AllowOperation(DiagramKind) ? new SelectionDialogConfiguration<IIdentifiable>
                {
                    RootElement = hostInterface,
                    SelectionMode = SelectionMode.MultiSelection,
                    ContextElement = Model.ContextObject,
                    ShowPropertyView = false,
                    DialogTitle = Resource.CreateDiagramDialogHeaderInfoText,
                    CategoryAreaWidth = 250,
                    IsExpanded = true,
                    ElementFilter = (x => ((x is ISwComponentPrototype icp && icp.Owner == hostInterface) || x is ISwComponentType 
                                          || (x is IPortPrototype ip && ip.Owner == hostInterface))),
                    HeaderInfoText = Resource.AddExistingDialogHeaderInfoText,
                    Categories = new List<FilterCategoryItem>
                    {
                        new FilterCategoryItem(x => (x is ISwComponentPrototype cp &&
                                         this.CompositionDiagramModel.CheckArElementsDragFromProjectManager(new List<IBaseElement> { (IBaseElement)cp })),
                            Resource.SwComponentPrototypesCaption, Resource.AddExistingDialogHeaderSwComponentPrototypesCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is ISwComponentPrototype cp && cp.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition &&
                                                     !allEntitiesWithDiagramWithhinCompositionList.Contains(x)),
                            Resource.SwComponentPrototypesWithoutDiagramCaption, Resource.AddExistingDialogSwComponentPrototypesWithoutDiagramCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is ISwComponentType st && st != this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition && this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition.CheckAddNewComponentPrototype(st)),
                            Resource.SwComponentTypesCaption, Resource.AddExistingDialogSwComponentTypesCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is IPortPrototype pt && pt.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition),
                            Resource.DelegationPortPrototypesCaption, Resource.AddExistingDialogDelegationPortPrototypesCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is IPortPrototype pt && pt.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition &&
                                               !allEntitiesWithDiagramWithhinCompositionList.Contains(x)),
                            Resource.DelegationPortPrototypesWithoutDiagram, Resource.AddExistingDialogDelegationPortPrototypesWithoutDiagramCategoryDescription,DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is IPortPrototype pt && pt.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition && delegationPortList.Contains(x)),
                            Resource.UnconnectedDelegationPortPrototypesCaption, Resource.AddExistingDialogUnconnectedDelegationPortPrototypesCategoryDescription, DomainImages.GenericArElement.Source),
                    }
                } : new SelectionDialogConfiguration<IIdentifiable>
                {
                    RootElement = hostInterface,
                    SelectionMode = SelectionMode.MultiSelection,
                    ContextElement = Model.ContextObject,
                    ShowPropertyView = false,
                    DialogTitle = Resource.CreateDiagramDialogHeaderInfoText,
                    CategoryAreaWidth = 250,
                    IsExpanded = true,
                    ElementFilter = (x => ((x is ISwComponentPrototype icp && icp.Owner == hostInterface) || x is ISwComponentType 
                                          || (x is IPortPrototype ip && ip.Owner == hostInterface))),
                    HeaderInfoText = Resource.AddExistingDialogHeaderInfoText,
                    Categories = new List<FilterCategoryItem>
                    {
                        new FilterCategoryItem(x => (x is ISwComponentPrototype cp &&
                                                     this.CompositionDiagramModel.CheckArElementsDragFromProjectManager(new List<IBaseElement> { (IBaseElement)cp })),
                            Resource.SwComponentPrototypesCaption, Resource.AddExistingDialogHeaderSwComponentPrototypesCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is ISwComponentPrototype cp && cp.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition &&
                                                 !allEntitiesWithDiagramWithhinCompositionList.Contains(x)),
                            Resource.SwComponentPrototypesWithoutDiagramCaption, Resource.AddExistingDialogSwComponentPrototypesWithoutDiagramCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is IPortPrototype pt && pt.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition),
                            Resource.DelegationPortPrototypesCaption, Resource.AddExistingDialogDelegationPortPrototypesCategoryDescription, DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is IPortPrototype pt && pt.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition &&
                                               !allEntitiesWithDiagramWithhinCompositionList.Contains(x)),
                            Resource.DelegationPortPrototypesWithoutDiagram, Resource.AddExistingDialogDelegationPortPrototypesWithoutDiagramCategoryDescription,DomainImages.GenericArElement.Source),
                        new FilterCategoryItem(x => (x is IPortPrototype pt && pt.Owner == this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition && delegationPortList.Contains(x)),
                            Resource.UnconnectedDelegationPortPrototypesCaption, Resource.AddExistingDialogUnconnectedDelegationPortPrototypesCategoryDescription, DomainImages.GenericArElement.Source),
                    }
                };

                // An outer port is removed only when the delegation connector's reference is set.
                foreach (IDelegationSwConnector connector in this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
                {
                    if (connector.OuterPortRef.Value != null)
                    {
                        delegationPortList.Remove(connector.OuterPortRef.Value);
                    }
                }

                // Both outer ports of a pass-through connector count as connected. Example: with
                // ports A, B and C, a delegation connector to A and a pass-through between B and C
                // leave the list empty, so the unconnected category shows nothing.
                foreach (var passThroughConnector in this.CompositionDiagramModel.GraphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>())
                {
                    delegationPortList.Remove(passThroughConnector.ProvidedOuterPortRef.Value);
                    delegationPortList.Remove(passThroughConnector.RequiredOuterPortRef.Value);
                }

                ComplexSelectionViewModel selectionVM = new ComplexSelectionViewModel();
                // The result converts to a boolean that selects the add path below, and the same
                // result supplies the selected elements.
                SelectionDialogResult result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(selectionVM, selectionDialogConfiguration);

                if (result)
                {
                    // The progress bar is opened only after the user confirms, and it is closed
                    // after the layout has run.
                    ProgressBarSet progressBarSet = ProgressDialogManager.OpenProgressBar(ProgressBarSettings.Create(Resource.AddElementsTransaction, 0, 100, 1));

                    // Non-composition types are added without a compatibility check. Composition
                    // types are handled separately below.
                    foreach (var selectedApplicationComponentType in result.GetSelectedElements().OfType<ISwComponentType>().Where(x => !(x is ICompositionSwComponentType)))
                    {
                        ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + selectedApplicationComponentType.ShortName.Value + Resource.DotsCaption);
                        // Each element is placed at the default point (0, 0). The layered layout
                        // at the end assigns the real positions.
                        this.CompositionDiagramModel.AddSwComponentType(selectedApplicationComponentType, new Point());
                    }

                    foreach (ICompositionSwComponentType selectedApplicationCompositionType in result.GetSelectedElements().OfType<ICompositionSwComponentType>())
                    {
                        // Composition types that fail CheckAddNewComponentPrototype are skipped
                        // silently, with no progress message.
                        if (this.GraphicalCompositionDiagram.Composition.CheckAddNewComponentPrototype(selectedApplicationCompositionType))
                        {
                            ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + selectedApplicationCompositionType.ShortName.Value + Resource.DotsCaption);
                            this.CompositionDiagramModel.AddSwComponentType(selectedApplicationCompositionType, new Point());
                        }
                    }

                    // Selected prototypes are added as they are, since the dialog filter already
                    // limited them to prototypes owned by this composition.
                    foreach (var selectedSwComponentPrototype in result.GetSelectedElements().OfType<ISwComponentPrototype>())
                    {
                        ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + selectedSwComponentPrototype.ShortName.Value + Resource.DotsCaption);
                        this.CompositionDiagramModel.AddSwComponentPrototype(selectedSwComponentPrototype, new Point());
                    }

                    // Each selected port prototype is added through AddPortPrototype; the dialog
                    // filter limited them to ports owned by this composition.
                    foreach (var selectedDelegationPort in result.GetSelectedElements().OfType<IPortPrototype>())
                    {
                        ProgressDialogManager.ReportProgress(progressBarSet, Resource.AddingElementCaption + selectedDelegationPort.ShortName.Value + Resource.DotsCaption);
                        this.CompositionDiagramModel.AddPortPrototype(selectedDelegationPort, new Point());
                    }

                    // Z-order is reorganized once, after all additions, and not once for each
                    // element.
                    Model.ReorganizeZIndex();

                    ProgressDialogManager.ReportProgress(progressBarSet, Resource.AutoLayoutTransaction);
                    // Compatibility and port-connection information are updated before the layout,
                    // so the layout runs on the finished element set.
                    this.CompositionDiagramModel.UpdateCompatibilityInformation();
                    this.CompositionDiagramModel.UpdatePortPrototypeConnectedInformation();
                    this.ExecuteLayeredDigraphLayout();

                    ProgressDialogManager.CloseProgressBar(progressBarSet);
                }

                return !result;
            }
        }

        /// <summary>
        /// Any visibility change, in either direction, refreshes the zoom level configuration
        /// control.
        /// </summary>
        private void OnCompositionDiagramViewIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateZoomLevelConfigurationControl();
        }
    }
}
