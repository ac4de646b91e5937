/*
 * Serializes the composition diagram to XML, switches between link and move modes, and enables,
 * runs or delegates the layout commands. It also exports, lists entities, hides elements, inverts
 * the selection, loads the diagram from its stored graphical description and decides whether
 * copying is allowed. All members work on the shared compositionDiagramView and its Model; the
 * layout queries, the export and the XML serialization give up with false or null when that model
 * is not a CompositionDiagramModel. Most layout queries gather the node view models behind the
 * current selection and pass them to the model, which decides. Operations that change elements run
 * inside a user transaction nested with a graphical undo/redo transaction, and both are disposed
 * when the using block ends.
 */
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using DevExpress.Xpf.Bars;
using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Tool;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Controls = System.Windows.Controls;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    internal partial class CompositionDiagram : Controls.UserControl, ICleanup, IDiagram
    {
        #region Public methods

        /// <summary>
        /// Gets the dialog xml document.
        /// </summary>
        /// <returns>The XML document.</returns>
        public System.Xml.Linq.XElement GetDiagramXmlDocument()
        {
            // When the view's model is not a CompositionDiagramModel nothing is serialized and the
            // method returns null, so callers must handle a null result.
            var model = compositionDiagramView.Model as CompositionDiagramModel;
            if (model != null)
            {
                // Before saving, each connector's currently rendered route is copied into its view
                // model, so that the Save call below works from the routes as they are drawn now.
                // A new list is built, so later route changes on the link do not alter the stored
                // points.
                foreach (Link link in compositionDiagramView.Links)
                {
                    // Links whose data is not a SwConnectorViewModel keep their view model
                    // untouched and are simply skipped.
                    var connectorAdorner = link.Data as SwConnectorViewModel;

                    if (connectorAdorner != null)
                    {
                        connectorAdorner.Points = new List<Point>(link.Route.Points);
                    }
                }

                // Save is given the node and link view model types together with the names for the
                // root, node and link elements, so nodes become "Element" and connectors
                // "Connection" under a "CompositionDiagram" root.
                System.Xml.Linq.XElement element = model.Save<DiagramBaseNodeViewModel, SwConnectorViewModel>(
                    "CompositionDiagram",
                    "Element",
                    "Connection");

                // The build version and the diagram role are appended as root attributes only
                // after Save has produced the element.
                element.Add(new System.Xml.Linq.XAttribute("Version", ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersionString));
                element.Add(new System.Xml.Linq.XAttribute("Role", CompositionDiagramRole.ToString()));

                return element;
            }

            return null;
        }

        /// <summary>
        /// Gets the description of the diagram in the model.
        /// </summary>
        /// <value>
        /// The diagram in the model.
        /// </value>
        public IGraphicalDiagram GraphicalDiagram
        {
            get
            {
                return graphicalCompositionDiagram;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is completely loaded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is completely loaded; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompletelyLoaded
        {
            get
            {
                return isCompletelyLoaded;
            }
        }

        /// <summary>
        /// Activates the link mode.
        /// </summary>
        public void ActivateLinkActionMode()
        {
            // The action mode field, the cursor and the toolbar check item are set together so the
            // toolbar state matches the active mode.
            actionMode = ActionMode.Link;
            Cursor = DiagramManagerImages.LinkCursor;
            ConnectionModeBarCheckItem.IsChecked = true;
        }

        /// <summary>
        /// Activates the move mode.
        /// </summary>
        public void ActivateMoveActionMode()
        {
            // Any element still highlighted from link mode is unhighlighted, so no highlight
            // remains after switching back to moving.
            if (lastHighligtedElement != null)
            {
                lastHighligtedElement.IsHighlighted = false;
            }

            // Mirrors ActivateLinkActionMode: mode, cursor and check item are reset together.
            actionMode = ActionMode.Move;
            Cursor = Cursors.Arrow;
            ConnectionModeBarCheckItem.IsChecked = false;
        }

        /// <summary>
        /// Determines whether [can assembly port prototype position automatic layout].
        /// </summary>
        /// <returns><c>true</c> if [can assembly port prototype position automatic layout]; otherwise, <c>false</c>.</returns>
        public bool CanAssemblyPortPrototypePositionAutoLayout()
        {
            // Rules, in order: any selected port disables the command; with nothing selected it is
            // enabled if any component prototype exists; otherwise every selected part must be a
            // component prototype. Example: one component and one connector selected gives false
            // because All fails on the connector.
            if (compositionDiagramView.Model is CompositionDiagramModel)
            {
                if (compositionDiagramView.SelectedPorts.Any())
                {
                    return false;
                }

                if (compositionDiagramView.SelectedParts.Any() == false)
                {
                    return compositionDiagramView.NodesSource.OfType<SwComponentPrototypeViewModel>().Any();
                }

                return compositionDiagramView.SelectedParts.All(x => x.Data is SwComponentPrototypeViewModel);
            }
            return false;
        }

        /// <summary>
        /// Determines whether this instance can automatic layout.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can automatic layout; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAutoLayout()
        {
            // The whole-diagram layout is offered only when nothing at all is selected, neither
            // ports nor parts, and the model is a composition model.
            return (compositionDiagramView.Model is CompositionDiagramModel && (compositionDiagramView.SelectedPorts.Any() == false && compositionDiagramView.SelectedParts.Any() == false));
        }

        /// <summary>
        /// Determines whether this instance [can connection automatic layout].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can connection automatic layout]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanConnectionAutoLayout()
        {
            var model = compositionDiagramView.Model as CompositionDiagramModel;
            if (model != null)
            {
                // With a selection, one selected connector is enough (Any, not All), so a
                // selection mixing components and connectors still enables connection layout.
                if (compositionDiagramView.SelectedParts.Any())
                {
                    return compositionDiagramView.SelectedParts.Any(x => x.Data is SwConnectorViewModel);
                }

                // With no selection, the command is enabled as long as the model contains at least
                // one connector.
                return model.LinksSource.OfType<SwConnectorViewModel>().Any();
            }
            return false;
        }

        /// <summary>
        /// Determines whether this layout mode is supported.
        /// </summary>
        /// <param name="layoutMode">The layout mode.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can make alignment layout]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanMakeAlignmentLayout(AlignmentLayoutMode layoutMode)
        {
            // Only node view models are collected; selected links and other data are filtered out,
            // so the list may be empty and the model's CanMakeAlignmentLayout decides what an
            // empty or single-item list means.
            var diagramBaseNodeViewModels = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                .Select(part => part.Data as DiagramBaseNodeViewModel)
                .ToList();

            // The selection is gathered before the model type check, but the query still returns
            // false whenever the model is not a composition model.
            if (this.compositionDiagramView.Model is CompositionDiagramModel)
            {
                return (this.compositionDiagramView.Model as CompositionDiagramModel).CanMakeAlignmentLayout(layoutMode, diagramBaseNodeViewModels);
            }

            return false;
        }

        /// <summary>
        /// Determines whether this layout mode is supported.
        /// </summary>
        /// <param name="autosizeLayoutMode">The layout mode.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can make alignment layout]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanMakeAutosizeLayout(AutosizeLayoutMode autosizeLayoutMode)
        {
            // Same collection as in the alignment query; the model's CanMakeAutosizeLayout
            // receives the list first and the mode second.
            var diagramBaseNodeViewModels = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
               .Select(part => part.Data as DiagramBaseNodeViewModel)
               .ToList();

            if (this.compositionDiagramView.Model is CompositionDiagramModel)
            {
                return (this.compositionDiagramView.Model as CompositionDiagramModel).CanMakeAutosizeLayout(diagramBaseNodeViewModels, autosizeLayoutMode);
            }

            return false;
        }

        /// <summary>
        /// Makes the autosize layout.
        /// </summary>
        /// <param name="autosizeLayoutMode">The layout mode.</param>
        public void MakeAutosizeLayout(AutosizeLayoutMode autosizeLayoutMode)
        {
            // The redoable user transaction and the graphical undo/redo transaction are opened as
            // a pair and disposed in reverse order, so the size changes made by the model are
            // recorded as one undoable step.
            using (var userTransaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("MakeAutosizeLayout"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AutosizingDiagramElementsTransaction, this), UserTransactionType.Redoable, false))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "MakeAutosizeLayout"))
            {
                // The selection is read inside the transactions, so the changes the model makes to
                // these view models fall within the recorded step.
                var diagramBaseNodeViewModels = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                    .Select(part => part.Data as DiagramBaseNodeViewModel)
                    .ToList();

                if (this.compositionDiagramView.Model is CompositionDiagramModel)
                {
                    (this.compositionDiagramView.Model as CompositionDiagramModel).MakeAutosizeLayout(diagramBaseNodeViewModels, autosizeLayoutMode);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can execute selected dimension layout.
        /// </summary>
        /// <param name="layoutMode">The dimension layout mode.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute selected dimension layout; otherwise, <c>false</c>.
        /// </returns>
        public bool CanMakeSameLayout(DimensionLayoutMode layoutMode)
        {
            // Same selection gathering as the other layout queries; the model decides whether the
            // dimension mode applies to the selected nodes.
            var diagramBaseNodeViewModels = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                .Select(part => part.Data as DiagramBaseNodeViewModel)
                .ToList();

            if (this.compositionDiagramView.Model is CompositionDiagramModel)
            {
                return (this.compositionDiagramView.Model as CompositionDiagramModel).CanMakeSameLayout(layoutMode, diagramBaseNodeViewModels);
            }

            return false;
        }

        /// <summary>
        /// Determines whether this layout mode is supported.
        /// </summary>
        /// <param name="layoutMode">The layout mode.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can make alignment layout]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanMakeSpaceLayout(SpaceLayoutMode layoutMode)
        {
            // Same pattern for the spacing modes: selected node view models go to the model's
            // CanMakeSpaceLayout.
            var diagramBaseNodeViewModels = compositionDiagramView.SelectedParts.Where(x => x.Data is DiagramBaseNodeViewModel)
                .Select(part => part.Data as DiagramBaseNodeViewModel)
                .ToList();

            if (this.compositionDiagramView.Model is CompositionDiagramModel)
            {
                return (this.compositionDiagramView.Model as CompositionDiagramModel).CanMakeSpaceLayout(layoutMode, diagramBaseNodeViewModels);
            }

            return false;
        }

        /// <summary>
        /// Executes the command Layered Digraph Layout.
        /// </summary>
        public void ExecuteLayeredDigraphLayout()
        {
            // Each connector may swap its direction before the layout runs, because the layered
            // digraph layout places nodes in layers according to link direction.
            foreach (var connectorAdorner in compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>())
            {
                connectorAdorner.SwapSwConnectoDirectionIfNeeded();
            }

            // Port spots are left as they are, no aggressive crossing reduction and no packing are
            // applied, layers are assigned for optimal link length, and consecutive layers are 150
            // units apart.
            var layout = new LayeredDigraphLayout { SetsPortSpots = false, AggressiveOption = LayeredDigraphAggressive.None, PackOption = LayeredDigraphPack.None, LayeringOption = LayeredDigraphLayering.OptimalLinkLength, LayerSpacing = 150 };
            compositionDiagramView.Layout = layout;
            // OnAutolayoutCompleted is subscribed before the layout is triggered, so it runs when
            // this layout finishes.
            compositionDiagramView.LayoutCompleted += OnAutolayoutCompleted;
            // InvalidateAll marks every node for repositioning, so the whole diagram is laid out,
            // not just unpositioned nodes.
            this.compositionDiagramView.LayoutManager.LayoutDiagram(LayoutInitial.InvalidateAll, true);

            // Once the layout has been requested, a plain DiagramLayout is put back, so the
            // layered digraph settings do not stay on the view.
            this.compositionDiagramView.Layout = new DiagramLayout();
        }

        /// <summary>
        /// Exports as XML.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="showExportingRootMessage">if set to <c>true</c> [show exporting root message].</param>
        /// <returns><c>true</c> if the export could run successfully; otherwise, false.</returns>
        public bool ExportAsXml(string filename, Boolean showExportingRootMessage)
        {
            var model = compositionDiagramView.Model as CompositionDiagramModel;

            // Short-circuit evaluation returns false without attempting an export when the model
            // is not a composition model.
            return model != null && model.ExportAsXml(filename, showExportingRootMessage);
        }

        /// <summary>
        /// Gets all entities of diagram with matching view models to the selector function.
        /// </summary>
        /// <param name="selectorFunction">The view models selector function.</param>
        /// <returns>List of entities with their view models.</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetAllEntitiesAndViewModelsOfDiagram(Func<DiagramBaseNodeViewModel, bool> selectorFunction)
        {
            // Each pair's key is the domain entity and its value is the view model the entity came
            // from.
            var list = new List<KeyValuePair<IIdentifiable, object>>();
            // The selector is applied only to DiagramBaseNodeViewModel nodes; other node data is
            // never passed to it and never appears in the result.
            foreach (var diagramBaseNodeViewModel in this.compositionDiagramView.NodesSource.OfType<DiagramBaseNodeViewModel>().Where(selectorFunction))
            {
                IDomainModelEntitySupportable viewModel = diagramBaseNodeViewModel as IDomainModelEntitySupportable;
                // The key is the entity cast to IIdentifiable, which is null when the entity is
                // not identifiable; view models without entity support also get a null key. The
                // value is always the view model, so the list has exactly one entry per matching
                // node.
                list.Add(viewModel != null ? new KeyValuePair<IIdentifiable, object>(viewModel.GetEntity() as IIdentifiable, viewModel) : new KeyValuePair<IIdentifiable, object>(null, diagramBaseNodeViewModel));
            }

            return list;
        }

        /// <summary>
        /// Gets all sw connector entities of diagram with matching view models to the selector function.
        /// </summary>
        /// <param name="selectorFunction">The view models selector function.</param>
        /// <returns>List of sw connector entities with their view models.</returns>
        public List<KeyValuePair<IIdentifiable, object>> GetAllSwConnectorEntitiesAndViewModelsOfDiagram(Func<SwConnectorViewModel, bool> selectorFunction)
        {
            var list = new List<KeyValuePair<IIdentifiable, object>>();
            // Same pairing as for nodes, but over the connectors in LinksSource, filtered by the
            // connector selector.
            foreach (var swConnector in this.compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>().Where(selectorFunction))
            {
                IDomainModelEntitySupportable viewModel = swConnector as IDomainModelEntitySupportable;
                list.Add(viewModel != null ? new KeyValuePair<IIdentifiable, object>(viewModel.GetEntity() as IIdentifiable, viewModel) : new KeyValuePair<IIdentifiable, object>(null, swConnector));
            }

            return list;
        }

        /// <summary>
        /// Gets the entity of the diagram.
        /// </summary>
        /// <returns>Associated Entity.</returns>
        public List<IBaseElement> GetAllEntitiesOfDiagram()
        {
            var list = new List<IBaseElement>();
            // Only component prototypes and delegation port prototypes contribute entities; every
            // other node in NodesSource is skipped.
            foreach (object item in compositionDiagramView.NodesSource)
            {
                var delegationPortPrototypeViewModel = item as DelegationPortPrototypeViewModel;
                var swComponentPrototypeViewModel = item as SwComponentPrototypeViewModel;

                // The component prototype check comes first, so a view model that is both types is
                // added once, as a component.
                if (swComponentPrototypeViewModel != null)
                {
                    list.Add(swComponentPrototypeViewModel.GetEntity());
                }
                else if (delegationPortPrototypeViewModel != null)
                {
                    list.Add(delegationPortPrototypeViewModel.GetEntity());
                }
            }

            return list;
        }

        /// <summary>
        /// Hides the selected elements.
        /// </summary>
        public void HideSelectedElements()
        {
            using (var userTransaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("HideSelectedElements"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this), UserTransactionType.Redoable, true))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "HideSelectedElements"))
            {
                // Temporary diagram elements are removed before the selection is read, so they are
                // not among the elements whose visibility changes.
                RemoveTemporarilyDigramElements();

                // Only selected parts whose data is IHideable are considered; other selected parts
                // are ignored.
                var elements = this.compositionDiagramView.SelectedParts.Where(x => x.Data is IHideable).Select(x => x.Data).Cast<IHideable>().ToList();
                // One visibility value is computed from the whole set and applied to every
                // element, so a mixed selection changes together rather than each element toggling
                // on its own.
                var visibility = ComputeVisibility(elements);

                foreach (var element in elements)
                {
                    // Elements whose CanHide returns false keep their current visibility even
                    // though they were selected.
                    if (element.CanHide())
                    {
                        element.IsVisible = visibility;
                    }
                }

                // The selection is cleared once the visibility changes are applied.
                this.compositionDiagramView.ClearSelection();
            }
        }

        /// <summary>
        /// Inverts the selected elements.
        /// </summary>
        public void InvertSelection()
        {
            var types = new List<Type>();
            var toSelect = new List<Part>();

            // Handle port selection
            if (this.compositionDiagramView.SelectedPorts.Any())
            {
                // A snapshot is taken because the loop below adds to and removes from
                // SelectedPorts; checking membership against the live collection would treat
                // freshly added ports as previously selected. Example: ports A, B and C with A
                // selected ends with B and C selected and A deselected.
                var selectedPortsCopy = this.compositionDiagramView.SelectedPorts.ToList();

                if (this.compositionDiagramView.SelectedPorts.Any() && this.compositionDiagramView.SelectedPorts.First() != null)
                {
                    // If the first port's parent is not a component prototype, nothing changes.
                    var swCp = this.compositionDiagramView.SelectedPorts.First().ParentViewModel as SwComponentPrototypeViewModel;

                    if (swCp != null)
                    {
                        // The selection collection and each port's IsSelected flag are updated
                        // together so that both stay consistent.
                        foreach (var portPrototype in swCp.IterateAllPortPrototypes())
                        {
                            if (!selectedPortsCopy.Contains(portPrototype))
                            {
                                this.compositionDiagramView.SelectedPorts.Add(portPrototype);
                                portPrototype.IsSelected = true;
                            }
                            else
                            {
                                this.compositionDiagramView.SelectedPorts.Remove(portPrototype);
                                portPrototype.IsSelected = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Get the types of the selected elements
                foreach (var part in this.compositionDiagramView.SelectedParts)
                {
                    // Types are compared by exact runtime type, so selecting a component prototype
                    // targets only data of that same concrete class.
                    if (!types.Contains(part.Data.GetType()))
                    {
                        types.Add(part.Data.GetType());
                    }
                }

                // Remember all parts of those types that are not selected
                foreach (var node in this.compositionDiagramView.NodesSource)
                {
                    // Every node of a selected type that is not already selected is collected.
                    // Example: with two of five component prototypes selected, the other three are
                    // gathered.
                    if (types.Contains(node.GetType()))
                    {
                        // FindNodeForData maps the model data item back to the Node part that
                        // displays it, because selection works on parts, not data.
                        var myNode = this.compositionDiagramView.PartManager.FindNodeForData(node, this.compositionDiagramView.Model) as Node;
                        if (!this.compositionDiagramView.SelectedParts.Any(x => object.Equals(x, myNode)))
                        {
                            toSelect.Add(myNode);
                        }
                    }
                }

                // Links are treated the same way, so a selected connector type also brings in
                // every unselected connector of that type.
                foreach (var link in this.compositionDiagramView.LinksSource)
                {
                    if (types.Contains(link.GetType()))
                    {
                        var myLink = this.compositionDiagramView.PartManager.FindLinkForData(link, this.compositionDiagramView.Model) as Link;
                        if (!this.compositionDiagramView.SelectedParts.Any(x => object.Equals(x, myLink)))
                        {
                            toSelect.Add(myLink);
                        }
                    }
                }

                // Select is given only the collected parts, so the previously selected parts are
                // not among them and the selection moves to the complement within the selected
                // types.
                this.compositionDiagramView.Select(toSelect);
            }
        }

        /// <summary>
        /// Loads the diagram.
        /// </summary>
        public void LoadDiagram(bool showProgressDialog = true)
        {
            // Loading runs in a non-undoable user transaction, so restoring the stored diagram
            // does not become an undo step.
            using (var userTransaction = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("LoadDiagram"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.LoadDiagramTransaction, this), UserTransactionType.NonUndoable))
            {
                // The progress bar runs from 0 to 100 in steps of 1 and is opened only when the
                // caller asks for it; loadingProgressBarSet keeps the handle for later reporting.
                if (showProgressDialog)
                {
                    this.loadingProgressBarSet = ProgressDialogManager.OpenProgressBar(ProgressBarSettings.Create(Resource.OpenDiagramTransaction, 0, 100, 1, false, true));
                    ProgressDialogManager.ReportProgress(this.loadingProgressBarSet, Resource.LoadingDiagramTransaction);
                }

                // UpdateRoutes is hooked to LayoutCompleted, and route point write-back in the
                // part manager is switched off before the model is filled.
                DiagramView.LayoutCompleted += UpdateRoutes;
                DiagramView.PartManager.UpdatesRouteDataPoints = false;

                var compositionDiagram = compositionDiagramView.Model as CompositionDiagramModel;
                if (compositionDiagram != null)
                {
                    //Diagram
                    Model.ActivateSnapToGrid = false;
                    compositionDiagram.SnapToGrid = GraphicalCompositionDiagram.SnapToGrid.Value;
                    compositionDiagram.ShowGrid = GraphicalCompositionDiagram.ShowGrid.Value;
                    compositionDiagram.GridSize = GraphicalCompositionDiagram.GridSize.Value;
                    // The stored background colour is applied only when it is present and parses
                    // as hex; otherwise the model keeps its current background.
                    if (GraphicalCompositionDiagram.BackgroundColor.Value != null && GraphicalCompositionDiagram.BackgroundColor.Value.CanParseFromHex())
                    {
                        compositionDiagram.BackgroundColor = new SolidColorBrush(GraphicalCompositionDiagram.BackgroundColor.Value.FromHex());
                    }

                    //Element
                    if (GraphicalCompositionDiagram.DiagramXmlDocument.Value != null)
                    {
                        // The stored XML document is parsed into an XElement and passed to the
                        // model, which rebuilds its nodes and connectors from it; with no stored
                        // document the diagram stays empty.
                        var xElement = System.Xml.Linq.XElement.Parse(GraphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml);
                        compositionDiagram.LoadFromXElement(xElement);
                    }

                    Model.ActivateSnapToGrid = true;
                }

                // Boundaries are reorganized after loading whatever the model type, and
                // snap-to-grid is enabled again here as well, so it is on even when the
                // composition branch was skipped.
                this.ReorganizeBoundaries();
                Model.ActivateSnapToGrid = true;
            }
        }

        /// <summary>
        /// Determines whether this instance can copy the selection.
        /// </summary>
        public bool CanCopy()
        {
            // Selected part data and selected ports are kept as separate ICopyable lists, so a
            // mixed selection can be detected.
            var componentsSelectedParts = compositionDiagramView.SelectedParts.Select(part => part.Data).OfType<ICopyable>().ToList();
            var portsSelectedParts = compositionDiagramView.SelectedPorts.OfType<ICopyable>().ToList();

            // Rules: a selection mixing parts and ports is never copyable. Otherwise the non-empty
            // group must be copyable item by item and the licence must allow the operation for
            // this diagram kind. Example: two copyable components and no ports return true if the
            // licence allows it, while an empty selection returns false.
            if (!((componentsSelectedParts.Any() && portsSelectedParts.Any())))
            {
                if (componentsSelectedParts.Any() && componentsSelectedParts.All(x => x.CanCopy()) && LicenceManager.AllowOperation(this.DiagramKind))
                {
                    return true;
                }

                if (portsSelectedParts.Any() && portsSelectedParts.All(x => x.CanCopy()) && LicenceManager.AllowOperation(this.DiagramKind))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
