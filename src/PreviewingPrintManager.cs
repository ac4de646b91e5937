using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    /// <summary>
    /// Derived <see cref="Northwoods.GoXam.PrintManager"/> that supports print preview
    /// </summary>
    internal class PreviewingPrintManager : Northwoods.GoXam.PrintManager
    {
        /// <summary>
        /// The printable area, inherited from the active printer (for example as set in System Settings) but can be changed by SD
        /// </summary>
        private Size printableArea = new Size(0, 0);

        /// <summary>
        /// A bool indicating whether the preview is enabled or not
        /// </summary>
        private bool isPreviewEnabled;

        /// <summary>
        /// A bool indicating whether the preview has been initialized
        /// </summary>
        private bool inited;

        /// <summary>
        /// Gets or sets a bool indicating whether the preview is enabled or not
        /// </summary>
        public bool IsPreviewEnabled
        {
            get => this.isPreviewEnabled;

            set
            {
                // Work runs only on an actual change, so setting the same value again does not
                // refresh the grid.
                if (this.isPreviewEnabled != value)
                {
                    this.isPreviewEnabled = value;
                    this.UpdateIsPrintPreviewEnabled();
                }
            }
        }

        /// <summary>
        /// Gets or sets the printable area size descriped in inches, changing this will update the visible preview are
        /// </summary>
        public Size PrintableArea
        {
            get => this.printableArea;

            set
            {
                // Unchanged, infinite or NaN sizes are ignored silently. Zero or negative sizes
                // are stored, but UpdatePrintGrid then returns without drawing.
                if (this.printableArea != value && !double.IsInfinity(value.Width) && !double.IsNaN(value.Width) && !double.IsInfinity(value.Height) && !double.IsNaN(value.Height))
                {
                    this.printableArea = value;
                    this.UpdatePrintGrid();
                }
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating whether the preview has been initialized
        /// </summary>
        private bool Inited
        {
            get => this.inited;
            set => this.inited = value;
        }

        /// <summary>
        /// Initializes the PrintPreview manager, must be called before preview will be shown
        /// </summary>
        /// <param name="diagram">The diagram</param>
        public void Init(Diagram diagram)
        {
            diagram.PrintManager = this;
            // The update methods return early while Panel is null, so setup waits for the template
            // when the panel does not exist yet.
            if (diagram.Panel != null)
            {
                this.InitDiagram();
            }
            else
            {
                // This handler is never removed. The Inited guard in InitDiagram makes any
                // repeated template application a no-op.
                diagram.TemplateApplied += (object sd, DiagramEventArgs ev) => this.InitDiagram();
            }
        }

        /// <summary>
        /// Updates the print grid, should not be called manually, because it is called from multiple positions that require print preview update
        /// </summary>
        public void UpdatePrintGrid()
        {
            if (!this.IsPreviewEnabled)
            {
                return;
            }

            // get informations
            Diagram diagram = this.Diagram;
            if (diagram?.Panel == null)
            {
                return;
            }

            double width = this.PrintableArea.Width;
            double height = this.PrintableArea.Height;
            Thickness margin = this.Margin;
            // Margins are taken off the printable area. For example, 8.3 wide with 0.5 left and
            // 0.5 right leaves 7.3.
            width -= margin.Left + margin.Right;
            height -= margin.Top + margin.Bottom;
            if (width <= 0 || double.IsNaN(width) || height <= 0 || double.IsNaN(height))
            {
                return;
            }

            // compute the bounding rectangle of all of the GraphLinks' parts
            Node grid = diagram.PartsModel.FindNodeByKey("PrintGrid");
            if (grid != null)
            {
                var parts = new List<Part>();
                // The grid node is left out so its own size does not widen the bounds it is being
                // sized to.
                parts.AddRange(diagram.Nodes.Where(x => x.Id != "PrintGrid").ToList());
                parts.AddRange(diagram.Links.ToList());
                Rect area = diagram.Panel.ComputeBounds(parts);

                // An empty diagram leaves the grid as it was.
                if (area.IsEmpty)
                {
                    return;
                }

                area = DefaultLayoutFactory.SetDefaultExtraPageMargin(area);

                // need Scale > 0 for resize calculations.Zero must be ignored
                double scale = this.Scale;
                // With no usable Scale, the scale fits the content on one page, and never above 1.
                // For example, width 7.3 and area width 730 give a scale of 0.01.
                if (double.IsNaN(scale) || scale <= 0 || double.IsInfinity(scale))
                {
                    scale = Math.Min(1f, Math.Min(width / area.Width, height / area.Height));
                }

                // One cell is one printed page in diagram units. In the example above, 7.3 / 0.01
                // gives 730.
                Size cellSize = new Size(width / scale, height / scale);
                GridPattern gridPattern = grid.FindDescendant(e => e is GridPattern) as GridPattern;
                if (gridPattern != null)
                {
                    grid.Location = new Point(area.X, area.Y);
                    // The grid is rounded up to whole pages. An area 1000 wide with 400-wide cells
                    // gives ceil(2.5) = 3 pages, so the grid is 1200 wide.
                    gridPattern.Width = Math.Ceiling(Math.Ceiling(area.Width / cellSize.Width) * cellSize.Width);
                    gridPattern.Height = Math.Ceiling(Math.Ceiling(area.Height / cellSize.Height) * cellSize.Height);
                    gridPattern.Margin = this.Margin;
                    gridPattern.CellSize = cellSize;
                }
            }
        }

        /// <summary>
        /// Init method
        /// </summary>
        private void InitDiagram()
        {
            // Guards against setup running both directly and from TemplateApplied.
            if (this.Inited)
            {
                return;
            }

            this.Inited = true;
            this.UpdateIsPrintPreviewEnabled();
        }

        /// <summary>
        /// Updates the enabled value in the PrintPreview manager
        /// </summary>
        private void UpdateIsPrintPreviewEnabled()
        {
            Diagram diagram = this.Diagram;
            if (diagram?.Panel == null)
            {
                return;
            }

            Node grid = diagram.PartsModel.FindNodeByKey("PrintGrid");
            if (grid != null)
            {
                // Visibility follows the flag. UpdatePrintGrid then returns immediately when the
                // preview is disabled.
                grid.Visible = this.IsPreviewEnabled;
                this.UpdatePrintGrid();
            }
        }
    }
}
