using Northwoods.Go;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    class DiagramOverview : GoOverview
    {
        /// <summary>
        /// Creates an instance of a DiagramOverview.
        /// </summary>
        public static DiagramOverview CreateNew()
        {
            DiagramOverview p = new DiagramOverview();
            p.Init();
            return p;
        }

        /// <summary>
        /// Constructors must be inaccessible to the public;
        /// use CreateNew instead.
        /// </summary>
        private DiagramOverview()
            : base()
        {
        }

        /// <summary>
        /// PRIVATE METHODS
        /// </summary>
        private void Init()
        {
            // One-eighth scale: a document 800 units wide is drawn 100 wide.
            this.DocScale = 0.125f;
        }

        protected override void OnKeyDown(KeyEventArgs evt)
        {
            // F1 shows this window's help and never reaches the base handler; other keys keep the
            // default behavior.
            if (evt.KeyCode == Keys.F1)
            {
                DiagramManagerPart.ShowHelp((int)DiagramManagerPart.HelpTopics.DiagramOverviewWindow);
            }
            else
            {
                base.OnKeyDown(evt);
            }
        }
    }
}
