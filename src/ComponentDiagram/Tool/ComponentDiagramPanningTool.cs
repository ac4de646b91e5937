#region

using System.Windows.Input;
using Northwoods.GoXam.Tool;

#endregion

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool
{
    /// <summary>
    ///   Custom <see cref="PanningTool" /> for the <see cref="ComponentDiagram" />.
    /// </summary>
    internal class ComponentDiagramPanningTool : PanningTool
    {
        public override bool CanStart()
        {
            return Mouse.MiddleButton == MouseButtonState.Pressed;
        }
    }
}
