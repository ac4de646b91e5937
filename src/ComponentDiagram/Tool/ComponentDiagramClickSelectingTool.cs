/*
 * Decides what a click in the component diagram selects, treating ports as items that can be
 * selected apart from nodes and links. FindPartAt picks the part under the pointer but returns
 * none when the hit is a port on a software component node. StandardMouseSelect then updates two
 * selections together: the diagram's part selection, and the PortSupportingDiagram's SelectedPorts
 * list, whose view models also carry an IsSelected flag. A Control click toggles one port, node or
 * link and keeps everything else. A plain click replaces both selections with the clicked item, or
 * empties them when nothing is hit.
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
    ///   Custom <see cref="ClickSelectingTool" /> for the <see cref="ComponentDiagram" />.
    /// </summary>
    internal class ComponentDiagramClickSelectingTool : ClickSelectingTool
    {
        protected override Part FindPartAt(Point p, bool selectable)
        {
            // Hit-tests only the node layer and keeps the raw element, so a port element is not
            // collapsed into the node that holds it.
            var portOrLinkOrNode = Diagram.Panel.FindElementAt(p, x => x,
                                                               x => true, SearchLayers.Nodes);

            var node = Part.FindAncestor<Node>(portOrLinkOrNode);

            if (portOrLinkOrNode is not null)
            {
                var portId = Node.GetPortId(portOrLinkOrNode);

                // Returning null for a port on a software component node means no part is chosen
                // there, which leaves port selection to StandardMouseSelect.
                if (node.Data is SwComponentTypeViewModel && portId is not null)
                {
                    return null;
                }

                return node;
            }

            // Nothing was hit in the node layer, so the base lookup decides.
            return base.FindPartAt(p, selectable);
        }

        protected override void StandardMouseSelect()
        {
            // Only diagrams that keep a port selection are handled; on any other diagram a click
            // changes no selection at all.
            if (Diagram is PortSupportingDiagram portSupportingDiagram)
            {
                if (IsControlKeyDown())
                {
                    // Get selected parts to create a list with all parts which should be selected.
                    var selectedParts = Diagram.SelectedParts.ToList();

                    // Searches both nodes and links at the last mouse point, so a Control click on
                    // a link is found here as well.
                    var portOrLinkOrNode = Diagram.Panel.FindElementAt(Diagram.LastMousePointInModel, x => x,
                                                               x => true, SearchLayers.Nodes | SearchLayers.Links);

                    if (portOrLinkOrNode is not null)
                    {
                        var node = Part.FindAncestor<Node>(portOrLinkOrNode);
                        var link = Part.FindAncestor<Link>(portOrLinkOrNode);


                        // Test if a port is selected.
                        var portId = Node.GetPortId(portOrLinkOrNode);

                        // A port hit toggles only that port; the part selection is left exactly as
                        // it was.
                        if (portId != null)
                        {
                            // Toggle selection status and add/remove port from ViewModel selection.
                            if (node.FindPort(portId, false).DataContext is AssemblyPortPrototypeViewModelInComponentDiagram portViewModel)
                            {
                                // IsSelected and SelectedPorts are always changed together, so the
                                // flag and the list stay in step.
                                if (!portViewModel.IsSelected)
                                {
                                    portViewModel.IsSelected = true;
                                    portSupportingDiagram.SelectedPorts.Add(portViewModel);
                                }
                                else
                                {
                                    portViewModel.IsSelected = false;
                                    portSupportingDiagram.SelectedPorts.Remove(portViewModel);
                                }
                            }
                        }
                        else
                        {
                            // Toggle selection status of parts.
                            if (node is not null && !selectedParts.Contains(node))
                            {
                                selectedParts.Add(node);
                                // Select gets the whole list, so the new selection is the previous
                                // one plus this node; in the branches below it is the previous one
                                // minus the item.
                                Diagram.Select(selectedParts);
                            }
                            else if (node is not null && selectedParts.Contains(node))
                            {
                                selectedParts.Remove(node);
                                Diagram.Select(selectedParts);
                            }
                            else if (link is not null && !Diagram.SelectedParts.Contains(link))
                            {
                                // The link cases are reached only when the hit has no Node
                                // ancestor, because the node checks come first.
                                selectedParts.Add(link);
                                Diagram.Select(selectedParts);
                            }
                            else if (link is not null && Diagram.SelectedParts.Contains(link))
                            {
                                selectedParts.Remove(link);
                                Diagram.Select(selectedParts);
                            }
                        }
                    }
                }
                else
                {
                    // Remove all previously selected parts and ports and select the new part.
                    var portOrLinkOrNode = Diagram.Panel.FindElementAt(Diagram.LastMousePointInModel, x => x,
                                                               x => true, SearchLayers.Nodes | SearchLayers.Links);

                    if (portOrLinkOrNode is not null)
                    {
                        var node = Part.FindAncestor<Node>(portOrLinkOrNode);
                        var link = Part.FindAncestor<Link>(portOrLinkOrNode);

                        // Test if a port is selected.
                        var portId = Node.GetPortId(portOrLinkOrNode);
                        // Clicking a port that is already selected changes nothing, so a selection
                        // of several ports survives a plain click on one of them.
                        if (portId != null)
                        {
                            if (node.FindPort(portId, false).DataContext is AssemblyPortPrototypeViewModelInComponentDiagram portViewModel
                                && !portViewModel.IsSelected)
                            {
                                portSupportingDiagram.ClearSelection();

                                portSupportingDiagram.RemovePortSelection();

                                portViewModel.IsSelected = true;

                                portSupportingDiagram.SelectedPorts.Add(portViewModel);
                            }
                        }
                        else
                        {
                            // A node or link that is already selected is left alone, which keeps
                            // the current multi-selection instead of narrowing it to the clicked
                            // item.
                            if (node != null && !node.IsSelected)
                            {
                                portSupportingDiagram.RemovePortSelection();

                                portSupportingDiagram.ClearSelection();

                                Diagram.Select(node);
                            }
                            else if (link != null && !link.IsSelected)
                            {
                                portSupportingDiagram.RemovePortSelection();

                                portSupportingDiagram.ClearSelection();

                                Diagram.Select(link);
                            }
                            else if (node == null && link == null)
                            {
                                // An element was hit but belongs to no node or link, so both the
                                // part selection and the port selection are emptied.
                                portSupportingDiagram.RemovePortSelection();

                                portSupportingDiagram.ClearSelection();
                            }
                        }
                    }
                    else
                    {
                        // A click on empty space clears both the parts and the ports.
                        portSupportingDiagram.RemovePortSelection();

                        portSupportingDiagram.ClearSelection();
                    }
                }
            }
        }
    }
}
