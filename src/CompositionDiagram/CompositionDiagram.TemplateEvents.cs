/*
 * Event handlers and command controls for the composition diagram user control. Pausing or
 * resuming flips the pause flag on every cleanable command, and resuming also calls
 * RegisterEvents. Bar clicks change the paper size, and name or default-diagram changes refresh
 * the window. Mouse events on symbols and rectangles highlight elements while the diagram is in
 * move mode. The handler for the first completed layout sets the scale and position, shows the
 * diagram, sets zoom limits, closes the loading progress bar, turns on change tracking and marks
 * the control as fully loaded.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;

using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.DomainDialogs;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.DomainModel.Diagram;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.NavBar;

using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using static Northwoods.GoXam.PartManager;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Composition diagram for displaying, creating and modifying composition diagrams.
    /// </summary>
    internal partial class CompositionDiagram : System.Windows.Controls.UserControl, ICleanup, IDiagram
    {
        /// <inheritdoc />
        public void PauseCommands()
        {
            foreach (AbstractCleanableCommand cmd in commands)
            {
                cmd.PauseCommand = true;
            }
        }

        /// <inheritdoc />
        public void ResumeCommands()
        {
            foreach (AbstractCleanableCommand cmd in commands)
            {
                cmd.PauseCommand = false;
            }

            // RegisterEvents is called only after every command has been unpaused.
            RegisterEvents();
        }

        /// <summary>
        /// <para>Performs a PageSize item click.</para>
        /// </summary>
        private void PageSizeItemItemClick(object sender, ItemClickEventArgs e)
        {
            // Clicks are ignored unless both this control and its hosting Window are active; a
            // missing Window counts as inactive.
            bool isActive = IsActive && Window != null && Window.IsActive;

            PaperSizeDefinition newPaperSize = (e.Item as BarItem).Tag as PaperSizeDefinition;
            if (newPaperSize != null && isActive)
            {
                // The current orientation is read before the size is replaced, so a landscape page
                // stays landscape: the new size is rotated rather than taken as it is.
                PaperOrientation orientation = PaperSizeDefinition.Orientation;

                PaperSizeDefinition = (orientation == PaperOrientation.Landscape) ? PaperSizeDefinition.Rotate(newPaperSize) : newPaperSize;

                UpdatePrintPreviewGrid();

                // Every check item in paperFormats is cleared first, so when the clicked item is a
                // BarCheckItem it ends up as the only checked format.
                foreach (BarCheckItem item in paperFormats.Items.OfType<BarCheckItem>())
                {
                    item.IsChecked = false;
                }

                if (e.Item is BarCheckItem clickedItem)
                {
                    clickedItem.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// <para>Performs a DefaultDiagram property changed.</para>
        /// </summary>
        private void DefaultDiagramPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshWindowIcon();
        }

        /// <summary>
        /// <para>Performs a GraphicalCompositionDiagramName property changed.</para>
        /// </summary>
        private void GraphicalCompositionDiagramNamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (window != null)
            {
                // The caption follows the diagram name, and the notes are updated only when a
                // window exists.
                window.Caption = GraphicalCompositionDiagram.Name.Value;

                // Each DiagramNoteViewModel among the model's nodes is asked to update, passing
                // false.
                foreach (DiagramNoteViewModel diagramNoteViewModel in Model.NodesSource.OfType<DiagramNoteViewModel>())
                {
                    diagramNoteViewModel.Update(false);
                }
            }
        }

        /// <summary>
        /// Method to highlight the current element.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="value"><c>true</c> for highlight.</param>
        private void HighlightElement(object sender, bool value)
        {
            // In any action mode other than Move, highlighting requests do nothing.
            if (actionMode == ActionMode.Move)
            {
                // A Border reaches its element only through a PartBinding's Data. A Rectangle may
                // carry the highlightable element directly as its DataContext or through a
                // PartBinding.
                if (sender is System.Windows.Controls.Border border)
                {
                    if (border.DataContext is PartBinding pb)
                    {
                        if (pb.Data is IHighlightable hl)
                        {
                            hl.IsHighlighted = value;
                            // The element is recorded as the last highlighted one on both
                            // highlight and unhighlight.
                            lastHighligtedElement = hl;
                        }
                    }
                }
                else if (sender is Rectangle rect)
                {
                    if (rect.DataContext is IHighlightable hl)
                    {
                        hl.IsHighlighted = value;
                        lastHighligtedElement = hl;
                    }
                    else if (rect.DataContext is PartBinding pb && pb.Data is IHighlightable il)
                    {
                        il.IsHighlighted = value;
                        lastHighligtedElement = il;
                    }
                }
            }
        }

        /// <summary>
        /// <para>Performs a Boundary mouse down.</para>
        /// </summary>
        private void OnBoundaryMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any mouse down on a boundary triggers a reorganisation of the boundaries.
            ReorganizeBoundaries();
        }

        /// <summary>
        /// <para>Performs a DiagramNoteSize changed.</para>
        /// </summary>
        private void OnDiagramNoteSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The new size is written back only when the element is bound to a part whose data is
            // a diagram note.
            if (sender is FrameworkElement element && element.DataContext is PartBinding pb)
            {
                if (pb.Part?.Data is DiagramNoteViewModel n)
                {
                    // The cast truncates fractions, so a measured width of 120.7 is stored as 120.
                    n.Width = (int)e.NewSize.Width;
                    n.Height = (int)e.NewSize.Height;
                }
            }
        }

        /// <summary>
        /// Event triggered when an initial diagram layout has been completed after re-opening the diagram.
        /// This is only needed to avoid responsiveness issues when restoring the default scale and position persisted within the ProjectDB.
        /// </summary>
        private void OnInitialLayoutCompleted(object sender, DiagramEventArgs e)
        {
            Diagram tmpDiagram = sender as Diagram;

            if (tmpDiagram != null)
            {
                if (tmpDiagram.Panel != null)
                {
                    // If nodes are not empty, explicitely define the scale, so that it is calculated before position computation. Otherwise, the current window size is taken for position, even if the scale does not fit to the window size
                    if (tmpDiagram.NodesSource.OfType<DiagramBaseNodeViewModel>().Any())
                    {
                        // Minimum X and minimum Y are taken separately, so the point need not be
                        // any node's location. For example, nodes at (50,200) and (300,10) give
                        // (50,10).
                        Point minLocation = new Point(tmpDiagram.NodesSource.OfType<DiagramBaseNodeViewModel>().Min((x) => x.Location.X), tmpDiagram.NodesSource.OfType<DiagramBaseNodeViewModel>().Min((x) => x.Location.Y));
                        // The diagram is made visible in the completion callback, after the scale
                        // of 1 and the position have been applied.
                        tmpDiagram.Panel.SetScaleAndPosition(1, minLocation, 0, () => tmpDiagram.Visibility = Visibility.Visible);
                    }
                    else
                    {
                        // With no nodes there is nothing to position, so the diagram is shown at
                        // once.
                        tmpDiagram.Visibility = Visibility.Visible;
                    }

                    // The zoom limits and the viewport handler are set only when a Panel exists.
                    // The handler is added each time this method runs with a panel.
                    tmpDiagram.Panel.MinimumScale = DefaultLayoutFactory.MinimumZoomFactor;
                    tmpDiagram.Panel.MaximumScale = DefaultLayoutFactory.MaximumZoomFactor;
                    tmpDiagram.Panel.ViewportBoundsChanged += PanelViewportBoundsChanged;
                }

                UpdateZoomLevelConfigurationControl();

                // The progress bar is closed at most once, because clearing the field makes later
                // runs skip this step.
                if (loadingProgressBarSet != null)
                {
                    ProgressDialogManager.CloseProgressBar(loadingProgressBarSet);
                    loadingProgressBarSet = null;
                }

                if (tmpDiagram.Model is IAbstractDiagramModel model)
                {
                    // Change tracking is switched on here, after the initial layout, and only for
                    // models that implement IAbstractDiagramModel.
                    model.TrackChanges = true;
                }

                // The control is marked fully loaded whenever the sender is a Diagram, even if it
                // has no Panel.
                isCompletelyLoaded = true;
            }
        }

        /// <summary>
        /// <para>Performs a PortPrototypesSymbol mouse enter.</para>
        /// </summary>
        private void OnPortPrototypesSymbolMouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse enter and mouse leave map to turning the highlight on and off, which applies
            // only in move mode.
            HighlightElement(sender, true);
        }

        /// <summary>
        /// <para>Performs a PortPrototypesSymbol mouse leave.</para>
        /// </summary>
        private void OnPortPrototypesSymbolMouseLeave(object sender, MouseEventArgs e)
        {
            HighlightElement(sender, false);
        }
    }
}
