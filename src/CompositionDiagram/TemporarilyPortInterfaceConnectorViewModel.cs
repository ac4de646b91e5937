using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using System.Windows;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Represents the connection between the <see cref="SwComponentTypeViewModel"/> and the <see cref="TemporarilyPortInterfaceViewModel"/>.
    /// </summary>
    internal class TemporarilyPortInterfaceConnectorViewModel : DiagramElementConnectorViewModel, ITemporarilyElement
    {
        /// <summary>
        /// Dash pattern for StrokeDashArray. It is set only in InitializeStandardValues and has no
        /// setter, so it stays fixed for the life of the instance.
        /// </summary>
        private DoubleCollection doubleCollection;
        private SolidColorBrush fillColor;
        private int thickness;

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporarilyPortInterfaceConnectorViewModel"/> class.
        /// </summary>
        /// <param name="temporarilyPortInterfaceViewModel">The <see cref="TemporarilyPortInterfaceViewModel"/> of the connection.</param>
        /// <param name="swComponentTypeViewModel">The <see cref="SwComponentTypeViewModel"/> of the connection.</param>
        /// <param name="graphicalPortPrototypeViewModel">The <see cref="IGraphicalPortPrototypeViewModel"/> of the connection.</param>
        /// <param name="model">The <see cref="CompositionDiagramModel"/> to which the connection belongs.</param>
        public TemporarilyPortInterfaceConnectorViewModel(TemporarilyPortInterfaceViewModel temporarilyPortInterfaceViewModel, SwComponentPrototypeViewModel swComponentTypeViewModel, IGraphicalPortPrototypeViewModel graphicalPortPrototypeViewModel, CompositionDiagramModel model)
            : base(temporarilyPortInterfaceViewModel.SdId, temporarilyPortInterfaceViewModel.SdId, swComponentTypeViewModel.SdId, graphicalPortPrototypeViewModel.SdId, model)
        {
            // The base call passes the temporary interface's SdId in the first two positions. The
            // component's SdId and the port's SdId fill the other two.
            InitializeStandardValues();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TemporarilyPortInterfaceConnectorViewModel"/> class.
        /// </summary>
        /// <param name="temporarilyPortInterfaceViewModel">The <see cref="TemporarilyPortInterfaceViewModel"/> of the connection.</param>
        /// <param name="graphicalPortPrototypeViewModel">The <see cref="IGraphicalPortPrototypeViewModel"/> of the connection.</param>
        /// <param name="model">The <see cref="CompositionDiagramModel"/> to which the connection belongs.</param>
        public TemporarilyPortInterfaceConnectorViewModel(TemporarilyPortInterfaceViewModel temporarilyPortInterfaceViewModel, IGraphicalPortPrototypeViewModel graphicalPortPrototypeViewModel, CompositionDiagramModel model)
            : base(temporarilyPortInterfaceViewModel.SdId, temporarilyPortInterfaceViewModel.SdId, graphicalPortPrototypeViewModel.SdId, graphicalPortPrototypeViewModel.SdId, model)
        {
            // Unlike the other constructor, the port's SdId fills both the third and fourth base
            // positions, so no component takes part in this connection.
            InitializeStandardValues();
        }

        #endregion constructors

        /// <summary>
        /// Gets the <see cref="Northwoods.GoXam.LinkAdjusting"/> of this connection.
        /// </summary>
        public Northwoods.GoXam.LinkAdjusting Adjusting => Northwoods.GoXam.LinkAdjusting.None;

        /// <summary>
        /// Gets the description of this connection.
        /// </summary>
        public string Description => Resource.PortInterfaceConnectionTooltip;

        /// <summary>
        /// Gets or sets the fill color of the connection.
        /// </summary>
        public SolidColorBrush FillColor
        {
            get
            {
                return fillColor;
            }

            set
            {
                // The old value is kept so the change notification carries both values. It is
                // raised even when the new brush equals the old one.
                var oldValue = fillColor;
                fillColor = value;
                RaisePropertyChanged(nameof(FillColor), oldValue, value);
            }
        }

        /// <summary>
        /// Gets the incompatible error message.
        /// </summary>
        public override string IncompatibleErrorMessage => string.Empty;

        /// <summary>
        /// Gets or sets the <see cref="System.Windows.Visibility"/> of the incompatible symbol. 
        /// Not used in this context; always hidden.
        /// </summary>
        public override Visibility IncompatibleSymbolVisibility
        {
            get
            {
                // Always Hidden, whatever was last assigned.
                return Visibility.Hidden;
            }

            // Assignments are discarded, so a binding that writes this property changes nothing.
            set
            {
                // not used in this context, always hidden
            }
        }

        /// <summary>
        /// Gets the link routing kind.
        /// </summary>
        public Northwoods.GoXam.LinkRouting LinkRoutingKind => Northwoods.GoXam.LinkRouting.Normal;

        /// <summary>
        /// Gets a value indicating whether this connection is reshapable.
        /// </summary>
        public bool Reshapable => false;

        /// <summary>
        /// Gets the stroke dash array of the connection.
        /// </summary>
        public override DoubleCollection StrokeDashArray => doubleCollection;

        /// <summary>
        /// Gets or sets the thickness of the connection.
        /// </summary>
        public int Thickness
        {
            get
            {
                return thickness;
            }

            set
            {
                // Same pattern as FillColor: the notification carries the old and new thickness
                // and is raised even if the value is unchanged.
                var oldValue = thickness;
                thickness = value;
                RaisePropertyChanged(nameof(Thickness), oldValue, value);
            }
        }

        private void InitializeStandardValues()
        {
            // The fields are written directly, not through the properties, so no change
            // notifications fire during construction.
            thickness = 1;
            fillColor = Brushes.Black;

            // WPF dash lengths are multiples of the stroke thickness. At thickness 1 this gives
            // 2-unit dashes and 4-unit gaps; at thickness 2, 4-unit dashes and 8-unit gaps.
            doubleCollection = new DoubleCollection { 2, 4 };
        }

        public bool IsTemporarilyElement => true;
    }
}
