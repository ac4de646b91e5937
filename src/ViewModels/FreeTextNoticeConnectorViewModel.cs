namespace torneTec.SystemDesk.Components.DiagramManager.ViewModels
{
    using System.Windows;
    using System.Windows.Media;
    using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using Northwoods.GoXam;
    
    /// <summary>
    ///     FreeTextNoticeConnectorViewModel
    /// </summary>
    internal sealed class FreeTextNoticeConnectorViewModel : DiagramElementConnectorViewModel
    {
        private DoubleCollection doubleCollection;

        private SolidColorBrush fillColor;

        private int thickness;
        
        
        /// <summary>
        ///     Initializes a new instance of the <see cref="FreeTextNoticeConnectorViewModel" /> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">The FreeTextNoticeViewModel.</param>
        /// <param name="delegationPortPrototypeViewModel">The delegationPortPrototypeViewModel.</param>
        /// <param name="model">The model.</param>
        public FreeTextNoticeConnectorViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel, DelegationPortPrototypeViewModel delegationPortPrototypeViewModel, IAbstractDiagramModel model)
            : base(freeTextNoticeViewModel.SdId, freeTextNoticeViewModel.SdId, delegationPortPrototypeViewModel.SdId, delegationPortPrototypeViewModel.SdId, model)
        {
            // The notice's SdId fills both of the first two base arguments.
            // FreeTextNoticeViewModel.IsVisible finds its links by comparing From and FromPort, or
            // To and ToPort, against that one id.
            this.InitializeStandardValues();
        }
        
        /// <summary>
        ///     Initializes a new instance of the <see cref="FreeTextNoticeConnectorViewModel" /> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">The FreeTextNoticeViewModel.</param>
        /// <param name="swComponentPrototypeViewModel">The swComponentPrototypeViewModel.</param>
        /// <param name="model">The model.</param>
        public FreeTextNoticeConnectorViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel, SwComponentPrototypeViewModel swComponentPrototypeViewModel, CompositionDiagramModel model)
            : base(freeTextNoticeViewModel.SdId, freeTextNoticeViewModel.SdId, swComponentPrototypeViewModel.SdId, swComponentPrototypeViewModel.SdId, model)
        {
            this.InitializeStandardValues();
        }
        
        /// <summary>
        ///     Initializes a new instance of the <see cref="FreeTextNoticeConnectorViewModel" /> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">The FreeTextNoticeViewModel.</param>
        /// <param name="portInterfaceViewModel">The portInterfaceViewModel.</param>
        /// <param name="model">The model.</param>
        public FreeTextNoticeConnectorViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel, PortInterfaceViewModel portInterfaceViewModel, ComponentDiagramModel model)
            : base(freeTextNoticeViewModel.SdId, freeTextNoticeViewModel.SdId, portInterfaceViewModel.SdId, portInterfaceViewModel.SdId, model)
        {
            this.InitializeStandardValues();
        }
        
        /// <summary>
        ///     Initializes a new instance of the <see cref="FreeTextNoticeConnectorViewModel" /> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">The FreeTextNoticeViewModel.</param>
        /// <param name="swComponentTypeViewModel">The swComponentTypeViewModel.</param>
        /// <param name="model">The model.</param>
        public FreeTextNoticeConnectorViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel, SwComponentTypeViewModel swComponentTypeViewModel, ComponentDiagramModel model)
            : base(freeTextNoticeViewModel.SdId, freeTextNoticeViewModel.SdId, swComponentTypeViewModel.SdId, swComponentTypeViewModel.SdId, model)
        {
            this.InitializeStandardValues();
        }
        
        /// <summary>
        ///     Initializes a new instance of the <see cref="FreeTextNoticeConnectorViewModel" /> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">The FreeTextNoticeViewModel.</param>
        /// <param name="swComponentPrototypeViewModel">The swComponentPrototypeViewModel.</param>
        /// <param name="assemblyPortPrototypeViewModel">The assemblyPortPrototypeViewModel.</param>
        /// <param name="model">The model.</param>
        public FreeTextNoticeConnectorViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel, SwComponentPrototypeViewModel swComponentPrototypeViewModel, AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, CompositionDiagramModel model)
            : base(freeTextNoticeViewModel.SdId, freeTextNoticeViewModel.SdId, swComponentPrototypeViewModel.SdId, assemblyPortPrototypeViewModel.SdId, model)
        {
            // Here the target end takes the component's SdId and the assembly port's SdId, so the
            // port can be resolved by ToPort. The other constructors repeat a single id.
            this.InitializeStandardValues();
        }
        
        /// <summary>
        ///     Initializes a new instance of the <see cref="FreeTextNoticeConnectorViewModel" /> class.
        /// </summary>
        /// <param name="freeTextNoticeViewModel">The FreeTextNoticeViewModel.</param>
        /// <param name="swComponentTypeViewModel">The swComponentTypeViewModel.</param>
        /// <param name="assemblyPortPrototypeViewModel">The assemblyPortPrototypeViewModel.</param>
        /// <param name="model">The model.</param>
        public FreeTextNoticeConnectorViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel, SwComponentTypeViewModel swComponentTypeViewModel, AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, ComponentDiagramModel model)
            : base(freeTextNoticeViewModel.SdId, freeTextNoticeViewModel.SdId, swComponentTypeViewModel.SdId, assemblyPortPrototypeViewModel.SdId, model)
        {
            this.InitializeStandardValues();
        }
        
        /// <summary>
        ///     Gets a value indicating whether to adjust.
        /// </summary>
        /// <value><c>true</c> if to adjust; otherwise, <c>false</c>.</value>
        public LinkAdjusting Adjusting
        {
            get { return LinkAdjusting.None; }
        }
        
        /// <summary>
        ///     Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return Resource.TextNoteConnectionCaption;
            }
        }
        
        /// <summary>
        ///     Gets or sets the color of the fill.
        /// </summary>
        /// <value>The color of the fill.</value>
        public SolidColorBrush FillColor
        {
            get
            {
                return this.fillColor;
            }

            set
            {
                SolidColorBrush oldValue = this.fillColor;
                this.fillColor = value;
                // The notification fires even when the new brush is the same object as the old
                // one.
                this.RaisePropertyChanged("FillColor", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets the incompatible error message.
        /// </summary>
        /// <value>The incompatible error message.</value>
        public override string IncompatibleErrorMessage
        {
            get
            {
                // This pairs with the collapsed symbol below: a notice connector reports no
                // incompatibility text.
                return string.Empty;
            }
        }

        /// <summary>
        ///     Gets or sets the incompatible symbol visibility.
        /// </summary>
        /// <value>The incompatible symbol visibility.</value>
        public override Visibility IncompatibleSymbolVisibility
        {
            get
            {
                return Visibility.Collapsed;
            }

            // Assignments are ignored, so this connector never shows the incompatibility symbol,
            // whatever the base logic sets.
            set
            {
            }
        }

        /// <summary>
        ///     Gets the link routing kind.
        /// </summary>
        /// <value>The link routing kind.</value>
        public LinkRouting LinkRoutingKind
        {
            get { return LinkRouting.Normal; }
        }

        /// <summary>
        ///     Gets a value indicating whether reshapable.
        /// </summary>
        /// <value><c>true</c> if reshapable; otherwise, <c>false</c>.</value>
        public bool Reshapable
        {
            // Together with Normal routing and no adjusting, the user cannot drag this link's
            // route into a custom shape.
            get { return false; }
        }

        /// <summary>
        ///     Gets the StrokeDashArray
        /// </summary>
        public override DoubleCollection StrokeDashArray
        {
            get { return this.doubleCollection; }
        }

        /// <summary>
        ///     Gets the target port prototype view model.
        /// </summary>
        /// <value>The target port prototype view model.</value>
        public IGraphicalPortPrototypeViewModel TargetPortPrototypeViewModel
        {
            get
            {
                // The model must implement IAbstractGoXamDiagramModel with these type arguments,
                // or the cast throws InvalidCastException. The to-end is preferred; the from-end
                // with FromPort is used only when the model finds no to-node.
                DiagramBaseNodeViewModel toNode = ((IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>)this.Model).GetToNodeForLink(this);
                DiagramBaseNodeViewModel fromNode = ((IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>)this.Model).GetFromNodeForLink(this);

                if (toNode != null)
                {
                    DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = toNode as DelegationPortPrototypeViewModel;
                    IGraphicalAssemlyPortPrototypeFindable result = toNode as IGraphicalAssemlyPortPrototypeFindable;

                    // A node that can look up assembly ports takes precedence over the
                    // delegation-port cast, and the port is found by ToPort. A node that is
                    // neither yields null.
                    if (result != null)
                    {
                        return result.FindGraphicalAssemblyPortPrototypeViewModel(this.ToPort);
                    }

                    return delegationPortPrototypeViewModel;
                }
                else
                {
                    DelegationPortPrototypeViewModel delegationPortPrototypeViewModel = fromNode as DelegationPortPrototypeViewModel;
                    IGraphicalAssemlyPortPrototypeFindable result = fromNode as IGraphicalAssemlyPortPrototypeFindable;

                    if (result != null)
                    {
                        return result.FindGraphicalAssemblyPortPrototypeViewModel(this.FromPort);
                    }

                    return delegationPortPrototypeViewModel;
                }
            }            
        }
        
        /// <summary>
        ///     Gets or sets the thichness.
        /// </summary>
        /// <value>The thichness.</value>
        public int Thickness
        {
            get
            {
                return this.thickness;
            }

            set
            {
                int oldValue = this.thickness;
                this.thickness = value;
                // The notification fires even when the thickness is unchanged.
                this.RaisePropertyChanged("Thickness", oldValue, value);
            }
        }
        
        /// <summary>
        /// Depending of the Visible property of the endpoints
        /// Determines whether the port prototype view model is visible.
        /// </summary>
        /// <returns></returns>
        public override bool AreBothPortPrototypeEndpointsVisible()
        {
            DiagramBaseNodeViewModel toNode = ((IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>)this.Model).GetToNodeForLink(this);
            DiagramBaseNodeViewModel fromNode = ((IAbstractGoXamDiagramModel<DiagramBaseNodeViewModel, DiagramElementConnectorViewModel>)this.Model).GetFromNodeForLink(this);
            // With no to-node, the from-node stands in for both ends, so a link with a single
            // resolvable end checks that end twice.
            toNode = toNode ?? fromNode;

            // When a port is resolved, it must be visible as well as both nodes. Otherwise only
            // the two nodes count.
            if (this.TargetPortPrototypeViewModel != null)
            {
                return this.TargetPortPrototypeViewModel.IsVisible == Visibility.Visible &&
                       toNode.IsVisible == Visibility.Visible &&
                       fromNode.IsVisible == Visibility.Visible;
            }

            return toNode.IsVisible == Visibility.Visible &&
                   fromNode.IsVisible == Visibility.Visible;
        }

        /// <summary>
        ///     Initializes the standard values.
        /// </summary>
        private void InitializeStandardValues()
        {
            // Fields are written directly, so no change notifications fire during construction.
            this.thickness = 1;

            this.fillColor = Brushes.Black;

            // WPF scales dash entries by the stroke thickness. With Thickness 1 this draws 2 units
            // of line, then 4 of gap; at thickness 2 it becomes 4 and 8.
            this.doubleCollection = new DoubleCollection { 2, 4 };
        }
    }
}
