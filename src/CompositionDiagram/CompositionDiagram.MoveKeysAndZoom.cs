/*
 * Handles keyboard and zoom interaction for the composition diagram. Arrow keys nudge the selected
 * nodes by grid-sized steps, or, when no part is selected, slide the selected assembly ports along
 * their node edges, all inside one diagram transaction per key press. Key-up and resize handlers
 * then release temporary panel bounds, reorganize boundaries and refresh the print preview grid.
 * Viewport changes switch the link template by zoom scale, keeping each connector's route points,
 * and push the current scale into the zoom track bar with its change handler detached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.ProjectManager;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.DomainModel.Diagram;
using DevExpress.Xpf.NavBar;
using Northwoods.GoXam;
using Size = System.Windows.Size;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Interaction logic for CompositionDiagram.xaml
    /// </summary>
    internal partial class CompositionDiagram : UserControl, IDiagram, ICleanup
    {
        #region Private methods

        /// <summary>
        /// Returns true for any of the four arrow keys, even when nothing is selected or nothing
        /// could move, and false for all other keys, so callers can mark the event handled.
        /// </summary>
        private bool HandleMoveElements(KeyEventArgs e)
        {
            var handled = false;
            // Default steps: ports move 5 units and nodes move four grid cells, e.g. GridSize 10
            // gives 40; holding Ctrl below lowers these to 1 and one grid cell (10). The int cast
            // truncates, so GridSize 2.6 gives 10, or 2 with Ctrl.
            var offsetPort = 5;

            var offsetElement = (int)(Model.GridSize * 4);

            // The transaction is opened before the key is checked and committed at the end for
            // every key, so each call pairs one StartTransaction with one CommitTransaction and
            // all moves of one key press form a single change.
            compositionDiagramView.StartTransaction("Move selection");

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                offsetPort = 1;
                offsetElement = (int)Model.GridSize;
            }

            if (e.Key == Key.Left)
            {
                if (compositionDiagramView.SelectedParts.Any())
                {
                    // Selected parts whose data is a boundary; nodes contained in one of these
                    // groups are skipped below, so only the selected outer parts are moved
                    // directly.
                    var boundaryViewModels = compositionDiagramView.SelectedParts
                        .Where(x => x.Data is BoundaryViewModel)
                        .ToList();

                    // ToList takes a snapshot of the selection before moving, so the loop does not
                    // enumerate the live selection while nodes change.
                    foreach (var part in compositionDiagramView.SelectedParts.ToList())
                    {
                        if (part is Node node &&
                            boundaryViewModels.Any(x => node.ContainingGroups.Contains(x)) == false)
                        {
                            node.Move(new Point(node.Location.X - offsetElement, node.Location.Y), false);

                            // The test rectangle uses the node's new Location with Width and
                            // Height from its data, which must be a DiagramBaseNodeViewModel or
                            // the cast throws. When the node leaves the visible viewport, the
                            // panel bounds are pinned to the selection's bounds; OnPreviewKeyUp
                            // clears them again when the arrow key is released.
                            if (!compositionDiagramView.Panel.ViewportBounds.Contains(new Rect(node.Location.X,
                                    node.Location.Y, ((DiagramBaseNodeViewModel)node.Data).Width,
                                    ((DiagramBaseNodeViewModel)node.Data).Height)))
                            {
                                compositionDiagramView.Panel.FixedBounds =
                                    compositionDiagramView.Panel.ComputeBounds(compositionDiagramView.SelectedParts);
                            }
                        }
                    }
                }
                else if (compositionDiagramView.SelectedPorts.Any())
                {
                    // Left and Right only act on ports on the top or bottom edge, since those
                    // slide horizontally; ports of any type other than
                    // AssemblyPortPrototypeViewModel are skipped.
                    foreach (var port in compositionDiagramView.SelectedPorts
                                 .Where(x => x.Side == PortPrototypeSidePosition.Top ||
                                             x.Side == PortPrototypeSidePosition.Bottom)
                                 .ToList())
                    {
                        if (port is AssemblyPortPrototypeViewModel portPrototypeViewModel)
                        {
                            // Left subtracts from bottom ports but adds to top ports, so Position
                            // runs in opposite directions along the two edges. Right mirrors this
                            // below.
                            if (portPrototypeViewModel.Side == PortPrototypeSidePosition.Bottom)
                            {
                                // A step that IsValidPosition rejects is skipped rather than
                                // clamped, so a port 3 units from the limit with a step of 5 does
                                // not move at all until Ctrl selects the 1-unit step.
                                if (portPrototypeViewModel.IsValidPosition(portPrototypeViewModel.Position -
                                                                           offsetPort))
                                {
                                    portPrototypeViewModel.Position -= offsetPort;
                                }
                            }
                            else
                            {
                                if (portPrototypeViewModel.IsValidPosition(portPrototypeViewModel.Position +
                                                                           offsetPort))
                                {
                                    portPrototypeViewModel.Position += offsetPort;
                                }
                            }
                        }
                    }
                }

                handled = true;
            }
            else if (e.Key == Key.Right)
            {
                if (compositionDiagramView.SelectedParts.Any())
                {
                    var boundaryViewModels = compositionDiagramView.SelectedParts
                        .Where(x => x.Data is BoundaryViewModel)
                        .ToList();

                    foreach (var part in compositionDiagramView.SelectedParts.ToList())
                    {
                        if (part is Node node &&
                            boundaryViewModels.Any(x => node.ContainingGroups.Contains(x)) == false)
                        {
                            node.Move(new Point(node.Location.X + offsetElement, node.Location.Y), false);

                            if (!compositionDiagramView.Panel.ViewportBounds.Contains(new Rect(node.Location.X,
                                    node.Location.Y, ((DiagramBaseNodeViewModel)node.Data).Width,
                                    ((DiagramBaseNodeViewModel)node.Data).Height)))
                            {
                                compositionDiagramView.Panel.FixedBounds =
                                    compositionDiagramView.Panel.ComputeBounds(compositionDiagramView.SelectedParts);
                            }
                        }
                    }
                }
                else if (compositionDiagramView.SelectedPorts.Any())
                {
                    foreach (var port in compositionDiagramView.SelectedPorts
                                 .Where(x => x.Side == PortPrototypeSidePosition.Top ||
                                             x.Side == PortPrototypeSidePosition.Bottom)
                                 .ToList())
                    {
                        if (port is AssemblyPortPrototypeViewModel portPrototypeViewModel)
                        {
                            if (portPrototypeViewModel.Side == PortPrototypeSidePosition.Bottom)
                            {
                                if (portPrototypeViewModel.IsValidPosition(portPrototypeViewModel.Position +
                                                                           offsetPort))
                                {
                                    portPrototypeViewModel.Position += offsetPort;
                                }
                            }
                            else
                            {
                                if (portPrototypeViewModel.IsValidPosition(portPrototypeViewModel.Position -
                                                                           offsetPort))
                                {
                                    portPrototypeViewModel.Position -= offsetPort;
                                }
                            }
                        }
                    }
                }

                handled = true;
            }
            else if (e.Key == Key.Down)
            {
                if (compositionDiagramView.SelectedParts.Any())
                {
                    var boundaryViewModels = compositionDiagramView.SelectedParts
                        .Where(x => x.Data is BoundaryViewModel)
                        .ToList();

                    foreach (var part in compositionDiagramView.SelectedParts.ToList())
                    {
                        if (part is Node node &&
                            boundaryViewModels.Any(x => node.ContainingGroups.Contains(x)) == false)
                        {
                            node.Move(new Point(node.Location.X, node.Location.Y + offsetElement), false);

                            if (!compositionDiagramView.Panel.ViewportBounds.Contains(new Rect(node.Location.X,
                                    node.Location.Y, ((DiagramBaseNodeViewModel)node.Data).Width,
                                    ((DiagramBaseNodeViewModel)node.Data).Height)))
                            {
                                compositionDiagramView.Panel.FixedBounds =
                                    compositionDiagramView.Panel.ComputeBounds(compositionDiagramView.SelectedParts);
                            }
                        }
                    }
                }
                else if (compositionDiagramView.SelectedPorts.Any())
                {
                    // Down and Up only act on ports on the left or right edge; on both edges Down
                    // adds and Up subtracts, unlike the top and bottom edges.
                    foreach (var port in compositionDiagramView.SelectedPorts
                                 .Where(x => x.Side == PortPrototypeSidePosition.Right ||
                                             x.Side == PortPrototypeSidePosition.Left)
                                 .ToList())
                    {
                        if (port is AssemblyPortPrototypeViewModel portPrototypeViewModel &&
                            portPrototypeViewModel.IsValidPosition(portPrototypeViewModel.Position + offsetPort))
                        {
                            portPrototypeViewModel.Position += offsetPort;
                        }
                    }
                }

                handled = true;
            }
            else if (e.Key == Key.Up)
            {
                if (compositionDiagramView.SelectedParts.Any())
                {
                    var boundaryViewModels = compositionDiagramView.SelectedParts
                        .Where(x => x.Data is BoundaryViewModel)
                        .ToList();

                    foreach (var part in compositionDiagramView.SelectedParts.ToList())
                    {
                        if (part is Node node &&
                            boundaryViewModels.Any(x => node.ContainingGroups.Contains(x)) == false)
                        {
                            node.Move(new Point(node.Location.X, node.Location.Y - offsetElement), false);

                            if (!compositionDiagramView.Panel.ViewportBounds.Contains(new Rect(node.Location.X,
                                    node.Location.Y, ((DiagramBaseNodeViewModel)node.Data).Width,
                                    ((DiagramBaseNodeViewModel)node.Data).Height)))
                            {
                                compositionDiagramView.Panel.FixedBounds =
                                    compositionDiagramView.Panel.ComputeBounds(compositionDiagramView.SelectedParts);
                            }
                        }
                    }
                }
                else if (compositionDiagramView.SelectedPorts.Any())
                {
                    foreach (var port in compositionDiagramView.SelectedPorts
                                 .Where(x => x.Side == PortPrototypeSidePosition.Right ||
                                             x.Side == PortPrototypeSidePosition.Left)
                                 .ToList())
                    {
                        if (port is AssemblyPortPrototypeViewModel portPrototypeViewModel &&
                            portPrototypeViewModel.IsValidPosition(portPrototypeViewModel.Position - offsetPort))
                        {
                            portPrototypeViewModel.Position -= offsetPort;
                        }
                    }
                }

                handled = true;
            }

            compositionDiagramView.CommitTransaction("Move selection");

            return handled;
        }

        /// <summary>
        /// Sets the arrow cursor only while a Shift key is still held and the diagram is in Move
        /// mode; otherwise the cursor is left unchanged.
        /// </summary>
        private void ResetCursorToArrow()
        {
            if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) &&
                actionMode == ActionMode.Move)
            {
                Cursor = Cursors.Arrow;
            }
        }

        #endregion

        #region Event handler
        /// <summary>
        /// Runs after every key release, so the boundary reorganization and print preview refresh
        /// below happen for any key, not only arrows.
        /// </summary>
        private void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                if (actionMode == ActionMode.Move)
                {
                    Cursor = Cursors.Arrow;
                }
            }

            // The context menu key reuses the right-button-up handler with null sender and
            // arguments, so that handler must accept nulls.
            if (e.Key == Key.Apps)
            {
                CompositionDiagramViewOnMouseRightButtonUp(null, null);
            }

            // Boundaries are reorganized on any key release while at least one boundary is
            // selected, covering moves made by the arrow keys.
            if (compositionDiagramView.SelectedParts.Any(x => x.Data is BoundaryViewModel))
            {
                ReorganizeBoundaries();
            }

            if (e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Left || e.Key == Key.Up)
            {
                // A rectangle of NaN values replaces the bounds that HandleMoveElements pins while
                // a moved node is outside the viewport, so they stay pinned only while the arrow
                // key is held.
                compositionDiagramView.Panel.FixedBounds = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
            }

            UpdatePrintPreviewGrid();
        }

        /// <summary>
        /// After a drag, delegation ports marked with RecomputeTextSideAfterMove pick their label
        /// side again from their new position.
        /// </summary>
        private void OnSelectionMoved(object sender, DiagramEventArgs e)
        {
            UpdatePrintPreviewGrid();

            foreach (var item in compositionDiagramView.SelectedParts)
            {
                if (item.Data is DelegationPortPrototypeViewModel viewModel && viewModel.RecomputeTextSideAfterMove)
                {
                    viewModel.DetermineOptimalTextSide();
                }
            }
        }

        /// <summary>
        /// A size change alters the visible area, so the print preview grid and the boundary layout
        /// are both recomputed.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePrintPreviewGrid();
            ReorganizeBoundaries();
        }

        /// <summary>
        /// Both the diagram and its composition may be null here; only when a composition is
        /// present are all diagrams showing it closed.
        /// </summary>
        private void OwnerCompositionDeleted(object sender, EventArgs e)
        {
            if (GraphicalCompositionDiagram?.Composition != null)
            {
                DiagramManagerPart.CloseAllDiagramsOfComposition(GraphicalCompositionDiagram.Composition);
            }
        }

        /// <summary>
        /// Runs on every viewport change, including scrolling; the level checks below make the link
        /// template swap only when the scale crosses into another band.
        /// </summary>
        private void PanelViewportBoundsChanged(object sender, RoutedPropertyChangedEventArgs<Rect> e)
        {
            if (compositionDiagramView?.GridPattern is not null && compositionDiagramView.Panel is not null)
            {
                // The grid pattern is hidden below 50 % zoom and shown at or above it.
                compositionDiagramView.GridPattern.Opacity = compositionDiagramView.Panel.Scale < 0.5 ? 0 : 1;

                //Level0 is used from 50% upwards
                if (linkTemplateLevel != LinkTemplateLevel.Level0 && compositionDiagramView.Panel.Scale >= 0.5)
                {
                    // When we toggle between simple / normal mode we want to keep our route settings
                    foreach (var link in compositionDiagramView.Links)
                    {
                        if (link.Data is SwConnectorViewModel viewModel)
                        {
                            viewModel.Points = new List<Point>(link.Route.Points);
                        }
                    }

                    compositionDiagramView.LinkTemplate =
                        Diagram.FindResource<DataTemplate>(compositionDiagramView, "LinkTemplate");
                    linkTemplateLevel = LinkTemplateLevel.Level0;
                    UpdateRoutes();
                }
                //Level1 is used if we are between 30 and 50%
                else if (linkTemplateLevel != LinkTemplateLevel.Level1 && compositionDiagramView.Panel.Scale >= 0.3 &&
                         compositionDiagramView.Panel.Scale < 0.5)
                {
                    // When we toggle between simple level 1 and 2 / normal mode we want to keep our route settings
                    foreach (var link in compositionDiagramView.Links)
                    {
                        if (link.Data is SwConnectorViewModel viewModel)
                        {
                            viewModel.Points = new List<Point>(link.Route.Points);
                        }
                    }

                    compositionDiagramView.LinkTemplate =
                        Diagram.FindResource<DataTemplate>(compositionDiagramView, "SimplifiedLinkTemplateLevel1");
                    linkTemplateLevel = LinkTemplateLevel.Level1;
                    UpdateRoutes();
                }
                //Level2 is used everything smaller than 30%
                else if (linkTemplateLevel != LinkTemplateLevel.Level2 && compositionDiagramView.Panel.Scale < 0.3)
                {
                    // When we toggle between simple level 1 and 2 / normal mode we want to keep our route settings
                    foreach (var link in compositionDiagramView.Links)
                    {
                        if (link.Data is SwConnectorViewModel viewModel)
                        {
                            viewModel.Points = new List<Point>(link.Route.Points);
                        }
                    }

                    compositionDiagramView.LinkTemplate =
                        Diagram.FindResource<DataTemplate>(compositionDiagramView, "SimplifiedLinkTemplateLevel2");
                    linkTemplateLevel = LinkTemplateLevel.Level2;
                    UpdateRoutes();
                }

                // The handler is detached while the track bar is updated from the panel scale, so
                // setting EditValue here does not raise ZoomTrackBarEditItemEditValueChanged; it
                // is attached again right after.
                zoomTrackBarEditItem.EditValueChanged -= ZoomTrackBarEditItemEditValueChanged;
                UpdateZoomLevelConfigurationControl();
                zoomTrackBarEditItem.EditValueChanged += ZoomTrackBarEditItemEditValueChanged;
            }
        }

        /// <summary>
        /// Does nothing unless the hosting window exists and is active, so only the active diagram
        /// window writes its zoom into the shared track bar.
        /// </summary>
        public void UpdateZoomLevelConfigurationControl()
        {
            if (window == null || window.IsActive == false)
            {
                return;
            }

            if (compositionDiagramView?.Panel != null)
            {
                // Content2 is cleared first and replaced with a new text block after the value is
                // set, so the label never shows the previous zoom text.
                zoomTrackBarEditItem.Content2 = null;

                double zoomLevelTrackBar;
                string zoomLevelText;

                var zoomLevelTextControl = new TextBlock
                {
                    Width     = 35,
                    TextAlignment = TextAlignment.Left
                };

                if (compositionDiagramView.Panel != null)
                {
                    // The scale goes through decimal so the percentage truncates as displayed: a
                    // scale of 0.29 becomes 29, whereas in double 0.29 * 100 is 28.999999999999996
                    // and the int cast would give 28. A scale of 0.456 gives a track bar value of
                    // 45.6 and the text "45%".
                    var zoomLevel = (decimal)compositionDiagramView.Panel.Scale;
                
                    zoomLevelTrackBar = (double)zoomLevel * 100;
                    zoomLevelText     = ((int)(zoomLevel * 100)).ToString() + "%";
                }
                else
                {
                    // Without a panel the control falls back to 100 on the track bar and "100%" as
                    // text.
                    zoomLevelTrackBar = 100;
                    zoomLevelText     = "100%";
                }

                zoomLevelTextControl.Text = zoomLevelText;
                zoomTrackBarEditItem.EditValue = zoomLevelTrackBar;

                zoomTrackBarEditItem.Content2 = zoomLevelTextControl;
            }
        }
        #endregion
    }
}
