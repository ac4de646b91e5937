using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// Overridden DragSelectingTool class with updated SelectInRect function, extended by port selection behavior
    /// </summary>
    internal class CompositionDiagramDragSelectingTool : DragSelectingTool
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "CompositionDiagramDragSelectingTool" /> class.
        /// </summary>
        public CompositionDiagramDragSelectingTool()
        {
            // The tool starts without waiting for the mouse to pause.
            this.Delay = 0;
        }

        /// <summary>
        ///   This method resolves if the tool is able to get started, responsible for port selection
        /// </summary>
        /// <returns>
        ///   <c>True</c> if the mouse is dragging, otherwise <c>false</c>
        /// </returns>
        public override bool CanStart()
        {
            // A drag with Shift or Control held does not start this tool.
            return base.CanStart() && !this.IsShiftKeyDown() && !this.IsControlKeyDown();
        }

        /// <summary>
        /// Responsible for selecting parts and ports within a given rectangle
        /// </summary>
        /// <param name="r">Rect to select parts and ports from</param>
        public override void SelectInRect(Rect r)
        {
            if (this.Diagram is PortSupportingDiagram diagram)
            {
                // Part and port selections are both cleared, so a drag always replaces the
                // selection rather than adding to it.
                diagram.ClearSelection();
                diagram.RemovePortSelection();
                var startingListSelection = this.Diagram.Panel.FindPartsIn<Part>(r).ToList();

                // Ports are found as Rectangle elements, and the adornment layer is searched as
                // well.
                var rectangles = this.Diagram.Panel.FindElementsIn(
                    r,
                    x => x as FrameworkElement,
                    x => x is Rectangle,
                    SearchLayers.Parts | SearchLayers.Adornments);

                var includedTableParts = startingListSelection.Select(x => x.Data).ToLookup(x => x);
                this.Diagram.Select(startingListSelection);

                foreach (var rectangle in rectangles)
                {
                    if (rectangle.DataContext is AssemblyPortPrototypeViewModel venturingPort)
                    {
                        // Ports whose parent part lies inside the rectangle are skipped, so a part
                        // that is selected as a whole does not also get its own ports selected.
                        if (!includedTableParts.Contains(venturingPort.ParentViewModel))
                        {
                            // This keeps SelectedPorts free of duplicates.
                            if (!diagram.SelectedPorts.Contains(venturingPort))
                            {
                                venturingPort.IsSelected = true;
                                diagram.SelectedPorts.Add(venturingPort);
                            }
                        }
                    }
                }

            }
        }
    }
}
