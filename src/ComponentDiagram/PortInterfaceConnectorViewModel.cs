using System.Linq;

using System.Windows;
using System.Windows.Media;

using Northwoods.GoXam;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Class for modeling the appearance of a connector from a data
    /// element to a port of a component
    /// </summary>
    internal class PortInterfaceConnectorViewModel : DiagramElementConnectorViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set only in InitializeStandardValues, and StrokeDashArray has no setter, so every
        /// connector of this type shares the same dash pattern.
        /// </summary>
        private DoubleCollection doubleCollection;

        private SolidColorBrush fillColor;

        private int thickness;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of PortInterfaceConnectorViewModel class
        /// </summary>
        /// <param name="portInterfaceViewModel">view model of the data element</param>
        /// <param name="swComponentTypeViewModel">view model of the component</param>
        /// <param name="assemblyPortPrototypeViewModel">view model of the port of the (composite) component
        /// to which the data element is connected</param>
        /// <param name="model">data model</param>
        public PortInterfaceConnectorViewModel(
            PortInterfaceViewModel portInterfaceViewModel,
            ISwComponentTypeViewModel swComponentTypeViewModel,
            AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel,
            IAbstractDiagramModel model)
            : base(
                portInterfaceViewModel.SdId,
                portInterfaceViewModel.SdId,
                swComponentTypeViewModel.SdId,
                assemblyPortPrototypeViewModel.SdId,
                model)
        {
            // Initialize standard values.
            this.InitializeStandardValues();
        }

        /// <summary>
        /// Gets the adjusting of the connector.
        /// </summary>
        public LinkAdjusting Adjusting
        {
            get
            {
                // Fixed value with no setter, like Description, LinkRoutingKind and Reshapable, so
                // this connector kind never changes these settings.
                return LinkAdjusting.None;
            }
        }

        /// <summary>
        /// Gets the description of the connector.
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the color of the connector.
        /// </summary>
        public SolidColorBrush FillColor
        {
            get
            {
                return this.fillColor;
            }
            set
            {
                SolidColorBrush oldValue = this.fillColor;
                // The notification is raised even when the new brush equals the old one.
                this.fillColor = value;

                // Raise notification event.
                this.RaisePropertyChanged("FillColor", oldValue, value);
            }
        }

        /// <summary>
        /// Gets an error messag to display if element is not compatible to the
        /// data model.
        /// </summary>
        public override string IncompatibleErrorMessage
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the Incompatible symbol
        /// </summary>
        public override Visibility IncompatibleSymbolVisibility
        {
            get
            {
                return Visibility.Hidden;
            }
            set
            {
                // Setter has to be overridden but property doesn't change.
            }
        }

        /// <summary>
        /// Gets the link routing branch style of the connector.
        /// </summary>
        public LinkRouting LinkRoutingKind
        {
            get
            {
                return LinkRouting.Normal;
            }
        }

        /// <summary>
        /// Gets a value whether the connector has reshape behavior.
        /// </summary>
        public bool Reshapable
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Gets the array of the line strokes to draw.
        /// </summary>
        public override DoubleCollection StrokeDashArray
        {
            get
            {
                return this.doubleCollection;
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the connector.
        /// </summary>
        public int Thickness
        {
            get
            {
                return this.thickness;
            }
            set
            {
                int oldValue = this.thickness;
                // The notification is raised even when the value is unchanged. Any int is
                // accepted, including zero or negative values.
                this.thickness = value;

                // Raise notification event.
                this.RaisePropertyChanged("Thickness", oldValue, value);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the standard values of the object.
        /// </summary>
        private void InitializeStandardValues()
        {
            // Backing fields are written directly, so construction raises no property-change
            // notifications.
            this.thickness = 1;
            this.fillColor = Brushes.Black;
            // WPF scales dash and gap lengths by the stroke thickness. With thickness 1 this draws
            // 2-unit dashes with 4-unit gaps; with Thickness 3 the same pattern becomes 6 and 12.
            this.doubleCollection = new DoubleCollection { 2, 4 };
        }

        #endregion
    }
}
