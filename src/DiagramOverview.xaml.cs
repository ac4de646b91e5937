namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System.Windows.Controls;

    using Northwoods.GoXam;

    /// <summary>
    /// The Diagram Overview.
    /// </summary>
    internal partial class DiagramOverview : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramOverview"/> class.
        /// </summary>
        public DiagramOverview()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Attaches the diagram to overview.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        public void AttacheDiagramToOverview(Diagram diagram)
        {
            // When the overview element is not set, the call does nothing and the diagram is left
            // unobserved.
            if (this.diagramOverview != null)
            {
                this.diagramOverview.Observed = diagram;
            }
        }

        /// <summary>
        /// Resets attachment of the diagram to overview.
        /// </summary>
        public void ResetAttacheDiagramFromOverview()
        {
            if (this.diagramOverview != null)
            {
                // Clearing Observed stops the overview from following any diagram; a missing
                // overview element makes this a no-op too.
                this.diagramOverview.Observed = null;
            }
        }
    }
}
