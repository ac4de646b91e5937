using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Interaction logic for AsyncSoftwareArchitectureUserControl.xaml
    /// </summary>
    internal partial class AsyncSoftwareArchitectureUserControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AsyncSoftwareArchitectureUserControl"/> class.
        /// </summary>
        public AsyncSoftwareArchitectureUserControl()
        {
            // Loads the XAML markup; named elements from the markup are null until this call
            // returns.
            this.InitializeComponent();
        }
    }
}
