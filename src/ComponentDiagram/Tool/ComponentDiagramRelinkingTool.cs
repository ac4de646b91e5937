/*
 * Turns off relinking of existing links in the component diagram: the tool never starts, and it
 * reports every proposed reconnection as invalid.
 */
#region

using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool
{
    /// <summary>
    ///   Custom <see cref="RelinkingTool" /> for the <see cref="ComponentDiagram" />.
    /// </summary>
    internal class ComponentDiagramRelinkingTool : RelinkingTool
    {
        public override bool CanStart()
        {
            return false;
        }

        public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode,
                                         FrameworkElement toport)
        {
            return false;
        }
    }
}
