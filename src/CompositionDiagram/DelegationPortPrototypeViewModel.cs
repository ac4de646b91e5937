/*
 * Shows one port prototype as a node in a composition diagram and keeps its on-screen appearance:
 * fill and text colour, font, text side, name and node visibility, opacity and highlight. It also
 * exposes the commands the diagram runs against that port. The constructor sets default appearance
 * from application settings, builds the graphical property descriptors and subscribes to the
 * port's deletion, rename, connector-attached and interface-reference events. Cleanup, Delete and
 * Remove detach those handlers again. Most model-changing commands first check Model.MayEdit
 * together with a domain check, then change the port or its interface, then call
 * UpdateCompatibilityInformation on the diagram model. Setting TextSide moves the attachment spot
 * and notifies every binding that depends on which side the label is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// View model for one IPortPrototype node. Each implemented interface lets a diagram command
    /// (hide, copy, style, locate, add interface, connect, search and so on) ask this node whether
    /// an action is possible through a Can... or Supports... method, and then perform it through a
    /// matching action method.
    /// </summary>
    internal class DelegationPortPrototypeViewModel : DiagramBaseNodeViewModel, IRemotePortPrototypeTextSideConfiguratable, IHighlightable, IRemoteFontFamilyConfiguratable, ICleanup, ILocateable, IRemoteNameConfiguratable, IRemoveable, IDeleteable, IPortInterfaceAddable, IStyleApplieable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IGraphicalPropertyEditable, IValidateable, IRenameable, IDependencyElementsAddable, IDomainModelEntitySupportable, IGraphicalPortPrototypeViewModel, IHideable, IContainsSdId, IDelegationPortPrototypeAddable, IPortInterfaceElementAddedable, ICopyable, IPortPrototypeConnectable, IRemoteForegroundColorConfiguratable, IRemoteVisibleStateConfiguratable, IRemoteNameVisibleStateConfiguratable, IRemoteFontSizeConfiguratable, IDependingFreeTextNoticeElement, IFreeTextNoticeAddable, IHorizontalAlignmentCorrectionOffsetProvider, ISearchableElement, IReferenceBrowsable
    {
        /// <summary>
        /// The diagram model that owns this node. It is used for node and link lookups, for the
        /// MayEdit permission check and to refresh compatibility and connection information after a
        /// change.
        /// </summary>
        private readonly CompositionDiagramModel model;
        /// <summary>
        /// Fill brush chosen by DefaultLayoutFactory from the port prototype at construction. The
        /// 'as' cast leaves it null if the factory returns a brush that is not a SolidColorBrush.
        /// </summary>
        private System.Windows.Media.SolidColorBrush color;
        private System.Windows.Media.FontFamily fontFamily;
        private float fontSize;
        private System.Windows.FontStyle fontStyle;
        private System.Windows.Media.SolidColorBrush foregroundColor;
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        /// <summary>
        /// Set only by Collapse and Expand through the private IsCollapsed setter, and written out
        /// by MakeXElement.
        /// </summary>
        private bool isCollapsed;
        /// <summary>
        /// Drives the port icon and the visibility of the connected-ports tooltip section. It
        /// changes only while the ShowConnectedPortPrototypes setting is on.
        /// </summary>
        private bool isConnected;
        private bool isHighlighted;
        /// <summary>
        /// Visibility.Visible is the enum's zero value, so a new node starts visible until
        /// something assigns IsVisible.
        /// </summary>
        private Visibility isVisible;
        /// <summary>
        /// A value of 1 means the node is not filtered; IsFiltered reports any deviation from 1.
        /// </summary>
        private double opacity = 1;
        /// <summary>
        /// Starts at the default Visible and is then set from settings in the constructor through
        /// RemoteNameVisibleAccessor.
        /// </summary>
        private Visibility nameVisibility;
        /// <summary>
        /// Only stored and exposed here, through RecomputeTextSideAfterMove and its boolean
        /// property descriptor.
        /// </summary>
        private bool recomputeTextSideAfterMove;
        /// <summary>
        /// Derived in the TextSide setter; it has no setter of its own.
        /// </summary>
        private Spot spot;
        private TextSide textSide;

        /// <summary>
        /// Width and height both use the default port width, so the node is square. PortPrototype
        /// has to be assigned before anything that reads it: SdId, TextSide, the colour, the
        /// descriptors and the event registration.
        /// </summary>
        public DelegationPortPrototypeViewModel(CompositionDiagramModel model, IPortPrototype portPrototype) : base(model, DefaultLayoutFactory.GetDefaultPortPrototypeWidth(), DefaultLayoutFactory.GetDefaultPortPrototypeWidth())
        {
            this.model = model;

            // Category is the diagram node-data category string for this kind of node.
            Category = "DelegationPort";

            this.PortPrototype = portPrototype;
            // The domain id is kept as a string because link FromPort and ToPort values are
            // compared with it in GetLocalSwConnectorElements.
            this.SdId = this.PortPrototype.SdId.ToString();
            this.fontSize = Settings.Default.AppearancePortPrototypeFontSize;
            this.fontStyle = System.Windows.FontStyles.Normal;
            this.foregroundColor = new System.Windows.Media.SolidColorBrush(ColorExtensionMethods.FromHex(Settings.Default.AppearancePortPrototypeFontColor));
            this.fontFamily = new FontFamily(Settings.Default.AppearancePortPrototypeFontFamily);
            // Required ports put their text on the left; provided and PR ports put it on the
            // right. Assigning through the property, not the field, also computes the spot.
            this.TextSide = this.PortPrototype is IRPortPrototype ? TextSide.Left : TextSide.Right;
            this.color = DefaultLayoutFactory.GetDefaultBrush(portPrototype) as System.Windows.Media.SolidColorBrush; 

            // Descriptors are built before the name-visibility and text-side settings are applied
            // below. They hold getter and setter delegates, not values, so they always read the
            // current state.
            this.CreateGraphicalDescriptors();
            this.RegisterPortPrototypeEvents();

            // Routed through the accessor so that both side-specific name bindings are notified.
            // False maps to Hidden, not Collapsed, so the label keeps its layout space.
            this.RemoteNameVisibleAccessor = Settings.Default.AppearancePortPrototypeShowName;
            this.RecomputeTextSideAfterMove = Settings.Default.RecomputeDelegationPortPrototypeTextSideAfterMove;
        }

        public System.Windows.Media.SolidColorBrush Color
        {
            get
            {
                return this.color;
            }
            set
            {
                var oldValue = this.color;
                this.color = value;
                this.RaisePropertyChanged("Color", oldValue, value);
            }
        }

        /// <summary>
        /// Tooltip text built from the port's AUTOSAR path and element type, followed by one of
        /// three interface sections. A resolvable port with an interface shows the interface type
        /// and path. A resolvable port without one shows the two "none" captions. An unresolvable
        /// port shows its stored original path and a warning line.
        /// </summary>
        public string Description
        {
            get
            {
                // The reads happen inside a non-model-modifying transaction; every tooltip getter
                // in this class uses the same wrapper.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Description"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetDescriptionTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble))
                {
                    var sb = new StringBuilder();

                    // Read once before the resolvability check and used only in the resolvable
                    // branch.
                    var portInterface = this.PortPrototype.GetInterface();
                    sb.Append(Properties.Resource.APathCaption + this.PortPrototype.AUTOSARPathName);
                    sb.Append(Environment.NewLine + Properties.Resource.PortPrototypetypeCaption + this.PortPrototype.ElementType);

                    if (this.PortPrototype.IsPortInterfaceResolveable())
                    {
                        if (portInterface != null)
                        {
                            sb.Append(Environment.NewLine + Properties.Resource.InterfaceTypeCaption + portInterface.ElementType);
                            sb.Append(Environment.NewLine + Properties.Resource.InterfaceArPathCaption + portInterface.AUTOSARPathName);
                        }
                        else
                        {
                            sb.Append(Environment.NewLine + Properties.Resource.NoneInterfaceTypeCaption);
                            sb.Append(Environment.NewLine + Properties.Resource.NoneInterfaceArPathCaption);
                        }
                    }
                    else
                    {
                        // The interface could not be resolved, so the path recorded on the port is
                        // shown instead of a live interface's path.
                        sb.Append(Environment.NewLine + Properties.Resource.InterfaceArPathCaption + this.PortPrototype.GetOriginalAutosarPath());
                        sb.Append(Environment.NewLine + Properties.Resource.PortPrototypeContainsUnresolvablePortInterfaceMessage);
                    }

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Tooltip listing the names of the ports at the far end of each local connector, capped at
        /// five entries. For example, with seven connectors, entries 0 to 4 are written; on the
        /// sixth pass count is 5, so "- ..." is appended and the loop ends. With exactly five
        /// connectors no ellipsis appears.
        /// </summary>
        public string TargetDescription
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("TargetDescription"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetDescriptionTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble))
                {
                    // only list 5 entires and a ... if more
                    var count = 0;

                    var sb = new StringBuilder();
                    foreach (var element in this.GetLocalSwConnectorElements())
                    {
                        if (count > 4)
                        {
                            sb.Append(System.Environment.NewLine + "- ...");
                            break;
                        }

                        // A connector can have this port at either end, so take the To end and
                        // switch to the From end if the To end is this node.
                        var portViewModel = element.ToPortPrototypeViewModel;

                        if (portViewModel == this)
                        {
                            portViewModel = element.FromPortPrototypeViewModel;
                        }

                        // The first entry gets no leading newline, so the text never starts with
                        // an empty line.
                        if (sb.Length == 0)
                        {
                            sb.Append("- " + portViewModel.EditorName);
                        }
                        else
                        {
                            sb.Append(System.Environment.NewLine + "- " + portViewModel.EditorName);
                        }

                        count++;
                    }

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Lists up to five short names of the interface's elements, using the same cap and
        /// ellipsis rule as TargetDescription. It returns an empty string when the interface is
        /// unresolvable, missing or has no elements.
        /// </summary>
        public string InterfaceElementsDescription
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InterfaceElementsDescription"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetDescriptionTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble))
                {
                    // only list 5 entires and a ... if more
                    var count = 0;

                    var sb = new StringBuilder();

                    var portInterface = this.PortPrototype.GetInterface();
                    // Both guards are needed: an unresolvable port and a resolvable port without
                    // an interface each yield an empty list.
                    if (this.PortPrototype.IsPortInterfaceResolveable() && portInterface != null)
                    {
                        var interfaceElements = this.PortPrototype.GetInterface().GetInterfaceElements().ToList();

                        if (interfaceElements.Any())
                        {
                            foreach (var interfaceElement in interfaceElements)
                            {
                                if (count > 4)
                                {
                                    sb.Append(Environment.NewLine + "- " + "...");
                                    break;
                                }

                                if (sb.Length == 0)
                                {
                                    sb.Append("- " + interfaceElement.ShortName.Value);
                                }
                                else
                                {
                                    sb.Append(Environment.NewLine + "- " + interfaceElement.ShortName.Value);
                                }

                                count++;
                            }
                        }
                    }

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Hides the interface-elements tooltip section in exactly the cases where
        /// InterfaceElementsDescription returns an empty string.
        /// </summary>
        public Visibility InterfaceElementsDescriptionVisibility
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InterfaceElementsDescriptionVisibility"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetDescriptionTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble))
                {
                    var portInterface = this.PortPrototype.GetInterface();
                    if (this.PortPrototype.IsPortInterfaceResolveable() && portInterface != null && this.PortPrototype.GetInterface().GetInterfaceElements().Any())
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the cached isConnected flag rather than querying links, so it reflects the last
        /// UpdatePortPrototypeConnectedInformation call.
        /// </summary>
        public Visibility ConnectedPortPrototypesDescriptionVisibility
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ConnectedPortPrototypesDescriptionVisibility"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetDescriptionTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble))
                {
                    if (this.isConnected)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }
            set
            {
                var oldValue = this.fontFamily;
                this.fontFamily = value;
                this.RaisePropertyChanged("FontFamily", oldValue, value);
            }
        }

        public float FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                var oldValue = this.fontSize;
                this.fontSize = value;
                this.RaisePropertyChanged("FontSize", oldValue, value);
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }
            set
            {
                var oldValue = this.fontStyle;
                this.fontStyle = value;
                this.RaisePropertyChanged("FontStyle", oldValue, value);
            }
        }

        public System.Windows.Media.SolidColorBrush ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }
            set
            {
                var oldValue = this.foregroundColor;
                this.foregroundColor = value;
                this.RaisePropertyChanged("ForegroundColor", oldValue, value);
            }
        }

        public CompositionDiagramModel Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// Only the label on the active text side is editable; exactly one of this and
        /// NameEditableRight is true.
        /// </summary>
        public bool NameEditableLeft
        {
            get
            {
                return this.textSide == TextSide.Left;
            }
        }

        public bool NameEditableRight
        {
            get
            {
                return this.textSide == TextSide.Right;
            }
        }

        /// <summary>
        /// The setter raises only the side-specific property names, because the view binds to
        /// NameVisibilityLeft and NameVisibilityRight rather than to this property.
        /// </summary>
        public Visibility NameVisibility
        {
            get
            {
                return this.nameVisibility;
            }
            set
            {
                var oldValue = this.nameVisibility;
                this.nameVisibility = value;
                this.RaisePropertyChanged("NameVisibilityLeft", oldValue, value);
                this.RaisePropertyChanged("NameVisibilityRight", oldValue, value);
            }
        }

        /// <summary>
        /// The left label is visible only when the text side is Left, and then it follows
        /// NameVisibility. On the Right side it is always Collapsed.
        /// </summary>
        public Visibility NameVisibilityLeft
        {
            get
            {
                if (this.textSide == TextSide.Left)
                {
                    return this.NameVisibility;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility NameVisibilityRight
        {
            get
            {
                if (this.textSide == TextSide.Right)
                {
                    return this.NameVisibility;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns an empty string when the port has no interface.
        /// </summary>
        public string PortInterfaceDescription
        {
            get
            {
                var portInterface = this.PortPrototype.GetInterface();

                return portInterface?.SdDescription.Value ?? string.Empty;
            }
        }

        public string PortInterfaceServiceKind
        {
            get
            {
                var portInterface = this.PortPrototype.GetInterface();

                // The service kind value is converted with ToString; a missing interface gives an
                // empty string.
                return portInterface?.ServiceKind.Value.ToString() ?? string.Empty;
            }
        }

        public string PortInterfaceShortName
        {
            get
            {
                var portInterface = this.PortPrototype.GetInterface();

                return portInterface == null ? string.Empty : portInterface.ShortName.Value;
            }
        }

        public string PortPrototypeDescription
        {
            get
            {
                return this.PortPrototype.SdDescription.Value ?? string.Empty;
            }
        }

        /// <summary>
        /// The icon depends on the port, the text side and the connection state. That is why
        /// TextSide, IsConnected and the interface-reference and IsService handlers all raise
        /// "PortPrototypeIcon".
        /// </summary>
        public System.Windows.Media.Brush PortPrototypeIcon
        {
            get
            {
                return DefaultLayoutFactory.GetDefaultDelegationPortPrototypeBrush(this.PortPrototype, this.textSide, this.IsConnected);
            }
        }

        public Spot Spot
        {
            get
            {
                return this.spot;
            }
        }

        /// <summary>
        /// The outline uses the shared highlight stroke when highlighted; otherwise a new
        /// transparent brush is created on each read.
        /// </summary>
        public System.Windows.Media.Brush Stroke
        {
            get
            {
                if (this.isHighlighted)
                {
                    return DefaultLayoutFactory.HighlightStroke;
                }

                return new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// Setting Right anchors the node at MiddleLeft with OffsetX 2; setting Left anchors it at
        /// MiddleRight with OffsetX -2. In both cases the anchor is moved two units inward from the
        /// edge opposite the label.
        /// </summary>
        public TextSide TextSide
        {
            get
            {
                return this.textSide;
            }
            set
            {
                var oldValue = this.textSide;
                this.textSide = value;

                if (value == TextSide.Right)
                {
                    this.spot = Spot.MiddleLeft;
                    this.spot.OffsetX = 2;
                }
                else
                {
                    this.spot = Spot.MiddleRight;
                    this.spot.OffsetX = -2;
                }

                // Notifies everything derived from the text side: the spot, both name
                // visibilities, both editability flags and the icon.
                this.RaisePropertyChanged("Spot", oldValue, value);
                this.RaisePropertyChanged("NameVisibilityLeft", oldValue, value);
                this.RaisePropertyChanged("NameVisibilityRight", oldValue, value);
                this.RaisePropertyChanged("NameEditableLeft", oldValue, value);
                this.RaisePropertyChanged("NameEditableRight", oldValue, value);
                this.RaisePropertyChanged("PortPrototypeIcon", null, false);
            }
        }
        
        public bool RecomputeTextSideAfterMove
        {
            get
            {
                return this.recomputeTextSideAfterMove;
            }
            set
            {
                this.recomputeTextSideAfterMove = value;
            }
        }

        /// <summary>
        /// Private setter: the collapsed state changes only through Collapse and Expand.
        /// </summary>
        public bool IsCollapsed
        {
            get
            {
                return this.isCollapsed;
            }
            
            private set
            {
                this.isCollapsed = value;
            }
        }

        /// <summary>
        /// With onlyUnregister set, only the event handlers are detached and the node stays usable.
        /// A full cleanup also empties and drops the descriptor list and clears PortPrototype;
        /// after that, any member that dereferences PortPrototype will throw
        /// NullReferenceException.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            if (onlyUnregister)
            {
                this.UnregisterPortPrototypeEvents();
                return;
            }

            // Handlers are detached before PortPrototype is set to null, because unregistering
            // dereferences the port.
            this.UnregisterPortPrototypeEvents();
            this.graphicalPropertyDescriptors.Clear();

            this.PortPrototype = null;
            this.graphicalPropertyDescriptors = null;
        }

        public bool CanCopy()
        {
            return true;
        }

        /// <summary>
        /// Returns one copy item per free-text notice attached to this node, each keyed by this
        /// node's SdId, so the notices are copied along with it.
        /// </summary>
        public List<GraphicalCopyItem> GetDependingElementsCopyList()
        {
            var items = new List<GraphicalCopyItem>();
            foreach (var element in GetReferencingFreeTextNoticeElements())
            {
                items.Add(new GraphicalCopyItem(this.SdId, null, element));
            }
            return items;
        }

        public List<IBaseElement> GetEntityCopyList()
        {
            return new List<IBaseElement> { GetEntity() };
        }

        /// <summary>
        /// No extra graphical objects are copied with this node.
        /// </summary>
        public List<object> GetGraphicalCopyList()
        {
            return new List<object>();
        }

        /// <summary>
        /// True only when the port's interface resolves, the port is editable and its owner is a
        /// composition type. The check then follows the port kind: for a provided port the
        /// composition must accept a new required port, for a required port a new provided port,
        /// and for any other kind a new PR port.
        /// </summary>
        public bool CanAddDelegationPortPrototype()
        {
            if (PortPrototype.IsPortInterfaceResolveable() && this.Model.MayEdit(PortPrototype))
            {
                if (this.PortPrototype.Owner is ICompositionSwComponentType cp)
                {
                    if (PortPrototype is IPPortPrototype)
                    {
                        return cp.CheckAddNewRPort();
                    }
                    else if (PortPrototype is IRPortPrototype)
                    {
                        return cp.CheckAddNewPPort();
                    }
                    else
                    {
                        return cp.CheckAddNewPRPort();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a port of the opposite direction on the owning composition and gives it the same
        /// interface. It then joins the two with a pass-through connector: P creates R, R creates
        /// P, anything else creates PR. It returns null when the owner is not a composition type.
        /// </summary>
        public IPortPrototype CreateDelegationPortPrototype()
        {
            if (this.PortPrototype.Owner is ICompositionSwComponentType cp)
            {
                // The default name is generated from this port's short name together with the
                // short names already used by the composition's ports.
                var name = torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ElementNameHelper.GenerateDefaultName(
                                           this.PortPrototype.ShortName.Value, this.PortPrototype.ShortName.Value, cp.Ports.Select(port => port.ShortName.Value));

                if (this.PortPrototype is IPPortPrototype)
                {
                    var rp = cp.Ports.AddNewRPortPrototype(true);
                    rp.ShortName.TrySet(name);
                    rp.TrySetInterface(this.PortPrototype.GetInterface());

                    cp.AddNewPassThoughtConnection(this.PortPrototype, rp);
                    return rp;
                }
                else if (this.PortPrototype is IRPortPrototype)
                {
                    var pp = cp.Ports.AddNewPPortPrototype(true);
                    pp.ShortName.TrySet(name);
                    pp.TrySetInterface(this.PortPrototype.GetInterface());

                    cp.AddNewPassThoughtConnection(this.PortPrototype, pp);
                    return pp;
                }
                else
                {
                    var prp = cp.Ports.AddNewPRPortPrototype(true);
                    prp.ShortName.TrySet(name);
                    prp.TrySetInterface(this.PortPrototype.GetInterface());

                    cp.AddNewPassThoughtConnection(this.PortPrototype, prp);
                    return prp;
                }
            }

            return null;
        }

        public bool SupportsAddDelegationPortPrototype()
        {
            return this.Model.MayEdit(this.PortPrototype);
        }

        /// <summary>
        /// Deletion needs both the domain's own check and edit permission on the port.
        /// </summary>
        public bool CanDelete()
        {
            return PortPrototype.CheckDelete() && Model.MayEdit(this.PortPrototype);
        }

        public IEnumerable<IBaseElement> GetElementsForDeletion()
        {
            return new List<IBaseElement> { PortPrototype };
        }

        /// <summary>
        /// Deletes the domain port rather than just the diagram node. If the delete check fails,
        /// its message is shown and nothing is changed.
        /// </summary>
        public void Delete()
        {
            var check = PortPrototype.CheckDelete();
            if (check)
            {
                // Collected before the domain deletion so the list reflects the links as they were
                // before the port went away.
                var freeTestNotices = GetReferencingFreeTextNoticeElements();

                // Notices are removed and handlers detached only when the deletion itself
                // succeeds.
                if (PortPrototype.DeleteForComfortableAccess())
                {
                    foreach (var freeTestNotice in freeTestNotices)
                    {
                        freeTestNotice.Remove();
                    }
                    UnregisterPortPrototypeEvents();
                }
            } 
            else
            {
                check.Message.Submit().Display();
            }
        }

        /// <summary>
        /// Scans the composition's pass-through connectors and, for each one that touches this
        /// port, adds the port at the other end. A connector whose two ends are both this port adds
        /// nothing. The same neighbour can appear more than once if several connectors join them.
        /// </summary>
        public List<IPortPrototype> DetermineDependingPortPrototypeElements()
        {
            var result = new List<IPortPrototype>();

            foreach (var passthroughSwConnector in this.model.GraphicalCompositionDiagram.Composition.Connectors.OfType<IPassThroughSwConnector>())
            {
                var providedPortPrototypeOuterOuterRef = passthroughSwConnector.ProvidedOuterPortRef.Value;
                var requiredPortPrototypeOuterOuterRef = passthroughSwConnector.RequiredOuterPortRef.Value;

                if (providedPortPrototypeOuterOuterRef == this.PortPrototype || requiredPortPrototypeOuterOuterRef == this.PortPrototype)
                {
                    if (providedPortPrototypeOuterOuterRef != this.PortPrototype)
                    {
                        result.Add(providedPortPrototypeOuterOuterRef);
                    }
                    else if (requiredPortPrototypeOuterOuterRef != this.PortPrototype)
                    {
                        result.Add(requiredPortPrototypeOuterOuterRef);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For each delegation connector touching this port, adds the left component prototype if
        /// it is set and otherwise the right one. At most one entry is added per connector.
        /// </summary>
        public List<ISwComponentPrototype> DetermineDependingSwComponentPrototypeElements()
        {
            var result = new List<ISwComponentPrototype>();

            foreach (var delegationSwConnector in this.model.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
            {
                var leftPortPrototypeRRef = delegationSwConnector.GetLeftPortPrototype();
                var rightPortPrototypeRRef = delegationSwConnector.GetRightPortPrototype();

                if (leftPortPrototypeRRef == this.PortPrototype || rightPortPrototypeRRef == this.PortPrototype)
                {
                    var leftSwComponentPrototypeRRef = delegationSwConnector.GetLeftComponentPrototype();
                    var rightSwComponentPrototypeRRef = delegationSwConnector.GetRightComponentPrototype();

                    if (leftSwComponentPrototypeRRef != null)
                    {
                        result.Add(leftSwComponentPrototypeRRef);
                    }
                    else if (rightSwComponentPrototypeRRef != null)
                    {
                        result.Add(rightSwComponentPrototypeRRef);
                    }
                }
            }

            return result.Where(x => x != null).ToList();
        }

        public bool SupportsDependingElementsDetermination()
        {
            return true;
        }

        /// <summary>
        /// The getter reads the domain short name inside a non-modifying transaction. The setter
        /// ignores null on either side.
        /// </summary>
        public string Name
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Name"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.GetShortNameTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble))
                {
                    return this.PortPrototype.ShortName.Value;
                }

            }
            set
            {
                if (this.Name != null && value != null)
                {
                    // Computed before TrySet: afterwards Name already returns the new value, so
                    // the comparison would always be equal. The comparison is culture-sensitive.
                    var nameChanges = !this.Name.Equals(value, StringComparison.CurrentCulture);
                    var result = this.PortPrototype.ShortName.TrySet(value);
                    // The uniqueness check runs after the attempted set, against all elements of
                    // the port's owner.
                    var uniqueName = torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ElementNameHelper.CheckUniqueName(this.PortPrototype.Owner, this.PortPrototype);

                    if (result)
                    {
                        this.RaisePropertyChanged("Name", this.Name, value);
                    }
                    else
                    {
                        result.Message.Submit().Display();
                    }

                    // The uniqueness warning is separate from the TrySet result. It appears
                    // whenever the requested name differs from the previous one and the owner's
                    // names are not unique after the attempt.
                    if (nameChanges && !uniqueName)
                    {
                        DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                    }
                }
            }
        }
        
        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            return this.model.AddFreeTextNotice(this);
        }

        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        /// <summary>
        /// Free-text notices linked to this node in either direction. Both lists are concatenated
        /// without removing duplicates, so a notice linked both ways appears twice.
        /// </summary>
        public List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements()
        {
            var list = this.Model.GetToNodesForNode(this).OfType<FreeTextNoticeViewModel>().ToList();
            list.AddRange(this.Model.GetFromNodesForNode(this).OfType<FreeTextNoticeViewModel>());
            return list;
        }

       
        public IBaseElement GetEntity()
        {
            return this.PortPrototype;
        }

        /// <summary>
        /// Taken from the base class's remote position accessor. ComputeTextSideForSwConnector
        /// compares these X values between nodes.
        /// </summary>
        public Point AbsolutePosition
        {
            get
            {
                return this.RemotePositionAccessor;
            }
        }

        public Image EditorIcon
        {
            get
            {
                return this.PortPrototype.ActualWpfImage;
            }
        }

        public override string EditorName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Assignments are ignored while the ShowConnectedPortPrototypes setting is off, and also
        /// when the value is unchanged. The flag then keeps its last value. Only the icon is
        /// notified of a change.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return this.isConnected;
            }
            set
            {
                if (Settings.Default.ShowConnectedPortPrototypes && this.isConnected != value)
                {
                    this.isConnected = value;
                    this.RaisePropertyChanged("PortPrototypeIcon", null, false);
                }
            }
        }

        /// <summary>
        /// Example: an opacity of 0.3 gives |0.3 - 1| = 0.7, which is greater than epsilon, so the
        /// node counts as filtered. Only an opacity of exactly 1 reports false.
        /// </summary>
        public bool IsFiltered
        {
            get
            {
                return Math.Abs(this.opacity - 1) > double.Epsilon;
            }
        }

        /// <summary>
        /// A change spreads to every attached free-text notice. Each link of this node is then
        /// shown only when both of its port endpoints are visible, and is set to Hidden otherwise.
        /// The equality guard stops repeated assignments from triggering the cascade again.
        /// </summary>
        public override Visibility IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                if (this.isVisible != value)
                {
                    var oldValue = this.isVisible;
                    this.isVisible = value;

                    foreach (var freeTextNotice in GetReferencingFreeTextNoticeElements())
                    {
                        freeTextNotice.IsVisible = value;
                    }

                    var links = this.Model.GetLinksForNode(this).ToList();

                    foreach (var link in links)
                    {
                        link.IsVisible = link.AreBothPortPrototypeEndpointsVisible() ? Visibility.Visible : Visibility.Hidden;
                    }
                    this.RaisePropertyChanged("IsVisible", oldValue, value);
                }
            }
        }

        public IPortPrototype PortPrototype { get; private set; }

        /// <summary>
        /// Assigned once in the constructor from the port's domain id.
        /// </summary>
        public string SdId { get; }

        public string Uuid
        {
            get { return this.PortPrototype.Uuid.Value; }
        }

        #region IContainsSdId Members

        /// <summary>
        /// Returns the composition of the diagram, not the port's own Owner.
        /// </summary>
        public torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IIdentifiable Owner
        {
            get
            {
                return this.model.GraphicalCompositionDiagram.Composition;
            }
        }

        #endregion

        public void RefreshCollapsedState()
        {
        }

        public bool CanHide()
        {
            return true;
        }

        /// <summary>
        /// Links of this node whose FromPort or ToPort matches this node's SdId, keeping only
        /// software-connector links; other link kinds, such as notice links, are dropped. The
        /// result is evaluated lazily each time it is enumerated.
        /// </summary>
        public IEnumerable<SwConnectorViewModel> GetLocalSwConnectorElements()
        {
            return Model.GetLinksForNode(this).Where(x => x.FromPort == this.SdId || x.ToPort == this.SdId).OfType<SwConnectorViewModel>();
        }

        public void OpenAssociatedHelpDeskPage()
        {
            var context = this.PortPrototype?.GetHelpContext();
            if (context != null)
            {
                context.Show();
            }
        }

        /// <summary>
        /// Only a real change raises "Stroke", which switches the outline between the highlight
        /// stroke and transparent.
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                return this.isHighlighted;
            }
            set
            {
                if (this.isHighlighted != value)
                {
                    this.isHighlighted = value;
                    this.RaisePropertyChanged("Stroke", null, value);
                }
            }
        }

        /// <summary>
        /// The label sits to the right of the port when TextSide is Right, so no correction is
        /// needed. On the Left it shifts by the measured name width plus 6. For example, a name 40
        /// units wide gives -46.
        /// </summary>
        public double HorizontalAlignmentCorrectionOffset
        {
            get
            {
                if (this.TextSide == TextSide.Right)
                {
                    return 0;
                }
                else
                {
                    return -(FontExtensionMethods.MeasureTextSize(this.Name, this.FontFamily, this.FontStyle, FontWeights.Normal, FontStretches.Normal, this.FontSize).Width + 6);
                }
            }
        }

        public bool CanLocateInProjectManager()
        {
            return true;
        }

        public bool CanLocateTypeInProjectManager()
        {
            return false;
        }

        /// <summary>
        /// Locating in the AUTOSAR files is offered only for ports the domain marks as splitable.
        /// </summary>
        public bool CanLocateInAutosarProjectFiles()
        {
            return this.PortPrototype.IsSplitable;
        }

        public bool CanLocateTypeInAutosarProjectFiles()
        {
            return false;
        }

        public void LocateInProjectManager()
        {
            Components.ARViewComponentAccess.ARView.Locate(this.PortPrototype, true);
        }

        /// <summary>
        /// Locating the type is not offered (both CanLocateType methods return false), so these
        /// methods throw.
        /// </summary>
        public void LocateTypeInProjectManager()
        {
            throw new NotSupportedException();
        }

        public void LocateInAutosarProjectFiles()
        {
            Components.AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(this.PortPrototype, true);
        }

        public void LocateTypeInAutosarProjectFiles()
        {
            throw new NotSupportedException();
        }

        public bool ElementContainsAdaptiveSupport
        {
            get
            {
                return true;
            }
        }

        public bool ElementContainsClassicSupport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each Add...Interface method creates a new interface of that kind on the port and then
        /// refreshes compatibility, because connectors' compatibility depends on the interface.
        /// </summary>
        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddClientServerInterface()
        {
            var portInterface = this.PortPrototype.SetNewClientServerInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public void AddExistingPortInterface(torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface portInterface)
        {
            this.PortPrototype.TrySetInterface(portInterface);
            this.Model.UpdateCompatibilityInformation();
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddModeSwitchInterface()
        {
            var portInterface = this.PortPrototype.SetNewModeSenderReceiverInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddNvDataInterface()
        {
            var portInterface = this.PortPrototype.SetNewNvDataInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddParameterInterface()
        {
            var portInterface = this.PortPrototype.SetNewParameterInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddSenderReceiverInterface()
        {
            var portInterface = this.PortPrototype.SetNewSenderReceiverInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddTriggerInterface()
        {
            var portInterface = this.PortPrototype.SetNewTriggerInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddServiceInterface()
        {
            var portInterface = this.PortPrototype.SetNewServiceInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddPersistencyFileStorageInterface()
        {
            var portInterface = this.PortPrototype.SetNewPersistencyFileStorageInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddPersistencyKeyValueStorageInterface()
        {
            var portInterface = this.PortPrototype.SetNewPersistencyKeyValueStorageInterface();
            this.Model.UpdateCompatibilityInformation();

            return portInterface;
        }

        /// <summary>
        /// Each CanAdd...Interface method combines the domain check for that interface kind with
        /// edit permission.
        /// </summary>
        public bool CanAddClientServerInterface()
        {
            return this.PortPrototype.CheckSetNewClientServerInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddPersistencyFileStorageInterface()
        {
            return this.PortPrototype.CheckSetNewPersistencyFileStorageInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddPersistencyKeyValueStorageInterface()
        {
            return this.PortPrototype.CheckSetNewPersistencyKeyValueStorageInterface() && Model.MayEdit(this.PortPrototype);
        }

        /// <summary>
        /// This overload checks whether a specific existing interface may be assigned; the
        /// parameterless overload below checks only edit permission.
        /// </summary>
        public bool CanAddExistingPortInterface(torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface portInterface)
        {
            return this.PortPrototype.CheckSetInterface(portInterface) && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddExistingPortInterface()
        {
            return Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddModeSwitchInterface()
        {
            return this.PortPrototype.CheckSetNewModeSenderReceiverInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddNvDataInterface()
        {
            return this.PortPrototype.CheckSetNewNvDataInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddParameterInterface()
        {
            return this.PortPrototype.CheckSetNewParameterInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddSenderReceiverInterface()
        {
            return this.PortPrototype.CheckSetNewSenderReceiverInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddTriggerInterface()
        {
            return this.PortPrototype.CheckSetNewTriggerInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddServiceInterface()
        {
            return this.PortPrototype.CheckSetNewServiceInterface() && Model.MayEdit(this.PortPrototype);

        }

        /// <summary>
        /// Removal needs an interface to be present, the domain to accept a null interface and edit
        /// permission.
        /// </summary>
        public bool CanRemovePortInterface()
        {
            return this.PortPrototype.GetInterface() != null && this.PortPrototype.CheckSetInterface(null) && Model.MayEdit(this.PortPrototype);
        }

        public bool HasPortInterface()
        {
            return this.PortPrototype.GetInterface() != null;
        }

        /// <summary>
        /// Clears the interface; if the domain rejects it, the rejection message is shown and
        /// compatibility is not refreshed.
        /// </summary>
        public void RemovePortInterface()
        {
            var result = this.PortPrototype.TrySetInterface(null);

            if (result)
            {
                this.PortPrototype.TrySetInterface(null);
                this.Model.UpdateCompatibilityInformation();
            }
            else
            {
                result.Message.Submit().Display();
            }
        }

        /// <summary>
        /// Each Add method for an interface element acts only if the current interface is of the
        /// matching kind; otherwise it silently does nothing.
        /// </summary>
        public void AddDataElement()
        {
            if (this.PortPrototype.GetInterface() is ISenderReceiverInterface portInterface)
            {
                portInterface.DataElements.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        /// <summary>
        /// Sets a new mode group prototype on the interface and creates a new mode declaration
        /// group in that prototype's owning package. It then points the prototype's type reference
        /// at the new group, so both objects are created together.
        /// </summary>
        public void AddModeDeclarationGroup()
        {
            if (this.PortPrototype.GetInterface() is IModeSwitchInterface portInterface)
            {
                var groupPrototype = portInterface.ModeGroup.SetNew(true);
                var modeDeclarationGroup = groupPrototype.OwningPackage.Elements.AddNewModeDeclarationGroup(true);
                groupPrototype.TypeTref.Set(modeDeclarationGroup);

                Model.UpdateCompatibilityInformation();
            }
        }

        public void AddNvData()
        {
            if (this.PortPrototype.GetInterface() is INvDataInterface portInterface)
            {
                portInterface.NvDatas.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        public void AddOperation()
        {
            if (this.PortPrototype.GetInterface() is IClientServerInterface portInterface)
            {
                portInterface.Operations.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        public void AddParameter()
        {
            if (this.PortPrototype.GetInterface() is IParameterInterface portInterface)
            {
                portInterface.Parameters.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        /// <summary>
        /// Triggers can come from either a classic trigger interface or an adaptive service
        /// interface; the classic kind is tried first.
        /// </summary>
        public void AddTrigger()
        {
            if (this.PortPrototype.GetInterface() is ITriggerInterface portInterface)
            {
                portInterface.Triggers.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
            else if (this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Triggers.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        public void AddMethod()
        {
            if (this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Methods.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        public void AddField()
        {
            if (this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Fields.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        public void AddEvent()
        {
            if (this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface)
            {
                serviceInterface.Events.AddNew(true);
                this.Model.UpdateCompatibilityInformation();
            }
        }

        public bool CanAddDataElement()
        {
            return this.PortPrototype.GetInterface() is ISenderReceiverInterface portInterface && portInterface.DataElements.CheckAddNew() && Model.MayEdit(this.PortPrototype); 
        }

        public bool CanAddModeDeclarationGroup()
        {
            return this.PortPrototype.GetInterface() is IModeSwitchInterface portInterface && portInterface.ModeGroup.CheckSetNew() && Model.MayEdit(this.PortPrototype);
        }

        /// <summary>
        /// Stricter than CanAddModeDeclarationGroup: it also requires that the interface has no
        /// mode group yet.
        /// </summary>
        public bool AddModeDeclarationGroupIsAllowed()
        {
            return this.PortPrototype.GetInterface() is IModeSwitchInterface portInterface && portInterface.ModeGroup.CheckSetNew() && portInterface.ModeGroup.Value == null && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddNvData()
        {
            return this.PortPrototype.GetInterface() is INvDataInterface portInterface && portInterface.NvDatas.CheckAddNew() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddOperation()
        {
            return this.PortPrototype.GetInterface() is IClientServerInterface portInterface && portInterface.Operations.CheckAddNew() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddMethod()
        {
            return this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface && serviceInterface.Methods.CheckAddNew();
        }

        public bool CanAddField()
        {
            return this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface && serviceInterface.Fields.CheckAddNew();
        }

        public bool CanAddEvent()
        {
            return this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface && serviceInterface.Events.CheckAddNew();
        }

        public bool CanAddParameter()
        {
            return this.PortPrototype.GetInterface() is IParameterInterface portInterface && portInterface.Parameters.CheckAddNew() && Model.MayEdit(this.PortPrototype);
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true when either the trigger-interface
        /// branch or the service-interface branch passes all three of its checks.
        /// </summary>
        public bool CanAddTrigger()
        {
            return this.PortPrototype.GetInterface() is ITriggerInterface portInterface && portInterface.Triggers.CheckAddNew() && Model.MayEdit(this.PortPrototype) ||
                this.PortPrototype.GetInterface() is torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface.IServiceInterface serviceInterface && serviceInterface.Triggers.CheckAddNew() && Model.MayEdit(this.PortPrototype);
        }

        /// <summary>
        /// Works in two phases. First, inside a non-modifying transaction, it collects candidate
        /// ports. These are the ports of each component prototype's type that have no delegation
        /// connector to this port yet and are compatible, plus other delegation ports with no
        /// pass-through connector to this one that are compatible. Then it shows the dialog and
        /// creates the checked connections inside one model transaction and one graphical
        /// transaction.
        /// </summary>
        public void OpenPortPrototypeConnectionEditor()
        {
            var list = new List<Dialogs.ConnectPortPrototypesListItem>();

            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenPortPrototypeConnectionEditor"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.CollectPortPrototypesTransaction, this.model.GetDiagram()), UserTransactionType.NoModifyModelUndoAble, true, false))
            {
                var composition = this.Model.GraphicalCompositionDiagram.Composition;
            
                foreach (var swCompViewModel in this.Model.NodesSource.OfType<SwComponentPrototypeViewModel>())
                {
                    // Component prototypes whose type cannot be resolved add no candidates.
                    var type = swCompViewModel.GetSwComponentTypeFromPrototype();
                    if (type != null)
                    {
                        foreach (var port in type.Ports)
                        {
                            if (!composition.DelegationSwConnectorAlreadyExists(port, swCompViewModel.SwComponentPrototype, this.PortPrototype) &&
                                port.MayCreteCompatibleConnection(false, this.PortPrototype, true))
                            {
                                list.Add(new Dialogs.ConnectPortPrototypesListItem(port, swCompViewModel.SwComponentPrototype));
                            }
                        }
                    }
                }

                foreach (var other in this.Model.NodesSource.OfType<DelegationPortPrototypeViewModel>())
                {
                    if (!composition.PassThroughSwConnectorAlreadyExists(other.PortPrototype, this.PortPrototype) &&
                        other.PortPrototype.MayCreteCompatibleConnection(true, this.PortPrototype, true))
                    {
                        // A null component prototype marks this item as another outer port; the
                        // creation loop below turns it into a pass-through connector instead of a
                        // delegation connector.
                        list.Add(new Dialogs.ConnectPortPrototypesListItem(other.PortPrototype, null));
                    }
                }
            }
          
            var rtf = new Dialogs.ConnectPortPrototypesDialog()
            {
                Elements = new Dialogs.ConnectPortPrototypesViewModel(list)
            };

            // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation.
            var diaRes = rtf.ShowDialog();

            // Nothing is created, and no transaction is opened, when the dialog is cancelled or
            // nothing is checked.
            if (diaRes == true && rtf.Elements.Elements.Any(x => x.IsChecked))
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenPortPrototypeConnectionEditor"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.CreateSwConnectorElementsTransaction, this.model.GetDiagram()), UserTransactionType.ModifyModelUndoAble, true, false))
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Model.GetDiagram(), "OpenPortPrototypeConnectionEditor"))
                {
                    var masterElement = Model.GraphicalCompositionDiagram.Composition;

                    foreach (var newConnection in rtf.Elements.Elements)
                    {
                        if (newConnection.IsChecked)
                        {
                            if (newConnection.SwComponentPrototype != null)
                            {
                                masterElement.AddNewDelegationConnection(this.PortPrototype, newConnection.PortPrototype, newConnection.SwComponentPrototype);
                            }
                            else
                            {
                                masterElement.AddNewPassThoughtConnection(newConnection.PortPrototype, this.PortPrototype);
                            }
                        }
                    }

                    // After the connectors are created, the diagram's connection links and
                    // compatibility information are rebuilt.
                    Model.UpdateCompositionSwComponentConnections();
                    Model.UpdateCompatibilityInformation();
                }
            }
        }

        /// <summary>
        /// After the property dialog closes, compatibility and connected-state information are
        /// refreshed so the diagram reflects any changes made in the dialog.
        /// </summary>
        public void OpenAssociatedPropertyDialog()
        {
            DialogManagerComponentAccess.DialogManager.ShowDialog(this.PortPrototype, this.model.ContextObject);
            Model.UpdateCompatibilityInformation();
            Model.UpdatePortPrototypeConnectedInformation();
        }

        public bool OpenPropertyDialogAsDefault()
        {
            return true;
        }

        /// <summary>
        /// Exposes the font as its source name; setting it builds a new FontFamily from that name.
        /// </summary>
        public string RemoteFontFamilyAccessor
        {
            get
            {
                return this.FontFamily.Source;
            }
            set
            {
                this.FontFamily = new FontFamily(value);
            }
        }

        public float RemoteFontSizeAccessor
        {
            get
            {
                return this.FontSize;
            }
            set
            {
                this.FontSize = value;
            }
        }

        /// <summary>
        /// Setting a colour wraps it in a new brush, so a brush shared with other elements is not
        /// changed.
        /// </summary>
        public System.Windows.Media.Color RemoteForegroundColorAccessor
        {
            get
            {
                return this.ForegroundColor.Color;
            }
            set
            {
                this.ForegroundColor = new System.Windows.Media.SolidColorBrush(value);
            }
        }

        public string RemoteNameAccessor
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        /// <summary>
        /// False maps to Hidden, matching the constructor and the ShowName descriptor.
        /// </summary>
        public bool RemoteNameVisibleAccessor
        {
            get { return this.NameVisibility == Visibility.Visible; }
            set { this.NameVisibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// Maps between the remote text-side enum and TextSide; any value other than Left becomes
        /// Right.
        /// </summary>
        public RemotePortPrototyeTextSide RemoteTextSideAccessor
        {
            get
            {
                if (this.TextSide == TextSide.Left)
                {
                    return RemotePortPrototyeTextSide.Left;
                }

                return RemotePortPrototyeTextSide.Right;
            }

            set
            {
                this.TextSide = value == RemotePortPrototyeTextSide.Left ? TextSide.Left : TextSide.Right;
            }
        }

        public bool RemoteVisibleAccessor
        {
            get { return IsVisible == Visibility.Visible; }
            // False maps to Hidden, which runs the same cascade to notices and links as any other
            // IsVisible change.
            set { IsVisible = value ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// Removes only the diagram node and its notices; the domain port is left in place, unlike
        /// Delete. Both steps run inside one model transaction and one graphical transaction so
        /// they can be undone together.
        /// </summary>
        public void Remove()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Remove"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DeleteTransaction, Diagram), UserTransactionType.ModifyModelUndoAble, true, false))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "Remove"))
            {
                foreach (var freeTextNotice in GetReferencingFreeTextNoticeElements())
                {
                    freeTextNotice.Remove();
                }

                this.model.RemoveNode(this);
                UnregisterPortPrototypeEvents();
            }
        }

        public void Rename()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The epsilon comparison means only an actual change raises "Opacity".
        /// </summary>
        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                if (Math.Abs(this.opacity - value) > double.Epsilon)
                {
                    var oldValue = this.opacity;
                    this.opacity = value;
                    this.RaisePropertyChanged("Opacity", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Hidden or collapsed nodes are left out of searches.
        /// </summary>
        public bool RelevantForSearch
        {
            get
            {
                return this.IsVisible == Visibility.Visible;
            }
        }

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get { return this.graphicalPropertyDescriptors; }
        }

        /// <summary>
        /// Copies values by index, so it relies on both elements having the same descriptor order;
        /// CanApplyStyleFrom ensures this by requiring the same runtime type. Descriptors flagged
        /// IgnoreDuringStyleApply keep their own value.
        /// </summary>
        public void ApplyStyleFrom(IStyleApplieable element)
        {
            for (var i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
            {
                if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    this.graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
                }
            }
        }

        /// <summary>
        /// The values list must hold an entry for every descriptor index, in the order
        /// CreateGraphicalDescriptors uses; a shorter list throws when indexed.
        /// </summary>
        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            for (var i = 0; i < this.graphicalPropertyDescriptors.Count; i++)
            {
                if (!this.graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    this.graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
                }
            }
        }

        /// <summary>
        /// Style can be copied only from a live element of exactly this runtime type, which keeps
        /// the descriptor lists aligned by index.
        /// </summary>
        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            return element != null && !element.IsObsolete && this.GetType() == element.GetType();
        }

        public List<IBaseElement> GetBaseElementListForValidation()
        {
            return new List<IBaseElement> { this.PortPrototype };
        }

        public bool CheckPortInterfaceDragFromProjectManager(torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface elementToCheck)
        {
            return this.PortPrototype.CheckSetInterface(elementToCheck) && Model.MayEdit(this.PortPrototype);
        }

        /// <summary>
        /// Every local connector votes for a side; if all votes agree, that side is used. For
        /// example, with this node at X 200 and far ends at X 100 and X 300, the first vote is
        /// Right and the second Left, so the votes conflict and the kind default applies. With no
        /// connectors the kind default is used directly.
        /// </summary>
        public void DetermineOptimalTextSide()
        {
            var swConnectors = this.GetLocalSwConnectorElements().ToList();

            if (swConnectors.Any())
            {
                var currentTextSide = this.ComputeTextSideForSwConnector(swConnectors.First());

                foreach (var connector in swConnectors.Skip(1))
                {
                    var textSideForConnector = this.ComputeTextSideForSwConnector(connector);

                    if (currentTextSide != textSideForConnector)
                    {
                        // if we found both sides we use the default for provided or required ports
                        currentTextSide = this.PortPrototype is IRPortPrototype ? TextSide.Left : TextSide.Right;
                        break;
                    }
                    
                    currentTextSide = textSideForConnector;
                }

                this.TextSide = currentTextSide;
            }
            else
            {
                this.TextSide = this.PortPrototype is IRPortPrototype ? TextSide.Left : TextSide.Right;
            }
        }

        /// <summary>
        /// Looks at the far end of the connector and puts the text on the opposite side. For
        /// example, a far end at X 50 with this node at X 120 gives Right. Equal X values give
        /// Left.
        /// </summary>
        private TextSide ComputeTextSideForSwConnector(SwConnectorViewModel swConnector)
        {
            var relevantViewModel1 = swConnector.FromPortPrototypeViewModel;
            var relevantViewModel2 = swConnector.ToPortPrototypeViewModel;

            if (relevantViewModel1 != this)
            {
                return relevantViewModel1.AbsolutePosition.X < this.AbsolutePosition.X ? TextSide.Right : TextSide.Left;
            }

            return relevantViewModel2.AbsolutePosition.X < this.AbsolutePosition.X ? TextSide.Right : TextSide.Left;
        }

        public override string GetPrimarilyText()
        {
            return this.Name;
        }

        /// <summary>
        /// Writes the node's identity, position, appearance, z-order and collapsed state as
        /// attributes, each given with a default value. FontSize is widened to double, TextSide is
        /// written as its enum name and the colour as Color.ToString.
        /// </summary>
        public override XElement MakeXElement(XName n)
        {
            var result = new XElement(n);

            result.Add(XHelper.Attribute("Id", this.SdId, string.Empty));
            result.Add(XHelper.Attribute("UUID", this.Uuid, string.Empty));
            result.Add(XHelper.Attribute("Name", this.Name, string.Empty));
            result.Add(XHelper.Attribute("ElementType", "DelegationPortPrototype", string.Empty));
            result.Add(XHelper.Attribute("X", this.Location.X, 0d));
            result.Add(XHelper.Attribute("Y", this.Location.Y, 0d));
            result.Add(XHelper.Attribute("FontSize", (double)this.FontSize, 0d));
            result.Add(XHelper.Attribute("FontFamily", this.FontFamily.Source, string.Empty));
            result.Add(XHelper.Attribute("Visible", this.IsVisible == Visibility.Visible, true));
            result.Add(XHelper.Attribute("FontColor", this.ForegroundColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("TextSide", this.TextSide.ToString(), string.Empty));
            result.Add(XHelper.Attribute("ShowName", this.NameVisibility == Visibility.Visible, true));
            result.Add(XHelper.Attribute("ZIndex", this.ZIndex, 0));
            result.Add(XHelper.Attribute("IsCollapsed", this.IsCollapsed, false));

            return result;
        }

        /// <summary>
        /// The interface whose IsService event currently has a handler attached, so that handler
        /// can be removed once the port's interface reference changes.
        /// </summary>
        private torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface registeredPortInterface;

        /// <summary>
        /// Unregisters first, so calling this again, for example after each interface-reference
        /// change, never attaches the handler twice.
        /// </summary>
        public void RegisterPortInterfaceEvents()
        {
            this.UnregisterPortInterfaceEvents();

            var portInterface = this.PortPrototype.GetInterface();

            if (portInterface != null)
            {
                portInterface.IsService.PropertyChanged += this.IsServicePropertyChanged;
                this.registeredPortInterface = portInterface;
            }
        }

        /// <summary>
        /// Removes the handler from the tracked interface and also from the port's current
        /// interface while the port is alive. For ordinary events, removing a handler that is not
        /// attached does nothing.
        /// </summary>
        public void UnregisterPortInterfaceEvents()
        {
            if (this.registeredPortInterface != null)
            {
                this.registeredPortInterface.IsService.PropertyChanged -= this.IsServicePropertyChanged;
                this.registeredPortInterface = null;
            }
            if (this.PortPrototype.CheckIsAlive())
            {
                var portInterface = this.PortPrototype.GetInterface();

                if (portInterface != null)
                {
                    portInterface.IsService.PropertyChanged -= this.IsServicePropertyChanged;
                }
            }
        }

        /// <summary>
        /// A port counts as connected if it has any local connector link, or if its domain id
        /// appears in the given set of ids.
        /// </summary>
        public void UpdatePortPrototypeConnectedInformation(HashSet<string> hashSet)
        {
            this.IsConnected = this.GetLocalSwConnectorElements().Any() || hashSet.Contains(this.PortPrototype.SdId.ToString());
        }

        /// <summary>
        /// Seven descriptors, in a fixed order: font colour, font family, font size, text side,
        /// automatic text side, show name and visibility. ApplyStyleFrom matches descriptors by
        /// this index order.
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.ForegroundColor = x, () => this.ForegroundColor, Properties.Resource.FontColorCaption));
            this.GraphicalPropertyDescriptors.Add(new FontDescriptor(x => this.FontFamily = x, () => this.FontFamily, Properties.Resource.FontFamilyCaption));
            this.GraphicalPropertyDescriptors.Add(new NumericFloatDescriptor(x => this.FontSize = x, () => this.FontSize, Properties.Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize));
            // The choice descriptor exchanges TextSide as its integer value and casts it back on
            // set.
            this.GraphicalPropertyDescriptors.Add(new ChoiseDescriptor(x => this.TextSide = (TextSide)x, () => (int)this.TextSide, this.TextSide, Properties.Resource.TextSideCaption));
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.RecomputeTextSideAfterMove = x, () => this.RecomputeTextSideAfterMove, Properties.Resource.SetTextSideAutomaticallyAfterMove));
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.NameVisibility = x ? Visibility.Visible : Visibility.Hidden, () => this.NameVisibility == Visibility.Visible, Properties.Resource.ShowNameCaption)); 
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.IsVisible = x ? Visibility.Visible : Visibility.Hidden, () => this.IsVisible == Visibility.Visible, Properties.Resource.IsVisibleCaption)); 
        }

        /// <summary>
        /// The port now refers to a different interface, so the icon is refreshed and the IsService
        /// subscription is moved to the new interface.
        /// </summary>
        private void InterfaceTrefPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged("PortPrototypeIcon", null, false);
            this.RegisterPortInterfaceEvents();
        }

        private void IsServicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged("PortPrototypeIcon", null, false);
        }

        /// <summary>
        /// Deleting the domain port removes this node, and its notices, from the diagram.
        /// </summary>
        private void PortPrototypeNotifyDeleted(object sender, EventArgs e)
        {
            this.Remove();
        }

        /// <summary>
        /// Detaches first so that handlers are never attached twice. Only one interface-reference
        /// property is watched, chosen in the order provided, then required, then PR. A port of
        /// none of these kinds gets no interface-reference handler.
        /// </summary>
        private void RegisterPortPrototypeEvents()
        {
            this.UnregisterPortPrototypeEvents();

            this.PortPrototype.NotifyDeleted += this.PortPrototypeNotifyDeleted;
            this.PortPrototype.SwConnectorAttached += this.PortPrototypeSwConnectorAttached;
            this.PortPrototype.ShortName.PropertyChanged += this.ShortNamePropertyChanged;

            var rPort = this.PortPrototype as IRPortPrototype;
            var prPort = this.PortPrototype as IPRPortPrototype;
            var pPort = this.PortPrototype as IPPortPrototype;

            if (pPort != null)
            {
                pPort.ProvidedInterfaceTref.PropertyChanged += this.InterfaceTrefPropertyChanged;
            }
            else if (rPort != null)
            {
                rPort.RequiredInterfaceTref.PropertyChanged += this.InterfaceTrefPropertyChanged;
            }
            else if (prPort != null)
            {
                prPort.ProvidedRequiredInterfaceTref.PropertyChanged += this.InterfaceTrefPropertyChanged;
            }

            this.RegisterPortInterfaceEvents();
        }

        /// <summary>
        /// Refreshes diagram-wide connection, connected-state and compatibility information, but
        /// only when the attached connector has both of its ports resolved.
        /// </summary>
        private void PortPrototypeSwConnectorAttached(object sender, EventArgs e)
        {
            if (e is PropagatePropertyChangedEventArgs ppcea && ppcea.Owner is ISwConnector swConnector)
            {
                var left = swConnector.GetLeftPortPrototype();
                var right = swConnector.GetRightPortPrototype();

                if (left != null && right != null)
                {
                    this.Model.UpdateCompositionSwComponentConnections();
                    this.Model.UpdatePortPrototypeConnectedInformation();
                    this.Model.UpdateCompatibilityInformation();
                }
            }
        }

        /// <summary>
        /// Feeds a domain rename back through the Name setter. The value already equals the current
        /// name, so no uniqueness warning is shown, and the "Name" change notification updates the
        /// view.
        /// </summary>
        private void ShortNamePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Name = this.PortPrototype.ShortName.Value;
        }

        /// <summary>
        /// The three port-level handlers are always removed, which requires PortPrototype to be
        /// non-null. The interface-reference and interface handlers are removed only while the port
        /// is still alive.
        /// </summary>
        private void UnregisterPortPrototypeEvents()
        {
            this.PortPrototype.NotifyDeleted -= this.PortPrototypeNotifyDeleted;
            this.PortPrototype.ShortName.PropertyChanged -= this.ShortNamePropertyChanged;
            this.PortPrototype.SwConnectorAttached -= this.PortPrototypeSwConnectorAttached;

            if (this.PortPrototype.CheckIsAlive())
            {
                var rPort = this.PortPrototype as IRPortPrototype;
                var prPort = this.PortPrototype as IPRPortPrototype;
                var pPort = this.PortPrototype as IPPortPrototype;

                if (pPort != null)
                {
                    pPort.ProvidedInterfaceTref.PropertyChanged -= this.InterfaceTrefPropertyChanged;
                }
                else if (rPort != null)
                {
                    rPort.RequiredInterfaceTref.PropertyChanged -= this.InterfaceTrefPropertyChanged;
                }
                else if (prPort != null)
                {
                    prPort.ProvidedRequiredInterfaceTref.PropertyChanged -= this.InterfaceTrefPropertyChanged;
                }

                this.UnregisterPortInterfaceEvents();
            }
        }

        /// <summary>
        /// Hides this node and marks it collapsed. It then makes the collapsed-port marker visible
        /// on every assembly port view model at either end of this node's connectors. All of this
        /// runs in one undoable model transaction and one graphical transaction.
        /// </summary>
        internal void Collapse()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Collapse"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DiagramElementVisibility, Diagram), UserTransactionType.ModifyModelUndoAble, false, false))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "Collapse"))
            {
                this.IsVisible = Visibility.Hidden;
                this.IsCollapsed = true;

                foreach (var swConnector in this.GetLocalSwConnectorElements())
                {
                    if (swConnector.ToPortPrototypeViewModel is AssemblyPortPrototypeViewModel toPortPrototypeViewModel)
                    {
                        toPortPrototypeViewModel.CollapsedPortVisibility = Visibility.Visible;
                    }

                    if (swConnector.FromPortPrototypeViewModel is AssemblyPortPrototypeViewModel fromPortPrototypeViewModel)
                    {
                        fromPortPrototypeViewModel.CollapsedPortVisibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Reverses Collapse: shows the node, clears the collapsed flag and hides the
        /// collapsed-port markers on the connected assembly ports.
        /// </summary>
        internal void Expand()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Expand"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Properties.Resource.DiagramElementVisibility, Diagram), UserTransactionType.ModifyModelUndoAble, false, false))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "Expand"))
            {
                this.IsVisible = Visibility.Visible;
                this.IsCollapsed = false;

                foreach (var swConnector in this.GetLocalSwConnectorElements())
                {
                    if (swConnector.ToPortPrototypeViewModel is AssemblyPortPrototypeViewModel toPortPrototypeViewModel)
                    {
                        toPortPrototypeViewModel.CollapsedPortVisibility = Visibility.Hidden;
                    }

                    if (swConnector.FromPortPrototypeViewModel is AssemblyPortPrototypeViewModel fromPortPrototypeViewModel)
                    {
                        fromPortPrototypeViewModel.CollapsedPortVisibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// Collapsing is offered only when the node has at least one local connector, since
        /// collapsing acts on the ports at the other end.
        /// </summary>
        public bool CanCollapse()
        {
            return this.GetLocalSwConnectorElements().Any();
        }

        #region IReferenceBrowsable Members

        public torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable GetEntityForReferenceBrowser()
        {
            return this.PortPrototype;
        }

        #endregion

        public bool CanAddSynchronizedTimeBaseProviderInterface()
        {
            return this.PortPrototype.CheckSetNewSynchronizedTimeBaseProviderInterface() && Model.MayEdit(this.PortPrototype);
        }

        public bool CanAddSynchronizedTimeBaseConsumerInterface()
        {
            return this.PortPrototype.CheckSetNewSynchronizedTimeBaseConsumerInterface() && Model.MayEdit(this.PortPrototype);
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddSynchronizedTimeBaseProviderInterface()
        {
            return this.PortPrototype.SetNewSynchronizedTimeBaseProviderInterface();
        }

        public torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterface AddSynchronizedTimeBaseConsumerInterface()
        {
            return this.PortPrototype.SetNewSynchronizedTimeBaseConsumerInterface();
        }

        #region ISearchableElement Members

        /// <summary>
        /// Explicit implementation of ISearchableElement, returning the base class's location.
        /// </summary>
        Point ISearchableElement.Location
        {
            get
            {
                return base.Location;
            }
        }

        #endregion
    }
}
