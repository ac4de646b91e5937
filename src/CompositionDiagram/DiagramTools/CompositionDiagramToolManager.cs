using System;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramTools
{
    /// <summary>
    /// ToolManager to activate the moving of a complete selection without layouting the connections instantaneously
    /// </summary>
    class CompositionDiagramToolManager : DiagramToolManager
    {
        internal CompositionDiagramToolManager(DiagramBaseView view)
            : base(view)
        {
        }

        /// <summary> Custom MouseDown implementation.
        /// 
        /// If the user presses left mouse button on a port and thereby also presses SHIFT,
        /// we interpret it as a Move-Port-Request. The tool is set to "PortMovingTool"
        /// and all subsequent mouse-actions let the ports move instantaneously (without connections
        /// being moved).
        /// 
        /// </summary>
        public override void DoMouseDown()
        {
            // Set only when the port moving tool takes over; otherwise the press goes to the base
            // manager.
            bool shiftDrag = false;

            // Try to find port under mouse pointer. If we found one we start the port move
            // process.
            if (LastInput != null && LastInput.MouseEventArgs != null && LastInput.MouseEventArgs.Button == MouseButtons.Left
                && FirstInput != null && FirstInput.Shift)
            {
                // The port is picked at the press position (FirstInput), not at the current
                // pointer position.
                DiagramBasePort gop = View.PickObject(true, false, FirstInput.DocPoint, false) as DiagramBasePort;
                if (gop != null)
                {
                    if (!Selection.Contains(gop))
                    {   // when dragging on an unselected port, unselect the others
                        // Pressing on an unselected port drops the rest of the selection, so ports
                        // chosen earlier are not moved along.
                        Selection.Clear();
                    }
                    // Port moving starts only when the selection holds just assembly ports sharing
                    // a parent component, or just delegation ports. Anything else gets the normal
                    // base behaviour.
                    if (SelectionContainsOnlyAssemblyPortsWithSameParentComponent() || SelectionContainsOnlyDelegationPorts())
                    {
                        View.Tool = new DiagramPortMovingTool(View as CompositionDiagramView, gop);
                        shiftDrag = true;
                    }
                }
            }

            if (!shiftDrag)
            {
                // else do base-behaviour                
                base.DoMouseDown();
            }
        }
    }
}
