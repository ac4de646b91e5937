using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// The ClickSelectingTool is a Tool that handles single- and ctrl-clicks in order to select Parts.
    /// </summary>
    internal class CompositionDiagramClickSelectingTool : ClickSelectingTool
    {
        /// <summary>
        /// Finds the topmost Part at the specified point. In this method only normal nodes will returned and the port nodes.
        /// </summary>
        /// <param name="p">
        /// The point used by the method to determine what elements exist under the point that is specified.
        /// </param>
        /// <param name="selectable">
        /// true if the result should be possible to select; otherwise, false.
        /// </param>
        /// <returns>
        /// The Part at the specified point, or null if there is no part.
        /// </returns>
        protected override Part FindPartAt(Point p, bool selectable)
        {
            // first try to find a regular part
            var visual = Diagram.Panel.FindElementAt<Visual>(p, x => x, x => true, SearchLayers.Nodes);            
            // This node is only used when the hit test found a visual.
            var aPart = Part.FindAncestor<Node>(visual);

            if (visual != null)
            {
                // A non-null port id means the hit landed on a port element of the node.
                var portId = Northwoods.GoXam.Node.GetPortId(visual);
                // A hit on a port of a SwComponentPrototypeViewModel node yields no part, so the
                // component is not picked when its port is clicked. A hit anywhere else on a node
                // yields the node.
                return aPart.Data is SwComponentPrototypeViewModel && portId != null ? null : aPart;
            }

            // Reached only when nothing in the node layer is under the point, for example over a
            // link or empty space.
            return base.FindPartAt(p, selectable);
        }

        /// <summary>
        /// en/standardmouseselect event
        /// </summary>
        protected override void StandardMouseSelect()
        {
            // Only a PortSupportingDiagram is handled. For any other diagram this method selects
            // nothing and does not call the base.
            var diagram = Diagram as PortSupportingDiagram;

            if (diagram != null)
            {
                //STRG-Taste gedrückt
                if (IsControlKeyDown())
                {
                    // A working copy of the selection. Diagram.Select(newList) replaces the whole
                    // part selection with it, which is how the Ctrl branch adds or removes a
                    // single part.
                    var newList = Diagram.SelectedParts.ToList();
                    //finde Position des Mouse-klicks
                    var findPosition = Diagram.Panel.FindElementAt<Visual>(Diagram.LastMousePointInModel, x => x, x => true, SearchLayers.Nodes | SearchLayers.Links);

                    //wenn position gefunden
                    if (findPosition != null)
                    {
                        //finde die Node anhand der Position
                        var actualNode = Part.FindAncestor<Node>(findPosition);
                        //finde den Link anhand der Position
                        var actualLink = Part.FindAncestor<Link>(findPosition);
                        //finde die Port-ID anhand der Position
                        var portId = Northwoods.GoXam.Node.GetPortId(findPosition);

                        //wenn Port-ID gefunden
                        if (portId != null)
                        {
                            // handle clicks on delegation port types
                            var delegationViewModel = actualNode.Data as DelegationPortPrototypeViewModel;
                            // Assembly ports are tracked apart from parts, through the IsSelected
                            // flag and diagram.SelectedPorts. Both are updated together below. A
                            // port that is neither an assembly nor a delegation port changes
                            // nothing.
                            var assemblyPortViewModel = actualNode.FindPort(portId, false).DataContext as AssemblyPortPrototypeViewModel;

                            //wenn ein assemblyport gefunden
                            //  dann: auswählen/abwählen eines assemblyports
                            if (assemblyPortViewModel != null)
                            {
                                // With Ctrl held, a click toggles the port without touching other
                                // ports or selected parts.
                                if (!assemblyPortViewModel.IsSelected)
                                {
                                    assemblyPortViewModel.IsSelected = true;
                                    diagram.SelectedPorts.Add(assemblyPortViewModel);
                                }
                                else
                                {
                                    assemblyPortViewModel.IsSelected = false;
                                    diagram.SelectedPorts.Remove(assemblyPortViewModel);
                                }
                            }
                            //wenn ein delegationsport gefunden
                            //  dann: auswählen/abwählen eines delegationsports (node)
                            else if (delegationViewModel != null)
                            {
                                // A delegation port is selected as its whole node, so it is
                                // toggled in the part selection.
                                if(!newList.Contains(actualNode))
                                {
                                    newList.Add(actualNode);
                                    Diagram.Select(newList);
                                }
                                else
                                {
                                    if (newList.Contains(actualNode))
                                    {
                                        newList.Remove(actualNode);
                                        Diagram.Select(newList);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Nodes are checked before links, so a hit inside both toggles only
                            // the node.
                            if (actualNode != null && !newList.Contains(actualNode))
                            {
                                newList.Add(actualNode);
                                Diagram.Select(newList);
                            }                            
                            else if (actualNode != null && newList.Contains(actualNode))
                            {
                                newList.Remove(actualNode);
                                Diagram.Select(newList);
                            }
                            else if (actualLink != null && !Diagram.SelectedParts.Contains(actualLink))
                            {
                                newList.Add(actualLink);
                                Diagram.Select(newList);
                            }
                            else if(actualLink != null && Diagram.SelectedParts.Contains(actualLink))
                            {
                                newList.Remove(actualLink);
                                Diagram.Select(newList);
                            }
                        }
                    }
                }
                //STRG-Taste nicht gedrückt
                else
                {
                    // Without Ctrl, a hit on something not yet selected replaces both the part and
                    // the port selection with that one item.
                    var findPosition = Diagram.Panel.FindElementAt<Visual>(Diagram.LastMousePointInModel, x => x, x => true, SearchLayers.Nodes | SearchLayers.Links);

                    //Wenn Position gefunden
                    if (findPosition != null)
                    {
                        var actualNode = Part.FindAncestor<Node>(findPosition);
                        var actualLink = Part.FindAncestor<Link>(findPosition);
                        var portId = Northwoods.GoXam.Node.GetPortId(findPosition);

                        //wenn Port-ID gefunden
                        if (portId != null)
                        {
                            var delegationViewModel = actualNode.Data as DelegationPortPrototypeViewModel;
                            var assemblyPortViewModel = actualNode.FindPort(portId, false).DataContext as AssemblyPortPrototypeViewModel;

                            //wenn ein assemblyport gefunden
                            //  dann: auswählen eines assemblyports
                            if (assemblyPortViewModel != null)
                            {
                                // Clicking an assembly port that is already selected leaves every
                                // selection as it is, including other selected ports.
                                if (!assemblyPortViewModel.IsSelected)
                                {
                                    // Both selections are cleared first so that this port ends up
                                    // as the only selected item.
                                    diagram.ClearSelection();
                                    diagram.RemovePortSelection();
                                    assemblyPortViewModel.IsSelected = true;
                                    diagram.SelectedPorts.Add(assemblyPortViewModel);
                                }
                            }
                            //wenn ein delegationsport gefunden 
                            //  dann: wenn nicht selected, dann auswählen
                            else if (delegationViewModel != null)
                            {
                                // Clicking an already selected delegation node keeps the current
                                // multi-selection.
                                if (!actualNode.IsSelected)
                                {
                                    diagram.RemovePortSelection();
                                    diagram.ClearSelection();
                                    Diagram.Select(actualNode);
                                }
                            }
                        }
                        else
                        {
                            //wenn ein Node gefunden
                            //  dann: falls nicht selected, dann auswählen
                            if (actualNode != null && !actualNode.IsSelected)
                            {
                                // Port selection is cleared too, because it is kept separately
                                // from the part selection.
                                diagram.RemovePortSelection();
                                diagram.ClearSelection();
                                Diagram.Select(actualNode);
                            }                            
                            //wenn ein Link gefunden
                            //  dann: falls nicht selected, dann auswählen
                            else if (actualLink != null && !actualLink.IsSelected)
                            {                                
                                //wenn eine Linkverbindung nicht selected ist, dann nur diese Verbindung auswählen
                                diagram.RemovePortSelection();
                                // The link becomes the only selected item; selected ports are
                                // dropped as well.
                                diagram.ClearSelection();
                                Diagram.Select(actualLink);
                            }
                            else if(actualNode == null && actualLink == null)
                            {
                                // The hit found neither a node nor a link, so both selections are
                                // cleared.
                                diagram.RemovePortSelection();
                                diagram.ClearSelection();
                            }                           
                        }
                    }
                    else
                    {
                        // A click on empty space clears both the part and the port selection.
                        diagram.RemovePortSelection();
                        diagram.ClearSelection();
                    }                    
                }
            }
        }
    }
}
