using System.Windows.Input;
using Northwoods.GoXam.Tool;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool
{
    /// <summary>
    /// Tool for panning of diagram.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal class CompositionDiagramPanningTool : PanningTool
    {
        /// <summary>
        /// Panning starts only while the middle mouse button is held; base start conditions are
        /// never consulted.
        /// </summary>
        public override bool CanStart()
        {
            return Mouse.MiddleButton == MouseButtonState.Pressed;
        }
    }
}
