/*
 * Relinking tool that, on each mouse move after the base handling, shows a hand cursor when any
 * port is near the pointer and a no-entry cursor otherwise.
 */
using Northwoods.Go;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramTools
{
    class CompositionDiagramToolRelinking : GoToolRelinking
    {
        internal CompositionDiagramToolRelinking(GoView view) : base(view)
        {
        }

        public override void DoMouseMove() 
        {
            // use base method for any default behavior
            base.DoMouseMove();

            if (this.View != null)
            {
                // No compatibility check is made here; any nearby port counts.
                IGoPort mousePort = this.PickNearestPort(LastInput.DocPoint);
                if (mousePort != null)
                {
                    this.View.Cursor = Cursors.Hand;
                }
                else
                {
                    this.View.Cursor = Cursors.No;
                }
            }
        }

    }
}
