/*
 * Presents one AUTOSAR port prototype on a software component prototype node of a composition
 * diagram as a bindable WPF/GoXam port. It exposes the port's side and offset, font and colour,
 * visibility, selection and highlight state, and tooltip texts read from the domain model. Most
 * edits go either to the domain port (renaming, interface assignment, adding interface elements,
 * deletion) or to the owning SwComponentPrototypeViewModel (side moves, free-position search,
 * removal), and the diagram model's connection, connected-state or compatibility information is
 * refreshed afterwards. Domain events from the port and its current interface are attached in
 * RegisterPortPrototypeEvents and must be detached through UnregisterPortPrototypeEvents or
 * Cleanup. Every change notification passes through RaisePropertyChanged, which informs both this
 * object's listeners and the parent node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using Northwoods.GoXam.Model;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
internal class AssemblyPortPrototypeViewModel : INotifyPropertyChanged, ICleanup, IHighlightable, Northwoods.GoXam.Model.IChangeDataValue, IPortPrototypePositionAdjustable, IRemoteFontFamilyConfiguratable, IRenameable, IDeleteable, IRemoteNameConfiguratable, IPortInterfaceAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, IValidateable, IPrimarilyTextOwner, IDelegationPortPrototypeAddable, IDependencyElementsAddable, IPortInterfaceElementAddedable, ILocateable, IGraphicalPropertyEditable, IStyleApplieable, IPortPrototypeConnectable, IRemoteForegroundColorConfiguratable, IRemoteFontSizeConfiguratable, IGraphicalAssemblyPortPrototypeViewModel, IGraphicalPortPrototypeViewModel, IHideable, IContainsSdId, IPushableToSide, IDomainModelEntitySupportable, IRemoteVisibleStateConfiguratable, IRemoteNameVisibleStateConfiguratable, IRemotePositionConfiguratable, IRemoteRelativeOneDimensionalPositionConfiguratable, IDependingFreeTextNoticeElement, IFreeTextNoticeAddable, ISearchableElement, IPortPrototypeCollapsable, IPortPrototypeExpandable, ICopyable, IReferenceBrowsable, IObsolete
{
    /// <summary>
    /// An opacity of 1 means the port is not filtered. IsFiltered turns true once this differs from
    /// 1 by more than double.Epsilon, and the Opacity setter only notifies on such a change.
    /// </summary>
    private double opacity = 1d;
    private FontFamily fontFamily;
    private float fontSize;
    private FontStyle fontStyle;
    private SolidColorBrush foregroundColor;
    private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
    private int index;
    private bool isConnected;
    private bool isHighlighted;
    private bool isSelected;
    private Visibility isVisible;
    private Visibility nameVisibility;
    /// <summary>
    /// This is the raw offset along the current side. RemotePositionAccessor measures it from the
    /// top edge for Left and Right, from the left edge for Bottom and from the right edge for Top.
    /// The Position property reports 0 instead while the port is not visible.
    /// </summary>
    private int position;
    /// <summary>
    /// Starts Hidden. RefreshCollapsedState resets it to Hidden once no attached connector reaches
    /// a delegation port any more.
    /// </summary>
    private Visibility collapsedPortVisibility = Visibility.Hidden;
    public AssemblyPortPrototypeViewModel()
    {
        if (PortPrototype != null)
        {
            RegisterPortPrototypeEvents();
        }
        // Built even without a domain port, so that GraphicalPropertyDescriptors and the
        // index-based style-apply loops always have a list to work on.
        CreateGraphicalDescriptors();
    }
    /// <summary>
    /// Creates the view model for a port placed on the given side of its component node. Appearance
    /// defaults are read from the user's appearance settings at creation time.
    /// </summary>
    public AssemblyPortPrototypeViewModel(SwComponentPrototypeViewModel swComponentPrototypeViewModel, IPortPrototype portPrototype, PortPrototypeSidePosition side)
    {
        Side = side;
        fontSize = Properties.Settings.Default.AppearancePortPrototypeFontSize;
        fontStyle = FontStyles.Normal;
        // PortPrototype must be assigned before SdId is read from it and before
        // RegisterPortPrototypeEvents, because both dereference it.
        PortPrototype = portPrototype;
        // The diagram identity is the port's SdId as text, captured once. Connectors and free-text
        // notices locate this port by comparing their port field with this string.
        SdId = PortPrototype.SdId.ToString();
        SwComponentPrototypeViewModel = swComponentPrototypeViewModel;
        foregroundColor = new SolidColorBrush(ColorExtensionMethods.FromHex(Properties.Settings.Default.AppearancePortPrototypeFontColor));
        fontFamily = new FontFamily(Properties.Settings.Default.AppearancePortPrototypeFontFamily);
        // Subscribes to the port's deletion, short-name, connector-attach and interface-reference
        // events, and to the current interface's IsService change, before the descriptors are
        // built.
        RegisterPortPrototypeEvents();
        CreateGraphicalDescriptors();
        // Set last because the accessor raises a change notification that is forwarded to the
        // parent, which must already be assigned. A false setting maps to Hidden, not Collapsed.
        RemoteNameVisibleAccessor = Properties.Settings.Default.AppearancePortPrototypeShowName;
    }
    /// <summary>
    /// Tooltip text: the port's AUTOSAR path and element type, then one of three cases. When the
    /// interface resolves and exists, its type and path follow. When it resolves but is null, the
    /// "none" captions follow. When it does not resolve, the stored original path and an
    /// unresolvable-interface message follow.
    /// </summary>
    public string Description
    {
        get
        {
            // Domain reads run inside a transaction scope opened through UserTransactionManager
            // and disposed when the getter returns. The other description and visibility getters
            // below follow the same pattern.
            using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Description"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction, SwComponentPrototypeViewModel.Model.GetDiagram())))
            {
                var stringBuilder = new StringBuilder();
                var currentInterface = PortPrototype.GetInterface();
                stringBuilder.Append(Resource.APathCaption + PortPrototype.AUTOSARPathName);
                stringBuilder.Append(Environment.NewLine + Resource.PortPrototypetypeCaption + PortPrototype.ElementType);
                if (PortPrototype.IsPortInterfaceResolveable())
                {
                    if (currentInterface != null)
                    {
                        stringBuilder.Append(Environment.NewLine + Resource.InterfaceTypeCaption + currentInterface.ElementType);
                        stringBuilder.Append(Environment.NewLine + Resource.InterfaceArPathCaption + currentInterface.AUTOSARPathName);
                    }
                    else
                    {
                        stringBuilder.Append(Environment.NewLine + Resource.NoneInterfaceTypeCaption);
                        stringBuilder.Append(Environment.NewLine + Resource.NoneInterfaceArPathCaption);
                    }
                }
                else
                {
                    stringBuilder.Append(Environment.NewLine + Resource.InterfaceArPathCaption + PortPrototype.GetOriginalAutosarPath());
                    stringBuilder.Append(Environment.NewLine + Resource.PortPrototypeContainsUnresolvablePortInterfaceMessage);
                }
                return stringBuilder.ToString();
            }
        }
    }
    /// <summary>
    /// Lists, one "- " line each, the editor names of the ports at the far end of this port's
    /// connectors. The text is empty when the port has no local connectors.
    /// </summary>
    public string TargetDescription
    {
        get
        {
            using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("TargetDescription"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction, SwComponentPrototypeViewModel.Model.GetDiagram())))
            {
                var listedCount = 0;
                var stringBuilder = new StringBuilder();
                foreach (var swConnector in GetLocalSwConnectorElements())
                {
                    // Entries are written while listedCount is 0 to 4. On a sixth connector the
                    // count is 5, so "- ..." is appended and the loop stops. Exactly five
                    // connectors give five lines and no ellipsis.
                    if (listedCount > 4)
                    {
                        stringBuilder.Append(Environment.NewLine + "- ...");
                        break;
                    }
                    // A connector can reference this port at either end. The To end is taken first
                    // and swapped for the From end when To is this port, so the far side is always
                    // listed.
                    var graphicalPortPrototypeViewModel = swConnector.ToPortPrototypeViewModel;
                    if (graphicalPortPrototypeViewModel == this)
                    {
                        graphicalPortPrototypeViewModel = swConnector.FromPortPrototypeViewModel;
                    }
                    // Only the first entry omits the leading newline, so the text never begins
                    // with an empty line.
                    if (stringBuilder.Length == 0)
                    {
                        stringBuilder.Append("- " + graphicalPortPrototypeViewModel.EditorName);
                    }
                    else
                    {
                        stringBuilder.Append(Environment.NewLine + "- " + graphicalPortPrototypeViewModel.EditorName);
                    }
                    listedCount++;
                }
                return stringBuilder.ToString();
            }
        }
    }
    /// <summary>
    /// Short names of the interface's elements, using the same five-entry cap and "- ..." rule as
    /// TargetDescription. The text is empty when the interface is unresolvable or missing, or when
    /// it has no elements.
    /// </summary>
    public string InterfaceElementsDescription
    {
        get
        {
            using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InterfaceElementsDescription"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction, SwComponentPrototypeViewModel.Model.GetDiagram())))
            {
                var listedCount = 0;
                var stringBuilder = new StringBuilder();
                var portInterface = PortPrototype.GetInterface();
                if (PortPrototype.IsPortInterfaceResolveable() && portInterface != null)
                {
                    // The interface is fetched again here, and the element sequence is
                    // materialised once so that Any and the loop read the same snapshot.
                    var list = PortPrototype.GetInterface().GetInterfaceElements().ToList();
                    if (list.Any())
                    {
                        foreach (var iidentifiable in list)
                        {
                            if (listedCount > 4)
                            {
                                stringBuilder.Append(Environment.NewLine + "- ...");
                                break;
                            }
                            if (stringBuilder.Length == 0)
                            {
                                stringBuilder.Append("- " + iidentifiable.ShortName.Value);
                            }
                            else
                            {
                                stringBuilder.Append(Environment.NewLine + "- " + iidentifiable.ShortName.Value);
                            }
                            listedCount++;
                        }
                    }
                }
                return stringBuilder.ToString();
            }
        }
    }
    /// <summary>
    /// Uses the same condition as InterfaceElementsDescription. The element section is therefore
    /// collapsed whenever that text has no entries to show.
    /// </summary>
    public Visibility InterfaceElementsDescriptionVisibility
    {
        get
        {
            using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InterfaceElementsDescriptionVisibility"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction, SwComponentPrototypeViewModel.Model.GetDiagram())))
            {
                var portInterface = PortPrototype.GetInterface();
                return PortPrototype.IsPortInterfaceResolveable() && portInterface != null && PortPrototype.GetInterface().GetInterfaceElements().Any()
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
    }
    /// <summary>
    /// Follows isConnected. That flag only changes while the ShowConnectedPortPrototypes setting is
    /// on, as the IsConnected setter shows.
    /// </summary>
    public Visibility ConnectedPortPrototypesDescriptionVisibility
    {
        get
        {
            using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("ConnectedPortPrototypesDescriptionVisibility"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction, SwComponentPrototypeViewModel.Model.GetDiagram())))
            {
                if (isConnected)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
    }
    public Visibility CollapsedPortVisibility
    {
        get => collapsedPortVisibility;
        set
        {
            // The old value is read before the assignment, so listeners receive the true previous
            // visibility.
            var oldVal = CollapsedPortVisibility;
            collapsedPortVisibility = value;
            RaisePropertyChanged(nameof(CollapsedPortVisibility), oldVal, value);
        }
    }
    public Visibility ElementTypeVisibility => Visibility.Visible;
    public FontFamily FontFamily
    {
        get => fontFamily;
        set
        {
            var oldVal = fontFamily;
            fontFamily = value;
            RaisePropertyChanged(nameof(FontFamily), oldVal, value);
        }
    }
    public float FontSize
    {
        get => fontSize;
        set
        {
            var oldVal = fontSize;
            fontSize = value;
            RaisePropertyChanged(nameof(FontSize), oldVal, value);
        }
    }
    public FontStyle FontStyle
    {
        get => fontStyle;
        set
        {
            var oldVal = fontStyle;
            fontStyle = value;
            RaisePropertyChanged(nameof(FontStyle), oldVal, value);
        }
    }
    public SolidColorBrush ForegroundColor
    {
        get => foregroundColor;
        set
        {
            var oldVal = foregroundColor;
            foregroundColor = value;
            RaisePropertyChanged(nameof(ForegroundColor), oldVal, value);
        }
    }

    /// <summary>
    /// Plain storage: unlike the other layout properties, assigning Index raises no change
    /// notification.
    /// </summary>
    public int Index
    {
        get => index;
        set => index = value;
    }

    public Visibility NameVisibility
    {
        get => nameVisibility;
        set
        {
            var oldVal = nameVisibility;
            nameVisibility = value;
            RaisePropertyChanged(nameof(NameVisibility), oldVal, value);
        }
    }

    /// <summary>
    /// Returns an empty string both when no interface is assigned and when the interface's
    /// description value is null.
    /// </summary>
    public string PortInterfaceDescription
    {
        get
        {
            var portInterface = PortPrototype.GetInterface();
            return portInterface != null ? portInterface.SdDescription.Value ?? string.Empty : string.Empty;
        }
    }
    /// <summary>
    /// The null-conditional chain yields an empty string when no interface is assigned. Otherwise
    /// the ServiceKind value is formatted with ToString.
    /// </summary>
    public string PortInterfaceServiceKind
    {
        get
        {
            return PortPrototype.GetInterface()?.ServiceKind.Value.ToString() ?? string.Empty;
        }
    }
    public string PortInterfaceShortName
    {
        get
        {
            var portInterface = PortPrototype.GetInterface();
            return portInterface == null ? string.Empty : portInterface.ShortName.Value;
        }
    }

    public string PortPrototypeDescription => PortPrototype.SdDescription.Value ?? string.Empty;

    /// <summary>
    /// The icon depends on the port kind, the side and the connected flag. IsConnected,
    /// IsServicePropertyChanged and InterfaceTrefPropertyChanged all raise PortPrototypeIcon so
    /// that bindings read it again.
    /// </summary>
    public Brush PortPrototypeIcon => DefaultLayoutFactory.GetDefaultPortPrototypeBrush(PortPrototype, Side, isConnected);

    /// <summary>
    /// Highlight takes precedence over selection. When neither applies, a new transparent brush is
    /// returned on each read.
    /// </summary>
    public Brush Stroke
    {
        get
        {
            if (isHighlighted)
            {
                return DefaultLayoutFactory.HighlightStroke;
            }
            return isSelected ? DefaultLayoutFactory.SelectionStroke : new SolidColorBrush(Colors.Transparent);
        }
    }
    public SwComponentPrototypeViewModel SwComponentPrototypeViewModel { get; private set; }
    /// <summary>
    /// GoXam undo/redo hook. The body is empty, so this view model applies no data changes from it.
    /// </summary>
    public void ChangeDataValue(Northwoods.GoXam.Model.ModelChangedEventArgs e, bool undo)
    {
    }
    /// <summary>
    /// With onlyUnregister the view model only detaches its domain handlers and keeps all
    /// references. Otherwise it also drops the descriptor list, the port and the parent. After that
    /// it must not be used, since most members dereference these; only RaisePropertyChanged checks
    /// the parent for null.
    /// </summary>
    public void Cleanup(bool onlyUnregister = false)
    {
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
            SwComponentPrototypeViewModel = null;
        }
    }
    public bool CanCopy()
    {
        // Copying requires an attached parent and edit permission on both the component prototype
        // and this port.
        return SwComponentPrototypeViewModel is not null && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype) && SwComponentPrototypeViewModel.Model.MayEdit(PortPrototype);
    }
    /// <summary>
    /// Each free-text notice attached to this port becomes a copy item keyed by this port's SdId,
    /// with null as the second argument.
    /// </summary>
    public List<GraphicalCopyItem> GetDependingElementsCopyList()
    {
        var graphicalCopyItemList = new List<GraphicalCopyItem>();
        foreach (var freeTextNoticeViewModelLocal in GetReferencingFreeTextNoticeElements())
        {
            graphicalCopyItemList.Add(new GraphicalCopyItem(SdId, null, freeTextNoticeViewModelLocal));
        }
        return graphicalCopyItemList;
    }
    public List<IBaseElement> GetEntityCopyList()
    {
        // The domain port is the only entity copied. GetGraphicalCopyList contributes no graphical
        // objects of its own.
        return [GetEntity()];
    }
    public List<object> GetGraphicalCopyList()
    {
        return [];
    }
    /// <summary>
    /// A delegation port can be added only when the interface reference resolves, the diagram has a
    /// composition, the interface is not a service, and the composition accepts a new port of the
    /// matching kind.
    /// </summary>
    public bool CanAddDelegationPortPrototype()
    {
        if (PortPrototype.IsPortInterfaceResolveable())
        {
            var composition = SwComponentPrototypeViewModel.Model.GraphicalCompositionDiagram.Composition;
            if (composition != null)
            {
                var portInterface = PortPrototype.GetInterface();
                if (portInterface != null)
                {
                    var booleanValueVariationPoint = portInterface.IsService.Value;
                    // IsService holds a variation point. Only a calculated value of true blocks,
                    // so a null variation point or a false value falls through to the kind check.
                    if (booleanValueVariationPoint?.CalculatedValue() == true)
                    {
                        return false;
                    }
                }
                // The port kind selects the composition check: a P port asks for a new P port, an
                // R port for a new R port, and any other port for a new PR port.
                if (PortPrototype is IPPortPrototype)
                {
                    return composition.CheckAddNewPPort() == true;
                }
                return PortPrototype is IRPortPrototype ? composition.CheckAddNewRPort() == true : composition.CheckAddNewPRPort() == true;
            }
        }
        return false;
    }
    /// <summary>
    /// Creates, on the surrounding composition, an outer port of the same kind as this one. It
    /// shares this port's interface and is joined to this port by a delegation connector. The
    /// method returns the new port, or null when the diagram has no composition.
    /// </summary>
    public IPortPrototype CreateDelegationPortPrototype()
    {
        var composition = SwComponentPrototypeViewModel.Model.GraphicalCompositionDiagram.Composition;
        if (composition != null)
        {
            // The default name is seeded from this port's short name and is checked against the
            // short names of the ports already on the composition, so the new outer port gets a
            // name distinct from them.
            var string1 = ElementNameHelper.GenerateDefaultName(PortPrototype.ShortName.Value, PortPrototype.ShortName.Value, composition.Ports.Select(port => port.ShortName.Value));
            if (PortPrototype is IPPortPrototype)
            {
                var newPpPortPrototype = composition.Ports.AddNewPPortPrototype();
                newPpPortPrototype.ShortName.TrySet(string1);
                newPpPortPrototype.TrySetInterface(PortPrototype.GetInterface());
                // The delegation connector links the new outer port to this inner port on this
                // view model's component prototype.
                composition.AddNewDelegationConnection(newPpPortPrototype, PortPrototype, SwComponentPrototypeViewModel.SwComponentPrototype);
                return newPpPortPrototype;
            }
            if (PortPrototype is IRPortPrototype)
            {
                var newRpPortPrototype = composition.Ports.AddNewRPortPrototype();
                newRpPortPrototype.ShortName.TrySet(string1);
                newRpPortPrototype.TrySetInterface(PortPrototype.GetInterface());
                composition.AddNewDelegationConnection(newRpPortPrototype, PortPrototype, SwComponentPrototypeViewModel.SwComponentPrototype);
                return newRpPortPrototype;
            }
            // Any port that is neither P nor R is handled as a PR port.
            var newPrportPrototype = composition.Ports.AddNewPRPortPrototype();
            newPrportPrototype.ShortName.TrySet(string1);
            newPrportPrototype.TrySetInterface(PortPrototype.GetInterface());
            composition.AddNewDelegationConnection(newPrportPrototype, PortPrototype, SwComponentPrototypeViewModel.SwComponentPrototype);
            return newPrportPrototype;
        }
        return null;
    }
    public bool SupportsAddDelegationPortPrototype()
    {
        return SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanDelete()
    {
        // Deletion needs the domain port's own delete check to pass and edit permission on the
        // owning component prototype.
        return PortPrototype.CheckDelete() && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public IEnumerable<IBaseElement> GetElementsForDeletion()
    {
        return [PortPrototype];
    }
    /// <summary>
    /// Deletes the domain port and then removes this port's graphical traces. If the check fails,
    /// its message is shown to the user instead.
    /// </summary>
    public void Delete()
    {
        // The check result is tested as a boolean and also carries the Message used on the failure
        // path.
        var result = PortPrototype.CheckDelete();
        if (result)
        {
            // Notices, event handlers and selection are cleaned up only after the domain deletion
            // itself reports success. If it fails, the diagram stays unchanged.
            if (PortPrototype.DeleteForComfortableAccess())
            {
                foreach (var freeTextNoticeViewModelLocal in GetReferencingFreeTextNoticeElements())
                {
                    freeTextNoticeViewModelLocal.Remove();
                }
                UnregisterPortPrototypeEvents();
                // The port is taken out of SelectedPorts so that the diagram keeps no selection
                // entry for a deleted port.
                if (SwComponentPrototypeViewModel.Model.Diagram is PortSupportingDiagram _ && SwComponentPrototypeViewModel.Model.Diagram is PortSupportingDiagram graphPortSupportingDiagram && graphPortSupportingDiagram.SelectedPorts.Contains(this))
                {
                    graphPortSupportingDiagram.SelectedPorts.Remove(this);
                }
            }
        }
        else
        {
            result.Message.Submit().Display();
        }
    }
    /// <summary>
    /// Collects the ports at the other end of delegation connectors that touch this port. The list
    /// is empty when the component prototype has no type.
    /// </summary>
    public List<IPortPrototype> DetermineDependingPortPrototypeElements()
    {
        var portPrototypeList = new List<IPortPrototype>();
        var swComponentTypeFromPrototype = SwComponentPrototypeViewModel.GetSwComponentTypeFromPrototype();
        if (swComponentTypeFromPrototype != null)
        {
            var portPrototype = PortPrototype;
            foreach (var connector in SwComponentPrototypeViewModel.Model.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
            {
                var leftPortPrototype = connector.GetLeftPortPrototype();
                var rightPortPrototype = connector.GetRightPortPrototype();
                // For each delegation connector touching this port, the opposite end is added. A
                // connector that has this port at both ends adds nothing.
                if (leftPortPrototype == portPrototype || rightPortPrototype == portPrototype)
                {
                    if (leftPortPrototype != portPrototype)
                    {
                        portPrototypeList.Add(leftPortPrototype);
                    }
                    else if (rightPortPrototype != portPrototype)
                    {
                        portPrototypeList.Add(rightPortPrototype);
                    }
                }
            }
        }
        return portPrototypeList;
    }
    /// <summary>
    /// Collects the component prototypes connected to this port through assembly connectors. The
    /// list is empty when the component prototype has no type.
    /// </summary>
    public List<ISwComponentPrototype> DetermineDependingSwComponentPrototypeElements()
    {
        var composition = new List<ISwComponentPrototype>();
        var swComponentTypeFromPrototype = SwComponentPrototypeViewModel.GetSwComponentTypeFromPrototype();
        if (swComponentTypeFromPrototype != null)
        {
            var portPrototype = PortPrototype;
            foreach (var connector in SwComponentPrototypeViewModel.Model.GraphicalCompositionDiagram.Composition.Connectors.OfType<IAssemblySwConnector>())
            {
                var leftPortPrototype = connector.GetLeftPortPrototype();
                var rightPortPrototype = connector.GetRightPortPrototype();
                if (leftPortPrototype == portPrototype || rightPortPrototype == portPrototype)
                {
                    var leftComponentPrototype = connector.GetLeftComponentPrototype();
                    var rightComponentPrototype = connector.GetRightComponentPrototype();
                    // Only connectors that reach this component prototype count. The other side's
                    // component is added when both its component and its port differ from this
                    // one's. Null components are removed at the end.
                    if (leftComponentPrototype == SwComponentPrototypeViewModel.SwComponentPrototype || rightComponentPrototype == SwComponentPrototypeViewModel.SwComponentPrototype)
                    {
                        if (leftComponentPrototype != SwComponentPrototypeViewModel.SwComponentPrototype && leftPortPrototype != portPrototype)
                        {
                            composition.Add(leftComponentPrototype);
                        }
                        else if (rightComponentPrototype != SwComponentPrototypeViewModel.SwComponentPrototype && rightPortPrototype != portPrototype)
                        {
                            composition.Add(rightComponentPrototype);
                        }
                    }
                }
            }
        }
        return composition.Where(x => x != null).ToList();
    }
    public bool SupportsDependingElementsDetermination()
    {
        return true;
    }
    /// <summary>
    /// Reads the domain short name inside a transaction scope, like the description getters.
    /// </summary>
    public string Name
    {
        get
        {
            using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Name"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetShortNameTransaction, SwComponentPrototypeViewModel.Model.GetDiagram())))
            {
                return PortPrototype.ShortName.Value;
            }
        }

        set
        {
            // When either the current name or the new value is null, the setter does nothing.
            if (Name != null && value != null)
            {
                // The comparison runs before TrySet, so notSame reflects whether the user actually
                // replaced the previous name.
                var notSame = !Name.Equals(value, StringComparison.CurrentCulture);
                var result = PortPrototype.ShortName.TrySet(value);
                // Uniqueness among the owner's elements is checked after the attempt, whether or
                // not TrySet succeeded.
                var nameUnique = ElementNameHelper.CheckUniqueName(PortPrototype.Owner, PortPrototype) == true;
                if (result)
                {
                    RaisePropertyChanged(nameof(Name), Name, value);
                }
                else
                {
                    result.Message.Submit().Display();
                }
                // The duplicate-name warning appears only when the name actually changed.
                // ShortNamePropertyChanged writes back the unchanged value, so that path never
                // shows the warning.
                if (notSame && !nameUnique)
                {
                    DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                }
            }
        }
    }
    /// <summary>
    /// Asks the diagram model to create a notice attached to the parent node with this port's SdId,
    /// then clears the diagram's port selection.
    /// </summary>
    public FreeTextNoticeViewModel AddFreeTextNotice()
    {
        var freeTextNoticeViewModel = SwComponentPrototypeViewModel.Model.AddFreeTextNotice(SwComponentPrototypeViewModel, SdId);
        var graphPortSupportingDiagram = SwComponentPrototypeViewModel.Model.Diagram as PortSupportingDiagram;
        graphPortSupportingDiagram?.RemovePortSelection();
        return freeTextNoticeViewModel;
    }
    public bool CanAddFreeTextNotice()
    {
        return true;
    }
    public List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements()
    {
        // Collects notices linked to or from the parent node whose link port identifier equals
        // SdId, ignoring case. Outgoing and incoming links are concatenated into one list.
        return [.. SwComponentPrototypeViewModel.Model.GetToNodesForNode(SwComponentPrototypeViewModel, x => x.Equals(SdId, StringComparison.InvariantCultureIgnoreCase)).OfType<FreeTextNoticeViewModel>().Concat(SwComponentPrototypeViewModel.Model.GetFromNodesForNode(SwComponentPrototypeViewModel, x => x.Equals(SdId, StringComparison.InvariantCultureIgnoreCase)).OfType<FreeTextNoticeViewModel>())];
    }

    /// <summary>
    /// Computed from the side, the raw offset and the parent's location by RemotePositionAccessor.
    /// </summary>
    public Point AbsolutePosition => RemotePositionAccessor;
    public Image EditorIcon => PortPrototype.ActualWpfImage;
    /// <summary>
    /// Qualifies the port with its component, e.g. a component named "Ctrl" and a port named
    /// "Speed" give "Ctrl.Speed".
    /// </summary>
    public string EditorName => SwComponentPrototypeViewModel.EditorName + "." + Name;
    public bool IsConnected
    {
        get => isConnected;
        set
        {
            // While ShowConnectedPortPrototypes is off, writes are ignored and the flag keeps its
            // last value. PortPrototypeIcon is raised on a change because the icon depends on this
            // flag.
            if (Properties.Settings.Default.ShowConnectedPortPrototypes && isConnected != value)
            {
                isConnected = value;
                RaisePropertyChanged(nameof(PortPrototypeIcon), null, false);
            }
        }
    }

    /// <summary>
    /// A port counts as filtered as soon as its opacity is not effectively 1.
    /// </summary>
    public bool IsFiltered => Math.Abs(opacity - 1.0) > double.Epsilon;
    public bool IsSelected
    {
        get => isSelected;
        set
        {
            isSelected = value;
            // Stroke is raised on every assignment, even when the selection state does not change,
            // because Stroke depends on isSelected.
            RaisePropertyChanged(nameof(Stroke), null, value);
        }
    }
    /// <summary>
    /// Shows or hides the port and carries the new state to its notices and connectors. Nothing
    /// happens when the value is unchanged.
    /// </summary>
    public Visibility IsVisible
    {
        get => isVisible;
        set
        {
            if (isVisible != value)
            {
                // When a port is made visible while its stored offset lies beyond its side, the
                // parent first picks a free position on the same side.
                if (value == Visibility.Visible && !IsValidPosition(position))
                {
                    Position = SwComponentPrototypeViewModel.FindFreeAssemblyPortPrototypePosition(Side);
                }
                var oldVal = isVisible;
                isVisible = value;
                // Attached free-text notices follow the port's visibility.
                foreach (var freeTextNoticeViewModelLocal in GetReferencingFreeTextNoticeElements())
                {
                    freeTextNoticeViewModelLocal.IsVisible = value;
                }
                // A connector ending at this port takes the new value only when both its endpoint
                // ports are visible. Otherwise it is set to Hidden whatever the value is.
                foreach (var diagramElementConnectorViewModelLocal in SwComponentPrototypeViewModel.Model.GetLinksForNode(SwComponentPrototypeViewModel))
                {
                    if (diagramElementConnectorViewModelLocal.From == SwComponentPrototypeViewModel.SdId && diagramElementConnectorViewModelLocal.FromPort == SdId)
                    {
                        diagramElementConnectorViewModelLocal.IsVisible = diagramElementConnectorViewModelLocal.AreBothPortPrototypeEndpointsVisible() ? value : Visibility.Hidden;
                    }
                    if (diagramElementConnectorViewModelLocal.To == SwComponentPrototypeViewModel.SdId && diagramElementConnectorViewModelLocal.ToPort == SdId)
                    {
                        diagramElementConnectorViewModelLocal.IsVisible = diagramElementConnectorViewModelLocal.AreBothPortPrototypeEndpointsVisible() ? value : Visibility.Hidden;
                    }
                }
                // Position is raised too because its getter returns 0 while the port is hidden, so
                // its observable value changes with visibility.
                RaisePropertyChanged(nameof(Position), oldVal, value);
                RaisePropertyChanged(nameof(IsVisible), oldVal, value);
                RaisePropertyChanged("ShowPortPrototypeInvisibleSymbol", oldVal, value);
            }
        }
    }
    public IDiagramBaseNodeViewModel ParentViewModel => SwComponentPrototypeViewModel;
    public IPortPrototype PortPrototype { get; private set; }
    public int Position
    {
        // Hidden ports report 0, while the raw offset is kept for when the port is shown again.
        get => IsVisible == Visibility.Visible ? position : 0;
        set
        {
            // Negative values are rejected unless they equal the current value. For example, with
            // position 10, the value -5 is ignored and 0 is accepted. No upper bound is enforced
            // here; IsValidPosition checks that separately.
            if (value >= 0 || value == position)
            {
                var oldVal = position;
                position = value;
                RaisePropertyChanged(nameof(Position), oldVal, value);
            }
        }
    }

    /// <summary>
    /// Set once in the constructor from the domain port's SdId.
    /// </summary>
    public string SdId { get; }
    public string Uuid => PortPrototype.Uuid.Value;
    public PortPrototypeSidePosition Side { get; set; }
    public IIdentifiable Owner => SwComponentPrototypeViewModel.SwComponentPrototype;
    public bool CanHide()
    {
        return true;
    }
    public bool CanPushToBottomSide()
    {
        // Each push test is false only for the side the port already occupies.
        return Side != PortPrototypeSidePosition.Bottom;
    }
    public bool CanPushToLeftSide()
    {
        return Side != PortPrototypeSidePosition.Left;
    }
    public bool CanPushToRightSide()
    {
        return Side != PortPrototypeSidePosition.Right;
    }
    public bool CanPushToTopSide()
    {
        return Side != PortPrototypeSidePosition.Top;
    }
    public IBaseElement GetEntity()
    {
        return PortPrototype;
    }
    public IEnumerable<SwConnectorViewModel> GetLocalSwConnectorElements()
    {
        // Restricts the parent node's links to SwConnector view models that end at this particular
        // port.
        return FilterLocalSwConnectorElements(SwComponentPrototypeViewModel.Model.GetLinksForNode(SwComponentPrototypeViewModel).OfType<SwConnectorViewModel>());
    }
    public IEnumerable<SwConnectorViewModel> FilterLocalSwConnectorElements(IEnumerable<SwConnectorViewModel> allConnectors)
    {
        // A connector matches when its From end is the parent node with FromPort equal to SdId, or
        // its To end is with ToPort equal to SdId. Connectors on other ports of the same component
        // are excluded.
        return allConnectors.Where(x => (x.From == SwComponentPrototypeViewModel.SdId && x.FromPort == SdId) || (x.To == SwComponentPrototypeViewModel.SdId && x.ToPort == SdId));
    }
    /// <summary>
    /// Side moves are delegated to the parent, which holds the side layout. Overloads with
    /// positionOfPort pass an explicit offset, and the others leave placement to the parent.
    /// </summary>
    public void PushToBottomSide(int positionOfPort, bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToBottomSide(this, positionOfPort, updatePortLayout);
    }
    public void PushToBottomSide(bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToBottomSide(this, updatePortLayout);
    }
    public void PushToLeftSide(int positionOfPort, bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToLeftSide(this, positionOfPort, updatePortLayout);
    }
    public void PushToLeftSide(bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToLeftSide(this, updatePortLayout);
    }
    public void PushToRightSide(int positionOfPort, bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToRightSide(this, positionOfPort, updatePortLayout);
    }
    public void PushToRightSide(bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToRightSide(this, updatePortLayout);
    }
    public void PushToTopSide(int positionOfPort, bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToTopSide(this, positionOfPort, updatePortLayout);
    }
    public void PushToTopSide(bool updatePortLayout = true)
    {
        SwComponentPrototypeViewModel.PushToTopSide(this, updatePortLayout);
    }
    /// <summary>
    /// Hides the collapsed marker once none of this port's connectors reaches a delegation port. A
    /// Hidden marker is left untouched.
    /// </summary>
    public void RefreshCollapsedState()
    {
        if (CollapsedPortVisibility == Visibility.Visible)
        {
            var connectedToDelegationPort = GetLocalSwConnectorElements().Any(x => x.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel || x.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel);
            if (!connectedToDelegationPort)
            {
                CollapsedPortVisibility = Visibility.Hidden;
            }
        }
    }
    public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors => graphicalPropertyDescriptors;
    public void OpenAssociatedHelpDeskPage()
    {
        // The null-conditional calls tolerate a missing port and a port without a help context.
        var helpContext = PortPrototype?.GetHelpContext();
        helpContext?.Show();
    }

    public bool IsHighlighted
    {
        get => isHighlighted;
        set
        {
            // Stroke is raised only when the highlight state actually changes.
            if (isHighlighted != value)
            {
                isHighlighted = value;
                RaisePropertyChanged(nameof(Stroke), null, value);
            }
        }
    }
    public bool CanLocateInProjectManager()
    {
        return true;
    }
    /// <summary>
    /// Locating the type is unsupported: both CanLocateType checks return false and the matching
    /// Locate methods throw NotSupportedException, so callers must check first.
    /// </summary>
    public bool CanLocateTypeInProjectManager()
    {
        return false;
    }
    public bool CanLocateInAutosarProjectFiles()
    {
        // The port can be located in AUTOSAR project files only when the domain port reports
        // IsSplitable.
        return PortPrototype.IsSplitable;
    }
    public bool CanLocateTypeInAutosarProjectFiles()
    {
        return false;
    }
    public void LocateInProjectManager()
    {
        ARViewComponentAccess.ARView.Locate(PortPrototype, true);
    }
    public void LocateTypeInProjectManager()
    {
        throw new NotSupportedException();
    }
    public void LocateInAutosarProjectFiles()
    {
        AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(PortPrototype, true);
    }
    public void LocateTypeInAutosarProjectFiles()
    {
        throw new NotSupportedException();
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public bool IsObsolete
    {
        get
        {
            // A port without a parent counts as obsolete. Otherwise the parent's flag is reported,
            // and the setter writes through to the parent.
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
    public bool ElementContainsAdaptiveSupport
    {
        get
        {
            // An owner of composition type counts as adaptive here, and
            // ElementContainsClassicSupport excludes only adaptive application owners, so a
            // composition owner reports both kinds of support.
            return PortPrototype.Owner is IAdaptiveApplicationSwComponentType || PortPrototype.Owner is ICompositionSwComponentType;
        }
    }
    public bool ElementContainsClassicSupport
    {
        get
        {
            return !(PortPrototype.Owner is IAdaptiveApplicationSwComponentType);
        }
    }
    public IPortInterface AddClientServerInterface()
    {
        // Each Add*Interface method creates and assigns a new interface of that kind on the port
        // and then refreshes compatibility information, so connector compatibility reflects the
        // new interface.
        var data = PortPrototype.SetNewClientServerInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public void AddExistingPortInterface(IPortInterface portInterface)
    {
        PortPrototype.TrySetInterface(portInterface);
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
    }
    public IPortInterface AddModeSwitchInterface()
    {
        var data = PortPrototype.SetNewModeSenderReceiverInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddNvDataInterface()
    {
        var data = PortPrototype.SetNewNvDataInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddParameterInterface()
    {
        var data = PortPrototype.SetNewParameterInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddSenderReceiverInterface()
    {
        var data = PortPrototype.SetNewSenderReceiverInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddTriggerInterface()
    {
        var data = PortPrototype.SetNewTriggerInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddServiceInterface()
    {
        var data = PortPrototype.SetNewServiceInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddPersistencyFileStorageInterface()
    {
        var data = PortPrototype.SetNewPersistencyFileStorageInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public IPortInterface AddPersistencyKeyValueStorageInterface()
    {
        var data = PortPrototype.SetNewPersistencyKeyValueStorageInterface();
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        return data;
    }
    public bool CanAddClientServerInterface()
    {
        // Each CanAdd*Interface check requires the domain check, cast to bool, to be true, and
        // requires edit permission on the owning component prototype.
        return (bool)PortPrototype.CheckSetNewClientServerInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddPersistencyFileStorageInterface()
    {
        return (bool)PortPrototype.CheckSetNewPersistencyFileStorageInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddPersistencyKeyValueStorageInterface()
    {
        return (bool)PortPrototype.CheckSetNewPersistencyKeyValueStorageInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddExistingPortInterface(IPortInterface portInterface)
    {
        // This overload checks whether a specific interface may be assigned. The parameterless
        // overload below checks only edit permission.
        return (bool)PortPrototype.CheckSetInterface(portInterface) == true;
    }
    public bool CanAddExistingPortInterface()
    {
        return SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddModeSwitchInterface()
    {
        return (bool)PortPrototype.CheckSetNewModeSenderReceiverInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddNvDataInterface()
    {
        return (bool)PortPrototype.CheckSetNewNvDataInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddParameterInterface()
    {
        return (bool)PortPrototype.CheckSetNewParameterInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddSenderReceiverInterface()
    {
        return (bool)PortPrototype.CheckSetNewSenderReceiverInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddTriggerInterface()
    {
        return (bool)PortPrototype.CheckSetNewTriggerInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddServiceInterface()
    {
        return (bool)PortPrototype.CheckSetNewServiceInterface() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanRemovePortInterface()
    {
        // Removal needs an assigned interface, permission to set the reference to null, and edit
        // permission on the component prototype.
        return PortPrototype.GetInterface() != null && PortPrototype.CheckSetInterface(null) == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool HasPortInterface()
    {
        return PortPrototype.GetInterface() != null;
    }
    /// <summary>
    /// Clears the interface reference. On success compatibility information is refreshed; on
    /// failure the result's message is shown.
    /// </summary>
    public void RemovePortInterface()
    {
        var result = PortPrototype.TrySetInterface(null);
        if (result)
        {
            PortPrototype.TrySetInterface(null);
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
        else
        {
            result.Message.Submit().Display();
        }
    }
    /// <summary>
    /// Each Add* element method acts only when the current interface has the matching kind.
    /// Otherwise it does nothing and skips the compatibility refresh.
    /// </summary>
    public void AddDataElement()
    {
        if (PortPrototype.GetInterface() is ISenderReceiverInterface senderReceiverInterface)
        {
            senderReceiverInterface.DataElements.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddModeDeclarationGroup()
    {
        if (PortPrototype.GetInterface() is IModeSwitchInterface modeSwitchInterface)
        {
            // A new mode group prototype is created on the interface, a new ModeDeclarationGroup
            // is added to the package that owns that prototype, and the prototype's type reference
            // is then pointed at the new group.
            var modeGroup = modeSwitchInterface.ModeGroup.SetNew();
            var declarationGroup = modeGroup.OwningPackage.Elements.AddNewModeDeclarationGroup();
            modeGroup.TypeTref.Set(declarationGroup);
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddNvData()
    {
        if (PortPrototype.GetInterface() is INvDataInterface nvDataInterface)
        {
            nvDataInterface.NvDatas.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddMethod()
    {
        if (PortPrototype.GetInterface() is IServiceInterface serviceInterface)
        {
            serviceInterface.Methods.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddField()
    {
        if (PortPrototype.GetInterface() is IServiceInterface serviceInterface)
        {
            serviceInterface.Fields.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddEvent()
    {
        if (PortPrototype.GetInterface() is IServiceInterface serviceInterface)
        {
            serviceInterface.Events.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddOperation()
    {
        if (PortPrototype.GetInterface() is IClientServerInterface clientServerInterface)
        {
            clientServerInterface.Operations.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public void AddParameter()
    {
        if (PortPrototype.GetInterface() is IParameterInterface parameterInterface)
        {
            parameterInterface.Parameters.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    /// <summary>
    /// A trigger interface is tried first, then a service interface's Triggers collection.
    /// CanAddTrigger follows the same order.
    /// </summary>
    public void AddTrigger()
    {
        if (PortPrototype.GetInterface() is ITriggerInterface triggerInterface)
        {
            triggerInterface.Triggers.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
        else if (PortPrototype.GetInterface() is IServiceInterface serviceInterface)
        {
            serviceInterface.Triggers.AddNew();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    public bool CanAddDataElement()
    {
        return PortPrototype.GetInterface() is ISenderReceiverInterface senderReceiverInterface && senderReceiverInterface.DataElements.CheckAddNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddModeDeclarationGroup()
    {
        return PortPrototype.GetInterface() is IModeSwitchInterface modeSwitchInterface && modeSwitchInterface.ModeGroup.CheckSetNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool AddModeDeclarationGroupIsAllowed()
    {
        // Unlike CanAddModeDeclarationGroup, this additionally requires that the interface has no
        // mode group yet.
        return PortPrototype.GetInterface() is IModeSwitchInterface modeSwitchInterface && modeSwitchInterface.ModeGroup.CheckSetNew() == true && modeSwitchInterface.ModeGroup.Value == null && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddNvData()
    {
        return PortPrototype.GetInterface() is INvDataInterface nvDataInterface && nvDataInterface.NvDatas.CheckAddNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddMethod()
    {
        // True when the current interface is a service interface whose Methods collection accepts
        // a new entry. The Field and Event checks below follow the same pattern on their
        // collections.
        return PortPrototype.GetInterface() is IServiceInterface serviceInterface && serviceInterface.Methods.CheckAddNew() == true;
    }
    public bool CanAddField()
    {
        return PortPrototype.GetInterface() is IServiceInterface serviceInterface && serviceInterface.Fields.CheckAddNew() == true;
    }
    public bool CanAddEvent()
    {
        return PortPrototype.GetInterface() is IServiceInterface serviceInterface && serviceInterface.Events.CheckAddNew() == true;
    }
    public bool CanAddOperation()
    {
        return PortPrototype.GetInterface() is IClientServerInterface clientServerInterface && clientServerInterface.Operations.CheckAddNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddParameter()
    {
        return PortPrototype.GetInterface() is IParameterInterface parameterInterface && parameterInterface.Parameters.CheckAddNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    public bool CanAddTrigger()
    {
        if (PortPrototype.GetInterface() is ITriggerInterface triggerInterface)
        {
            return triggerInterface.Triggers.CheckAddNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
        }
        return PortPrototype.GetInterface() is IServiceInterface serviceInterface && serviceInterface.Triggers.CheckAddNew() == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    /// <summary>
    /// Collapses every delegation port reached through this port's connectors, at either connector
    /// end.
    /// </summary>
    public void Collapse()
    {
        // The nested scopes wrap the work in a user transaction of type TransactionAndRollback and
        // in a graphical undo/redo transaction named after the operation. Expand uses the same
        // pair.
        using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Collapse"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DiagramElementVisibility, Diagram), UserTransactionType.TransactionAndRollback))
        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "Collapse"))
        {
            foreach (var swConnector in GetLocalSwConnectorElements())
            {
                if (swConnector.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel fromDelegationPort)
                {
                    fromDelegationPort.Collapse();
                }
                if (swConnector.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel toDelegationPort)
                {
                    toDelegationPort.Collapse();
                }
            }
        }
    }
    public bool CanCollapse()
    {
        // True when at least one delegation port attached through a local connector is still
        // expanded. CanExpand is the mirror test for collapsed ports.
        return GetLocalSwConnectorElements().Any(x => (x.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel delegationPortPrototypeViewModel && !delegationPortPrototypeViewModel.IsCollapsed) || (x.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel delegationPortPrototypeViewModel2 && !delegationPortPrototypeViewModel2.IsCollapsed));
    }
    /// <summary>
    /// Offers the ports that can still be connected to this port, then creates the connectors the
    /// user checks. Assembly connectors go to component ports, and delegation connectors go to
    /// composition ports.
    /// </summary>
    public void OpenPortPrototypeConnectionEditor()
    {
        var portPrototypesListItemList = new List<ConnectPortPrototypesListItem>();
        // Candidates are collected in a read-only transaction (GetOnlyTransaction). That scope
        // ends before the dialog opens, so no transaction stays open while the dialog is shown.
        using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenPortPrototypeConnectionEditor"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CollectPortPrototypesTransaction, SwComponentPrototypeViewModel.Model.GetDiagram()), GetOnlyTransaction: true))
        {
            var composition = SwComponentPrototypeViewModel.Model.GraphicalCompositionDiagram.Composition;
            foreach (var graphModelNode in SwComponentPrototypeViewModel.Model.NodesSource.OfType<SwComponentPrototypeViewModel>())
            {
                var swComponentTypeFromPrototype = graphModelNode.GetSwComponentTypeFromPrototype();
                if (swComponentTypeFromPrototype != null)
                {
                    foreach (var port in swComponentTypeFromPrototype.Ports)
                    {
                        // A candidate is a port of any typed component in the diagram that has no
                        // assembly connector to this port yet and for which a compatible
                        // connection may be created, with the first flag false.
                        if (!composition.AssemblySwConnectorAlreadyExists(graphModelNode.SwComponentPrototype, port, SwComponentPrototypeViewModel.SwComponentPrototype, PortPrototype) && port.MayCreteCompatibleConnection(false, PortPrototype, false))
                        {
                            portPrototypesListItemList.Add(new ConnectPortPrototypesListItem(port, graphModelNode.SwComponentPrototype));
                        }
                    }
                }
            }
            foreach (var graphModelNode in SwComponentPrototypeViewModel.Model.NodesSource.OfType<DelegationPortPrototypeViewModel>())
            {
                // Delegation port nodes are checked with the first flag true. They are added with
                // a null component, which later marks them as delegation candidates.
                if (!composition.DelegationSwConnectorAlreadyExists(graphModelNode.PortPrototype, SwComponentPrototypeViewModel.SwComponentPrototype, PortPrototype) && graphModelNode.PortPrototype.MayCreteCompatibleConnection(true, PortPrototype, false))
                {
                    portPrototypesListItemList.Add(new ConnectPortPrototypesListItem(graphModelNode.PortPrototype, null));
                }
            }
        }
        var connectPortPrototypesDialog = new ConnectPortPrototypesDialog
        {
            Elements = new ConnectPortPrototypesViewModel(portPrototypesListItemList)
        };
        // The write transaction opens only when the dialog returns true and at least one item is
        // checked.
        if (connectPortPrototypesDialog.ShowDialog() == true)
        {
            if (connectPortPrototypesDialog.Elements.Elements.Any(x => x.IsChecked))
            {
                using var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("OpenPortPrototypeConnectionEditor"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateSwConnectorElementsTransaction, SwComponentPrototypeViewModel.Model.GetDiagram()), UserTransactionType.TransactionAndRollback, true);
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(SwComponentPrototypeViewModel.Model.GetDiagram(), "OpenPortPrototypeConnectionEditor"))
                {
                    var composition = SwComponentPrototypeViewModel.Model.GraphicalCompositionDiagram.Composition;
                    foreach (var connectPortPrototypesListItem in connectPortPrototypesDialog.Elements.Elements)
                    {
                        if (connectPortPrototypesListItem.IsChecked)
                        {
                            // Checked items with a component produce an assembly connector. Items
                            // without one produce a delegation connector with the outer port
                            // first. Both cases require this component prototype to have a type.
                            if (SwComponentPrototypeViewModel.GetSwComponentTypeFromPrototype() != null && connectPortPrototypesListItem.SwComponentPrototype != null)
                            {
                                composition.AddNewAssemblyConnection(PortPrototype, connectPortPrototypesListItem.PortPrototype, SwComponentPrototypeViewModel.SwComponentPrototype, connectPortPrototypesListItem.SwComponentPrototype);
                            }
                            else if (SwComponentPrototypeViewModel.GetSwComponentTypeFromPrototype() != null && connectPortPrototypesListItem.SwComponentPrototype == null)
                            {
                                composition.AddNewDelegationConnection(connectPortPrototypesListItem.PortPrototype, PortPrototype, SwComponentPrototypeViewModel.SwComponentPrototype);
                            }
                        }
                    }
                    // After creation three refreshes run in this order: component connections,
                    // connected flags, compatibility. PortPrototypeSwConnectorAttached uses the
                    // same sequence.
                    SwComponentPrototypeViewModel.Model.UpdateCompositionSwComponentConnections();
                    SwComponentPrototypeViewModel.Model.UpdatePortPrototypeConnectedInformation();
                    SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
                }
            }
        }
    }
    public void Expand()
    {
        using (var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Expand"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DiagramElementVisibility, Diagram), UserTransactionType.TransactionAndRollback))
        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "Expand"))
        {
            foreach (var swConnector in GetLocalSwConnectorElements())
            {
                if (swConnector.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel fromDelegationPort)
                {
                    fromDelegationPort.Expand();
                }
                if (swConnector.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel toDelegationPort)
                {
                    toDelegationPort.Expand();
                }
            }
        }
    }
    public bool CanExpand()
    {
        return GetLocalSwConnectorElements().Any(x => (x.FromPortPrototypeViewModel is DelegationPortPrototypeViewModel delegationPortPrototypeViewModel && delegationPortPrototypeViewModel.IsCollapsed) || (x.ToPortPrototypeViewModel is DelegationPortPrototypeViewModel delegationPortPrototypeViewModel2 && delegationPortPrototypeViewModel2.IsCollapsed));
    }
    /// <summary>
    /// Moves this port to the side of its component that lies nearest to the port at the other end
    /// of its first local connector. Nothing happens without a connector or when that end is
    /// missing.
    /// </summary>
    public void AdjustPortPrototypePosition(bool updatePortLayout = true)
    {
        if (GetLocalSwConnectorElements().Any())
        {
            var swConnector = GetLocalSwConnectorElements().First();
            var localPortPrototype = swConnector.FromPortPrototypeViewModel;
            if (localPortPrototype == null)
            {
                return;
            }
            if (localPortPrototype == this)
            {
                localPortPrototype = swConnector.ToPortPrototypeViewModel;
            }
            if (localPortPrototype == null)
            {
                return;
            }
            var rect = new Rect(SwComponentPrototypeViewModel.Location.X, SwComponentPrototypeViewModel.Location.Y, SwComponentPrototypeViewModel.Width, SwComponentPrototypeViewModel.Height);
            // The 15-unit inset matches the edge offset in RemotePositionAccessor. Example:
            // component at (100,100), 200 wide and 100 high, far port at (90,150). Top =
            // 150-100-15 = 35, Bottom = 200-15-150 = 35, Left = 90-100-15 = -25, Right = 300-90-15
            // = 195.
            var distanceToTop = localPortPrototype.AbsolutePosition.Y - rect.Top - 15.0;
            var distanceToBottom = rect.Bottom - 15.0 - localPortPrototype.AbsolutePosition.Y;
            var distanceToLeft = localPortPrototype.AbsolutePosition.X - rect.Left - 15.0;
            var distanceToRight = rect.Right - localPortPrototype.AbsolutePosition.X - 15.0;
            // Each branch needs a strict minimum, so a tie between the smallest distances moves
            // nothing. In the example Left, -25, wins and the port is pushed to the left side at
            // offset 35.
            if (distanceToLeft < distanceToTop && distanceToLeft < distanceToBottom && distanceToLeft < distanceToRight)
            {
                // The offset passed matches RemotePositionAccessor's convention for the target
                // side: from the top for Left and Right, from the left for Bottom, and from the
                // right for Top.
                PushToLeftSide((int)distanceToTop, updatePortLayout);
            }
            else if (distanceToRight < distanceToTop && distanceToRight < distanceToBottom && distanceToRight < distanceToLeft)
            {
                PushToRightSide((int)distanceToTop, updatePortLayout);
            }
            else if (distanceToBottom < distanceToTop && distanceToBottom < distanceToRight && distanceToBottom < distanceToLeft)
            {
                PushToBottomSide((int)distanceToLeft, updatePortLayout);
            }
            else if (distanceToTop < distanceToRight && distanceToTop < distanceToBottom && distanceToTop < distanceToLeft)
            {
                PushToTopSide((int)distanceToRight, updatePortLayout);
            }
        }
    }
    public string GetPrimarilyText()
    {
        return Name;
    }
    public void OpenAssociatedPropertyDialog()
    {
        // After the modal property dialog returns, compatibility and connected information are
        // refreshed so that edits made in it show on the diagram.
        DialogManagerComponentAccess.DialogManager.ShowDialog(PortPrototype, SwComponentPrototypeViewModel.Model.ContextObject, null);
        SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        SwComponentPrototypeViewModel.Model.UpdatePortPrototypeConnectedInformation();
    }
    public bool OpenPropertyDialogAsDefault()
    {
        return true;
    }
    public IDiagram Diagram => ParentViewModel.AbstractDiagramModel.GetDiagram();
    /// <summary>
    /// The remote accessors expose plain string, number, colour and boolean forms of the appearance
    /// properties. Each one routes through the notifying property, so listeners and the parent are
    /// informed.
    /// </summary>
    public string RemoteFontFamilyAccessor
    {
        get => FontFamily.Source;
        set => FontFamily = new FontFamily(value);
    }
    public float RemoteFontSizeAccessor
    {
        get => FontSize;
        set => FontSize = value;
    }
    public Color RemoteForegroundColorAccessor
    {
        get => ForegroundColor.Color;
        set => ForegroundColor = new SolidColorBrush(value);
    }
    public string RemoteNameAccessor
    {
        get => Name;
        set => Name = value;
    }
    public bool RemoteNameVisibleAccessor
    {
        get => NameVisibility == Visibility.Visible;
        // False maps to Hidden rather than Collapsed, which in WPF keeps the element's layout
        // space.
        set => NameVisibility = value ? Visibility.Visible : Visibility.Hidden;
    }
    public Point RemotePositionAccessor
    {
        get
        {
            // Uses the raw offset, even while the port is hidden. Example: component at (100,50),
            // 200 wide, offset 30 on Top gives (100+200-30-15, 50+15) = (255,65). On Left the same
            // offset gives (115,95).
            return Side switch
            {
                PortPrototypeSidePosition.Bottom => new Point(SwComponentPrototypeViewModel.Location.X + position + 15, SwComponentPrototypeViewModel.Location.Y + SwComponentPrototypeViewModel.Height - 15),
                PortPrototypeSidePosition.Left => new Point(SwComponentPrototypeViewModel.Location.X + 15, SwComponentPrototypeViewModel.Location.Y + position + 15),
                PortPrototypeSidePosition.Right => new Point(SwComponentPrototypeViewModel.Location.X + SwComponentPrototypeViewModel.Width - 15, SwComponentPrototypeViewModel.Location.Y + position + 15),
                PortPrototypeSidePosition.Top => new Point(SwComponentPrototypeViewModel.Location.X + SwComponentPrototypeViewModel.Width - position - 15, SwComponentPrototypeViewModel.Location.Y + 15),
                _ => new Point(0.0, 0.0),
            };
        }
        set
        {
            // The absolute point is handed to the parent's SetAbsoluteAssemblyPortPosition, which
            // owns placement on the node.
            SwComponentPrototypeViewModel.SetAbsoluteAssemblyPortPosition(this, value);
        }
    }
    public int RemoteRelativePositionAccessor
    {
        get => Position;
        set => Position = value;
    }

    public bool RemoteVisibleAccessor
    {
        get => IsVisible == Visibility.Visible;
        // Goes through IsVisible, so notices, connectors and position relocation follow as they do
        // for a direct visibility change.
        set => IsVisible = value ? Visibility.Visible : Visibility.Hidden;
    }
    public void Rename()
    {
        // Not supported here. Names change through the Name setter or RemoteNameAccessor instead.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Width and Height both use StandardPortPrototypeSize, so the port occupies a square.
    /// </summary>
    public int Height => DefaultLayoutFactory.StandardPortPrototypeSize;
    public Point Location => AbsolutePosition;
    public double Opacity
    {
        get => opacity;
        set
        {
            if (Math.Abs(opacity - value) > double.Epsilon)
            {
                var oldVal = opacity;
                opacity = value;
                RaisePropertyChanged(nameof(Opacity), oldVal, value);
            }
        }
    }

    /// <summary>
    /// Hidden ports are left out of search.
    /// </summary>
    public bool RelevantForSearch => IsVisible == Visibility.Visible;
    public int Width => DefaultLayoutFactory.StandardPortPrototypeSize;
    /// <summary>
    /// Copies descriptor values from another element by index, skipping descriptors flagged
    /// IgnoreDuringStyleApply.
    /// </summary>
    public void ApplyStyleFrom(IStyleApplieable element)
    {
        for (var index = 0; index < graphicalPropertyDescriptors.Count; ++index)
        {
            if (!graphicalPropertyDescriptors[index].IgnoreDuringStyleApply)
            {
                // The index pairing relies on both lists having the same order. CanApplyStyleFrom
                // requires the same runtime type, and CreateGraphicalDescriptors always adds the
                // descriptors in one fixed order.
                graphicalPropertyDescriptors[index].SetValue(element.GraphicalPropertyDescriptors[index].GetValue());
            }
        }
    }
    /// <summary>
    /// The value list must have at least as many entries as there are descriptors, in
    /// CreateGraphicalDescriptors order: colour, font family, font size, name visibility,
    /// visibility.
    /// </summary>
    public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
    {
        for (var index = 0; index < graphicalPropertyDescriptors.Count; ++index)
        {
            if (!graphicalPropertyDescriptors[index].IgnoreDuringStyleApply)
            {
                graphicalPropertyDescriptors[index].SetValue(graphicalPropertyDescriptorsValues[index]);
            }
        }
    }
    public bool CanApplyStyleFrom(IStyleApplieable element)
    {
        // Style transfer needs a non-null, non-obsolete source of exactly the same runtime type.
        return element != null && !element.IsObsolete && GetType() == element.GetType();
    }
    public List<IBaseElement> GetBaseElementListForValidation()
    {
        return [PortPrototype];
    }
    public bool CheckPortInterfaceDragFromProjectManager(IPortInterface elementToCheck)
    {
        // A dragged interface is accepted when the port may take it and the owning component
        // prototype is editable.
        return PortPrototype.CheckSetInterface(elementToCheck) == true && SwComponentPrototypeViewModel.Model.MayEdit(SwComponentPrototypeViewModel.SwComponentPrototype);
    }
    /// <summary>
    /// Serialises the port's layout and appearance as a PortPrototype element whose ElementType is
    /// fixed to "AssemblyPortPrototype".
    /// </summary>
    public XElement MakeXElement()
    {
        var xelement = new XElement("PortPrototype");
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("Id", SdId, string.Empty));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("UUID", Uuid, string.Empty));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("Name", Name, string.Empty));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("ElementType", "AssemblyPortPrototype", string.Empty));
        // Written through the Position property, so a hidden port stores 0 here while Visible
        // stores false.
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("Position", Position, 0));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("Side", Side.ToString(), string.Empty));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("FontSize", (double)FontSize, 0d));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("FontFamily", FontFamily.Source, string.Empty));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("Visible", IsVisible == Visibility.Visible, true));
        // WPF's Color.ToString produces the "#AARRGGBB" hex form.
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("FontColor", ForegroundColor.Color.ToString(), string.Empty));
        xelement.Add(Northwoods.GoXam.Model.XHelper.Attribute("ShowName", NameVisibility == Visibility.Visible, true));
        return xelement;
    }
    /// <summary>
    /// Remembers the interface whose IsService received the handler, so the handler can be detached
    /// even after the port has been pointed at another interface.
    /// </summary>
    private IPortInterface registeredPortInterface;

    public void RegisterPortInterfaceEvents()
    {
        // Detaching first keeps repeated registrations from attaching the handler more than once.
        UnregisterPortInterfaceEvents();
        var portInterface = PortPrototype.GetInterface();
        if (portInterface != null)
        {
            portInterface.IsService.PropertyChanged += IsServicePropertyChanged;
            registeredPortInterface = portInterface;
        }
    }
    /// <summary>
    /// Runs when the domain port is deleted. Inside a rollback-capable transaction and a graphical
    /// undo transaction, it detaches handlers and asks the parent to drop this view model.
    /// </summary>
    public void Remove()
    {
        using var _ = UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Remove"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DeleteTransaction, Diagram), UserTransactionType.TransactionAndRollback, true);
        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(Diagram, "Remove"))
        {
            UnregisterPortPrototypeEvents();
            SwComponentPrototypeViewModel.RemovePortPrototypeViewModel(this);
        }
    }
    public void UnregisterPortInterfaceEvents()
    {
        if (registeredPortInterface != null)
        {
            registeredPortInterface.IsService.PropertyChanged -= IsServicePropertyChanged;
            registeredPortInterface = null;
        }
        // Besides the remembered interface, the handler is also detached from the port's current
        // interface, but only while the domain port is still alive.
        if (PortPrototype.CheckIsAlive())
        {
            var portInterface = PortPrototype.GetInterface();
            if (portInterface != null)
            {
                portInterface.IsService.PropertyChanged -= IsServicePropertyChanged;
            }
        }
    }

    /// <summary>
    /// A port counts as connected when it has a local connector view model or when the key made of
    /// its component's SdId followed by the port's SdId is in the set. For example, "C1" and "P7"
    /// give "C1P7".
    /// </summary>
    public void UpdatePortPrototypeConnectedInformation(HashSet<string> hashSet)
    {
        var portPrototypeConnected = GetLocalSwConnectorElements().Any();
        if (!portPrototypeConnected)
        {
            portPrototypeConnected = hashSet.Contains(SwComponentPrototypeViewModel.SwComponentPrototype.SdId + PortPrototype.SdId.ToString());
        }
        IsConnected = portPrototypeConnected;
    }
    /// <summary>
    /// Builds a GoXam ModelChangedEventArgs carrying old and new values, raises it on this object,
    /// and forwards it to the parent node when one is attached.
    /// </summary>
    protected void RaisePropertyChanged(string pname, object oldval, object newval)
    {
        var modelChangedEventArgs = new Northwoods.GoXam.Model.ModelChangedEventArgs(pname, this, oldval, newval);
        PropertyChanged?.Invoke(this, modelChangedEventArgs);
        SwComponentPrototypeViewModel?.OnPropertyChanged(modelChangedEventArgs);
    }
    private void CreateGraphicalDescriptors()
    {
        // The order here defines the descriptor indices that both ApplyStyleFrom overloads rely
        // on.
        graphicalPropertyDescriptors = [];
        GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => ForegroundColor = x, () => ForegroundColor, Resource.FontColorCaption));
        GraphicalPropertyDescriptors.Add(new FontDescriptor(x => FontFamily = x, () => FontFamily, Resource.FontFamilyCaption));
        // The font-size descriptor is bounded by the layout factory's minimum and maximum font
        // sizes.
        GraphicalPropertyDescriptors.Add(new NumericFloatDescriptor(x => FontSize = x, () => FontSize, Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize));
        GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => NameVisibility = x ? Visibility.Visible : Visibility.Hidden, () => NameVisibility == Visibility.Visible, Resource.ShowNameCaption));
        GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => IsVisible = x ? Visibility.Visible : Visibility.Hidden, () => IsVisible == Visibility.Visible, Resource.IsVisibleCaption));
    }

    /// <summary>
    /// The interface reference changed, so the icon is refreshed and the IsService handler is moved
    /// to the new interface.
    /// </summary>
    private void InterfaceTrefPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(PortPrototypeIcon), null, false);
        RegisterPortInterfaceEvents();
    }
    /// <summary>
    /// An offset is invalid when it exceeds the side length minus 30. For example, a component 120
    /// high allows at most 90 on Left or Right. Negative values are not rejected here.
    /// </summary>
    public bool IsValidPosition(int value)
    {
        if (Side == PortPrototypeSidePosition.Left || Side == PortPrototypeSidePosition.Right)
        {
            if (value > SwComponentPrototypeViewModel.Height - 30)
            {
                return false;
            }
        }
        if (Side == PortPrototypeSidePosition.Top || Side == PortPrototypeSidePosition.Bottom)
        {
            if (value > SwComponentPrototypeViewModel.Width - 30)
            {
                return false;
            }
        }
        return true;
    }
    private void IsServicePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A change of the interface's IsService flag can change the icon, so bindings are told to
        // read it again.
        RaisePropertyChanged(nameof(PortPrototypeIcon), null, false);
    }
    private void PortPrototypeNotifyDeleted(object sender, EventArgs e)
    {
        Remove();
    }

    /// <summary>
    /// Attaches every domain handler this view model uses, detaching first so that repeated calls
    /// do not add duplicates.
    /// </summary>
    private void RegisterPortPrototypeEvents()
    {
        UnregisterPortPrototypeEvents();
        PortPrototype.NotifyDeleted += PortPrototypeNotifyDeleted;
        PortPrototype.SwConnectorAttached += PortPrototypeSwConnectorAttached;
        PortPrototype.ShortName.PropertyChanged += ShortNamePropertyChanged;
        // The type tests run P, then R, then PR, so exactly one interface reference is watched.
        // UnregisterPortPrototypeEvents uses the same order, so attach and detach always pair up.
        var irPortPrototype = PortPrototype as IRPortPrototype;
        var iprPortPrototype = PortPrototype as IPRPortPrototype;
        var ipPortPrototype = PortPrototype as IPPortPrototype;
        if (ipPortPrototype != null)
        {
            ipPortPrototype.ProvidedInterfaceTref.PropertyChanged += InterfaceTrefPropertyChanged;
        }
        else if (irPortPrototype != null)
        {
            irPortPrototype.RequiredInterfaceTref.PropertyChanged += InterfaceTrefPropertyChanged;
        }
        else if (iprPortPrototype != null)
        {
            iprPortPrototype.ProvidedRequiredInterfaceTref.PropertyChanged += InterfaceTrefPropertyChanged;
        }
        RegisterPortInterfaceEvents();
    }
    private void PortPrototypeSwConnectorAttached(object sender, EventArgs e)
    {
        // Reacts only when the event carries a connector whose two ports and two component
        // prototypes are all set. The three model refreshes then run in the same order as after
        // the connection editor.
        if (e is PropagatePropertyChangedEventArgs { Owner: ISwConnector owner } && owner.GetLeftPortPrototype() != null && owner.GetRightPortPrototype() != null && owner.GetLeftComponentPrototype() != null && owner.GetRightComponentPrototype() != null)
        {
            SwComponentPrototypeViewModel.Model.UpdateCompositionSwComponentConnections();
            SwComponentPrototypeViewModel.Model.UpdatePortPrototypeConnectedInformation();
            SwComponentPrototypeViewModel.Model.UpdateCompatibilityInformation();
        }
    }
    private void ShortNamePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Writes the new domain short name back through the Name setter, which raises the Name
        // change for the diagram. Because the value is unchanged, the duplicate-name warning stays
        // silent.
        Name = PortPrototype.ShortName.Value;
    }

    private void UnregisterPortPrototypeEvents()
    {
        // Does nothing when the port is already null, for example after a full Cleanup.
        if (PortPrototype != null)
        {
            PortPrototype.NotifyDeleted -= PortPrototypeNotifyDeleted;
            PortPrototype.ShortName.PropertyChanged -= ShortNamePropertyChanged;
            PortPrototype.SwConnectorAttached -= PortPrototypeSwConnectorAttached;
            var irPortPrototype = PortPrototype as IRPortPrototype;
            var iprPortPrototype = PortPrototype as IPRPortPrototype;
            var ipPortPrototype = PortPrototype as IPPortPrototype;
            if (ipPortPrototype != null)
            {
                ipPortPrototype.ProvidedInterfaceTref.PropertyChanged -= InterfaceTrefPropertyChanged;
            }
            else if (irPortPrototype != null)
            {
                irPortPrototype.RequiredInterfaceTref.PropertyChanged -= InterfaceTrefPropertyChanged;
            }
            else if (iprPortPrototype != null)
            {
                iprPortPrototype.ProvidedRequiredInterfaceTref.PropertyChanged -= InterfaceTrefPropertyChanged;
            }
            UnregisterPortInterfaceEvents();
        }
    }

    public IReferrable GetEntityForReferenceBrowser()
    {
        return PortPrototype;
    }


    /// <summary>
    /// The synchronized time base checks consult only the domain port, and the two Add methods
    /// return the interface created on the port.
    /// </summary>
    public bool CanAddSynchronizedTimeBaseConsumerInterface()
    {
        return PortPrototype.CheckSetNewSynchronizedTimeBaseConsumerInterface() == true;
    }
    public bool CanAddSynchronizedTimeBaseProviderInterface()
    {
        return PortPrototype.CheckSetNewSynchronizedTimeBaseProviderInterface() == true;
    }
    public IPortInterface AddSynchronizedTimeBaseConsumerInterface()
    {
        return PortPrototype.SetNewSynchronizedTimeBaseConsumerInterface();
    }
    public IPortInterface AddSynchronizedTimeBaseProviderInterface()
    {
        return PortPrototype.SetNewSynchronizedTimeBaseProviderInterface();
    }
}
