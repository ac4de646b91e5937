/*
 * Extends the diagram tool manager so that a left drag on an assembly port hands the gesture to a
 * DiagramPortMovingTool. A mouse-down records the picked object and raises a drag flag. The next
 * mouse move checks the selection and swaps tools, and mouse-up clears the flag. Rename starts
 * in-place label editing for interfaces and interface elements, and leaves all other objects to
 * the base.
 */
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramTools
{
    /// <summary>
    /// This is the default tool manger for component diagrams.
    /// </summary>
    internal class ComponentDiagramToolManager : DiagramToolManager
    {
        /// <summary>
        /// Set by a left press without Control on an assembly port. While true, DoMouseMove skips
        /// the base handler. It is cleared on the tool switch or on mouse-up.
        /// </summary>
        private bool dragPort;
        /// <summary>
        /// Object under the first input point of the latest left press, read by DoMouseMove as the
        /// port to move.
        /// </summary>
        private GoObject pickObject;

        internal ComponentDiagramToolManager(ComponentDiagramView view)
            : base(view) { }

        public override void DoMouseDown()
        {
            if (this.LastInput.MouseEventArgs.Button == MouseButtons.Left)
            {
                this.pickObject = this.View.PickObject(true, false, this.FirstInput.DocPoint, true);

                AssemblyPortInComponentDiagram diagramPort;
                if ((diagramPort = this.pickObject as AssemblyPortInComponentDiagram) != null)
                {
                    // A Control press only gets base handling, so no port drag starts.
                    if (!this.LastInput.Control)
                    {
                        //always call DoMouseDown() before starting to drag the component port because 
                        //the mouse is captured now. Without releasing the mouse capture the selection of the 
                        //diagram would change after moving the port. This behaviour is wrong.
                        base.DoMouseDown();

                        this.dragPort = true;
                    }
                    else
                        base.DoMouseDown();
                }
                else
                {
                    base.DoMouseDown();
                }
            }
            else
                base.DoMouseDown();
        }

        public override void DoMouseMove()
        {
            if (this.dragPort)
            {
                AssemblyPortInComponentDiagram diagramPort = pickObject as AssemblyPortInComponentDiagram;
                if (diagramPort != null)
                {
                    // If the port lies outside the current selection, the selection is cleared so
                    // the old selection does not affect the check below.
                    if (!this.Selection.Contains(diagramPort))
                    {
                        this.Selection.Clear();
                    }

                    // check for allowed node selection
                    if (SelectionContainsOnlyAssemblyPortsWithSameParentComponent())
                    {
                        // If the check fails, dragPort stays true and every further move repeats
                        // it, never reaching the base handler until mouse-up.
                        this.dragPort = false;
                        this.View.Tool = new DiagramPortMovingTool((ComponentDiagramView)this.View, (AssemblyPortInDiagramBasics)this.pickObject);
                    }
                }
            }
            else
            {
                base.DoMouseMove();
            }
        }

        public override void DoMouseUp()
        {
            // Clearing here stops a press that never moved from leaving the next move in port-drag
            // mode.
            this.dragPort = false;

            base.DoMouseUp();
        }


        protected override void Rename()
        {
            // With no primary selection, nothing is renamed, not even through the base.
            if (this.Selection != null && this.Selection.Primary != null)
            {
                if (this.Selection.Primary is InterfaceInDiagramBasics)
                {
                    // A null label means nothing happens; there is no fallback to the base rename.
                    if (((InterfaceInDiagramBasics)this.Selection.Primary).Label != null)
                    {
                        ((GoObject)((InterfaceInDiagramBasics)this.Selection.Primary).Label).DoBeginEdit(this.View);
                    }
                }
                else if (this.Selection.Primary is InterfaceElementInDiagramBasics)
                {
                    if (((InterfaceElementInDiagramBasics)this.Selection.Primary).Label != null)
                    {
                        ((GoObject)((InterfaceElementInDiagramBasics)this.Selection.Primary).Label).DoBeginEdit(this.View);
                    }
                }
                else
                {
                    base.Rename();
                }
            }
        }
    }
}
