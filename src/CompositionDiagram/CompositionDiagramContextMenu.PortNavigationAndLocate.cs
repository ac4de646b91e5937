/*
 * Handles the context-menu commands of a composition or service connection diagram, each acting on
 * the menu's `elements` list and the `diagram`, `compositionDiagram` and `diagramModel` fields
 * shared across the partial class. Handlers filter `elements` by capability interface with
 * `OfType`, so a mixed selection is handled by acting only on the items that support a command.
 * Most editing handlers open an outer user transaction and then an inner graphical undo/redo
 * transaction on `compositionDiagram`, and abort the inner one when a dialog returns anything but
 * true. The navigation handlers share one pattern: build a 50×50 rectangle at a port's absolute
 * position, scroll it into view if needed, then select the port in the form its type requires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.Components.DiagramManager.Properties;


namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagramContextMenu
    {
        #region event handlers

        /// <summary>
        /// Collapses all PortPrototypes to their smallest visible size.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void CollapseMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Execute collapse
            foreach (IPortPrototypeCollapsable collapsable in elements.OfType<IPortPrototypeCollapsable>())
            {
                // Only items implementing IPortPrototypeCollapsable are collapsed; other selected
                // items are skipped without error.
                collapsable.Collapse();
            }
            // The selection is cleared after collapsing. Collapse and expand run without the user
            // or graphical transactions that most other handlers here open.
            diagram.SelectedParts.Clear();
        }

        /// <summary>
        /// Expands all PortPrototypes to their configured size.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ExpandMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Execute expand
            foreach (IPortPrototypeExpandable portPrototypeExpandable in elements.OfType<IPortPrototypeExpandable>())
            {
                // Unlike collapse, expand leaves the current selection as it is.
                portPrototypeExpandable.Expand();
            }
        }

        /// <summary>
        /// Start the PortConnector creation wizard with all selected RootVariableDataPrototypes. 
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void PortConnectorMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The outer user transaction is named from the handler and a resource text. The inner
            // graphical transaction opened below nests inside it, so both levels of change are
            // grouped under one undoable step.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(PortConnectorMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreatingPortsWithPortConnectorTransaction, this.compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable, true))
            {
                // The transaction is held in `t` so it can be aborted when the wizard is not
                // confirmed.
                using (var t = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(PortConnectorMenuItemClick)))
                {
                    // Prototypes are gathered from every supporting element in selection order.
                    // Duplicates are not removed, so a prototype returned by two elements appears
                    // twice.
                    var allSwComponentPrototypes = new List<ISwComponentPrototype>();
                    // Elements that do not implement ISupportsPortConnector contribute nothing; an
                    // empty list is still passed to the wizard.
                    foreach (ISupportsPortConnector portPrototypeViewModelWithPorts in elements.OfType<ISupportsPortConnector>())
                    {
                        allSwComponentPrototypes.AddRange(portPrototypeViewModelWithPorts.GetPortConnectorElements());
                    }

                    // GetValueOrDefault turns a null result into false, so both cancel and a null
                    // result abort the graphical transaction. The abort is requested inside the
                    // using block, before the transaction is disposed.
                    if (!SystemConfiguratorComponentAccess.SystemConfigurator.OpenPortConnectorWizard(allSwComponentPrototypes).GetValueOrDefault())
                    {
                        t.Abort();
                    }

                    // The null check lets the handler be called directly with null event
                    // arguments.
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the graphical dependencies.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void DependencyInformationMenuItemClick(object sender, RoutedEventArgs e)
        {
            // The first port view model among the selected elements is the port whose connectors
            // are examined.
            var portPrototypeViewModel = this.elements.OfType<IGraphicalPortPrototypeViewModel>().FirstOrDefault();
            if (portPrototypeViewModel != null)
            {
                // The connectors are materialized once so that Count and First below do not
                // enumerate the source again.
                var swConnectorViewModels = portPrototypeViewModel.GetLocalSwConnectorElements().ToList();
                // This is the first selected element of any kind. It is null when that element is
                // not a port view model, and then the comparison below never matches, so the
                // connector's To end is used.
                var selectedPortPrototypeViewModel = this.elements.FirstOrDefault() as IGraphicalPortPrototypeViewModel;
                // The dependency view model is built in every case but is only shown on the branch
                // where there is not exactly one connector.
                var portDependencyInformation = new DependentPortElementsViewModel(swConnectorViewModels, this.compositionDiagram, portPrototypeViewModel);
                // Exactly one connector jumps straight to the opposite port. Zero connectors, or
                // two or more, open the dependency dialog instead.
                if (swConnectorViewModels.Count == 1)
                {
                    var swConnectorViewModel = swConnectorViewModels.First();
                    // The To end is taken first and replaced by the From end only if To is the
                    // selected port. Example: for a connector A→B with B selected, To is B, so
                    // From, A, becomes the target.
                    var portPrototypeVieModelOfConnector = swConnectorViewModel.ToPortPrototypeViewModel;
                    if (portPrototypeVieModelOfConnector == selectedPortPrototypeViewModel)
                    {
                        portPrototypeVieModelOfConnector = swConnectorViewModel.FromPortPrototypeViewModel;
                    }

                    // The 50×50 rectangle is anchored with its top-left corner at the target
                    // port's absolute position.
                    var rect = new Rect(portPrototypeVieModelOfConnector.AbsolutePosition, new Size(50, 50));
                    // Rect.Contains(Rect) is true only when the rectangle lies entirely inside the
                    // viewport, so the view scrolls only when the port is partly or fully outside
                    // it.
                    if (!this.compositionDiagram.compositionDiagramView.Panel.ViewportBounds.Contains(rect))
                    {
                        this.compositionDiagram.compositionDiagramView.Panel.CenterRect(rect);
                    }

                    // Both casts are tried, but assembly ports are checked first. A port of
                    // neither type is scrolled to without changing the selection.
                    var delegationPortPrototypeViewModel = portPrototypeVieModelOfConnector as DelegationPortPrototypeViewModel;
                    var assemblyPortPrototypeViewModel = portPrototypeVieModelOfConnector as AssemblyPortPrototypeViewModel;
                    if (assemblyPortPrototypeViewModel != null)
                    {
                        // Assembly ports are selected through the view's SelectedPorts list
                        // together with their own IsSelected flag, after both kinds of existing
                        // selection are cleared.
                        this.compositionDiagram.compositionDiagramView.ClearSelection();
                        this.compositionDiagram.compositionDiagramView.ClearSelectedElements();
                        this.compositionDiagram.compositionDiagramView.SelectedPorts.Add(assemblyPortPrototypeViewModel);
                        assemblyPortPrototypeViewModel.IsSelected = true;
                    }
                    else if (delegationPortPrototypeViewModel != null)
                    {
                        // Delegation ports are selected as diagram nodes, so the GoXam part for
                        // the view model is looked up and made the selected node.
                        this.compositionDiagram.compositionDiagramView.ClearSelection();
                        this.compositionDiagram.compositionDiagramView.ClearSelectedElements();
                        this.compositionDiagram.compositionDiagramView.SelectedNode = this.compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(delegationPortPrototypeViewModel, this.compositionDiagram.Model);
                    }
                }
                else
                {
                    // Reached when the port has no local connector or has several; the dialog
                    // lists them rather than picking one.
                    DialogManagerComponentAccess.DialogManager.ShowDialog(portDependencyInformation);
                }
            }
        }

        /// <summary>
        /// Navigates to the From end of the first selected connector; nothing happens when no
        /// SwConnectorViewModel is selected. Scrolling and selection follow the same steps as the
        /// single-connector case of DependencyInformationMenuItemClick.
        /// </summary>
        private void NavigateToLeftPortPrototypeInDiagramMenuItemClick(object sender, RoutedEventArgs e)
        {
            var swConnectorViewModel = this.elements.OfType<SwConnectorViewModel>().FirstOrDefault();
            var leftPortPrototype = swConnectorViewModel?.FromPortPrototypeViewModel;

            if (leftPortPrototype is not null)
            {
                // Same 50×50 rectangle rule as above: scroll only when the port is not fully
                // visible.
                var rect = new Rect(leftPortPrototype.AbsolutePosition, new Size(50, 50));
                if (!compositionDiagram.compositionDiagramView.Panel.ViewportBounds.Contains(rect))
                {
                    compositionDiagram.compositionDiagramView.Panel.CenterRect(rect);
                }

                var delegationPortPrototypeViewModel = leftPortPrototype as DelegationPortPrototypeViewModel;
                var assemblyPortPrototypeViewModel = leftPortPrototype as AssemblyPortPrototypeViewModel;
                // Assembly ports go into SelectedPorts; delegation ports are selected as nodes.
                if (assemblyPortPrototypeViewModel != null)
                {
                    compositionDiagram.compositionDiagramView.ClearSelection();
                    compositionDiagram.compositionDiagramView.ClearSelectedElements();
                    compositionDiagram.compositionDiagramView.SelectedPorts.Add(assemblyPortPrototypeViewModel);
                    assemblyPortPrototypeViewModel.IsSelected = true;
                }
                else if (delegationPortPrototypeViewModel != null)
                {
                    compositionDiagram.compositionDiagramView.ClearSelection();
                    compositionDiagram.compositionDiagramView.ClearSelectedElements();
                    compositionDiagram.compositionDiagramView.SelectedNode = compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(delegationPortPrototypeViewModel, compositionDiagram.Model);
                }
            }
        }

        /// <summary>
        /// Navigates to the To end of the first selected connector, mirroring the left-hand
        /// handler.
        /// </summary>
        private void NavigateToRightPortPrototypeInDiagramMenuItemClick(object sender, RoutedEventArgs e)
        {
            var swConnectorViewModel = this.elements.OfType<SwConnectorViewModel>().FirstOrDefault();
            var rightPortPrototype = swConnectorViewModel?.ToPortPrototypeViewModel;

            if (rightPortPrototype is not null)
            {
                // The view scrolls only if the 50×50 area at the port is not entirely within the
                // viewport.
                var rect = new Rect(rightPortPrototype.AbsolutePosition, new Size(50, 50));
                if (!this.compositionDiagram.compositionDiagramView.Panel.ViewportBounds.Contains(rect))
                {
                    this.compositionDiagram.compositionDiagramView.Panel.CenterRect(rect);
                }

                var delegationPortPrototypeViewModel = rightPortPrototype as DelegationPortPrototypeViewModel;
                var assemblyPortPrototypeViewModel = rightPortPrototype as AssemblyPortPrototypeViewModel;
                // The selection form depends on the port type, as in the other navigation
                // handlers.
                if (assemblyPortPrototypeViewModel != null)
                {
                    this.compositionDiagram.compositionDiagramView.ClearSelection();
                    this.compositionDiagram.compositionDiagramView.ClearSelectedElements();
                    this.compositionDiagram.compositionDiagramView.SelectedPorts.Add(assemblyPortPrototypeViewModel);
                    assemblyPortPrototypeViewModel.IsSelected = true;
                }
                else if (delegationPortPrototypeViewModel != null)
                {
                    this.compositionDiagram.compositionDiagramView.ClearSelection();
                    this.compositionDiagram.compositionDiagramView.ClearSelectedElements();
                    this.compositionDiagram.compositionDiagramView.SelectedNode = this.compositionDiagram.compositionDiagramView.PartManager.FindNodeForData(delegationPortPrototypeViewModel, this.compositionDiagram.Model);
                }
            }
        }

        /// <summary>
        /// Shows the dialog for managing the graphical appearance.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void GraphicalPropertiesMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Outer user transaction for formatting; the inner graphical transaction is aborted
            // when the dialog is cancelled.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(GraphicalPropertiesMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.FormatingDiagramElementTransaction, this.compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                using (var t = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(GraphicalPropertiesMenuItemClick)))
                {
                    // The dialog is created before the type check, but it is configured and shown
                    // only for an editable element.
                    var graphicalPropertiesDialog = new GraphicalProperties();

                    // Only the first selected element is edited. If it is not
                    // IGraphicalPropertyEditable, nothing is shown and both transactions close
                    // without changes.
                    if (this.elements.FirstOrDefault() is IGraphicalPropertyEditable portPrototypeViewModelWithPorts)
                    {
                        // The descriptors are assigned before InitControls, so the dialog
                        // initializes from this element's descriptors.
                        graphicalPropertiesDialog.GraphicalPropertyDescriptors = portPrototypeViewModelWithPorts.GraphicalPropertyDescriptors;
                        graphicalPropertiesDialog.InitControls();

                        // A cancelled or null dialog result aborts the graphical transaction.
                        if (!graphicalPropertiesDialog.ShowDialog().GetValueOrDefault())
                        {
                            t.Abort();
                        }

                        // Whatever the dialog result, the selection is reset to the node of the
                        // first element, and the diagram bounds are recomputed in case its size
                        // changed.
                        diagram.SelectedParts.Clear();
                        diagram.Select(diagram.PartManager.FindNodeForData(this.elements.FirstOrDefault(), this.diagram.Model));
                        diagram.Panel.UpdateDiagramBounds();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the dialog for managing the graphical appearance of composition diagram.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void GraphicalPropertiesOfCompositionDiagramMenuItemClick(object sender, RoutedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(GraphicalPropertiesOfCompositionDiagramMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.FormatingDiagramBackgroundTransaction, this.compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                using (var t = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(GraphicalPropertiesOfCompositionDiagramMenuItemClick)))
                {
                    // The background dialog edits the diagram model's own descriptors rather than
                    // any selected element's.
                    var graphicalPropertiesDialog = new GraphicalProperties
                    {
                        GraphicalPropertyDescriptors = this.diagramModel.GraphicalPropertyDescriptors,
                        Title = Resource.FormatBackground
                    };
                    // Controls are initialized after the initializer has set the descriptors and
                    // the title.
                    graphicalPropertiesDialog.InitControls();

                    // Cancelling the dialog, or a null result, aborts the graphical transaction.
                    if (!graphicalPropertiesDialog.ShowDialog().GetValueOrDefault())
                    {
                        t.Abort();
                    }
                }
            }
        }

        /// <summary>
        /// Hide the selected PortPrototypes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void HideMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Hiding is grouped into one undoable step for all selected hideable elements.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(HideMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable, true))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(compositionDiagram, nameof(HideMenuItemClick)))
                {
                    // Each IHideable element is set to Visibility.Hidden; elements without the
                    // interface are left unchanged.
                    foreach (var hideablePortPrototype in elements.OfType<IHideable>())
                    {
                        hideablePortPrototype.IsVisible = Visibility.Hidden;
                    }
                    // The selection is cleared after hiding.
                    diagram.SelectedParts.Clear();
                }
            }
        }

        /// <summary>
        /// Sorts the port prototypes of an assembly connector by name (ascending).
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void SortByPortPrototypeNameMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Sorting reassigns positions under one undoable step.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(SortByPortPrototypeNameMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.SortingPortPrototypesByNameTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(SortByPortPrototypeNameMenuItemClick)))
                {
                    // The positions currently held by the selected assembly ports are collected
                    // and sorted ascending using the default comparer of the position type.
                    var sortedPositions = this.elements.OfType<IGraphicalAssemblyPortPrototypeViewModel>().ToList().Select(x => x.Position).OrderBy(x => x).ToList();
                    // The same ports, chosen by the same filter so the two lists have equal
                    // length, are ordered by short name with the default string comparer.
                    var sortedPortPrototypes = this.elements.OfType<IGraphicalAssemblyPortPrototypeViewModel>().ToList().OrderBy(x => x.PortPrototype.ShortName.Value).ToList();

                    // The i-th name receives the i-th smallest position, so the set of occupied
                    // positions stays the same and only its assignment changes. Example: B at 10,
                    // A at 30 and C at 20 give positions [10,20,30] and names [A,B,C], so A gets
                    // 10, B gets 20 and C gets 30.
                    for (int i = 0; i < sortedPortPrototypes.Count; i++)
                    {
                        sortedPortPrototypes[i].Position = sortedPositions[i];
                    }
                }
            }
        }

        /// <summary>
        /// Imports the selected diagram from file.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ImportAsXmlMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Import and reopen run inside one user and graphical transaction.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(ImportAsXmlMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ImportDiagramTransaction, this.compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(ImportAsXmlMenuItemClick)))
                {
                    // This local variable hides the `diagram` field for the rest of the method; it
                    // holds the model's graphical composition diagram.
                    var diagram = this.diagramModel.GraphicalCompositionDiagram;
                    // A composition diagram is imported into the model's diagram and then reopened
                    // so the view shows the imported content.
                    if (this.compositionDiagram.DiagramKind == DiagramKind.CompositionDiagram)
                    {
                        ProvidedPorts.DiagramManager.ImportDiagram(this.diagramModel.GraphicalCompositionDiagram, true);
                        ProvidedPorts.DiagramManager.OpenGraphicalCompositionDiagram(diagram, this.diagramModel.ContextObject, true);
                    }
                    else if(this.compositionDiagram.DiagramKind == DiagramKind.ServiceConnectionDiagram)
                    {
                        // For a service connection diagram the view's model must be a
                        // ServiceConnectionDiagramModel; otherwise nothing happens. Other diagram
                        // kinds are ignored as well.
                        if (this.compositionDiagram.compositionDiagramView.Model is ServiceConnectionDiagramModel serviceConnectionDiagramModel)
                        {
                            ProvidedPorts.DiagramManager.ImportDiagram(serviceConnectionDiagramModel.GraphicalCompositionDiagram, true);
                            // Reopening passes the diagram read above, cast to
                            // IGraphicalServiceConnectionDiagram, together with the ECU
                            // configuration and context object of the service connection model.
                            ProvidedPorts.DiagramManager.OpenGraphicalServiceConnectionDiagram(diagram as IGraphicalServiceConnectionDiagram, serviceConnectionDiagramModel.EcuConfiguration, serviceConnectionDiagramModel.ContextObject, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a point in a connector.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void InsertPointClick(object sender, RoutedEventArgs e)
        {
            // Only the first selected connector receives a point; with no connector selected the
            // handler does nothing.
            var swConnectorViewModel = this.elements.OfType<SwConnectorViewModel>().FirstOrDefault();
            if (swConnectorViewModel != null)
            {
                using (UserTransactionManager.CreateTransaction(
                UserTransactionManagerExtensions.GenerateTransactionName(nameof(InsertPointClick)),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingConnectorElementPointsTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
                {
                    using (var t = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(InsertPointClick)))
                    {
                        // The GoXam link drawn for the connector is looked up; if none is found,
                        // the transactions close without changes.
                        var link = this.diagram.PartManager.FindLinkForData(swConnectorViewModel, this.diagramModel);
                        if (link != null)
                        {
                            // The first mouse point in model coordinates is used as the place
                            // where the menu was opened on the link.
                            var lastClickedPosition = this.diagram.FirstMousePointInModel;

                            // Segment `index` runs from route point `index` to point `index + 1`,
                            // which are read below.
                            var index = link.Route.FindClosestSegment(lastClickedPosition); // last clicked position on link
                            var connectorForLink = link.Data as SwConnectorViewModel;
                            if (connectorForLink != null)
                            {
                                var transactionString = "Insert Point";
                                // A GoXam diagram transaction is opened inside the graphical undo
                                // transaction and committed below under the same name.
                                diagram.StartTransaction(transactionString);
                                // get the current points of the link
                                List<Point> points = connectorForLink.Points.ToList();

                                // The two endpoints of the clicked segment, whose midpoint becomes
                                // the new point. Example: (0,0) and (100,40) give (50,20).
                                var currentPoint = points.ElementAt(index);
                                var pointAfterCurrentPoint = points.ElementAt(index + 1);

                                // create the new point between the current point and the point after the current point
                                var newPoint = new Point((currentPoint.X + pointAfterCurrentPoint.X) / 2, (currentPoint.Y + pointAfterCurrentPoint.Y) / 2);

                                // insert the new point after the current point
                                points.Insert(index + 1, newPoint);

                                // For an orthogonal route, inserting a second copy leaves two
                                // coincident points. Example: [P0,P1] with index 0 becomes
                                // [P0,M,M,P1].
                                if (link.Route.Orthogonal)
                                {
                                    // create an additional neighbor point to the new point. The segment is changed to diagonal, when moving the new point
                                    points.Insert(index + 1, newPoint);
                                }

                                // set the new points
                                link.Route.Points = points;

                                // The ReshapeLink adornment is removed and the adornments updated,
                                // so the reshape handles are rebuilt for the new point list.
                                link.SetAdornment("ReshapeLink", null);
                                link.UpdateAdornments();
                                // The commit uses the same name as the StartTransaction call
                                // above.
                                diagram.CommitTransaction(transactionString);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locates the (hopefully) selected <see cref="IReferrable" /> in project manager.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void LocateInProjectManagerMenuItemClick(object sender, RoutedEventArgs e)
        {
            // A user transaction wraps the locate action. Only the first selected element is used,
            // and only when it is ILocateable and its Can check allows it.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateInProjectManagerMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.LocateInProjectManagerTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                // If the first element is not ILocateable or cannot be located, nothing happens.
                if (this.elements.FirstOrDefault() is ILocateable locateableViewModel && locateableViewModel.CanLocateInProjectManager())
                {
                    locateableViewModel.LocateInProjectManager();
                }
            }
        }

        /// <summary>
        /// Locates the type of the (hopefully) selected <see cref="IReferrable" /> in project manager.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void LocateTypeInProjectManagerMenuItemClick(object sender, RoutedEventArgs e)
        {
            // As above, but locates the type of the first element, guarded by
            // CanLocateTypeInProjectManager.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateTypeInProjectManagerMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.LocateTypeInProjectManagerTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                if (this.elements.FirstOrDefault() is ILocateable locateableViewModel && locateableViewModel.CanLocateTypeInProjectManager())
                {
                    locateableViewModel.LocateTypeInProjectManager();
                }
            }
        }

        /// <summary>
        /// Locates the (hopefully) selected <see cref="IReferrable" /> in the AUTOSAR project containing it.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void LocateInAutosarProjectFilesMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Locates the first element in the AUTOSAR project files, but only when it is
            // ILocateable and reports that it can be located there.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateInAutosarProjectFilesMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.LocateInAutosarProjectFilesTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                if (this.elements.FirstOrDefault() is ILocateable locateableViewModel && locateableViewModel.CanLocateInAutosarProjectFiles())
                {
                    locateableViewModel.LocateInAutosarProjectFiles();
                }
            }
        }

        /// <summary>
        /// Locates the type of the (hopefully) selected <see cref="IReferrable" /> in the AUTOSAR project containing it.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void LocateTypeInAutosarProjectFilesMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Locates the element's type in the AUTOSAR project files under the same first-element
            // and Can-check rules.
            using (UserTransactionManager.CreateTransaction(
            UserTransactionManagerExtensions.GenerateTransactionName(nameof(LocateTypeInAutosarProjectFilesMenuItemClick)),
            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.LocateTypeInAutosarProjectFilesTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable))
            {
                if (this.elements.FirstOrDefault() is ILocateable locateableViewModel && locateableViewModel.CanLocateTypeInAutosarProjectFiles())
                {
                    locateableViewModel.LocateTypeInAutosarProjectFiles();
                }
            }
        }

        /// <summary>
        /// Opens the dialog for creating multiple port prototypes on the composition diagram.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void MultipleDelegationPortPrototypeCreationMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Each flag is true only if every selected IPortPrototypeAddable allows that kind of
            // port. All returns true on an empty sequence, so with no addable element selected,
            // all three kinds are allowed.
            var multiplePortPrototypeCreationDialog = new MultiplePortPrototypeCreationDialog
            {
                CanAddPPortPrototypes = this.elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPPortPrototype()),
                CanAddRPortPrototypes = this.elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddRPortPrototype()),
                CanAddPrPortPrototypes = this.elements.OfType<IPortPrototypeAddable>().All(x => x.CanAddPrPortPrototype())
            };
            // Init runs after the three flags are set.
            multiplePortPrototypeCreationDialog.Init();
            // Ports are created only when the dialog returns true; a cancel or null result does
            // nothing.
            if (multiplePortPrototypeCreationDialog.ShowDialog().GetValueOrDefault())
            {
                // When all three counts are zero, no transaction is opened, so no empty undo step
                // is recorded.
                if (multiplePortPrototypeCreationDialog.NumberOfPPortPrototypes > 0 ||
                    multiplePortPrototypeCreationDialog.NumberOfRPortPrototypes > 0 ||
                    multiplePortPrototypeCreationDialog.NumberOfPrPortPrototypes > 0)
                {
                    using (UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName(nameof(MultipleDelegationPortPrototypeCreationMenuItemClick)),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.NewMultiplePortPrototypeTransaction, compositionDiagram), torneTec.SystemDesk.Core.Enumerations.UserTransactionType.Undoable, true))
                    {
                        using (var t = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, nameof(MultipleDelegationPortPrototypeCreationMenuItemClick)))
                        {
                            // Collects every created port so it can be laid out and selected
                            // together.
                            var viewModels = new List<DiagramBaseNodeViewModel>();

                            for (var i = 0; i < multiplePortPrototypeCreationDialog.NumberOfPPortPrototypes; i++)
                            {
                                // The capability is checked again before every creation, so fewer
                                // ports than requested are created once the model refuses more.
                                if (this.diagramModel.CanAddPPortPrototype())
                                {
                                    // Every new port is added at lastInputPosition, so all ports
                                    // of one batch start at the same point.
                                    viewModels.Add(this.diagramModel.AddPPortPrototype(this.lastInputPosition) as DelegationPortPrototypeViewModel);
                                }
                            }

                            // Required ports follow the same pattern: one Can check and one
                            // creation per requested count.
                            for (var i = 0; i < multiplePortPrototypeCreationDialog.NumberOfRPortPrototypes; i++)
                            {
                                if (this.diagramModel.CanAddRPortPrototype())
                                {
                                    viewModels.Add(this.diagramModel.AddRPortPrototype(this.lastInputPosition) as DelegationPortPrototypeViewModel);
                                }
                            }

                            // The third kind of port is created last, in the same way.
                            for (var i = 0; i < multiplePortPrototypeCreationDialog.NumberOfPrPortPrototypes; i++)
                            {
                                if (this.diagramModel.CanAddPrPortPrototype())
                                {
                                    viewModels.Add(this.diagramModel.AddPrPortPrototype(this.lastInputPosition) as DelegationPortPrototypeViewModel);
                                }
                            }

                            // The created ports are passed to a LineUpLayouter, which runs only if
                            // CanLayout returns true.
                            var lineUpLayouter = new LineUpLayouter(viewModels);
                            if (lineUpLayouter.CanLayout())
                            {
                                lineUpLayouter.Layout();
                            }

                            // Each created view model is mapped to its GoXam part so the whole
                            // batch can be selected at once.
                            var createdPartNodeSet = new List<Northwoods.GoXam.Part>();
                            foreach (var createdViewModel in viewModels)
                            {
                                createdPartNodeSet.Add(this.diagram.PartManager.FindNodeForData(createdViewModel, this.diagram.Model));
                            }

                            // The new ports become the selection, replacing whatever was selected
                            // when the menu opened.
                            this.diagram.Select(createdPartNodeSet);
                        }
                    }
                }
            }
        }

        #endregion // event handlers
    }
}
