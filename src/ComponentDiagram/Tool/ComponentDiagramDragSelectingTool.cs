/*
 * Implements rubber-band selection for the component diagram and selects parts and ports in one
 * pass. CanStart keeps the tool out of any drag made with Shift or Control held. SelectInRect
 * first empties both the part selection and the PortSupportingDiagram's port list. It then selects
 * parts by their position relative to the rectangle, and adds the port view models whose owning
 * part was not itself selected.
 */
#region

using System.Linq;
using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool
{
    /// <summary>
    ///   Custom <see cref="DragSelectingTool" /> for the <see cref="ComponentDiagram" />.
    /// </summary>
    internal class ComponentDiagramDragSelectingTool : DragSelectingTool
    {
        public override bool CanStart()
        {
            // A drag with Shift or Control held never starts rubber-band selection here.
            return base.CanStart() && !IsShiftKeyDown() && !IsControlKeyDown();
        }

        public override void SelectInRect(Rect r)
        {
            if (Diagram is PortSupportingDiagram portSupportingDiagram)
            {
                // Both selections are reset first, so the rectangle replaces any earlier selection
                // instead of extending it.
                portSupportingDiagram.ClearSelection();

                portSupportingDiagram.RemovePortSelection();

                // Search for parts which are completely inside selection rectangle.
                var selectedParts = Diagram.Panel.FindPartsIn<Part>(r, SearchFlags.Nodes | SearchFlags.Links,
                                                                    SearchInclusion.Inside,
                                                                    SearchLayers.Nodes |
                                                                    SearchLayers.Links).Where(x =>
                                                                              !(x.Data is
                                                                                  PortInterfaceViewModel)).ToList();

                // Port interface parts only need to intersect the rectangle, while other parts
                // must lie fully inside it; the first query filtered them out, so none is added
                // twice.
                selectedParts.AddRange(Diagram.Panel.FindPartsIn<Part>(r, SearchFlags.Nodes | SearchFlags.Links,
                                                                       SearchInclusion.Intersects,
                                                                       SearchLayers.Nodes |
                                                                       SearchLayers.Links)
                                              .Where(x => x.Data is
                                                           PortInterfaceViewModel));

                // Search for ports which are completely inside the selection rect.
                var selectedPorts = Diagram.Panel.FindElementsIn<FrameworkElement>(r,
                                                                                           x =>
                                                                                               x as
                                                                                               FrameworkElement,
                                                                                           x =>
                                                                                               x is not null &&
                                                                                               x is
                                                                                                   System.Windows.Shapes.
                                                                                                   Rectangle,
                                                                                           SearchLayers.Nodes |
                                                                                           SearchLayers.Links |
                                                                                           SearchLayers.Temporary);

                // Exclude ports of parts selected.
                var dict = selectedParts.Select(x => x.Data).ToLookup(x => x, x => x);

                // Select parts which are completely inside selection rectangle.
                Diagram.Select(selectedParts);

                // Each Rectangle shape that was found is a candidate, and it is kept only when its
                // DataContext is a port view model.
                foreach (var portOrNode in selectedPorts)
                {
                    // A port is skipped when its owner's data is among the selected parts, so
                    // dragging around a whole component selects the component but not its ports;
                    // the SelectedPorts check stops two shapes that share one view model from
                    // adding it twice.
                    if (portOrNode.DataContext is AssemblyPortPrototypeViewModelInComponentDiagram
                            portViewModel &&
                        !dict.Contains(portViewModel.ParentViewModel) &&
                        !portSupportingDiagram.SelectedPorts.Contains(portViewModel))
                    {
                        // The flag and the list are set together, the same way the click tool
                        // tracks ports.
                        portViewModel.IsSelected = true;
                        portSupportingDiagram.SelectedPorts.Add(portViewModel);
                    }
                }
            }
        }
    }
}
