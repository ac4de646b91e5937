/*
 * Handles the composition diagram's visibility toggles, viewport fitting, model update forwarding,
 * navigation history, global selection, event wiring and double-click actions. The visibility
 * methods all follow one pattern: open a user transaction and a graphical undo/redo transaction,
 * gather view models of one kind, compute a single target visibility, apply it to each element
 * whose CanHide allows it, then clear the selection. The sizing methods share one scale
 * calculation over the panel viewport, differing only in which parts they measure and how they
 * treat empty bounds. Most update methods only forward to the model when it is a
 * CompositionDiagramModel and do nothing otherwise. RegisterEvents always detaches handlers before
 * attaching them again, so calling it repeatedly does not stack subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Navigation;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using DataFormats = System.Windows.DataFormats;
using Grid = System.Windows.Controls.Grid;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Interaction logic for CompositionDiagram.xaml
    /// </summary>
    internal partial class CompositionDiagram : UserControl, ICleanup, IDiagram
    {
        #region Interface ICompositionOrComponentDiagram

        /// <summary>
        /// Shows or hides all hideable auxiliary visual elements.
        /// </summary>
        public void ShowHideAllAuxiliaryElements()
        {
            // The outer user transaction and the inner graphical undo/redo transaction group every
            // visibility change made in this block under one named transaction; both are disposed
            // in reverse order when the block ends.
            using (
                UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("ShowHideAllAuxiliaryElements"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this),
                    UserTransactionType.None,
                    true,
                    false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "ShowHideAllAuxiliaryElements"))
                {
                    // Auxiliary elements are the four kinds gathered here: notes, free text
                    // notices, diagram texts and boundaries. Other hideable nodes such as
                    // component or delegation port prototypes are left alone.
                    var hideableElements = new List<IHideable>();
                    hideableElements.AddRange(this.compositionDiagramView.Model.NodesSource.OfType<DiagramNoteViewModel>());
                    hideableElements.AddRange(
                        this.compositionDiagramView.Model.NodesSource.OfType<FreeTextNoticeViewModel>());
                    hideableElements.AddRange(this.compositionDiagramView.Model.NodesSource.OfType<DiagramTextViewModel>());
                    hideableElements.AddRange(this.compositionDiagramView.Model.NodesSource.OfType<BoundaryViewModel>());

                    // One visibility is computed for the whole set, so every affected element ends
                    // up with the same state rather than each one being flipped on its own.
                    Visibility visibility = ComputeVisibility(hideableElements);
                    foreach (IHideable hideableElement in hideableElements)
                    {
                        // Elements that refuse hiding keep their current visibility, even though
                        // they still count toward the computed target visibility.
                        if (hideableElement.CanHide())
                        {
                            hideableElement.IsVisible = visibility;
                        }
                    }

                    // Selection is cleared after the change so no part that has just been hidden
                    // stays selected.
                    this.compositionDiagramView.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Shows or hides all delegation port prototypes.
        /// </summary>
        public void ShowHideAllDelegationPortPrototypes()
        {
            using (
                UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("ShowHideAllDelegationPortPrototypes"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this),
                    UserTransactionType.None,
                    true,
                    false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "ShowHideAllDelegationPortPrototypes"))
                {
                    // Unlike the auxiliary-element and connector variants, this call to
                    // RemoveTemporarilyDigramElements runs before the node list is built, so
                    // whatever it removes never enters the visibility computation.
                    this.RemoveTemporarilyDigramElements();

                    var delegationPortPrototypeViewModels =
                        this.compositionDiagramView.Model.NodesSource.OfType<DelegationPortPrototypeViewModel>().ToList();
                    Visibility visibility = ComputeVisibility(delegationPortPrototypeViewModels);
                    foreach (DelegationPortPrototypeViewModel delegationPortPrototypeViewModel in delegationPortPrototypeViewModels)
                    {
                        if (delegationPortPrototypeViewModel.CanHide())
                        {
                            delegationPortPrototypeViewModel.IsVisible = visibility;
                        }
                    }

                    this.compositionDiagramView.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Shows or hides all hideable elements.
        /// </summary>
        public void ShowHideAllElements()
        {
            using (
                UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("ShowHideAllElements"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this),
                    UserTransactionType.None,
                    true,
                    false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "ShowHideAllElements"))
                {
                    this.RemoveTemporarilyDigramElements();

                    // Only NodesSource is scanned here, so connectors in LinksSource are not
                    // affected by this method even when they implement IHideable;
                    // ShowHideAllSwConnectors handles those.
                    var hideableElements = this.compositionDiagramView.Model.NodesSource.OfType<IHideable>().ToList();
                    Visibility visibility = ComputeVisibility(hideableElements);
                    foreach (IHideable element in hideableElements)
                    {
                        if (element.CanHide())
                        {
                            element.IsVisible = visibility;
                        }
                    }

                    this.compositionDiagramView.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Shows or hides all sw component prototypes.
        /// </summary>
        public void ShowHideAllSwComponentPrototypes()
        {
            using (
                UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("ShowHideAllSwComponentPrototypes"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this),
                    UserTransactionType.None,
                    true,
                    false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "ShowHideAllSwComponentPrototypes"))
                {
                    this.RemoveTemporarilyDigramElements();

                    var swComponentPrototypeViewModels =
                        this.compositionDiagramView.Model.NodesSource.OfType<SwComponentPrototypeViewModel>().ToList();
                    Visibility visibility = ComputeVisibility(swComponentPrototypeViewModels);
                    foreach (SwComponentPrototypeViewModel swComponentPrototypeViewModel in swComponentPrototypeViewModels)
                    {
                        if (swComponentPrototypeViewModel.CanHide())
                        {
                            swComponentPrototypeViewModel.IsVisible = visibility;
                        }
                    }

                    this.compositionDiagramView.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Shows or hides all sw connectors.
        /// </summary>
        public void ShowHideAllSwConnectors()
        {
            using (
                UserTransactionManager.CreateTransaction(
                    UserTransactionManagerExtensions.GenerateTransactionName("ShowHideAllSwConnectors"),
                    GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.ChangingVisibilityOfDiagramElementsTransaction, this),
                    UserTransactionType.None,
                    true,
                    false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, "ShowHideAllSwConnectors"))
                {
                    // Connectors are read from LinksSource because they are links, not nodes.
                    var swConnectorViewModels = this.compositionDiagramView.LinksSource.OfType<SwConnectorViewModel>().ToList();
                    // The target visibility is derived only from connectors whose two port
                    // prototype endpoints are both visible, yet it is then applied to every
                    // connector that CanHide allows, including those with a hidden endpoint.
                    Visibility visibility = ComputeVisibility(swConnectorViewModels.Where(x => x.AreBothPortPrototypeEndpointsVisible()));
                    foreach (SwConnectorViewModel swConnectorViewModel in swConnectorViewModels)
                    {
                        if (swConnectorViewModel.CanHide())
                        {
                            swConnectorViewModel.IsVisible = visibility;
                        }
                    }

                    this.compositionDiagramView.ClearSelection();
                }
            }
        }

        /// <summary>
        /// Sizes the diagram and keeps a small space around the selected elements
        /// </summary>
        /// <param name="minScale">The minimal scale factor allowed.</param>
        /// <param name="maxScale">The maximum scale factor.</param>
        /// <param name="emptyHorizontalSpace">The horizontal Space in zoomed pixel.</param>
        /// <param name="emptyVerticalSpace">The vertical Space in zoomed pixel.</param>
        public void SizeToSelection(
            double minScale = DefaultLayoutFactory.MinimumZoomFactor,
            double maxScale = DefaultLayoutFactory.MaximumZoomFactor,
            double emptyHorizontalSpace = 100.0,
            double emptyVerticalSpace = 100.0)
        {
            // With no nodes at all there is nothing to fit, so the view is reset to scale 1.0 at
            // the model origin.
            var nodesContained = this.compositionDiagramView.Nodes.Any();
            if (!nodesContained)
            {
                this.compositionDiagramView.Panel.SetScaleAndPosition(1.0, new Point(0, 0));
                return;
            }

            // Only the currently selected parts are measured; when their bounds come back empty,
            // the scale and position are left exactly as they were.
            var bounds = this.compositionDiagramView.Panel.ComputeBounds(this.compositionDiagramView.SelectedParts);

            // In contrast to SizeToWindow, empty bounds here do not reset the view.
            if (!bounds.IsEmpty)

            {
                DiagramPanel panel = this.compositionDiagramView.Panel;
                Thickness padding = panel.Padding;

                // Each scale is the viewport extent divided by the content extent minus panel
                // padding plus the requested margin. Example: a viewport of 800 x 600, bounds of
                // 300 x 100, zero padding and margins of 100 give scaleX = 800 / 400 = 2.0 and
                // scaleY = 600 / 200 = 3.0.
                var scaleX = panel.ViewportWidth / (bounds.Width - padding.Left - padding.Right + emptyHorizontalSpace);
                var scaleY = panel.ViewportHeight / (bounds.Height - padding.Top - padding.Bottom + emptyVerticalSpace);

                // The smaller of the two scales is taken so the content fits in both directions;
                // in the example above this is 2.0.
                double scale = scaleX <= scaleY ? scaleX : scaleY;
                // The top-left corner is moved back by half of each margin, so the margin is split
                // evenly on both sides. Example: bounds at (200, 150) with margins of 100 become
                // (150, 100).
                bounds.Location = new Point(
                    bounds.Location.X - (emptyHorizontalSpace / 2.0),
                    bounds.Location.Y - (emptyVerticalSpace / 2.0));
                // The lower clamp applies only when minScale is positive, and the upper clamp only
                // when maxScale is greater than minScale; otherwise the computed scale is used
                // unchanged.
                if (minScale > 0.0 && scale < minScale)
                {
                    this.compositionDiagramView.Panel.SetScaleAndPosition(minScale, bounds.Location);
                }
                else if (maxScale > minScale && scale > maxScale)
                {
                    this.compositionDiagramView.Panel.SetScaleAndPosition(maxScale, bounds.Location);
                }
                else
                {
                    this.compositionDiagramView.Panel.SetScaleAndPosition(scale, bounds.Location);
                }
            }
        }

        /// <summary>
        /// Updates the compatibility information of all port prototypes, software component prototypes and delegation ports.
        /// </summary>
        public void UpdateCompatibilityInformation()
        {
            // The pattern match both checks the model type and binds it; any other model type
            // makes this call do nothing.
            if (this.compositionDiagramView.Model is CompositionDiagramModel compModel)
            {
                compModel.UpdateCompatibilityInformation();
            }
        }

        /// <summary>
        /// Updates the composition software component connections.
        /// </summary>
        public void UpdateCompositionSwComponentConnections()
        {
            // Connections are refreshed first, then the collapsed state, so the collapsed-state
            // pass sees the updated connections.
            if (this.compositionDiagramView.Model is CompositionDiagramModel compModel)
            {
                compModel.UpdateCompositionSwComponentConnections();
            }

            // This call runs even when the model is not a CompositionDiagramModel, but it then
            // also does nothing.
            this.UpdateCollapsedStateInformation();
        }

        /// <summary>
        /// Updates the collapsed state information.
        /// </summary>
        private void UpdateCollapsedStateInformation()
        {
            // Only reachable from UpdateCompositionSwComponentConnections in this file, where it
            // always runs after the connection update.
            if (this.compositionDiagramView.Model is CompositionDiagramModel compModel)
            {
                compModel.UpdateCollapsedStateInformation();
            }
        }

        /// <summary>
        /// Updates the global history list.
        /// </summary>
        private void UpdateGlobalHistoryList()
        {
            // History entries are recorded only while a project is active and the panel exists,
            // because each entry stores the panel position and scale.
            if (ProjectManagerComponentAccess.ProjectManager.ActiveProject != null &&
                this.compositionDiagramView.Panel != null)
            {
                // The branches are tested in order node, group, link, and each needs exactly one
                // selected part and no selected port. An entry is added only when the selected
                // part's data carries an SdId; the port id argument is null for these three cases.
                if ((this.compositionDiagramView.SelectedParts.Count == 1) &&
                    (this.compositionDiagramView.SelectedPorts.Count == 0) &&
                    (this.compositionDiagramView.SelectedNode != null))
                {
                    if (this.compositionDiagramView.SelectedNode.Data is IContainsSdId elem)
                    {
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(
                            new NavigationElement(
                                this.GraphicalCompositionDiagram,
                                elem.SdId,
                                null,
                                this.compositionDiagramView.Panel.Position,
                                this.compositionDiagramView.Panel.Scale,
                                this.Model),
                            obj => this.NavigateToElement(obj));
                    }
                }
                else if ((this.compositionDiagramView.SelectedParts.Count == 1) &&
                         (this.compositionDiagramView.SelectedPorts.Count == 0) &&
                         (this.compositionDiagramView.SelectedGroup != null))
                {
                    // Same entry as the node case, built from the selected group's data instead.
                    if (this.compositionDiagramView.SelectedGroup.Data is IContainsSdId elem)
                    {
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(
                            new NavigationElement(
                                this.GraphicalCompositionDiagram,
                                elem.SdId,
                                null,
                                this.compositionDiagramView.Panel.Position,
                                this.compositionDiagramView.Panel.Scale,
                                this.Model),
                            obj => this.NavigateToElement(obj));
                    }
                }
                else if ((this.compositionDiagramView.SelectedParts.Count == 1) &&
                         (this.compositionDiagramView.SelectedPorts.Count == 0) &&
                         (this.compositionDiagramView.SelectedLink != null))
                {
                    // Same entry as the node case, built from the selected link's data instead.
                    if (this.compositionDiagramView.SelectedLink.Data is IContainsSdId elem)
                    {
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(
                            new NavigationElement(
                                this.GraphicalCompositionDiagram,
                                elem.SdId,
                                null,
                                this.compositionDiagramView.Panel.Position,
                                this.compositionDiagramView.Panel.Scale,
                                this.Model),
                            obj => this.NavigateToElement(obj));
                    }
                }
                else if ((this.compositionDiagramView.SelectedParts.Count == 0) &&
                         (this.compositionDiagramView.SelectedPorts.Count == 1))
                {
                    // A lone selected port is recorded through its parent view model's SdId plus
                    // the port's own SdId. A port that is not an AssemblyPortPrototypeViewModel
                    // yields null here, and no entry is added.
                    var assemblyPortPrototypeViewModel = this.compositionDiagramView.SelectedPorts.First() as AssemblyPortPrototypeViewModel;
                    // The null-conditional means a null cast result or a parent without an SdId
                    // both skip the history entry.
                    if (assemblyPortPrototypeViewModel?.ParentViewModel is IContainsSdId elem)
                    {
                        ProjectManagerComponentAccess.NavigationManager.AddToNavigationHistory(
                            new NavigationElement(
                                this.GraphicalCompositionDiagram,
                                elem.SdId,
                                assemblyPortPrototypeViewModel.SdId,
                                this.compositionDiagramView.Panel.Position,
                                this.compositionDiagramView.Panel.Scale,
                                this.Model),
                            obj => this.NavigateToElement(obj));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the global selection.
        /// </summary>
        public void UpdateGlobalSelection()
        {
            // Only selected parts whose data implements IDomainModelEntitySupportable contribute;
            // parts with other data are silently dropped.
            var objectsToSelect = this.compositionDiagramView.SelectedParts.Select(x => x.Data).OfType<IDomainModelEntitySupportable>().ToList();
            // Selected ports are appended after the parts, so in the resulting array all part
            // entities come before all port entities.
            objectsToSelect.AddRange(this.compositionDiagramView.SelectedPorts);

            // The array is sized to the combined list and filled in order, with each entry
            // replaced by the domain entity returned from GetEntity.
            object[] objs = new object[objectsToSelect.Count];
            for (var counter = 0; counter < objectsToSelect.Count; counter++)
            {
                objs[counter] = objectsToSelect[counter].GetEntity();
            }

            // The entity array is built in every case but published as the global selection only
            // while a project is active.
            if (ProjectManagerComponentAccess.ProjectManager.ActiveProject != null)
            {
                ProjectManagerComponentAccess.ProjectManager.GloballySelectedObjects = objs;
            }
        }

        /// <summary>
        /// Updates the port connection information.
        /// </summary>
        public void UpdatePortPrototypeConnectedInformation()
        {
            if (this.compositionDiagramView.Model is CompositionDiagramModel compModel)
            {
                compModel.UpdatePortPrototypeConnectedInformation();
            }
        }

        /// <summary>
        /// Updates the print preview grid to be shown.
        /// </summary>
        public void UpdatePrintPreviewGrid()
        {
            if (this.previewingPrintManager != null)
            {
                // 96 is the number of WPF device-independent units per inch, so the paper width
                // and height are converted from inches to DIPs. Example: 8.5 x 11 gives 816 x
                // 1056.
                this.previewingPrintManager.PrintableArea = new Size(96F * this.PaperSizeDefinition.Width, 96F * this.PaperSizeDefinition.Height);
                this.previewingPrintManager.UpdatePrintGrid();
            }
        }

        /// <summary>
        /// Updates the routes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DiagramEventArgs"/> instance containing the event data.</param>
        public void UpdateRoutes(object sender, DiagramEventArgs e)
        {
            if (this.compositionDiagramView != null)
            {
                // The handler detaches itself before doing its work, so after being attached to
                // LayoutCompleted it runs for only one completed layout.
                this.compositionDiagramView.LayoutCompleted -= this.UpdateRoutes;
                this.UpdateRoutes();
            }
        }

        /// <summary>
        /// Updates the routes.
        /// </summary>
        private void UpdateRoutes()
        {
            // Stored connector geometry is copied onto the live link routes, so each link's drawn
            // path follows the point list held by its view model.
            foreach (Link link in this.compositionDiagramView.Links)
            {
                var connector = link.Data as SwConnectorViewModel;
                // Links without connector data, or whose connector has fewer than two points, keep
                // the route the diagram computed for them.
                if (connector != null && connector.Points != null && connector.Points.Count() > 1)
                {
                    // The cast requires Points to be an IList<Point> at runtime; any other
                    // enumerable type throws here.
                    link.Route.Points = (IList<Point>)connector.Points;
                }
            }

            if (this.compositionDiagramView.PartManager != null)
            {
                // The flag is switched on only after all stored routes have been applied.
                this.compositionDiagramView.PartManager.UpdatesRouteDataPoints = true;
            }
        }
        #endregion

        /// <summary>
        /// Sizes to window.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="minScale">The minimal zoom-in allowed</param>
        /// <param name="maxScale">The maximum zoom-out allowed</param>
        /// <param name="emptyHorizontalSpace">Determines the horizontal space around the content in zoomed pixels</param>
        /// <param name="emptyVerticalSpace">Determines the vertical space around the content in zoomed pixels</param>
        internal void SizeToWindow(
            Action action = null,
            double minScale = DefaultLayoutFactory.MinimumZoomFactor,
            double maxScale = DefaultLayoutFactory.MaximumZoomFactor,
            double emptyHorizontalSpace = 100.0,
            double emptyVerticalSpace = 100.0)
        {
            // Same fitting calculation as SizeToSelection, except that it measures all diagram
            // nodes, resets to scale 1.0 when the bounds are empty, and passes the optional action
            // on to SetScaleAndPosition.
            var nodesContained = this.compositionDiagramView.Nodes.Any();
            if (!nodesContained)
            {
                this.compositionDiagramView.Panel.SetScaleAndPosition(1.0, new Point(0, 0), 0, action);
                return;
            }

            // Only nodes whose data is a DiagramBaseNodeViewModel are measured; any other node
            // does not widen the fitted area.
            var bounds = this.compositionDiagramView.Panel.ComputeBounds(this.compositionDiagramView.Nodes.Where(x => x.Data is DiagramBaseNodeViewModel));
            // Unlike SizeToSelection, empty bounds reset the view to scale 1.0 at the origin, and
            // the action is still passed along.
            if (bounds.IsEmpty)
            {
                this.compositionDiagramView.Panel.SetScaleAndPosition(1.0, new Point(0, 0), 0, action);
                return;
            }

            DiagramPanel panel = this.compositionDiagramView.Panel;
            Thickness padding = panel.Padding;

            // Example: a viewport of 1000 x 500, bounds of 900 x 900, zero padding and margins of
            // 100 give scaleX = 1000 / 1000 = 1.0 and scaleY = 500 / 1000 = 0.5, so 0.5 is used
            // unless one of the clamps below applies.
            var scaleX = panel.ViewportWidth / (bounds.Width - padding.Left - padding.Right + emptyHorizontalSpace);
            var scaleY = panel.ViewportHeight / (bounds.Height - padding.Top - padding.Bottom + emptyVerticalSpace);

            double scale = scaleX <= scaleY ? scaleX : scaleY;
            bounds.Location = new Point(
                bounds.Location.X - (emptyHorizontalSpace / 2.0),
                bounds.Location.Y - (emptyVerticalSpace / 2.0));
            // Clamping follows the same rules as in SizeToSelection: minScale applies only when it
            // is positive, and maxScale only when it is greater than minScale.
            if (minScale > 0.0 && scale < minScale)
            {
                this.compositionDiagramView.Panel.SetScaleAndPosition(minScale, bounds.Location, 0, action);
            }
            else if (maxScale > minScale && scale > maxScale)
            {
                this.compositionDiagramView.Panel.SetScaleAndPosition(maxScale, bounds.Location, 0, action);
            }
            else
            {
                this.compositionDiagramView.Panel.SetScaleAndPosition(scale, bounds.Location, 0, action);
            }
        }

        /// <summary>
        /// Initializes the model.
        /// </summary>
        /// <param name="graphicalDiagram">The graphical diagram.</param>
        /// <param name="contextObject"></param>
        protected virtual void InitializeModel(IGraphicalCompositionDiagram graphicalDiagram, IBaseElement contextObject)
        {
            // Assigning a new model replaces whatever model the view held before. The control
            // passes itself and the view, so the model can reach both.
            this.compositionDiagramView.Model = new CompositionDiagramModel(
                graphicalDiagram,
                this.compositionDiagramView,
                this,
                contextObject,
                () =>
                    {
                        // The callback handed to the model refreshes the print grid and clears the
                        // toolbar search result whenever the model invokes it.
                        this.UpdatePrintPreviewGrid();

                        this.diagramToolbar.ResetSearchResult();
                    });
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        protected virtual void RegisterEvents()
        {
            // Removing every handler first makes repeated registration idempotent, because
            // removing a handler that was never attached has no effect on a C# event.
            this.UnregisterEvents();

            // Register on the root composition properties
            this.GraphicalCompositionDiagram.Composition.DefaultDiagram.PropertyChanged += this.DefaultDiagramPropertyChanged;
            this.GraphicalCompositionDiagram.Name.PropertyChanged += this.GraphicalCompositionDiagramNamePropertyChanged;
            this.GraphicalCompositionDiagram.Composition.NotifyDeleted += this.OwnerCompositionDeleted;
            this.GraphicalCompositionDiagram.NotifyDeleted += this.CompositionDiagramDeleted;

            // These view events are attached here and detached in UnregisterEvents; the two
            // methods must keep matching handler lists, or a handler will stay attached after
            // cleanup.
            this.compositionDiagramView.SelectionMoved += this.OnSelectionMoved;
            this.compositionDiagramView.PortSelectionChanged += this.CompositionDiagramViewOnPortSelectionChanged;
            this.compositionDiagramView.LayoutCompleted += this.CompositionDiagramViewLayoutCompleted;
            this.compositionDiagramView.InitialLayoutCompleted += this.CompositionDiagramViewInitialLayoutCompleted;

            // The zoom bar item is optional, so its handler is wired only when one is present.
            if (this.zoomTrackBarEditItem != null)
            {
                this.zoomTrackBarEditItem.EditValueChanged += this.ZoomTrackBarEditItemEditValueChanged;
            }
        }

        /// <summary>
        /// Signals every ManualResetEventSlim in the list once the first layout has finished,
        /// releasing any thread waiting on one of them.
        /// </summary>
        private void CompositionDiagramViewInitialLayoutCompleted(object sender, DiagramEventArgs e)
        {
            // The list is not cleared afterwards, and the events stay set, so a wait that starts
            // later also returns at once.
            foreach (ManualResetEventSlim manualResetEventSlim in this.initialLayoutCompletedManualResetEventSlimList)
            {
                manualResetEventSlim.Set();
            }
        }

        /// <summary>
        /// Applies the zoom bar value as the panel scale, but only while the owning window is
        /// active and the panel exists.
        /// </summary>
        private void ZoomTrackBarEditItemEditValueChanged(object sender, EventArgs e)
        {
            if (this.window != null && this.window.IsActive && this.compositionDiagramView.Panel != null &&
                sender is DevExpress.Xpf.Bars.BarEditItem barEditItem)
            {
                // EditValue is unboxed directly to double, so the bar must supply a boxed double;
                // any other value type throws. Example: 150 becomes 1.5.
                var percentage = (double)barEditItem.EditValue;
                percentage /= 100.0;

                // Setting Scale directly changes the zoom without moving the panel to a new
                // position.
                this.compositionDiagramView.Panel.Scale = percentage;
            }
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        protected virtual void UnregisterEvents()
        {
            // Unregister from the root composition properties
            if (this.GraphicalCompositionDiagram.Composition != null)
            {
                // The Composition null check guards only these two detachments; Name and the
                // diagram's own NotifyDeleted are detached without any such check.
                this.GraphicalCompositionDiagram.Composition.DefaultDiagram.PropertyChanged -= this.DefaultDiagramPropertyChanged;
                this.GraphicalCompositionDiagram.Composition.NotifyDeleted -= this.OwnerCompositionDeleted;
            }
            // RegisterEvents dereferences Composition without a check, so only this method
            // tolerates a missing composition.
            this.GraphicalCompositionDiagram.Name.PropertyChanged -= this.GraphicalCompositionDiagramNamePropertyChanged;
            this.GraphicalCompositionDiagram.NotifyDeleted -= this.CompositionDiagramDeleted;

            this.compositionDiagramView.SelectionMoved -= this.OnSelectionMoved;
            this.compositionDiagramView.PortSelectionChanged -= this.CompositionDiagramViewOnPortSelectionChanged;
            this.compositionDiagramView.LayoutCompleted -= this.CompositionDiagramViewLayoutCompleted;
            this.compositionDiagramView.InitialLayoutCompleted -= this.CompositionDiagramViewInitialLayoutCompleted;

            if (this.zoomTrackBarEditItem != null)
            {
                this.zoomTrackBarEditItem.EditValueChanged -= this.ZoomTrackBarEditItemEditValueChanged;
            }

            // The viewport handler and the UpdateRoutes handler are detached here even though
            // RegisterEvents does not attach them, so cleanup covers them whoever attached them.
            if (this.compositionDiagramView.Panel != null)
            {
                this.compositionDiagramView.Panel.ViewportBoundsChanged -= this.PanelViewportBoundsChanged;
            }

            // Removing UpdateRoutes here stops a pending one-shot route update from running after
            // cleanup.
            this.compositionDiagramView.LayoutCompleted -= this.UpdateRoutes;
        }

        /// <summary>
        /// Maps every node that lies completely inside the given boundary to that boundary's SdId.
        /// The indexer overwrites existing entries, so when several boundaries contain the same
        /// node, the last boundary processed wins.
        /// </summary>
        private void CollectBoundaryChildElements(BoundaryViewModel boundaryViewModel, IDictionary<DiagramBaseNodeViewModel, string> nodeToSubGraphKey)
        {
            // The boundary rectangle is built from its location and size; Rect.Contains(Rect)
            // requires the whole node rectangle to be inside it, edges included.
            var boundaryRectangle = new Rect(boundaryViewModel.Location.X, boundaryViewModel.Location.Y, boundaryViewModel.Width, boundaryViewModel.Height);
            // The boundary itself is skipped so it is never recorded as its own child.
            foreach (DiagramBaseNodeViewModel baseNodeViewModel in this.compositionDiagramView.NodesSource.OfType<DiagramBaseNodeViewModel>().Where(x => x != boundaryViewModel))
            {
                if (
                    baseNodeViewModel is DelegationPortPrototypeViewModel delegationPortPrototypeViewModel)
                {
                    // For a delegation port with its text on the left, the rectangle is shifted
                    // left by HorizontalAlignmentCorrectionOffset before testing. Example:
                    // location X 120 with offset 30 is tested from X 90.
                    if (delegationPortPrototypeViewModel.TextSide == TextSide.Left)
                    {
                        // Because the shifted rectangle starts further left, a left-text port near
                        // the boundary's left edge can fail the containment test even when its
                        // unshifted location is inside.
                        var delegationPortPrototypeRectangle = new Rect(
                            delegationPortPrototypeViewModel.Location.X - delegationPortPrototypeViewModel.HorizontalAlignmentCorrectionOffset,
                            delegationPortPrototypeViewModel.Location.Y,
                            delegationPortPrototypeViewModel.Width,
                            delegationPortPrototypeViewModel.Height);
                        //Check for Left
                        if (boundaryRectangle.Contains(delegationPortPrototypeRectangle))
                        {
                            // The subgraph key is the boundary's SdId; delegation ports with their
                            // text on the right are tested at their plain location in the branch
                            // below.
                            nodeToSubGraphKey[delegationPortPrototypeViewModel] = boundaryViewModel.SdId;
                        }
                    }
                    else
                    {
                        var delegationPortPrototypeRectangle = new Rect(
                            delegationPortPrototypeViewModel.Location.X,
                            delegationPortPrototypeViewModel.Location.Y,
                            delegationPortPrototypeViewModel.Width,
                            delegationPortPrototypeViewModel.Height);

                        //Check for Right
                        if (boundaryRectangle.Contains(delegationPortPrototypeRectangle))
                        {
                            nodeToSubGraphKey[delegationPortPrototypeViewModel] = boundaryViewModel.SdId;
                        }
                    }
                }
                else
                {
                    // All other nodes use their plain location and size. Example: a boundary at
                    // (0, 0) sized 200 x 100 contains a 20 x 20 node at (170, 10), but not one at
                    // (190, 10), because that node's right edge reaches 210.
                    var nodeRectangle = new Rect(
                        baseNodeViewModel.Location.X, 
                        baseNodeViewModel.Location.Y, 
                        baseNodeViewModel.Width, 
                        baseNodeViewModel.Height);
                    // Nodes that only partly overlap the boundary are not added to the map.
                    if (boundaryRectangle.Contains(nodeRectangle))
                    {
                        nodeToSubGraphKey[baseNodeViewModel] = boundaryViewModel.SdId;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the diagram's own domain object reports deletion and closes the diagram.
        /// </summary>
        private void CompositionDiagramDeleted(object sender, EventArgs e)
        {
            // Modified is cleared before closing, so the close sees no pending changes for a
            // diagram whose underlying element has been deleted.
            this.CompositionDiagramModel.Modified = false;

            ProvidedPorts.DiagramManager.CloseDiagram(this.GraphicalCompositionDiagram, false);
        }

        /// <summary>
        /// Chooses one action for a left double-click on the diagram. It first checks for a hit on
        /// a component port, then walks the clicked node's capabilities in a fixed priority order,
        /// and finally falls back to a clicked link's property dialog.
        /// </summary>
        private void CompositionDiagramOnPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only the left button triggers an action.
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // While text editing is active, the double-click is left to the text editor.
            if (this.compositionDiagramView.TextEditingTool.Active)
            {
                return;
            }

            // The hit test uses the last mouse point in model coordinates and searches only the
            // Parts layer, returning the innermost visual found.
            Visual originalElement = this.compositionDiagramView.Panel.FindElementAt(this.compositionDiagramView.LastMousePointInModel, x => x, _ => true, SearchLayers.Parts);
            // Clicking empty space clears the port selection; execution continues with a null
            // element, so the node and link lookups below also come back empty.
            if (originalElement == null)
            {
                this.compositionDiagramView.RemovePortSelection();
            }

            // The owning node and owning link are both looked up from the hit visual, so later
            // branches can decide by which of the two was hit.
            Node originalElementAsNode = Part.FindAncestor<Node>(originalElement);
            Link originalElementAsLink = Part.FindAncestor<Link>(originalElement);

            // Double-clicks on a node whose IHideable visibility is anything other than Visible
            // are ignored entirely.
            if (originalElementAsNode != null)
            {
                var hideableElement = originalElementAsNode.Data as IHideable;
                if (hideableElement != null && hideableElement.IsVisible != Visibility.Visible)
                {
                    return;
                }
            }

            // The port check comes before the node checks, so double-clicking a port on a
            // component prototype opens the port's dialog rather than the component's.
            if (originalElement != null)
            {
                // Node.GetPortId returns the port id of the hit visual, and the pattern match
                // proceeds only when that id is a string.
                if (originalElementAsNode?.Data is SwComponentPrototypeViewModel swComponentPrototypeViewModel &&
                    Node.GetPortId(originalElement) is string portId)
                {
                    AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel =
                        swComponentPrototypeViewModel.FindPortPrototypeViewModel(portId);
                    // The port view model is looked up by id on the owning component prototype and
                    // its property dialog is opened.
                    assemblyPortPrototypeViewModel.OpenAssociatedPropertyDialog();

                    e.Handled = true;
                    return;
                }
            }

            // The priority order is: associated component diagram when it is the default and can
            // be opened, then the default composition diagram, then the property dialog, then
            // inline text editing. Only the last two branches mark the event as handled.
            if (originalElementAsNode != null)
            {
                var editableEntity = originalElementAsNode.Data as IEditable;
                var propertyDialogEntryPoint = originalElementAsNode.Data as IPropertyDialogEntryPoint;
                var compositionDiagramEntryPoint = originalElementAsNode.Data as ICompositionDiagramEntryPoint;
                var componentDiagramEntryPoint = originalElementAsNode.Data as IComponentDiagramEntryPoint;

                // Both conditions must hold; a component that prefers its component diagram but
                // cannot open it falls through to the next branch.
                if (componentDiagramEntryPoint != null && componentDiagramEntryPoint.OpenComponentDiagramAsDefault() &&
                    componentDiagramEntryPoint.CanOpenAssociatedComponentDiagram())
                {
                    componentDiagramEntryPoint.OpenAssociatedComponentDiagram();
                }
                else if (compositionDiagramEntryPoint != null && compositionDiagramEntryPoint.OpenCompositionDiagramAsDefault())
                {
                    // This branch and the component-diagram branch above leave e.Handled false.
                    compositionDiagramEntryPoint.OpenAssociatedDefaultCompositionDiagram();
                }
                else if (propertyDialogEntryPoint != null)
                {
                    // Marking the event handled keeps the double-click from being processed
                    // further.
                    propertyDialogEntryPoint.OpenAssociatedPropertyDialog();

                    e.Handled = true;
                }
                else if (editableEntity != null)
                {
                    //Create a transaction (not a precedence transaction) because we don't know if NodeEditor will actually be opened
                    using (
                        UserTransactionManager.CreateTransaction(
                            UserTransactionManagerExtensions.GenerateTransactionName("CompositionDiagramOnPreviewMouseDoubleClick"),
                            GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.EditingDiagramElementTextTransaction, this),
                            UserTransactionType.None,
                            false,
                            false))
                    {
                        // The undo/redo transaction wraps the text editor, so an edit started here
                        // is recorded under the editing transaction name.
                        using (GraphicalUndoRedoManagerTransaction undoRedoManagerTransaction = GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(CompositionDiagramOnPreviewMouseDoubleClick)))
                        {
                            // When the text editor does not open, the undo/redo transaction is
                            // aborted, so no empty editing step is left behind.
                            if (!editableEntity.OpenTextEditor())
                            {
                                undoRedoManagerTransaction.Abort();
                            }
                        }
                    }

                    // The event is marked handled whether or not the editor actually opened.
                    e.Handled = true;
                }
            }
            else if (originalElementAsLink?.Data is IPropertyDialogEntryPoint dialogEntryPoint)
            {
                // A double-click on a link opens its property dialog only when the link data
                // supports one; any other link data is ignored.
                dialogEntryPoint.OpenAssociatedPropertyDialog();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clears the view's context menu once it has closed, so that menu is not shown again the
        /// next time a context menu opens.
        /// </summary>
        private void CompositionDiagramViewOnContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            this.compositionDiagramView.ContextMenu = null;
        }
    }
}
