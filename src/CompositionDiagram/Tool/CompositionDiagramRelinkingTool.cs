using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// Tool for relinking of nodes.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once RedundantExtendsListEntry
    internal class CompositionDiagramRelinkingTool : RelinkingTool
    {
        /// <summary>
        /// Every node and port pair is rejected, whatever its arguments, so no dragged link end is
        /// accepted on any target.
        /// </summary>
        public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            return false;
        }
    }
}
