using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using IIdentifiable = torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable;
using Resource = torneTec.SystemDesk.Components.DiagramManager.Properties.Resource;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    internal class AssemblyPortPrototypeViewModelInComponentDiagram : INotifyPropertyChanged, Northwoods.GoXam.Model.IChangeDataValue, IDeleteable, IRenameable,
        IPortInterfaceAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IValidateable, IPrimarilyTextOwner, IStyleApplieable, ICopyable, ILocateable,
        IGraphicalPropertyEditable, IGraphicalAssemblyPortPrototypeViewModel, IGraphicalPortPrototypeViewModel, IHideable, IContainsSdId, IPushableToSide,
        IDomainModelEntitySupportable, ICleanup, IRemotePositionConfiguratable, IRemoteFontFamilyConfiguratable, IRemoteNameConfiguratable,
        IRemoteFontSizeConfiguratable, IRemoteVisibleStateConfiguratable, IRemoteForegroundColorConfiguratable, IRemoteNameVisibleStateConfiguratable,
        IRemoteRelativeOneDimensionalPositionConfiguratable, IDependingFreeTextNoticeElement, IFreeTextNoticeAddable, IPortInterfaceShowable,
        IReferenceBrowsable, IObsolete
    {
        #region Fields

        private FontFamily fontFamily;
        private float fontSize;
        private FontStyle fontStyle;
        private SolidColorBrush foregroundColor;
        private List< IGraphicalPropertyDescriptor > graphicalPropertyDescriptors;
        private bool isSelected;
        private Visibility isVisible;
        private Visibility nameVisibility;
        private PortInterfaceViewModel portInterfaceViewModel;
        private int position;

        private PortPrototypeSidePosition side;

        #endregion

        #region Properties

        /// <summary>
        /// The cast yields null when the owner is another ISwComponentTypeViewModel implementation.
        /// The push, position and layout members dereference it without a check.
        /// </summary>
        private SwComponentTypeViewModel SwComponentTypeViewModel => SwComponentTypeViewModelInterface as SwComponentTypeViewModel;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyPortPrototypeViewModelInComponentDiagram"/> class.
        /// </summary>
        /// <param name="swComponentTypeViewModelInterface">The component type view model instance, hence the element that contains the port prototype element.</param>
        /// <param name="portPrototype">The port prototype model element.</param>
        /// <param name="side">The the side in which port prototype should be placed initially (initially means after adding the port).</param>
        public AssemblyPortPrototypeViewModelInComponentDiagram( ISwComponentTypeViewModel swComponentTypeViewModelInterface, IPortPrototype portPrototype, PortPrototypeSidePosition side )
        {
            // Order matters here. PortPrototype must be set before SdId reads it, and
            // SwComponentTypeViewModelInterface must be set before the last line, because setting
            // RemoteNameVisibleAccessor raises a change that RaisePropertyChanged forwards to it.
            this.side = side;
            fontSize = Settings.Default.AppearancePortPrototypeFontSize;
            fontStyle = FontStyles.Normal;
            PortPrototype = portPrototype;
            SdId = PortPrototype.SdId.ToString();
            SwComponentTypeViewModelInterface = swComponentTypeViewModelInterface;
            foregroundColor = new SolidColorBrush( ColorExtensionMethods.FromHex(Settings.Default.AppearancePortPrototypeFontColor) );
            fontFamily = new FontFamily( Settings.Default.AppearancePortPrototypeFontFamily );
            RegisterPortPrototypeEvents();
            CreateGraphicalDescriptors();
            RemoteNameVisibleAccessor = Settings.Default.AppearancePortPrototypeShowName;
        }

        #region IGraphicalPortPrototypeViewModel Implementation

        #region Public Properties

        /// <summary>
        /// Gets the description text for the tooltip.
        /// </summary>
        public string Description
        {
            get
            {
                // The domain model is read inside a read-only transaction.
                using ( UserTransactionManager.CreateTransaction( UserTransactionManagerExtensions.GenerateTransactionName( "Description" ), Resource.GetDescriptionTransaction, UserTransactionType.ReadOnly, false, false ) )
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    IPortInterface portInterfaceTarget = PortPrototype.GetInterface();
                    stringBuilder.Append( Resource.APathCaption + PortPrototype.AUTOSARPathName );
                    stringBuilder.Append( Environment.NewLine + Resource.PortPrototypetypeCaption + PortPrototype.ElementType );
                    // For an unresolvable interface only the stored path and a notice are shown. A
                    // resolvable but unset interface gets the "none" captions.
                    if (PortPrototype.IsPortInterfaceResolveable())
                    {
                        if (portInterfaceTarget != null)
                        {
                            stringBuilder.Append( Environment.NewLine + Resource.InterfaceTypeCaption + portInterfaceTarget.ElementType );
                            stringBuilder.Append( Environment.NewLine + Resource.InterfaceArPathCaption + portInterfaceTarget.AUTOSARPathName );
                        }
                        else
                        {
                            stringBuilder.Append( Environment.NewLine + Resource.NoneInterfaceTypeCaption );
                            stringBuilder.Append( Environment.NewLine + Resource.NoneInterfaceArPathCaption );
                        }
                    }
                    else
                    {
                        stringBuilder.Append( Environment.NewLine + Resource.InterfaceArPathCaption + PortPrototype.GetOriginalAutosarPath() );
                        stringBuilder.Append( Environment.NewLine + Resource.PortPrototypeContainsUnresolvablePortInterfaceMessage );
                    }

                    return stringBuilder.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font family used on the control.
        /// </summary>
        public FontFamily FontFamily
        {
            get => fontFamily;
            set
            {
                // The setters raise a change even when the value is unchanged.
                FontFamily oldFontFamily = fontFamily;
                fontFamily = value;
                RaisePropertyChanged( "FontFamily", oldFontFamily, value );
            }
        }

        /// <summary>
        /// Gets or sets the size of the font used on the control.
        /// </summary>
        public float FontSize
        {
            get => fontSize;
            set
            {
                float oldFontSize = fontSize;
                fontSize = value;
                RaisePropertyChanged( "FontSize", oldFontSize, value );
            }
        }

        /// <summary>
        /// Gets or sets the font style used on the control.
        /// </summary>
        public FontStyle FontStyle
        {
            get => fontStyle;
            set
            {
                FontStyle oldFontStyle = fontStyle;
                fontStyle = value;
                RaisePropertyChanged( "FontStyle", oldFontStyle, value );
            }
        }

        /// <summary>
        /// Gets or sets the brush to be used to draw the foreground (e.g. text).
        /// </summary>
        public SolidColorBrush ForegroundColor
        {
            get => foregroundColor;
            set
            {
                SolidColorBrush oldColor = foregroundColor;
                foregroundColor = value;
                RaisePropertyChanged( "ForegroundColor", oldColor, value );
            }
        }

        /// <summary>
        /// Gets or sets whether the name is visible or not.
        /// </summary>
        public Visibility NameVisibility
        {
            get => nameVisibility;
            set
            {
                Visibility oldNameVisibility = nameVisibility;
                nameVisibility = value;
                RaisePropertyChanged( "NameVisibility", oldNameVisibility, value );
            }
        }

        /// <summary>
        /// Gets the tooltip description for the referenced port interface.
        /// </summary>
        public string PortInterfaceDescription
        {
            get
            {
                IPortInterface pi = PortPrototype.GetInterface();
                if (pi != null)
                {
                    // A null description yields an empty string.
                    return pi.SdDescription.Value ?? string.Empty;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the service kind of the referenced port interface.
        /// </summary>
        public string PortInterfaceServiceKind
        {
            get
            {
                IPortInterface pi = PortPrototype.GetInterface();
                // Without an interface the result is an empty string.
                return pi?.ServiceKind.Value.ToString( ) ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets whether the owner of the port prototype supports adaptive elements.
        /// </summary>
        public bool ElementContainsAdaptiveSupport => PortPrototype.Owner is IAdaptiveApplicationSwComponentType or ICompositionSwComponentType;

        /// <summary>
        /// Gets whether the owner of the port prototype supports classic elements.
        /// </summary>
        public bool ElementContainsClassicSupport => !(PortPrototype.Owner is IAdaptiveApplicationSwComponentType);

        /// <summary>
        /// Gets the tooltip short name for the referenced port interface.
        /// </summary>
        public string PortInterfaceShortName
        {
            get
            {
                IPortInterface pi = PortPrototype.GetInterface();
                if (pi != null)
                {
                    return pi.ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the port interface view model.
        /// </summary>
        public PortInterfaceViewModel PortInterfaceViewModel => portInterfaceViewModel;

        /// <summary>
        /// Gets the tooltip description for the port prototype.
        /// </summary>
        public string PortPrototypeDescription => PortPrototype.SdDescription.Value ?? string.Empty;

        /// <summary>
        /// Gets the port prototype icon.
        /// </summary>
        public Brush PortPrototypeIcon => DefaultLayoutFactory.GetDefaultPortPrototypeBrush( PortPrototype, side );

        /// <summary>
        /// Gets the outlining stroke.
        /// </summary>
        public Brush Stroke
        {
            get
            {
                if ( isSelected )
                {
                    return DefaultLayoutFactory.SelectionStroke;
                }
                // When the port is not selected, a new transparent brush is returned on each read.
                return new SolidColorBrush( Colors.Transparent );
            }
        }

        /// <summary>
        /// Gets the corresponding SW component type view model .
        /// </summary>
        public ISwComponentTypeViewModel SwComponentTypeViewModelInterface { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Occurs whenever a property of the viewmodel changes .
        /// </summary>
        /// <param name="e">The modelchangedeventargs.</param>
        /// <param name="undo">True if undo is needed.</param>
        public void ChangeDataValue( Northwoods.GoXam.Model.ModelChangedEventArgs e, bool undo )
        {
            
        }

        /// <summary>
        /// Executed to cleanup internal viewmodel data and setup internal logic variables to their inital state.
        /// </summary>
        /// <param name="onlyUnregister">Only unregister registered events and do not change anything else.</param>
        public void Cleanup( bool onlyUnregister = false)
        {
            // The unregister-only path keeps all references. The full path nulls them, after which
            // members that dereference PortPrototype, the descriptor list or the owner cannot be
            // used.
            if (onlyUnregister)
            {
                UnregisterPortPrototypeEvents();
            }
            else
            {
                UnregisterPortPrototypeEvents();
                graphicalPropertyDescriptors.Clear();
                PortPrototype = null;
                graphicalPropertyDescriptors = null;
                SwComponentTypeViewModelInterface = null;
            }
        }

        /// <summary>
        /// Answers the question if the element can be copied/cloned to a new element.
        /// </summary>
        /// <returns>True if model element can be copied.</returns>
        public bool CanCopy( )
        {
            return true;
        }

        /// <summary>
        /// Gets the dependents.
        /// </summary>
        /// <returns>The list of dependent graphical objects.</returns>
        public List< GraphicalCopyItem > GetDependingElementsCopyList( )
        {
            var copyList = new List< GraphicalCopyItem >( );

            foreach ( FreeTextNoticeViewModel freeTextNoticeViewModel in GetReferencingFreeTextNoticeElements() )
            {
                // There is one copy item per referencing notice, each keyed by this port's SdId.
                copyList.Add( new GraphicalCopyItem( SdId, null, freeTextNoticeViewModel ) );    
            }

            return copyList;
        }

        /// <summary>
        /// Gets the entity copy list.
        /// </summary>
        /// <returns>The entity copy list.</returns>
        public List< IBaseElement > GetEntityCopyList( )
        {
            return new List< IBaseElement >
                   {
                       GetEntity()
                   };
        }

        /// <summary>
        /// Gets the list of self and depending graphical objects that shall be copied.
        /// </summary>
        /// <returns>The graphical copy list.</returns>
        public List< object > GetGraphicalCopyList( )
        {
            return new List< object >( );
        }

        #endregion

        #region Implementation of IDeleteable

        /// <summary>
        ///  Gets the active diagram.
        /// </summary>
        public IDiagram Diagram => ParentViewModel.AbstractDiagramModel.GetDiagram();

        /// <summary>
        /// Answers the question if the element can be deleted.
        /// </summary>
        /// <returns>True if model element can be deleted.</returns>
        public bool CanDelete( )
        {
            return ( bool )PortPrototype.CheckDelete();
        }

        /// <summary>
        /// Gets the elements for deletion.
        /// </summary>
        /// <returns>All elements for deletion.</returns>
        public IEnumerable< IBaseElement > GetElementsForDeletion( )
        {
            return new List< IBaseElement >
                   {
                       ( IBaseElement )PortPrototype
                   };
        }

        /// <summary>
        /// Deletes the model element.
        /// </summary>
        public void Delete( )
        {
            // A failed check only displays its message, and nothing is changed.
            ElementCheckResult canDelete = PortPrototype.CheckDelete();
            if ( canDelete )
            {
                // The referencing notices, including those of the interface node, are collected
                // before the model element is deleted. Removal then works on the set that existed
                // beforehand.
                List< FreeTextNoticeViewModel > freeTextNoticeViewModels = GetReferencingFreeTextNoticeElements();
                if (portInterfaceViewModel != null)
                {
                    freeTextNoticeViewModels.AddRange( portInterfaceViewModel.GetReferencingFreeTextNoticeElements() );
                }
                // View-side cleanup happens only when the domain model deletion reports success.
                if ( PortPrototype.DeleteForComfortableAccess() )
                {
                    portInterfaceViewModel?.Remove();
                    foreach ( FreeTextNoticeViewModel freeTextNoticeViewModel in freeTextNoticeViewModels )
                    {
                        freeTextNoticeViewModel.Remove();
                    }

                    UnregisterPortPrototypeEvents();
                    // The deleted port is also taken out of the diagram's selected ports.
                    if (SwComponentTypeViewModelInterface.Model.Diagram is PortSupportingDiagram portSupportingDiagram)
                    {
                        if (portSupportingDiagram.SelectedPorts.Contains(this))
                        {
                            portSupportingDiagram.SelectedPorts.Remove(this);
                        }
                    }
                }
            }
            else
            {
                canDelete.Message.Submit().Display();
            }
        }

        #endregion

        #region IRenameable

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                using ( UserTransactionManager.CreateTransaction( UserTransactionManagerExtensions.GenerateTransactionName( "Name" ), Resource.GetShortNameTransaction, UserTransactionType.ReadOnly, false, false ) )
                {
                    return PortPrototype.ShortName.Value;
                }
            }
            set
            {
                // A null current name or a null new value leaves the name untouched.
                if ( Name != null && value != null )
                {
                    using ( UserTransactionManager.CreateTransaction( UserTransactionManagerExtensions.GenerateTransactionName( "Name" ), Resource.RenameTransaction, UserTransactionType.ReadWrite, false, false ) )
                    {
                        // This is compared before TrySet, because afterwards Name already returns
                        // the new value. The comparison is culture-aware and case-sensitive.
                        bool valueChanged = !Name.Equals( value, StringComparison.CurrentCulture );

                        ElementCheckResult didSet = PortPrototype.ShortName.TrySet( value );
                        // Uniqueness is checked whether or not the set succeeded. The not-unique
                        // message appears only when the text actually changed.
                        bool renameResult = ( bool )ElementNameHelper.CheckUniqueName( PortPrototype.Owner, PortPrototype );
                        if ( didSet )
                        {
                            RaisePropertyChanged( "Name", Name, value );
                        }
                        else
                        {
                            didSet.Message.Submit().Display();
                        }

                        if ( valueChanged && !renameResult )
                        {
                            DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                        }
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a free text notice.
        /// </summary>
        /// <returns>A FreeTextNoticeViewModel which is the dependent of the editable element.</returns>
        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            // Adding a notice also clears the diagram's port selection.
            FreeTextNoticeViewModel freeTextNoticeViewModel = SwComponentTypeViewModelInterface.Model.AddFreeTextNotice( SwComponentTypeViewModelInterface, SdId );
             (SwComponentTypeViewModelInterface.Model.Diagram as PortSupportingDiagram)?.RemovePortSelection();
             return freeTextNoticeViewModel;
        }

        /// <summary>
        /// Answers the question if AddFreeTextNotice can be executed.
        /// </summary>
        /// <returns>True if AddFreeTextNotice can be executed.</returns>
        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        private bool PortIdMatches(string portId)
        {
            // The id comparison ignores case, so "AbC" matches "abc".
            return string.Equals(portId, SdId, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets all referencing free text notice view models.
        /// </summary>
        /// <returns>All referencing free text notice view models.</returns>
        public List< FreeTextNoticeViewModel > GetReferencingFreeTextNoticeElements( )
        {
            return SwComponentTypeViewModelInterface.GetReferencingFreeTextNoticeElements( PortIdMatches );
        }

        #endregion

        #endregion

        #region Implementation of IDiagramBaseNodeViewModel

        /// <summary>
        /// Gets the absolute position in the diagram.
        /// </summary>
        public Point AbsolutePosition => RemotePositionAccessor;

        /// <summary>
        /// Gets image shown in the editor tree
        /// </summary>
        public Image EditorIcon => PortPrototype.ActualWpfImage;

        /// <summary>
        /// Gets the name which is displayed in editor tree
        /// </summary>
        public string EditorName => Name;

        /// <summary>
        /// Gets or sets a flag if the view model is connected with at least one other view model
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is filtered.
        /// </summary>
        public bool IsFiltered => false;

        /// <summary>
        /// Gets or sets if an element is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                // Stroke is derived from isSelected, so Stroke is the property that gets notified.
                RaisePropertyChanged( "Stroke", null, value );
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the port prototype is visible or not.
        /// </summary>
        public Visibility IsVisible
        {
            get => isVisible;
            set
            {
                // Assigning the current value does nothing, so no notifications are raised.
                if ( isVisible != value )
                {
                    Visibility oldVisible = isVisible;
                    isVisible = value;
                    // Visibility is pushed to the referencing notices and to the interface node
                    // before this element raises its own notifications.
                    var freeTextNoticeViewModels = GetReferencingFreeTextNoticeElements();
                    foreach ( FreeTextNoticeViewModel freeTextNoticeViewModel in freeTextNoticeViewModels )
                    {
                        freeTextNoticeViewModel.IsVisible = value;
                    }

                    if ( PortInterfaceViewModel != null )
                    {
                        PortInterfaceViewModel.IsVisible = value;
                    }
                    RaisePropertyChanged( "IsVisible", oldVisible, value );
                    // The invisible-symbol binding depends on IsVisible, so it is notified too.
                    RaisePropertyChanged( "ShowPortPrototypeInvisibleSymbol", oldVisible, value );
                }
            }
        }

        /// <summary>
        /// Gets the parent view model. (Mostly a DiagramBaseElementViewModel)
        /// </summary>
        public IDiagramBaseNodeViewModel ParentViewModel => SwComponentTypeViewModelInterface;

        /// <summary>
        /// Gets the port prototype.
        /// </summary>
        public IPortPrototype PortPrototype { get; private set; }

        #endregion

        #region Implementation of IAssemblyPortPrototypeViewModel

        /// <summary>
        /// Gets or sets the position of the port prototype.
        /// </summary>
        public int Position
        {
            get => position;
            set
            {
                // A negative value is ignored only when it differs from the current position.
                // Non-negative values are accepted without a range check, because IsValidPosition
                // is a separate call. Example: with position 10, -5 is ignored and 0 is applied.
                if (value < 0 && value != position)
                {
                    return;
                }
                int oldPosition = position;
                position = value;
                RaisePropertyChanged( "Position", oldPosition, value );
                // Connectors are re-routed after every accepted position change, even when the
                // value is unchanged.
                ReLayoutConnectors();
            }
        }

        /// <summary>
        /// Re-lay out all Connectors to assemble port prototype connectors
        /// </summary>
        internal void ReLayoutConnectors()
        {
            // While connector re-layout is suspended for the owner, nothing is re-routed.
            if (ConnectionLayoutSuspender.ConnectionRelayoutSuspended(SwComponentTypeViewModelInterface))
            {
                return;
            }
            ReLayoutConnectorTo(PortInterfaceViewModel);
            List< FreeTextNoticeViewModel > items = GetReferencingFreeTextNoticeElements();
            foreach ( FreeTextNoticeViewModel item in items )
            {
                ReLayoutConnectorTo( item );
            }
        }

        private void ReLayoutConnectorTo( IDiagramBaseNodeViewModel nodeViewModel )
        {
            IAbstractDiagramModel diagramModel = ParentViewModel.AbstractDiagramModel;
            // A ChangeLinkRouting change with the node as Data asks GoXam to re-route the links of
            // that node.
            diagramModel.RaiseChanged( new Northwoods.GoXam.Model.ModelChangedEventArgs { Model = diagramModel, Change = Northwoods.GoXam.Model.ModelChange.ChangeLinkRouting, Data = nodeViewModel } );
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string SdId { get; }

        /// <summary>
        /// Gets or sets the calculated port prototype graphical side position.
        /// </summary>
        public PortPrototypeSidePosition Side
        {
            get => side;
            set => side = value;
        }

        /// <summary>
        /// Gets the owner of the object.
        /// </summary>
        public IIdentifiable Owner => SwComponentTypeViewModelInterface.SwComponentType;

        #endregion

        #region IHideable Implementation

        /// <summary>
        /// Answers the question if the element can be hidden.
        /// </summary>
        /// <returns>True if model element can be hidden.</returns>
        public bool CanHide( )
        {
            return true;
        }

        #endregion

        #region Implementation of IPushable

        /// <summary>
        /// Answers the question if the port prototype can be placed on bottom side.
        /// </summary>
        /// <returns>True if the port prototype can be placed on bottom side.</returns>
        public bool CanPushToBottomSide()
        {
            // A push is offered for every side except the one the port is already on.
            return !( side == PortPrototypeSidePosition.Bottom );
        }

        /// <summary>
        /// Answers the question if the port prototype can be placed on left side.
        /// </summary>
        /// <returns>True if the port prototype can be placed on left side.</returns>
        public bool CanPushToLeftSide()
        {
            return side != PortPrototypeSidePosition.Left;
        }

        /// <summary>
        /// Answers the question if the port prototype can be placed on right side.
        /// </summary>
        /// <returns>True if the port prototype can be placed on right side.</returns>
        public bool CanPushToRightSide()
        {
            return !( side == PortPrototypeSidePosition.Right );
        }

        /// <summary>
        /// Answers the question if the port prototype can be placed on top side.
        /// </summary>
        /// <returns>True if the port prototype can be placed on top side.</returns>
        public bool CanPushToTopSide()
        {
            return !( side == PortPrototypeSidePosition.Top );
        }

        #endregion Implementation of IPushable

        #region IDomainModelEntitySupportable Implementation

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <returns>The entity.</returns>
        public IBaseElement GetEntity()
        {
            return PortPrototype;
        }

        #endregion

        #region IEditable

        /// <summary>
        /// Not supported for port prototypes.
        /// </summary>
        /// <returns>Never returns.</returns>
        public IEnumerable<SwConnectorViewModel> GetLocalSwConnectorElements()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Potentially pushes the element to bottom side.
        /// </summary>
        /// <param name="updatePortLayout">Shall we update the ports.</param>
        public void PushToBottomSide( bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToBottomSide( this, updatePortLayout );
        }

        /// <summary>
        /// Pushes the editable element to bottom side and positions it.
        /// </summary>
        /// <param name="positionOfPort">position of the port prototype in the diagram</param>
        /// <param name="updatePortLayout">shall the port layout be updated</param>
        public void PushToBottomSide( int positionOfPort, bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToBottomSide( this, positionOfPort, updatePortLayout );
        }

        /// <summary>
        /// Potentially pushes the element to left side.
        /// </summary>
        /// <param name="updatePortLayout">Shall we update the ports.</param>
        public void PushToLeftSide( bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToLeftSide( this, updatePortLayout );
        }

        /// <summary>
        /// Pushes the editable element to left side and positions it.
        /// </summary>
        /// <param name="positionOfPort">position of the port prototype in the diagram</param>
        /// <param name="updatePortLayout">shall the port layout be updated</param>
        public void PushToLeftSide( int positionOfPort, bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToLeftSide( this, positionOfPort, updatePortLayout );
        }

        /// <summary>
        /// Potentially pushes the element to right side. 
        /// </summary>
        /// <param name="updatePortLayout">Shall we update the ports.</param>
        public void PushToRightSide( bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToRightSide( this, updatePortLayout );
        }

        /// <summary>
        /// Pushes the editable element to right side and positions it.
        /// </summary>
        /// <param name="positionOfPort">position of the port prototype in the diagram</param>
        /// <param name="updatePortLayout">shall the port layout be updated</param>
        public void PushToRightSide( int positionOfPort, bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToRightSide( this, positionOfPort, updatePortLayout );
        }

        /// <summary>
        /// Potentially pushes the element to top side.
        /// </summary>
        /// <param name="updatePortLayout">Shall we update the ports.</param>
        public void PushToTopSide( bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToTopSide( this, updatePortLayout );
        }

        /// <summary>
        /// Pushes the editable element to top side and positions it.
        /// </summary>
        /// <param name="positionOfPort">position of the port prototype in the diagram</param>
        /// <param name="updatePortLayout">shall the port layout be updated</param>
        public void PushToTopSide( int positionOfPort, bool updatePortLayout = true )
        {
            SwComponentTypeViewModel.PushToTopSide( this, positionOfPort, updatePortLayout );
        }

        /// <summary>
        /// Refreshes the collapsed state of the port prototype.
        /// </summary>
        public void RefreshCollapsedState()
        {
         
        }
        #endregion IEditable

        #region IHelpdeskEntryPoint
        /// <summary>
        /// Execute this action to open the help page for this element
        /// </summary>
        public void OpenAssociatedHelpDeskPage()
        {
            PortPrototype?.GetHelpContext()?.Show();
        }
        #endregion

        #region ILocateable
        /// <summary>
        /// Answers the question if element can be located in Project Manager.
        /// </summary>
        /// <returns>True if defined element can be located in Project Manager.</returns>
        public bool CanLocateInProjectManager()
        {
            return true;
        }

        /// <summary>
        /// Answers the question if the element type can be located in Project Manager.
        /// </summary>
        /// <returns>True if the element type can be located in Project Manager.</returns>
        public bool CanLocateTypeInProjectManager()
        {
            return false;
        }

        /// <summary>
        /// Answers the question if element can be located in Autosar Project Files.
        /// </summary>
        /// <returns>True if defined element can be located in Autosar Project Files.</returns>
        public bool CanLocateInAutosarProjectFiles()
        {
            // The port can be located in the project files only when its model element is
            // splitable.
            return PortPrototype.IsSplitable;
        }

        /// <summary>
        /// Answers the question if the element type can be located in Autosar Project Files.
        /// </summary>
        /// <returns>True if the element type can be located in Autosar Project Files.</returns>
        public bool CanLocateTypeInAutosarProjectFiles()
        {
            return false;
        }

        /// <summary>
        /// Locates the port prototype in the project manager.
        /// </summary>
        public void LocateInProjectManager()
        {
            ARViewComponentAccess.ARView.Locate(PortPrototype, true);
        }

        /// <summary>
        /// Not supported for port prototypes.
        /// </summary>
        public void LocateTypeInProjectManager()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Locates the port prototype in the AUTOSAR project files.
        /// </summary>
        public void LocateInAutosarProjectFiles()
        {
            AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(PortPrototype, true);
        }

        /// <summary>
        /// Not supported for port prototypes.
        /// </summary>
        public void LocateTypeInAutosarProjectFiles()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IGraphicalAssemblyPortPrototypeViewModel

        public bool IsObsolete
        {
            get
            {
                // Without a parent the port counts as obsolete. The flag is stored on the parent,
                // and setting it without a parent is ignored.
                return ParentViewModel == null || ParentViewModel.IsObsolete;                
            }
            set
            {
                if (ParentViewModel != null)
                {
                    ParentViewModel.IsObsolete = value;
                }
            }
        }

        #endregion

        #region IPortInterfaceAddable Implementation

        /// <summary>
        /// Adds the port interface client server interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddClientServerInterface()
        {
            return
                PortPrototype.SetNewClientServerInterface();
        }

        /// <summary>
        /// Adds an existing port interface.
        /// </summary>
        /// <param name="portInterface">The existing port interface which needs to be created.</param>
        public void AddExistingPortInterface( IPortInterface portInterface )
        {
            PortPrototype.TrySetInterface( portInterface, false );
        }

        /// <summary>
        /// Adds the port interface mode switch interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddModeSwitchInterface()
        {
            return
                PortPrototype.SetNewModeSenderReceiverInterface();
        }

        /// <summary>
        /// Adds the port interface non volatile data interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddNvDataInterface()
        {
            return
                PortPrototype.SetNewNvDataInterface();
        }

        /// <summary>
        /// Adds the port interface parameter interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddParameterInterface()
        {
            return
                PortPrototype.SetNewParameterInterface();
        }

        /// <summary>
        /// Adds the port interface sender receiver interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddSenderReceiverInterface()
        {
            return
                PortPrototype.SetNewSenderReceiverInterface();
        }

        /// <summary>
        /// Adds the port interface trigger interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddTriggerInterface()
        {
            return
                PortPrototype.SetNewTriggerInterface();
        }

        /// <summary>
        /// Adds the service interface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddServiceInterface()
        {
            return
                PortPrototype.SetNewServiceInterface();
        }

        /// <summary>
        /// Add the PersistencyFileStoragePortInterface.
        /// </summary>
        /// <returns>The port interface.</returns>
        public IPortInterface AddPersistencyFileStorageInterface()
        {
            return PortPrototype.SetNewPersistencyFileStorageInterface();
        }

        /// <summary>
        /// Add the PersistencyKeyValueStoragePortInterface
        /// </summary>
        /// <returns>The port interface</returns>
        public IPortInterface AddPersistencyKeyValueStorageInterface()
        {
            return PortPrototype.SetNewPersistencyKeyValueStorageInterface();
        }

        /// <summary>
        /// Determines whether the AddClientServerInterface can execute.
        /// </summary>
        /// <returns>True if AddClientServerInterface can execute.</returns>
        public bool CanAddClientServerInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewClientServerInterface();
        }

        /// <summary>
        /// Determines whether the AddPersistencyFileStorageInterface can execute.
        /// </summary>
        /// <returns>True if AddPersistencyFileStorageInterface can execute.</returns>
        public bool CanAddPersistencyFileStorageInterface()
        {
            return
                (bool)PortPrototype.CheckSetNewPersistencyFileStorageInterface();
        }

        /// <summary>
        /// Determines whether the AddPersistencyKeyValueStorageInterface can execute.
        /// </summary>
        /// <returns>True if AddPersistencyKeyValueStorageInterface can execute.</returns>
        public bool CanAddPersistencyKeyValueStorageInterface()
        {
            return
                (bool)PortPrototype.CheckSetNewPersistencyKeyValueStorageInterface();
        }

        /// <summary>
        /// Determines the AddExistingPortInterface can execute.
        /// </summary>
        /// <param name="portInterface">The element to add.</param>        
        /// <returns>True if AddExistingPortInterface can execute.</returns>
        public bool CanAddExistingPortInterface( IPortInterface portInterface )
        {
            return
                ( bool )PortPrototype.CheckSetInterface( portInterface );
        }

        /// <summary>
        /// Determines whether the AddExistingPortInterface can execute.
        /// </summary>        
        /// <returns>True if AddExistingPortInterface can execute.</returns>
        public bool CanAddExistingPortInterface()
        {
            return true;
        }

        /// <summary>
        /// Determines whether the AddModeSwitchInterface can execute.
        /// </summary>
        /// <returns>True if AddModeSwitchInterface can execute.</returns>
        public bool CanAddModeSwitchInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewModeSenderReceiverInterface();
        }

        /// <summary>
        /// Determines whether the AddNvDataInterface can execute.
        /// </summary>
        /// <returns>True if AddNvDataInterface can execute.</returns>
        public bool CanAddNvDataInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewNvDataInterface();
        }

        /// <summary>
        /// Determines whether the AddParameterInterface can execute.
        /// </summary>
        /// <returns>True if AddParameterInterface can execute.</returns>
        public bool CanAddParameterInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewParameterInterface();
        }

        /// <summary>
        /// Determines whether the AddSenderReceiverInterface can execute.
        /// </summary>
        /// <returns>True if AddSenderReceiverInterface can execute.</returns>
        public bool CanAddSenderReceiverInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewSenderReceiverInterface();
        }

        /// <summary>
        /// Determines whether the AddTriggerInterface can execute.
        /// </summary>
        /// <returns>True if AddTriggerInterface can execute.</returns>
        public bool CanAddTriggerInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewTriggerInterface();
        }

        /// <summary>
        /// Determines whether the AddServiceInterface can execute.
        /// </summary>
        /// <returns>True if AddServiceInterface can execute.</returns>
        public bool CanAddServiceInterface()
        {
            return
                ( bool )PortPrototype.CheckSetNewServiceInterface();
        }

        /// <summary>
        /// Answers the question if the <see cref="RemovePortInterface" /> can be executed.
        /// </summary>
        /// <returns>True if RemovePortInterface can be executed.</returns>
        public bool CanRemovePortInterface()
        {
            // Removal requires an interface to be set and the model to accept setting it to null.
            return PortPrototype.GetInterface() != null && (bool)PortPrototype.CheckSetInterface( null );
        }

        /// <summary>
        /// Answers the question if there is a port interface set.
        /// </summary>
        /// <returns>True if port prototype has port interface.</returns>
        public bool HasPortInterface()
        {
            return PortPrototype.GetInterface() != null;
        }

        /// <summary>
        /// Removes the port interface.
        /// </summary>
        public void RemovePortInterface()
        {
            ElementCheckResult elementCheckResult =
                PortPrototype.TrySetInterface( null, false );
            // On success only the interface node is removed here. On failure the check message is
            // shown instead.
            if ( elementCheckResult )
            {
                portInterfaceViewModel?.Remove();
            }
            else
            {
                elementCheckResult.Message.Submit().Display();
            }
        }

        /// <summary>
        /// Determines whether the ShowPortPrototypeInterface can execute.
        /// </summary>
        /// <returns>True if ShowPortPrototypeInterface can execute.</returns>
        public bool CanShowPortPrototypeInterface()
        {
            // Only a node that is Hidden can be shown. A Collapsed node does not qualify.
            return ( portInterfaceViewModel != null && portInterfaceViewModel.IsVisible == Visibility.Hidden );
        }

        /// <summary>
        /// Executes ShowPortPrototypeInterface.
        /// </summary>
        public void ShowPortPrototypeInterface()
        {
            if ( portInterfaceViewModel != null )
            {
                portInterfaceViewModel.IsVisible = Visibility.Visible;
            }
        }

        #endregion

        #region IPrimarilyTextOwner

        /// <summary>
        /// Gets the primarily text.
        /// </summary>
        /// <returns>The primarily text.</returns>
        public string GetPrimarilyText()
        {
            return Name;
        }

        #endregion
        #region IPropertyDialogEntryPoint
        /// <summary>
        /// Opens the property dialog associated with that entity point.
        /// </summary>
        public void OpenAssociatedPropertyDialog()
        {
            // The service interface information is refreshed after ShowDialog returns.
            DialogManagerComponentAccess.DialogManager.ShowDialog( PortPrototype, SwComponentTypeViewModelInterface.AbstractDiagramModel.ContextObject);
            SwComponentTypeViewModelInterface.Model.UpdateServiceInterfaceInformation();
        }

        /// <summary>
        /// Answer whether the tab set should be opened as default or not.
        /// </summary>
        /// <returns>True, when the tab sets should be opened as default.</returns>
        public bool OpenPropertyDialogAsDefault()
        {
            return true;
        }
        #endregion
        #region IGraphicalPropertyEditable Implementation

        /// <summary>
        /// Gets or sets the font family accessor.
        /// </summary>
        public string RemoteFontFamilyAccessor
        {
            get => FontFamily.Source;
            // The family is rebuilt from its name, so only Source survives the round trip.
            set => FontFamily = new FontFamily( value );
        }

        /// <summary>
        /// Gets or sets the font family size accessor.
        /// </summary>
        public float RemoteFontSizeAccessor
        {
            get => FontSize;
            set => FontSize = value;
        }

        /// <summary>
        /// Gets or sets the foreground color accessor.
        /// </summary>
        public Color RemoteForegroundColorAccessor
        {
            get => ForegroundColor.Color;
            set => ForegroundColor = new SolidColorBrush( value );
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string RemoteNameAccessor
        {
            get => Name;
            set => Name = value;
        }

        /// <summary>
        /// Gets or sets the visible status of the name.
        /// </summary>
        public bool RemoteNameVisibleAccessor
        {
            get => NameVisibility == Visibility.Visible;
            // False maps to Hidden rather than Collapsed.
            set => NameVisibility = ( value ? Visibility.Visible : Visibility.Hidden );
        }

        /// <summary>
        /// Gets or sets the position of the relative element.
        /// </summary>
        public Point RemotePositionAccessor
        {
            get
            {
                // Side decides the corner the offset counts from, and the 15 pulls the point
                // inside the component border. Example: Location (100,50), Width 200, Height 120,
                // position 40 gives Bottom (155,155), Left (115,105), Right (285,105) and Top
                // (245,65).
                switch (Side)
                {
                    case PortPrototypeSidePosition.Bottom:
                        return new Point(SwComponentTypeViewModel.Location.X + position + 15,
                            SwComponentTypeViewModel.Location.Y + SwComponentTypeViewModel.Height - 15);
                    case PortPrototypeSidePosition.Left:
                        return new Point(SwComponentTypeViewModel.Location.X + 15, SwComponentTypeViewModel.Location.Y + position + 15);
                    case PortPrototypeSidePosition.Right:
                        return new Point(SwComponentTypeViewModel.Location.X + SwComponentTypeViewModel.Width - 15,
                            SwComponentTypeViewModel.Location.Y + position + 15);
                    case PortPrototypeSidePosition.Top:
                        // On the top side the position counts leftwards from the right edge, so a
                        // larger position moves the point to the left.
                        return new Point(SwComponentTypeViewModel.Location.X + SwComponentTypeViewModel.Width - position - 15, SwComponentTypeViewModel.Location.Y + 15);
                    default:
                        // A side value outside the four known ones yields the diagram origin.
                        return new Point(0, 0);
                }
            }
            // Setting an absolute point is delegated to the owner, which derives side and position
            // from it.
            set => SwComponentTypeViewModel.SetAbsoulteAssemblyPortPosition(this, value);
        }

        /// <summary>
        /// Gets or sets the relative position of the element.
        /// </summary>
        public int RemoteRelativePositionAccessor
        {
            get => Position;
            set => Position = value;
        }

        /// <summary>
        /// Gets or sets the visibility of the element.
        /// </summary>
        public bool RemoteVisibleAccessor
        {
            get => IsVisible == Visibility.Visible;
            set => IsVisible = ( value ? Visibility.Visible : Visibility.Hidden );
        }

        /// <summary>
        /// Renaming through this entry point is not supported.
        /// </summary>
        public void Rename()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the graphical properties.
        /// </summary>
        /// <value>
        /// The graphical properties.
        /// </value>
        public List< IGraphicalPropertyDescriptor > GraphicalPropertyDescriptors => graphicalPropertyDescriptors;

        /// <summary>
        /// Applies the style from the element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void ApplyStyleFrom( IStyleApplieable element )
        {
            // Descriptors are matched by index, not by name. This relies on the other element
            // building its list in the same order.
            for ( int i = 0; i < graphicalPropertyDescriptors.Count; i++ )
            {
                if ( graphicalPropertyDescriptors[ i ].IgnoreDuringStyleApply == false )
                {
                    graphicalPropertyDescriptors[ i ].SetValue( element.GraphicalPropertyDescriptors[ i ].GetValue() );
                }
            }
        }

        /// <summary>
        /// Applies the style from the element.
        /// </summary>
        /// <param name="graphicalPropertyDescriptorsValues">The graphical property descriptors.</param>
        public void ApplyStyleFrom( IReadOnlyList< object > graphicalPropertyDescriptorsValues )
        {
            for (var i = 0; i < graphicalPropertyDescriptors.Count; i++)
            {
                if ( graphicalPropertyDescriptors[ i ].IgnoreDuringStyleApply == false )
                {
                    // The value list must hold at least Count entries. Descriptors flagged
                    // IgnoreDuringStyleApply still consume their index.
                    graphicalPropertyDescriptors[ i ].SetValue( graphicalPropertyDescriptorsValues[ i ] );
                }
            }
        }

        /// <summary>
        /// Whether the properties of both elements can be applied.
        /// </summary>
        /// <param name="element">The element we get the values from.</param>
        /// <returns>True if the style of the element can be applied.</returns>
        public bool CanApplyStyleFrom( IStyleApplieable element )
        {
            // Requiring the same runtime type ensures both descriptor lists come from the same
            // CreateGraphicalDescriptors and line up index by index.
            return element != null && !element.IsObsolete && GetType() == element.GetType();
        }

        #endregion

        #region IValidatable Implementation

        /// <summary>
        /// Get all DomainEntities for validation.
        /// </summary>
        /// <returns>A list of all DomainEntities to be validated.</returns>
        public List<IBaseElement> GetBaseElementListForValidation()
        {
            return new List<IBaseElement> { PortPrototype };
        }

        #endregion

        #region IGraphicalPortPrototypeViewModel

        /// <summary>
        /// Gets a value indicating whether port interface connected and could be added.
        /// </summary>
        /// <param name="elementToCheck">The port interface to check.</param>
        /// <returns>True, if port interface could be added.</returns>
        public bool CheckPortInterfaceDragFromProjectManager(IPortInterface elementToCheck)
        {
            return ( bool )PortPrototype.CheckSetInterface( elementToCheck );
        }

        /// <summary>
        /// Creates a port interface view model with its node and corresponding link.
        /// </summary>
        /// <returns>The PortInterfaceViewModel that has been created.</returns>
        public PortInterfaceViewModel CreatePortInterfaceViewModel()
        {
            SwComponentTypeViewModelInterface.Model.Diagram.StartTransaction( "CreatePortInterfaceViewModel" );
            // Without an interface no node is built, and the method returns whatever
            // portInterfaceViewModel already holds.
            if ( PortPrototype.GetInterface() != null )
            {
                portInterfaceViewModel = new PortInterfaceViewModel( PortPrototype.GetInterface(), this );
                SwComponentTypeViewModelInterface.Model.AddNode( PortInterfaceViewModel );
                SwComponentTypeViewModelInterface.Model.AddLink( SwComponentTypeViewModel, SdId, PortInterfaceViewModel,
                    PortInterfaceViewModel.SdId );
                Point swComponentTypeViewModelOriginPoint = new Point(SwComponentTypeViewModel.Location.X, SwComponentTypeViewModel.Location.Y);

                // The interface node is placed just outside the port, with the same numbers as the
                // position accessor. With Location (100,50), Width 200, Height 120 and position
                // 40: Bottom (155,185), Top (275,65), Left (130,105), any other side (315,105).
                switch (Side)
                {
                    case PortPrototypeSidePosition.Bottom:
                        Point pos = new Point(swComponentTypeViewModelOriginPoint.X + position,
                            swComponentTypeViewModelOriginPoint.Y + SwComponentTypeViewModel.Height);
                        pos.Offset(15, 15);
                        PortInterfaceViewModel.Location = pos;
                        break;
                    case PortPrototypeSidePosition.Top:
                        Point p = new Point(swComponentTypeViewModelOriginPoint.X + SwComponentTypeViewModel.Width - position,
                            swComponentTypeViewModelOriginPoint.Y);
                        p.Offset(15, 15);
                        PortInterfaceViewModel.Location = p;
                        break;
                    case PortPrototypeSidePosition.Left:
                        Point point = new Point(swComponentTypeViewModelOriginPoint.X, swComponentTypeViewModelOriginPoint.Y + position);
                        point.Offset(30, 15);
                        PortInterfaceViewModel.Location = point;
                        break;
                    default:
                        Point point2 = new Point(swComponentTypeViewModelOriginPoint.X + SwComponentTypeViewModel.Width,
                            swComponentTypeViewModelOriginPoint.Y + position);
                        point2.Offset(15, 15);
                        PortInterfaceViewModel.Location = point2;
                        break;
                }
            }

            // The commit runs whether or not a node was created, so every StartTransaction above
            // is paired.
            SwComponentTypeViewModelInterface.Model.Diagram.CommitTransaction( "CreatePortInterfaceViewModel" );
            return portInterfaceViewModel;
        }

        /// <summary>
        /// Makes the x element for this instance.
        /// Mainly used for undo / redo purpose.
        /// </summary>
        /// <returns>The generated x element. </returns>
        public XElement MakeXElement()
        {
            XElement portPrototypeNode = new XElement("PortPrototype");
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("Id", SdId, string.Empty));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("Name", Name, string.Empty));
            // The element type is always written as "AssemblyPortPrototype".
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("ElementType", "AssemblyPortPrototype", string.Empty));
            // Position is written as an int with default 0. The other attributes use their own
            // defaults.
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("Position", Position, 0));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("Side", Side.ToString(), string.Empty));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("FontSize", (double)FontSize, 0.0));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("FontFamily", FontFamily.Source, string.Empty));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("Visible", IsVisible == Visibility.Visible, true));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("FontColor", ForegroundColor.Color.ToString(), string.Empty));
            portPrototypeNode.Add(Northwoods.GoXam.Model.XHelper.Attribute("ShowName", NameVisibility == Visibility.Visible, true));
            return portPrototypeNode;
        }

        /// <summary>
        /// This remembers the interface whose IsService handler was attached, so it can be detached
        /// even after the prototype points to another interface.
        /// </summary>
        private IPortInterface registeredPortInterface;

        /// <summary>
        /// Registers port interface's events.
        /// </summary>
        public void RegisterPortInterfaceEvents()
        {
            // Detaching first keeps repeated calls from attaching the handler twice.
            UnregisterPortInterfaceEvents();
            IPortInterface portInterface = PortPrototype.GetInterface();
            if (portInterface != null)
            {
                portInterface.IsService.PropertyChanged += IsServicePropertyChanged;
                registeredPortInterface = portInterface;
            }
        }

        /// <summary>
        /// Removes the port prototype view model.
        /// </summary>
        public void Remove()
        {
            // Events are detached first, then the interface node is removed, then this port is
            // removed from its owner, all inside both the user and the graphical undo
            // transactions.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Remove"),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DeleteTransaction, Diagram), UserTransactionType.ReadWrite, true, false))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction( Diagram, "Remove" ))
            {
                UnregisterPortPrototypeEvents();
                UnregisterPortInterfaceEvents();
                PortInterfaceViewModel?.Remove();
                // This is skipped when the owner is not a SwComponentTypeViewModel.
                SwComponentTypeViewModel?.RemovePortPrototypeViewModel( this );
            }
        }

        /// <summary>
        /// Sets the port interface, connected by direct dragging from project manager via target resolver.
        /// </summary>
        /// <param name="elementToSet">The port interface to set.</param>
        public void SetPortInterfaceDragFromProjectManager(IPortInterface elementToSet)
        {
            PortPrototype.TrySetInterface(elementToSet, false);
        }

        /// <summary>
        /// Unregisters port interface's events.
        /// </summary>
        public void UnregisterPortInterfaceEvents()
        {
            if (registeredPortInterface != null)
            {
                registeredPortInterface.IsService.PropertyChanged -= IsServicePropertyChanged;
                registeredPortInterface = null;
            }
            // This also detaches from the interface the prototype references now, which may differ
            // from the recorded one. Removing a handler that is not attached is a no-op for C#
            // events.
            if (PortPrototype.CheckIsAlive())
            {
                IPortInterface iPortInterface = PortPrototype.GetInterface();
                if (iPortInterface != null)
                {
                    iPortInterface.IsService.PropertyChanged -= IsServicePropertyChanged;
                }
            }
        }

        /// <summary>
        /// Updates the port prototype icon.
        /// This should only be used with caution.
        /// </summary>
        public void UpdatePortPrototypeIcon()
        {
            RaisePropertyChanged("PortPrototypeIcon", null, false);
        }

        #endregion
        #region Events

        /// <summary>
        /// Occurs when a property of the viewmodel changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Private Methods

        /// <summary>
        /// Executed whenever a property of the viewmodel changes.
        /// </summary>
        /// <param name="pname">Name of the changed property.</param>
        /// <param name="oldval">Old property value.</param>
        /// <param name="newval">New property value.</param>
        protected void RaisePropertyChanged( string pname, object oldval, object newval )
        {
            // The args are built as a GoXam ModelChangedEventArgs so the cast below always
            // succeeds. Every change is also forwarded to the owning component view model, which
            // must be non-null at this point.
            PropertyChangedEventArgs e = new Northwoods.GoXam.Model.ModelChangedEventArgs( pname, this, oldval, newval );
            PropertyChanged?.Invoke( this, e );
            SwComponentTypeViewModelInterface.OnPropertyChanged( (Northwoods.GoXam.Model.ModelChangedEventArgs)e );
        }

        /// <summary>
        /// Makes the graphical descriptors.
        /// </summary>
        private void CreateGraphicalDescriptors( )
        {
            // The descriptor order is a contract with ApplyStyleFrom, which pairs entries by
            // index: 0 font color, 1 font family, 2 font size, 3 show name, 4 visibility.
            graphicalPropertyDescriptors = new List< IGraphicalPropertyDescriptor >( );
            GraphicalPropertyDescriptors.Add( new BrushDescriptor( color =>
                                                                   {
                                                                       ForegroundColor = color;
                                                                   }, () =>
                                                                      {
                                                                          return ForegroundColor;
                                                                      }, Resource.FontColorCaption ) );
            GraphicalPropertyDescriptors.Add( new FontDescriptor( x =>
                                                                  {
                                                                      FontFamily = x;
                                                                  }, () =>
                                                                     {
                                                                         return FontFamily;
                                                                     }, Resource.FontFamilyCaption ) );
            GraphicalPropertyDescriptors.Add(
                new NumericFloatDescriptor(
                    x =>
                    {
                        FontSize = x;
                    }, () =>
                       {
                           return FontSize;
                       }, Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize ) );
            GraphicalPropertyDescriptors.Add( new BooleanDescriptor( x =>
                                                                     {
                                                                         NameVisibility = ( x ? Visibility.Visible : Visibility.Hidden );
                                                                     }, () =>
                                                                        {
                                                                            return NameVisibility == Visibility.Visible;
                                                                        }, Resource.ShowNameCaption ) );
            GraphicalPropertyDescriptors.Add( new BooleanDescriptor( x =>
                                                                     {
                                                                         IsVisible = ( x ? Visibility.Visible : Visibility.Hidden );
                                                                     }, () =>
                                                                        {
                                                                            return IsVisible == Visibility.Visible;
                                                                        }, Resource.IsVisibleCaption ) );
        }

        /// <summary>
        /// When the interface reference changes, the interface node is rebuilt, the icon refreshed
        /// and the IsService subscription moved to the new interface, all in one undoable
        /// transaction.
        /// </summary>
        private void InterfaceTrefPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            using ( UserTransactionManager.CreateTransaction( UserTransactionManagerExtensions.GenerateTransactionName( "InterfaceTrefPropertyChanged" ),
                GraphicalUndoRedoManagerTransactionManager.CreateTransactionName( Resource.DeleteTransaction, Diagram ), UserTransactionType.ReadWrite, true, false ) )
            using ( GraphicalUndoRedoManagerTransactionManager.CreateTransaction( Diagram, "InterfaceTrefPropertyChanged" ) )
            {
                portInterfaceViewModel?.Remove();
                CreatePortInterfaceViewModel();
                RaisePropertyChanged( "PortPrototypeIcon", null, false );
                RegisterPortInterfaceEvents();
            }
        }

        private void IsServicePropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            RaisePropertyChanged( "PortPrototypeIcon", null, false );
        }

        /// <summary>
        /// Left and right ports are limited to Height - 30, and top and bottom ports to Width - 30.
        /// Example: Height 120 allows up to 90 and rejects 91. Negative values and unknown sides
        /// return true.
        /// </summary>
        public bool IsValidPosition(int value)
        {
            if ( side == PortPrototypeSidePosition.Left || side == PortPrototypeSidePosition.Right)
            {
                if (value > SwComponentTypeViewModel.Height - 30)
                {
                    return false;
                }
            }
            if (side == PortPrototypeSidePosition.Top || side == PortPrototypeSidePosition.Bottom)
            {
                if (value > SwComponentTypeViewModel.Width - 30)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Raised when the port prototype is deleted.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e"> The event arguments. </param>
        private void PortPrototypeNotifyDeleted( object sender, EventArgs e )
        {
            // Deleting the port prototype in the domain model removes this view model as well.
            Remove();
        }

        /// <summary>
        /// Only the first matching reference is hooked: provided before required before
        /// provided-required. Unregistering checks in the same order so it removes exactly what was
        /// added.
        /// </summary>
        private void RegisterPortPrototypeEvents()
        {
            UnregisterPortPrototypeEvents();
            if (PortPrototype != null)
            {
                PortPrototype.NotifyDeleted += PortPrototypeNotifyDeleted;
                PortPrototype.ShortName.PropertyChanged += ShortNamePropertyChanged;
                IRPortPrototype rPortPrototype = PortPrototype as IRPortPrototype;
                IPRPortPrototype prPortPrototype = PortPrototype as IPRPortPrototype;
                IPPortPrototype ppPortPrototype = PortPrototype as IPPortPrototype;
                if (ppPortPrototype != null)
                {
                    ppPortPrototype.ProvidedInterfaceTref.PropertyChanged += InterfaceTrefPropertyChanged;
                }
                else if (rPortPrototype != null)
                {
                    rPortPrototype.RequiredInterfaceTref.PropertyChanged += InterfaceTrefPropertyChanged;
                }
                else if (prPortPrototype != null)
                {
                    prPortPrototype.ProvidedRequiredInterfaceTref.PropertyChanged += InterfaceTrefPropertyChanged;
                }
                RegisterPortInterfaceEvents();
            }
        }

        private void ShortNamePropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // A rename made in the domain model is routed back through the Name setter, so its
            // checks and notifications run for it as well.
            Name = PortPrototype.ShortName.Value;
        }

        private void UnregisterPortPrototypeEvents()
        {
            if ( PortPrototype != null )
            {
                PortPrototype.NotifyDeleted -= PortPrototypeNotifyDeleted;
                PortPrototype.ShortName.PropertyChanged -= ShortNamePropertyChanged;
                IRPortPrototype rPortPrototype = PortPrototype as IRPortPrototype;
                IPRPortPrototype prPortPrototype = PortPrototype as IPRPortPrototype;
                IPPortPrototype ppPortPrototype = PortPrototype as IPPortPrototype;
                if ( ppPortPrototype != null )
                {
                    ppPortPrototype.ProvidedInterfaceTref.PropertyChanged -= InterfaceTrefPropertyChanged;
                }
                else if ( rPortPrototype != null )
                {
                    rPortPrototype.RequiredInterfaceTref.PropertyChanged -= InterfaceTrefPropertyChanged;
                }
                else if ( prPortPrototype != null )
                {
                    prPortPrototype.ProvidedRequiredInterfaceTref.PropertyChanged -= InterfaceTrefPropertyChanged;
                }
            }
            UnregisterPortInterfaceEvents();
        }

        /// <summary>
        /// Updates the corresponding port interface view model without updating the model.
        /// This is used when the changes which are made is on the Model.
        /// </summary>
        public void UpdatePortInterfaceViewModel()
        {
            // The interface node is rebuilt from the current model state in its own diagram
            // transaction, which wraps the one in CreatePortInterfaceViewModel.
            SwComponentTypeViewModelInterface.Model.Diagram
                .StartTransaction( "InitializePortInterfaces" );
            portInterfaceViewModel?.Remove();
            CreatePortInterfaceViewModel();
            SwComponentTypeViewModelInterface.Model.Diagram
                .CommitTransaction( "InitializePortInterfaces" );
        }

        #endregion   

        public IReferrable GetEntityForReferenceBrowser()
        {
            return PortPrototype;
        }

        public bool CanAddSynchronizedTimeBaseProviderInterface()
        {
            return (bool)PortPrototype.CheckSetNewSynchronizedTimeBaseProviderInterface();
        }

        public bool CanAddSynchronizedTimeBaseConsumerInterface()
        {
            return (bool)PortPrototype.CheckSetNewSynchronizedTimeBaseConsumerInterface();
        }

        public IPortInterface AddSynchronizedTimeBaseProviderInterface()
        {
            return PortPrototype.SetNewSynchronizedTimeBaseProviderInterface();
        }

        public IPortInterface AddSynchronizedTimeBaseConsumerInterface()
        {
            return PortPrototype.SetNewSynchronizedTimeBaseConsumerInterface();
        }
    }
}
