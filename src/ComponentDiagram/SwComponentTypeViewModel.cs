/*
 * Acts as the diagram node view model for one software component type in a component diagram. It
 * holds the node's appearance (colors, font, border, label alignment, name and category
 * visibility) and four collections of port view models, one per edge. The constructor reads
 * appearance defaults from application settings and subscribes to the domain type's short-name and
 * port-collection events, so ports added or reset in the domain model get matching view models
 * unless SuspendPortPrototypeEvents is set. Each port sits on one edge at a Position offset along
 * it; the Push methods move and clamp ports, and the node's minimum width and height grow with the
 * largest offsets. Appearance is exposed as plain properties, as Remote accessors and as an
 * ordered descriptor list that style copying pairs by index. Copy, paste, locating, XML
 * serialization and free text notices are handed on to domain, clipboard and diagram services.
 */
using DevExpress.Xpf.RichEdit;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.DomainModel.Services;
using torneTec.SystemDesk.GuiFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Part = Northwoods.GoXam.Part;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Each capability interface is met by members of this class, mostly by forwarding to the
    /// wrapped domain type, the owning model or a domain or diagram service.
    /// </summary>
    internal sealed class SwComponentTypeViewModel : DiagramBaseNodeViewModel, ISwComponentTypeViewModel, IDiagramBaseNodeViewModel, IPrimarilyTextOwner, IZOrderable, IRemotePositionConfiguratable, IRemoteSizeConfiguratable, IRemoteZOrderConfiguratable, IObsolete, IPortPrototypeAddable, IGraphicalPropertyEditable, IContainsSdId, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, ILocateable, IValidateable, IRenameable, IDomainModelEntitySupportable, ICleanup, IDependingFreeTextNoticeElement, IFreeTextNoticeAddable, IRemoteBackgroundColorConfiguratable, IRemoteBorderColorConfiguratable, IRemoteForegroundColorConfiguratable, IRemoteCategoryVisibleStateConfiguratable, IRemoteNameVisibleStateConfiguratable, IRemoteFontSizeConfiguratable, IRemoteBorderThicknessConfiguratable, IRemoteLabelAlignmentConfiguratable, IRemoteNameConfiguratable, IRemoteFontFamilyConfiguratable, ICompositionDiagramEntryPoint, IGraphicalAssemlyPortPrototypeFindable, ICopyable, IPastable, IReferenceBrowsable, IStyleApplieable
    {
        #region Private member

        /// <summary>
        /// Owning diagram model. It is used to add free text notices, pass its context object when
        /// dialogs and diagrams open, refresh service interface information, and reach the diagram
        /// for pasting and selection.
        /// </summary>
        private readonly ComponentDiagramModel model;
        private SolidColorBrush borderColor;
        private int borderThickness;
        private SolidColorBrush fillColor;
        private FontFamily fontFamily;
        private float fontSize;
        private FontStyle fontStyle;
        private SolidColorBrush foregroundColor;
        /// <summary>
        /// Built by CreateGraphicalDescriptors. Style copying pairs these entries by index, so the
        /// order in which they are added is part of the contract. A full Cleanup sets the list to
        /// null.
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        private HorizontalAlignment horizontalAlignment;
        /// <summary>
        /// There is one collection per node edge. A port view model belongs in exactly one of them,
        /// the one matching its Side; the Push methods keep this true by removing the port from all
        /// four before adding it to the target. A full Cleanup sets all four to null.
        /// </summary>
        private ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> portPrototypesBottom;
        private ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> portPrototypesLeft;
        private ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> portPrototypesRight;
        private ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> portPrototypesTop;
        /// <summary>
        /// While true, PortsCollectionChanged creates no view models for ports added to the domain
        /// type. Methods that add a domain port and build its view model themselves set it, so the
        /// port does not get a second view model.
        /// </summary>
        private bool suspendPortPrototypeEvents;
        private Visibility swComponentCategoryVisibility;
        private Visibility swComponentTypeNameVisibility;
        private VerticalAlignment verticalAlignment;

        #endregion

        #region Ctor

        /// <summary>
        /// Order matters here. SwComponentType must be set before SdId is read and before
        /// RegisterSwComponentTypeEvents subscribes to its ShortName and Ports. The descriptor list
        /// is built before the Remote accessors and alignment setters run, and those raise property
        /// changes. Width and Height go through the overriding setters, so a default size takes
        /// effect only when it lies between the minimum and maximum bounds.
        /// </summary>
        public SwComponentTypeViewModel(ISwComponentType swComponentType, ComponentDiagramModel model) : base(model)
        {
            this.model = model;
            this.fontSize = Settings.Default.AppearanceSwComponentFontSize;
            this.SwComponentType = swComponentType;
            SdId              = this.SwComponentType.SdId.ToString();
            this.Category     = "NodeTemplate";
            this.verticalAlignment = VerticalAlignment.Center;
            this.horizontalAlignment = HorizontalAlignment.Center;
            this.swComponentCategoryVisibility = Visibility.Visible;
            this.swComponentTypeNameVisibility = Visibility.Visible;
            this.fontFamily = new FontFamily(Settings.Default.AppearanceSwComponentFontFamily);
            // The default brush is cast with as, so fillColor stays null when the factory returns
            // a brush that is not a SolidColorBrush. RemoteBackgroundColorAccessor and
            // MakeXElement read FillColor.Color.
            this.fillColor = DefaultLayoutFactory.GetDefaultBrush(swComponentType) as SolidColorBrush;
            this.foregroundColor = new SolidColorBrush(Settings.Default.AppearanceSwComponentFontColor.FromHex());
            this.borderColor = new SolidColorBrush(Settings.Default.AppearanceSwComponentBorderColor.FromHex());
            this.borderThickness = Settings.Default.AppearanceSwComponentBorderThickness;
            this.portPrototypesLeft = new ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram>();
            this.portPrototypesRight = new ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram>();
            this.portPrototypesBottom = new ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram>();
            this.portPrototypesTop = new ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram>();
            Width = DefaultLayoutFactory.GetDefaultSwComponentPrototypeWidth();
            Height = DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight();
            this.CreateGraphicalDescriptors();
            this.RegisterSwComponentTypeEvents();
            // These assignments go through the Remote accessors. The settings' booleans become
            // Visible or Collapsed and raise the visibility property changes, replacing the
            // Visible values stored above.
            this.RemoteNameVisibleAccessor = Settings.Default.AppearanceSwComponentShowName;
            this.RemoteCategoryVisibleAccessor = Settings.Default.AppearanceSwComponentShowCategory;
            // The settings string is parsed case-insensitively. For example, "left" gives
            // HorizontalAlignment.Left, and a string that does not parse falls back to Center. The
            // setter raises a change even though the field already holds Center.
            this.HorizontalAlignment = Enum.TryParse(Settings.Default.AppearanceSwComponentHorizontalAlignment, true, out HorizontalAlignment tmpHorAlignment)
                                           ? tmpHorAlignment
                                           : HorizontalAlignment.Center;

            // The same parse rule applies to the vertical alignment, with Center as the fallback.
            this.VerticalAlignment = Enum.TryParse(Settings.Default.AppearanceSwComponentVerticalAlignment, true, out VerticalAlignment tmpVerAlignment)
                                         ? tmpVerAlignment
                                         : VerticalAlignment.Center;
        }

        #endregion

        #region Public property

        /// <summary>
        ///     Gets or sets the border color.
        /// </summary>
        /// <value>The border color.</value>
        public SolidColorBrush BorderColor
        {
            get => borderColor;
            set
            {
                // Each appearance setter stores the new value and raises a change carrying both
                // the old and new values. There is no equality check, so assigning the same brush
                // again still notifies listeners.
                SolidColorBrush oldValue = borderColor;
                borderColor = value;
                RaisePropertyChanged("BorderColor", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets or sets the border thickness.
        /// </summary>
        /// <value>The border thickness.</value>
        public int BorderThickness
        {
            get => borderThickness;
            set
            {
                int oldValue = borderThickness;
                borderThickness = value;
                RaisePropertyChanged("BorderThickness", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets the description.
        /// </summary>
        /// <value>The swcomponent description.</value>
        public string Description
        {
            get
            {
                // Domain reads run inside a read-only user transaction. The text always has the
                // AUTOSAR path line; a newline and the description caption follow only when the
                // domain description value is not null.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Description"),
                           Resource.GetDescriptionTransaction, UserTransactionType.ReadOnly, false, false))
                {
                    StringBuilder message = new StringBuilder();
                    message.Append(Resource.APathCaption + SwComponentType.AUTOSARPathName);
                    if (SwComponentType.SdDescription.Value != null)
                    {
                        message.Append(Environment.NewLine + Resource.DescriptionCaption +
                                       SwComponentType.SdDescription.Value);
                    }

                    return message.ToString();
                }
            }
        }

        /// <summary>
        ///     Gets the name of the editor to display in OnSelectionChanged event
        /// </summary>
        /// <returns></returns>
        public override string EditorName => Name;

        /// <summary>
        ///     Gets or sets the fill color.
        /// </summary>
        /// <value>The fill color.</value>
        public SolidColorBrush FillColor
        {
            get => fillColor;
            set
            {
                SolidColorBrush oldValue = fillColor;
                fillColor = value;
                RaisePropertyChanged("FillColor", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets or sets the font family.
        /// </summary>
        /// <value>The font family.</value>
        public FontFamily FontFamily
        {
            get => fontFamily;
            set
            {
                FontFamily oldValue = fontFamily;
                fontFamily = value;
                RaisePropertyChanged("FontFamily", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public float FontSize
        {
            get => fontSize;
            set
            {
                // The category label size is derived as FontSize minus 3, so its change is
                // announced here too. For example, setting 12 makes SwComponentCategoryFontSize 9.
                // That second notification passes null as both old and new value.
                float oldValue = fontSize;
                fontSize = value;
                RaisePropertyChanged("FontSize", oldValue, value);
                RaisePropertyChanged("SwComponentCategoryFontSize", null, null);
            }
        }

        /// <summary>
        ///     Gets or sets the font style.
        /// </summary>
        /// <value>The font style.</value>
        public FontStyle FontStyle
        {
            get => fontStyle;
            set
            {
                FontStyle oldValue = fontStyle;
                fontStyle = value;
                RaisePropertyChanged("FontStyle", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets or sets the foreground color.
        /// </summary>
        /// <value>The foreground color.</value>
        public SolidColorBrush ForegroundColor
        {
            get => foregroundColor;
            set
            {
                SolidColorBrush oldValue = foregroundColor;
                foregroundColor = value;
                RaisePropertyChanged("ForegroundColor", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public override int Height
        {
            get => base.Height;
            set
            {
                // A value outside MinHeight..MaxHeight is ignored and the height stays as it was.
                // A value within range is raised to ComputeMinimumHeight when the ports need more
                // room. Example: with left ports at offsets 40 and 120 the minimum is 120 + 20 +
                // 14 = 154, so setting 130 stores 154 and setting 200 stores 200.
                if (value >= MinHeight && value <= MaxHeight)
                {
                    int tmp = ComputeMinimumHeight();
                    base.Height = tmp <= value ? value : tmp;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the horizontal alignment.
        /// </summary>
        /// <value>The horizontal alignment.</value>
        public HorizontalAlignment HorizontalAlignment
        {
            get => horizontalAlignment;
            set
            {
                HorizontalAlignment oldValue = horizontalAlignment;
                horizontalAlignment = value;
                RaisePropertyChanged("HorizontalAlignment", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets the associated internal behavior icon to display in description area
        /// </summary>
        /// <value>The associated internal behavior icon.</value>
        public ImageSource InternalBehaviorIcon => DomainImages.SwcInternalBehavior.Source;

        /// <summary>
        /// Returns the visibility of the SwComponentType
        /// </summary>
        public override Visibility IsVisible
        {
            // Always reports Visible, and the setter discards any assignment, so this node cannot
            // be hidden through IsVisible.
            get => Visibility.Visible;
            set
            {
                //SwCComponentType cant be invisible
            }
        }

        /// <summary>
        /// The radius and the rounding option below depend on the wrapped component type, as chosen
        /// by the layout factory.
        /// </summary>
        public int LayoutRoundingRadius => DefaultLayoutFactory.GetDefaultLayoutRoundingRadius(this.SwComponentType);

        /// <summary>
        ///     Gets the maximum height.
        /// </summary>
        /// <value>The maximum height.</value>
        public int MaxHeight => DefaultLayoutFactory.MaximumSwComponentTypeNodeHeight;

        /// <summary>
        ///     Gets the maximum width.
        /// </summary>
        /// <value>The maximum width.</value>
        public int MaxWidth => DefaultLayoutFactory.MaximumSwComponentTypeNodeWidth;

        /// <summary>
        ///     Gets the minimum height.
        /// </summary>
        /// <value>The minimum height.</value>
        public override int MinHeight => 100;

        /// <summary>
        ///     Gets the minimum width.
        /// </summary>
        /// <value>The minimum width.</value>
        public override int MinWidth => 100;

        public ComponentDiagramModel Model => model;

        /// <summary>
        ///     Gets the port prototype invisible symbol to display in description area
        /// </summary>
        /// <value>The port prototype invisible symbol.</value>
        public ImageSource PortPrototypeInvisibleSymbol => DiagramManagerImages.InvisiblePortPrototypeSymbol.Source;

        /// <summary>
        ///     Gets the port prototype view models at the bottom.
        /// </summary>
        /// <value>The port prototype view models at the bottom.</value>
        public ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> PortPrototypesBottom => portPrototypesBottom;

        /// <summary>
        ///     Gets the port prototype view models at the left.
        /// </summary>
        /// <value>The port prototype view models at the left.</value>
        public ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> PortPrototypesLeft => portPrototypesLeft;

        /// <summary>
        ///     Gets the port prototype view models at the right.
        /// </summary>
        /// <value>The port prototype view models at the right.</value>
        public ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> PortPrototypesRight => portPrototypesRight;

        /// <summary>
        ///     Gets the port prototype view models at the top.
        /// </summary>
        /// <value>The port prototype view models at the top.</value>
        public ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> PortPrototypesTop => portPrototypesTop;

        /// <summary>
        ///     Gets the visibility of the symbol SwCComponentTypePortPrototypeInvisibleSymbol
        /// </summary>
        /// <value>The show port prototype invisible symbol.</value>
        public Visibility ShowPortPrototypeInvisibleSymbol
        {
            // Computed from the four collections on every read. It is Visible as soon as any port
            // on any side is Collapsed, and Collapsed when no port is or when all sides are empty.
            // This class raises no change notification for it, so a binding refreshes only when
            // another notification prompts it.
            get
            {
                // Visible only if any port is invisible
                if (portPrototypesLeft.Any(x => x.IsVisible == Visibility.Collapsed))
                {
                    return Visibility.Visible;
                }

                if (portPrototypesRight.Any(x => x.IsVisible == Visibility.Collapsed))
                {
                    return Visibility.Visible;
                }

                if (portPrototypesTop.Any(x => x.IsVisible == Visibility.Collapsed))
                {
                    return Visibility.Visible;
                }

                if (portPrototypesBottom.Any(x => x.IsVisible == Visibility.Collapsed))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        ///     Gets the software component category.
        /// </summary>
        /// <value>The swcomponent category.</value>
        public string SoftwareComponentCategory
        {
            get
            {
                // Returns the domain type's ElementType string, read inside a read-only
                // transaction like the other domain reads.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SoftwareComponentCategory"),
                           Resource.GetSoftwareComponentCategoryTransaction, UserTransactionType.ReadOnly, false, false))
                {
                    return SwComponentType.ElementType;
                }
            }
        }

        /// <summary>
        /// Public so that callers outside the class can also bracket domain port changes. The
        /// Add*PortPrototype methods set it and reset it around their own additions.
        /// </summary>
        public bool SuspendPortPrototypeEvents
        {
            get => suspendPortPrototypeEvents;
            set => suspendPortPrototypeEvents = value;
        }

        public float SwComponentCategoryFontSize => FontSize - 3f;

        /// <summary>
        /// Returns the visibility of the SwCComponentType Category
        /// </summary>
        public Visibility SwComponentCategoryVisibility
        {
            get => swComponentCategoryVisibility;
            set
            {
                Visibility oldVisiblity = swComponentCategoryVisibility;
                swComponentCategoryVisibility = value;
                RaisePropertyChanged("SwComponentCategoryVisibility", oldVisiblity, value);
            }
        }

        /// <summary>
        ///     Gets the associated SwComponentType icon to display in description area
        /// </summary>
        /// <value>The SwComponentType icon.</value>
        public ImageSource SwComponentIcon => DefaultLayoutFactory.GetSwComponentTypeIcon(this.SwComponentType);

        /// <summary>
        /// Set once in the constructor. Every domain read and write in this class goes through it,
        /// and the event subscriptions are made on its ShortName and Ports.
        /// </summary>
        public ISwComponentType SwComponentType { get; private set; }

        /// <summary>
        /// Returns the visibility of the SwCComponentType Name
        /// </summary>
        public Visibility SwComponentTypeNameVisibility
        {
            get => swComponentTypeNameVisibility;
            set
            {
                Visibility oldVisiblity = swComponentTypeNameVisibility;
                swComponentTypeNameVisibility = value;
                RaisePropertyChanged("SwComponentTypeNameVisibility", oldVisiblity, value);
            }
        }

        public bool UseLayoutRounding => DefaultLayoutFactory.GetDefaultUseLayoutRoundingOption(this.SwComponentType);

        /// <summary>
        ///     Gets or sets the vertical alignment.
        /// </summary>
        /// <value>The vertical alignment.</value>
        public VerticalAlignment VerticalAlignment
        {
            get => verticalAlignment;
            set
            {
                VerticalAlignment oldValue = verticalAlignment;
                verticalAlignment = value;
                RaisePropertyChanged("VerticalAlignment", oldValue, value);
            }
        }

        /// <summary>
        ///     Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public override int Width
        {
            get => base.Width;
            set
            {
                // Same rule as Height, but with MinWidth..MaxWidth and ComputeMinimumWidth, which
                // uses top and bottom offsets. For example, a top port at 150 gives a minimum of
                // 184, so setting 160 stores 184.
                if (value >= MinWidth && value <= MaxWidth)
                {
                    int tmp = ComputeMinimumWidth();
                    base.Width = tmp <= value ? value : tmp;
                }
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        ///     Cleans up.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            // Ports are cleaned first, with the same flag. With onlyUnregister the node only drops
            // its domain subscriptions and keeps its collections. Otherwise it also clears the
            // descriptor list and the four port collections and sets them to null; after that,
            // members that iterate them, such as Find, ApplyStyleFrom or DoForAllPortPrototypes,
            // can no longer run.
            DoForAllPortPrototypes(x => { x.Cleanup(onlyUnregister); });
            if(onlyUnregister)
            {
                this.UnregisterSwComponentTypeEvents();
            }
            else
            {
                this.UnregisterSwComponentTypeEvents();
                this.graphicalPropertyDescriptors.Clear();
                this.portPrototypesBottom.Clear();
                this.portPrototypesLeft.Clear();
                this.portPrototypesRight.Clear();
                this.portPrototypesTop.Clear();
                this.portPrototypesBottom = null;
                this.portPrototypesLeft = null;
                this.portPrototypesRight = null;
                this.portPrototypesTop = null;
                this.graphicalPropertyDescriptors = null;
            }
        }

        /// <summary>
        /// Opens the associated default composition diagram.
        /// </summary>
        public void OpenAssociatedDefaultCompositionDiagram()
        {
            // Only composition types have a composition diagram; for any other type this does
            // nothing. The model's context object is passed on to the diagram manager.
            ICompositionSwComponentType compositionSwComponentType =
                this.SwComponentType as ICompositionSwComponentType;
            if (compositionSwComponentType != null)
            {
                ProvidedPorts.DiagramManager.OpenCompositionDiagram(compositionSwComponentType, this.model.ContextObject);
            }
        }

        /// <summary>
        /// Determines whether [open composition diagram as default].
        /// </summary>
        /// <returns></returns>
        public bool OpenCompositionDiagramAsDefault()
        {
            // Composition types open their composition diagram as the default action.
            // OpenPropertyDialogAsDefault returns the opposite, so exactly one of the two defaults
            // applies to any type.
            return this.SwComponentType is ICompositionSwComponentType;
        }

        /// <summary>
        ///     Supports the open associated SwCCompositionDiagram.
        /// </summary>
        /// <returns></returns>
        public bool SupportsOpenAssociatedDefaultCompositionDiagram()
        {
            return this.SwComponentType is ICompositionSwComponentType;
        }

        /// <summary>
        /// String form of the domain type's SdId, taken once in the constructor. It serves as the
        /// owner id in copy items and is written as the Id attribute by MakeXElement.
        /// </summary>
        public string SdId { get; }

        /// <summary>
        /// Determines whether this instance can copy.
        /// </summary>
        /// <returns>
        /// Always <c>true</c>.
        /// </returns>
        public bool CanCopy()
        {
            return true;
        }

        /// <summary>
        /// Gets a list of all graphical depending copy items.
        /// </summary>
        /// <returns>
        /// List of CopyList
        /// </returns>
        public List<GraphicalCopyItem> GetDependingElementsCopyList()
        {
            // Notices linked to a port are collected first, each tagged with this node's id and
            // the port's id. Notices found on the node itself are then added with a null port id,
            // but only if they were not already collected through a port. A notice therefore
            // appears once, and it keeps its port association when it has one.
            List<GraphicalCopyItem>          copyList                = new List<GraphicalCopyItem>();
            List<FreeTextNoticeViewModel> portPrototypeFreeTextNotices = new List<FreeTextNoticeViewModel>();
            foreach (AssemblyPortPrototypeViewModelInComponentDiagram portViewModel in this.GetListOfAllPortPrototypes())
            {
                string id = portViewModel.SdId;
                foreach (var viewModel in portViewModel.GetReferencingFreeTextNoticeElements())
                {
                    portPrototypeFreeTextNotices.Add(viewModel);
                    copyList.Add(new GraphicalCopyItem(this.SdId, id, viewModel));
                }
            }

            foreach (FreeTextNoticeViewModel freeTextNoticeViewModel in this.GetReferencingFreeTextNoticeElements(null))
            {
                if (!portPrototypeFreeTextNotices.Contains(freeTextNoticeViewModel))
                {
                    copyList.Add(new GraphicalCopyItem(this.SdId, null, freeTextNoticeViewModel));
                }
            }

            return copyList;
        }

        /// <summary>
        /// Gets a list of all entity depending copy items.
        /// </summary>
        /// <returns>
        /// List of CopyList
        /// </returns>
        public List<IBaseElement> GetEntityCopyList()
        {
            // Only the wrapped domain type is returned as an entity; GetGraphicalCopyList
            // contributes no graphical items for this node.
            return new List<IBaseElement> { this.GetEntity() };
        }

        /// <summary>
        /// Gets a list of all graphical copy items.
        /// </summary>
        /// <returns>
        /// List of CopyList
        /// </returns>
        public List<object> GetGraphicalCopyList()
        {
            return new List<object>();
        }

        public string Name
        {
            get
            {
                // Read inside a read-only transaction on every access, so the value always comes
                // from the domain short name.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Name"),
                           Resource.GetShortNameTransaction, UserTransactionType.ReadOnly, false, false))
                {
                    return SwComponentType.ShortName.Value;
                }
            }

            set
            {
                // Does nothing when the current or the new name is null. Otherwise, inside one
                // read-write transaction, the domain short name is set with TrySet. A Name change
                // is raised on success; on failure the check result's message is shown. The
                // uniqueness check runs in both cases, against the type's owner.
                if (Name != null && value != null)
                {
                    using (UserTransactionManager.CreateTransaction(
                               UserTransactionManagerExtensions.GenerateTransactionName("Name"), Resource.RenameTransaction,
                               UserTransactionType.ReadWrite, false, false))
                    {
                        // Compared before TrySet, while Name still returns the old value, and
                        // without regard to case. So renaming Foo to FOO never shows the
                        // uniqueness warning below, while Foo to Bar shows it if Bar is already
                        // taken in the owner.
                        bool somethingChanged =
                            !(Name.Equals(value, StringComparison.InvariantCultureIgnoreCase));
                        ElementCheckResult result = SwComponentType.ShortName.TrySet(value);

                        bool isUniqueName = (bool)ElementNameHelper.CheckUniqueName(
                                                SwComponentType.Owner,
                                                SwComponentType, null);

                        if ((bool)result)
                        {
                            RaisePropertyChanged("Name", Name, value);
                        }
                        else
                        {
                            result.Message.Submit().Display();
                        }

                        if (somethingChanged && !isUniqueName)
                        {
                            DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a free text notice to the current node.
        /// </summary>
        /// <returns>
        /// The added free text notice node.
        /// </returns>
        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            // The model creates the notice for this node. CanAddFreeTextNotice allows this in
            // every case.
            return this.model.AddFreeTextNotice(this);
        }

        /// <summary>
        /// Determines whether this instance can add free text.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can add free text.
        /// </returns>
        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        /// <summary>
        /// Gets the referencing free text notice elements.
        /// </summary>
        /// <param name="predicateForPortId">The predicate for port identifier.</param>
        /// <returns>
        /// The List of freetext notice elements.
        /// </returns>
        public List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements(System.Predicate<string> predicateForPortId)
        {
            // Without a predicate, all notices linked to or from this node are found through the
            // abstract diagram model. With a predicate, the component diagram model's overloads
            // filter the links by port id. Outgoing results come first and incoming ones second;
            // Concat keeps a notice that shows up in both.
            IEnumerable<FreeTextNoticeViewModel> toList = predicateForPortId == null ?
                                                              this.AbstractDiagramModel.GetToNodesForNode(this).OfType<FreeTextNoticeViewModel>().ToList() :
                                                              Model.GetToNodesForNode(this, predicateForPortId).OfType<FreeTextNoticeViewModel>().ToList();

            IEnumerable<FreeTextNoticeViewModel> fromList = predicateForPortId == null ?
                AbstractDiagramModel.GetFromNodesForNode(this).OfType<FreeTextNoticeViewModel>() :
                Model.GetFromNodesForNode(this, predicateForPortId).OfType<FreeTextNoticeViewModel>();

            return toList.Concat(fromList).ToList();
        }

        /// <summary>
        /// Gets the referencing free text notice elements.
        /// </summary>
        /// <returns>
        /// The List of freetext notice elements.
        /// </returns>
        public List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements()
        {
            return this.GetReferencingFreeTextNoticeElements(null);
        }

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <returns>The backing entity of the client's implementation of this interface.</returns>
        public IBaseElement GetEntity()
        {
            return this.SwComponentType;
        }

        /// <summary>
        /// Returns the graphical AssemblyPortPrototypeViewModel for the input string.
        /// </summary>
        /// <param name="id">The port identifier.</param>
        /// <returns>
        /// The IGraphicalPortPrototypeViewModel.
        /// </returns>
        public IGraphicalPortPrototypeViewModel FindGraphicalAssemblyPortPrototypeViewModel(string id)
        {
            // Looks a port up by its SdId string; FindPortPrototypeViewModel(string) gives the
            // parse rules and the search order.
            return this.FindPortPrototypeViewModel(id);
        }

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors => graphicalPropertyDescriptors;

        public void ApplyStyleFrom(IStyleApplieable element)
        {
            // Descriptors are paired by index. This works because CanApplyStyleFrom requires the
            // source to have exactly the same runtime type, so both lists come from the same
            // CreateGraphicalDescriptors order. Descriptors flagged IgnoreDuringStyleApply keep
            // their value. Each value goes through the descriptor's setter, so Width and Height
            // still pass their range and minimum checks.
            for (int i = 0; i < graphicalPropertyDescriptors.Count; i++)
            {
                if (!graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    graphicalPropertyDescriptors[i].SetValue(element.GraphicalPropertyDescriptors[i].GetValue());
                }
            }
        }

        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            // Same as above, but from a plain value list. The list must follow the descriptor
            // order and hold at least as many entries as there are descriptors.
            for (int i = 0; i < graphicalPropertyDescriptors.Count; i++)
            {
                if (!graphicalPropertyDescriptors[i].IgnoreDuringStyleApply)
                {
                    graphicalPropertyDescriptors[i].SetValue(graphicalPropertyDescriptorsValues[i]);
                }
            }
        }

        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            // Rejects null, obsolete sources and any other runtime type, even another node view
            // model, because index pairing needs an identical descriptor layout.
            return element != null && !element.IsObsolete && this.GetType() == element.GetType();
        }

        /// <summary>
        ///     Opens the associated help desk page.
        /// </summary>
        public void OpenAssociatedHelpDeskPage()
        {
            // Does nothing when the type supplies no help context.
            IHelpContext help = this.SwComponentType.GetHelpContext();
            help?.Show();
        }

        /// <summary>
        /// Determines whether this instance can locate in project manager.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can locate in project manager.
        /// </returns>
        public bool CanLocateInProjectManager()
        {
            // Only the type can be located, not this node. LocateInProjectManager and
            // LocateInAutosarProjectFiles throw NotSupportedException, so callers must check the
            // matching Can method first.
            return false;
        }

        /// <summary>
        /// Determines whether this instance can locate type in projectmanager.
        /// </summary>
        /// <returns>True if type can be located in project manager.</returns>
        public bool CanLocateTypeInProjectManager()
        {
            return true;
        }

        /// <summary>
        /// Determines whether this instance can locate in autosar project files.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can locate in autosar project files.
        /// </returns>
        public bool CanLocateInAutosarProjectFiles()
        {
            return false;
        }

        /// <summary>
        /// Determines whether this instance can locate type in <b>AutosarProjectFiles</b>.
        /// </summary>
        /// <returns>True if type can be located in <b>AutosarProjectFiles</b>.</returns>
        public bool CanLocateTypeInAutosarProjectFiles()
        {
            // Locating the type in the project files is allowed only when the domain type reports
            // itself as splitable.
            return this.SwComponentType.IsSplitable;
        }

        /// <summary>
        /// Locates in projectmanager.
        /// </summary>
        public void LocateInProjectManager()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Locates type in projectmanager.
        /// </summary>
        public void LocateTypeInProjectManager()
        {
            ARViewComponentAccess.ARView.Locate(this.SwComponentType, true);
        }

        /// <summary>
        /// Locates in autosar project files.
        /// </summary>
        public void LocateInAutosarProjectFiles()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Locates type in <b>AutosarProjectFiles</b>.
        /// </summary>
        public void LocateTypeInAutosarProjectFiles()
        {
            AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(this.SwComponentType, true);
        }

        /// <summary>
        /// Determines whether this isntance can paste.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can paste.
        /// </returns>
        public bool CanPaste()
        {
            // Paste is offered only when the system clipboard holds a data object whose stored
            // root id equals this project's root SdId. When the project data or the original ids
            // are missing or empty, the diagram clipboard store must hold something, otherwise the
            // answer is false. After that, every project clipboard entry must be a port prototype;
            // a non-null but empty dictionary passes this All check.
            IDictionary<Guid, IBaseElement> data = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();
            if (ClipboardManager.CheckGetDataObject())
            {
                if (!this.SwComponentType.RootAutosar.SdId.Equals(ClipboardManager.GetDataFromDataObject("CF_AutosarRootId")))
                {
                    return false;
                }

                Guid[] originalEntityIds = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");
                if (data == null || originalEntityIds == null || data.Count < 1)
                {
                    if (DiagramManagerClipboardStore.Store.Count == 0)
                    {
                        return false;
                    }
                }

                if (data != null)
                {
                    return data.All(x => x.Value is IPortPrototype);
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Performs paste operation from global clipboard into this instance.
        /// </summary>
        public void Paste()
        {
            // Runs only on a PortSupportingDiagram and only when CanPaste agrees. All domain
            // changes happen inside one read-write transaction. Afterwards the pasted notices'
            // diagram parts are selected, and the pasted ports are added to the diagram's selected
            // ports.
            PortSupportingDiagram diagram = this.model.Diagram as PortSupportingDiagram;
            if (diagram != null && this.CanPaste())
            {
                List<Part>                         addedItems = new List<Part>();
                IDictionary<Guid, IBaseElement>    data       = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();
                List<DiagramBaseNodeViewModel>     graphNotices           = new List<DiagramBaseNodeViewModel>();
                List<AssemblyPortPrototypeViewModelInComponentDiagram> pastedPortPrototypeViewModels = new List<AssemblyPortPrototypeViewModelInComponentDiagram>();
                if (ClipboardManager.CheckGetDataObject())
                {
                    Guid[] originalEntityIds = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");
                    // Same early exit as in CanPaste: without usable project data or original ids,
                    // nothing is pasted when the diagram clipboard store is also empty.
                    if (data == null || originalEntityIds == null || data.Count < 1)
                    {
                        if (DiagramManagerClipboardStore.Store.Count == 0)
                        {
                            return;
                        }
                    }

                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Paste"), Resource.PasteTransaction, UserTransactionType.ReadWrite, true, false))
                    {
                        if (data != null)
                        {
                            List<KeyValuePair<Guid, IBaseElement>> dataList = data.ToList();
                            // The i-th clipboard entry is paired with the i-th original entity id
                            // to find its notices in the diagram clipboard store, so the two
                            // sequences must be in the same order.
                            for (int i = 0; i < dataList.ToList().Count; i++)
                            {
                                KeyValuePair<Guid, IBaseElement> keyValuePair = dataList[i];
                                IPortPrototype portProto = keyValuePair.Value as IPortPrototype;
                                if (portProto != null)
                                {
                                    // Port events are not suspended here, so
                                    // PortsCollectionChanged builds the view model for the copied
                                    // port and the lookup below can find it. If no view model
                                    // exists, the lookup returns null and no notices are copied
                                    // for that port.
                                    var addedPortPrototype = this.SwComponentType.AddPortPrototypeCopy(portProto);
                                    AssemblyPortPrototypeViewModelInComponentDiagram portPrototypeViewModel = this.FindPortPrototypeViewModel(addedPortPrototype);
                                    pastedPortPrototypeViewModels.Add(portPrototypeViewModel);
                                    if (originalEntityIds != null && portPrototypeViewModel != null)
                                    {
                                        foreach (FreeTextNoticeViewModel freeTextNoticeViewModel in DiagramManagerClipboardStore.GetAssociatedElement(originalEntityIds[i].ToString()).OfType<FreeTextNoticeViewModel>())
                                        {
                                            // Each stored notice is recreated on the new port and
                                            // takes the original's style, text and size.
                                            FreeTextNoticeViewModel addedViewModel = portPrototypeViewModel.AddFreeTextNotice();
                                            graphNotices.Add(addedViewModel);
                                            addedViewModel.ApplyStyleFrom(freeTextNoticeViewModel);
                                            addedViewModel.Value = freeTextNoticeViewModel.Value;
                                            addedViewModel.Width = freeTextNoticeViewModel.Width;
                                            addedViewModel.Height = freeTextNoticeViewModel.Height;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (DiagramBaseNodeViewModel baseNodeViewModel in graphNotices)
                {
                    // Runs after the transaction has been disposed. Each new notice is mapped to
                    // its diagram part through the part manager so it can be selected.
                    addedItems.Add((Part)this.Model.Diagram.PartManager.FindNodeForData(baseNodeViewModel, this.AbstractDiagramModel));
                }

                this.model.Diagram.Select(addedItems);
                foreach (AssemblyPortPrototypeViewModelInComponentDiagram portPrototypeViewModel in pastedPortPrototypeViewModels)
                {
                    // Ports that are already selected are skipped, so the diagram's selection list
                    // holds each port at most once.
                    if (!diagram.SelectedPorts.Contains(portPrototypeViewModel))
                    {
                        diagram.SelectedPorts.Add(portPrototypeViewModel);
                        portPrototypeViewModel.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        ///     Adds a new positive port prototype
        /// </summary>
        /// <returns></returns>
        public IGraphicalPortPrototypeViewModel AddPPortPrototype()
        {
            if (SwComponentType != null)
            {
                // The flag is raised before the domain add so that PortsCollectionChanged does not
                // build a second view model. The view model is then created here on the default
                // side at a free offset, and the flag is cleared. Returns null when there is no
                // domain type.
                SuspendPortPrototypeEvents = true;
                IPPortPrototype port = SwComponentType.Ports.AddNewPPortPrototype(true);
                var addedPortPrototypeViewModel = this.AddPortPrototypeViewModel(port);
                SuspendPortPrototypeEvents = false;
                return addedPortPrototypeViewModel;
            }

            return null;
        }

        /// <summary>
        /// Adds a new positive port prototype at the specified position
        /// </summary>
        /// <param name="position">The position where the port prototype should be placed.</param>
        /// <returns></returns>
        public IGraphicalPortPrototypeViewModel AddPPortPrototype(Point position)
        {
            if (this.SwComponentType != null)
            {
                // Same bracketing as the overload above, but AddPortPrototype picks the side and
                // offset from the given point.
                SuspendPortPrototypeEvents = true;
                IPPortPrototype port = this.SwComponentType.Ports.AddNewPPortPrototype(true);
                var addedPortPrototypeViewModel = AddPortPrototype(port, position);
                SuspendPortPrototypeEvents = false;
                return addedPortPrototypeViewModel;
            }

            return null;
        }

        /// <summary>
        ///     Adds a new positive PR-port prototype
        /// </summary>
        /// <returns></returns>
        public IGraphicalPortPrototypeViewModel AddPrPortPrototype()
        {
            if (SwComponentType != null)
            {
                // Same pattern for a PR-port: suspend events, add in the domain, build the view
                // model on the default side, resume events.
                SuspendPortPrototypeEvents = true;
                IPRPortPrototype port = SwComponentType.Ports.AddNewPRPortPrototype(true);
                var addedPortPrototypeViewModel = this.AddPortPrototypeViewModel(port);
                SuspendPortPrototypeEvents = false;
                return addedPortPrototypeViewModel;
            }

            return null;
        }

        /// <summary>
        /// Adds a new positive PR-port prototype at the specified position.
        /// </summary>
        /// <param name="position">The position where the port prototype should be placed.</param>
        /// <returns></returns>
        public IGraphicalPortPrototypeViewModel AddPrPortPrototype(Point position)
        {
            if (this.SwComponentType != null)
            {
                // PR-port placed by point, with the same suspend and resume bracketing as the
                // P-port variant.
                SuspendPortPrototypeEvents = true;
                IPRPortPrototype port = this.SwComponentType.Ports.AddNewPRPortPrototype(true);
                var addedPortPrototypeViewModel = AddPortPrototype(port, position);
                SuspendPortPrototypeEvents = false;
                return addedPortPrototypeViewModel;
            }

            return null;
        }

        /// <summary>
        ///     Adds a new positive required port
        /// </summary>
        /// <returns></returns>
        public IGraphicalPortPrototypeViewModel AddRPortPrototype()
        {
            if (SwComponentType != null)
            {
                // R-ports are IRPortPrototype, so AddPortPrototypeViewModel places them on the
                // left side.
                SuspendPortPrototypeEvents = true;
                IRPortPrototype port = SwComponentType.Ports.AddNewRPortPrototype(true);
                var addedPortPrototypeViewModel = this.AddPortPrototypeViewModel(port);
                SuspendPortPrototypeEvents = false;
                return addedPortPrototypeViewModel;
            }

            return null;
        }

        /// <summary>
        /// Adds a new positive required port at the specified position.
        /// </summary>
        /// <param name="position">Where the new port should be located at.</param>
        /// <returns></returns>
        public IGraphicalPortPrototypeViewModel AddRPortPrototype(Point position)
        {
            if (this.SwComponentType != null)
            {
                // R-port placed by point; the nearest edge decides the side, not the port kind.
                SuspendPortPrototypeEvents = true;
                IRPortPrototype port = this.SwComponentType.Ports.AddNewRPortPrototype(true);
                var addedPortPrototypeViewModel = this.AddPortPrototype(port, position);
                SuspendPortPrototypeEvents = false;
                return addedPortPrototypeViewModel;
            }

            return null;
        }

        /// <summary>
        ///     Determines whether this instance can add positive port.
        /// </summary>
        /// <returns>
        /// This method returns true if a provided port can be added; otherwise false.
        /// </returns>
        public bool CanAddPPortPrototype()
        {
            // Left entirely to the domain port collection's check, whose result is cast to bool.
            return (bool)SwComponentType.Ports.CheckAddNewPPortPrototype();
        }

        /// <summary>
        ///     Determines whether this instance can add positive PR-port.
        /// </summary>
        /// <returns>
        /// This method returns true if not ParameterSwcType; otherwise false.
        /// </returns>
        public bool CanAddPrPortPrototype()
        {
            // Parameter component types never accept PR-ports or R-ports, whatever the domain
            // check would say. P-ports are decided by the domain check alone.
            if (SwComponentType is IParameterSwComponentType)
            {
                return false;
            }

            return (bool)SwComponentType.Ports.CheckAddNewPRPortPrototype();
        }

        /// <summary>
        /// Determines whether this instance can add required port.
        /// </summary>
        /// <returns>
        /// This method returns true if not ParameterSwcType; otherwise false.
        /// </returns>
        public bool CanAddRPortPrototype()
        {
            if (SwComponentType is IParameterSwComponentType)
            {
                return false;
            }

            return (bool)SwComponentType.Ports.CheckAddNewRPortPrototype();
        }

        /// <summary>
        ///     Opens the associated property dialog.
        /// </summary>
        public void OpenAssociatedPropertyDialog()
        {
            // The model refresh is called after ShowDialog returns, so it sees whatever state the
            // dialog leaves in the domain model.
            DialogManagerComponentAccess.DialogManager.ShowDialog(SwComponentType, this.model.ContextObject);
            this.model.UpdateServiceInterfaceInformation();
        }

        /// <summary>
        /// Determines whether to open PropertyDialog as default.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [open property dialog as default].
        /// </returns>
        public bool OpenPropertyDialogAsDefault()
        {
            return !this.OpenCompositionDiagramAsDefault();
        }

        public Color RemoteBackgroundColorAccessor
        {
            get => FillColor.Color;
            // Color setters wrap the value in a new SolidColorBrush, so each remote change
            // replaces the brush instance and raises FillColor's change notification.
            set => FillColor = new SolidColorBrush(value);
        }

        public Color RemoteBorderColorAccessor
        {
            get => BorderColor.Color;
            set => BorderColor = new SolidColorBrush(value);
        }

        public int RemoteBorderThicknessAccessor
        {
            get => BorderThickness;
            set => BorderThickness = value;
        }

        public bool RemoteCategoryVisibleAccessor
        {
            // true maps to Visible and false to Collapsed. Reading returns true only for Visible.
            get => SwComponentCategoryVisibility == Visibility.Visible;
            set => SwComponentCategoryVisibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public string RemoteFontFamilyAccessor
        {
            get => FontFamily.Source;
            // Builds a new FontFamily from the stored name; reading gives back its Source string.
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

        public RemoteLabelAlignment RemoteLabelAlignmentAccessor
        {
            // Recognizes four combinations: Center/Bottom, Center/Center, Left/Center and
            // Right/Center. Every other pair is reported as Top, including Center/Top but also
            // pairs such as Left/Top or Right/Bottom.
            get
            {
                if (HorizontalAlignment == HorizontalAlignment.Center && VerticalAlignment == VerticalAlignment.Bottom)
                {
                    return RemoteLabelAlignment.Bottom;
                }

                if (HorizontalAlignment == HorizontalAlignment.Center && VerticalAlignment == VerticalAlignment.Center)
                {
                    return RemoteLabelAlignment.Center;
                }

                if (HorizontalAlignment == HorizontalAlignment.Left && VerticalAlignment == VerticalAlignment.Center)
                {
                    return RemoteLabelAlignment.Left;
                }

                if (HorizontalAlignment == HorizontalAlignment.Right && VerticalAlignment == VerticalAlignment.Center)
                {
                    return RemoteLabelAlignment.Right;
                }

                return RemoteLabelAlignment.Top;
            }

            set
            {
                // Each value sets both alignments. Top and any value not listed use Center/Top,
                // which the getter reads back as Top.
                switch (value)
                {
                    case RemoteLabelAlignment.Bottom:
                        HorizontalAlignment = HorizontalAlignment.Center;
                        VerticalAlignment = VerticalAlignment.Bottom;
                        break;

                    case RemoteLabelAlignment.Center:
                        HorizontalAlignment = HorizontalAlignment.Center;
                        VerticalAlignment = VerticalAlignment.Center;
                        break;

                    case RemoteLabelAlignment.Left:
                        HorizontalAlignment = HorizontalAlignment.Left;
                        VerticalAlignment = VerticalAlignment.Center;
                        break;

                    case RemoteLabelAlignment.Right:
                        HorizontalAlignment = HorizontalAlignment.Right;
                        VerticalAlignment = VerticalAlignment.Center;
                        break;

                    default:
                        HorizontalAlignment = HorizontalAlignment.Center;
                        VerticalAlignment = VerticalAlignment.Top;
                        break;
                }
            }
        }

        public string RemoteNameAccessor
        {
            // Goes through the Name setter, so remote renames get the same transaction, checks and
            // messages as any other rename.
            get => Name;
            set => Name = value;
        }

        public bool RemoteNameVisibleAccessor
        {
            get => SwComponentTypeNameVisibility == Visibility.Visible;
            set => SwComponentTypeNameVisibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public void Rename()
        {
            // Not supported; in this class names change only through the Name setter and
            // RemoteNameAccessor.
            throw new NotSupportedException();
        }

        public List<IBaseElement> GetBaseElementListForValidation()
        {
            List<IBaseElement> result = new List<IBaseElement>
            {
                this.SwComponentType,
                this.SwComponentType
            };
            // Besides the component type, each port on all four sides adds the interface returned
            // by its GetInterface.
            this.DoForAllPortPrototypes(x => { result.Add(x.PortPrototype.GetInterface()); });
            return result;
        }

        /// <summary>
        /// Computes the minimum height of the swcomponent.
        /// </summary>
        /// <returns>
        /// New height.
        /// </returns>
        public int ComputeMinimumHeight()
        {
            // Only left and right ports affect the height, because their Position is an offset
            // down the side. The largest offset plus 20 plus 14 is required, and never less than
            // 100. Example: right offsets 30 and 90 with left offset 120 give 154; with no side
            // ports the result is 100. Collections set to null by Cleanup count as empty.
            int left  = 0;
            int right = 0;
            if (portPrototypesRight != null && portPrototypesRight.Count != 0)
            {
                right = portPrototypesRight.Max(x => x.Position);
            }

            if (portPrototypesLeft != null && portPrototypesLeft.Count != 0)
            {
                left = portPrototypesLeft.Max(x => x.Position);
            }

            int newHeight = Math.Max(Math.Max(left, right) + 20 + 14, 100);
            return newHeight;
        }

        /// <summary>
        /// Computes the minimum width of the swcomponent.
        /// </summary>
        /// <returns>
        /// New width.
        /// </returns>
        public int ComputeMinimumWidth()
        {
            // Mirror of ComputeMinimumHeight for top and bottom offsets, which run along the
            // width. For example, top 50 and bottom 80 give 80 + 34 = 114, and no ports give 100.
            int top    = 0;
            int bottom = 0;
            if (portPrototypesTop != null && portPrototypesTop.Count != 0)
            {
                top = portPrototypesTop.Max(x => x.Position);
            }

            if (portPrototypesBottom != null && portPrototypesBottom.Count != 0)
            {
                bottom = portPrototypesBottom.Max(x => x.Position);
            }

            int newHeight = Math.Max(Math.Max(top, bottom) + 20 + 14, 100);
            return newHeight;
        }

        /// <summary>
        /// Do initial port prototype layout
        /// </summary>
        public void DoInitialPortLayout()
        {
            // Creates one view model per domain port on the default side for its kind, without
            // checking for existing ones. It suits a node that has none yet; DoUpdatePortLayout is
            // the variant that only fills gaps.
            foreach (IPortPrototype port in this.SwComponentType.Ports)
            {
                this.AddPortPrototypeViewModel(port);
            }
        }

        /// <summary>
        /// Adds missing port prototype view models and removes those without port prototype.
        /// </summary>
        public void DoUpdatePortLayout()
        {
            // First adds view models for domain ports that lack one, then removes view models
            // whose port is no longer in the domain collection.
            foreach (IPortPrototype portPrototype in this.SwComponentType.Ports)
            {
                UpdateNonExistingPortPrototypeViewModel(portPrototype);
            }

            this.RemoveExistingPortPrototypeViewModelWithoutPortPrototype(this.SwComponentType.Ports);
        }

        public ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> Find(PortPrototypeSidePosition side)
        {
            // Returns the live collection, not a copy. A side that is not one of the four gives
            // null.
            switch (side)
            {
                case PortPrototypeSidePosition.Left:
                    return this.portPrototypesLeft;
                case PortPrototypeSidePosition.Right:
                    return this.portPrototypesRight;
                case PortPrototypeSidePosition.Top:
                    return this.portPrototypesTop;
                case PortPrototypeSidePosition.Bottom:
                    return this.portPrototypesBottom;
            }

            return null;
        }

        public AssemblyPortPrototypeViewModelInComponentDiagram FindPortPrototypeViewModel(string id)
        {
            // Null or empty yields null. Any other string must be a GUID, because Guid.Parse
            // throws FormatException otherwise. Sides are searched left, right, top, bottom, and
            // the first port whose SdId equals the GUID is returned.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            Guid idAsGuid = Guid.Parse(id);
            return this.portPrototypesLeft.Concat(this.portPrototypesRight).Concat(this.portPrototypesTop).Concat(this.portPrototypesBottom).FirstOrDefault(x => idAsGuid.Equals(x.PortPrototype.SdId));
        }

        public AssemblyPortPrototypeViewModelInComponentDiagram FindPortPrototypeViewModel(IPortPrototype port)
        {
            // Matches by reference to the domain port, in the same side order as the id lookup.
            return this.portPrototypesLeft.Concat(this.portPrototypesRight).Concat(this.portPrototypesTop).Concat(this.portPrototypesBottom).FirstOrDefault(x => x.PortPrototype == port);
        }

        public AssemblyPortPrototypeViewModelInComponentDiagram FindPortPrototypeViewModelByName(string name)
        {
            // Case-sensitive ordinal comparison. The sides are tried left, right, top, bottom and
            // the first match wins, so a duplicate name on a later side is never returned.
            AssemblyPortPrototypeViewModelInComponentDiagram result = this.portPrototypesLeft.FirstOrDefault(x => string.Equals(x.Name.ToString(CultureInfo.InvariantCulture), name, StringComparison.Ordinal));
            if (result == null)
            {
                result = this.portPrototypesRight.FirstOrDefault(x => string.Equals(x.Name.ToString(CultureInfo.InvariantCulture), name, StringComparison.Ordinal));
            }

            if (result == null)
            {
                result = this.portPrototypesTop.FirstOrDefault(x => string.Equals(x.Name.ToString(CultureInfo.InvariantCulture), name, StringComparison.Ordinal));
            }

            if (result == null)
            {
                result = this.portPrototypesBottom.FirstOrDefault(x => string.Equals(x.Name.ToString(CultureInfo.InvariantCulture), name, StringComparison.Ordinal));
            }

            return result;
        }

        public List<AssemblyPortPrototypeViewModelInComponentDiagram> GetListOfAllPortPrototypes()
        {
            List<AssemblyPortPrototypeViewModelInComponentDiagram> result = new List<AssemblyPortPrototypeViewModelInComponentDiagram>();
            // The list follows DoForAllPortPrototypes' order: left, bottom, right, top.
            this.DoForAllPortPrototypes(result.Add);
            return result;
        }

        public override string GetPrimarilyText()
        {
            return this.Name;
        }

        /// <summary>
        /// Checks the there exists any port-view model which corresponds to the given component.
        /// </summary>
        /// <param name="c">The xml identifying the element which must be checked for existance.</param>
        /// <returns>
        ///   <c>true</c> if it alreay exist.
        /// </returns>
        public bool PortPrototypeAlreadyExists(XElement c)
        {
            // Tries the Id attribute first and falls back to the Name attribute only when no port
            // matches. A missing Id reads as the empty default, which the id lookup treats as no
            // match.
            return (this.FindPortPrototypeViewModel(XHelper.Read("Id", c, string.Empty)) ?? this.FindPortPrototypeViewModelByName(XHelper.Read("Name", c, string.Empty))) != null;
        }

        /// <summary>
        /// Loads from xelement.
        /// </summary>
        /// <param name="c">
        /// The XElement which is actually a port view model.
        /// </param>
        public override void LoadFromXElement(XElement c)
        {
            // The element describes one port, not the node. The matching port view model is found
            // by id or by name, and nothing happens when none matches. Missing attributes fall
            // back to the defaults given, for example font size 0, visible and name shown.
            AssemblyPortPrototypeViewModelInComponentDiagram portProto = this.FindPortPrototypeViewModel(XHelper.Read("Id", c, string.Empty)) ?? this.FindPortPrototypeViewModelByName(XHelper.Read("Name", c, string.Empty));

            if (portProto != null)
            {
                portProto.FontSize = XHelper.Read("FontSize", c, 0);
                portProto.FontFamily = new FontFamily(XHelper.Read("FontFamily", c, "Microsoft Sans Serif"));
                portProto.IsVisible = XHelper.Read("Visible", c, true) ? Visibility.Visible : Visibility.Collapsed;
                portProto.ForegroundColor = new SolidColorBrush(XHelper.Read("FontColor", c, string.Empty).FromHex());
                portProto.NameVisibility = XHelper.Read("ShowName", c, true) ? Visibility.Visible : Visibility.Collapsed;
                // Enum.Parse throws when Side is missing or is not a side name. Bottom, and any
                // parsed value not listed, goes to the bottom side.
                switch ((PortPrototypeSidePosition)Enum.Parse(typeof(PortPrototypeSidePosition), XHelper.Read("Side", c, string.Empty)))
                {
                    case PortPrototypeSidePosition.Top:
                        // The pushes pass false, so no full layout update runs while a single port
                        // is being loaded.
                        this.PushToTopSide(portProto, false);
                        break;

                    case PortPrototypeSidePosition.Right:
                        this.PushToRightSide(portProto, false);
                        break;

                    case PortPrototypeSidePosition.Left:
                        this.PushToLeftSide(portProto, false);
                        break;

                    default:
                        this.PushToBottomSide(portProto, false);
                        break;
                }

                // Set after the push, so the stored offset replaces the clamped one and is not
                // itself clamped to the node's size.
                portProto.Position = XHelper.Read("Position", c, 0);
            }
        }

        /// <summary>
        /// Makes an XML element representing this component.
        /// </summary>
        /// <param name="n">
        /// The name of the XML element.
        /// </param>
        /// <returns>
        /// The created XML element.
        /// </returns>
        public override XElement MakeXElement(XName n)
        {
            // Writes the node's id, name, element type, location, size and appearance as
            // attributes, with colors in WPF's Color string form. Then it appends one child
            // element per port, in the order left, right, top, bottom.
            XElement result = new XElement(n);
            result.Add(XHelper.Attribute("Id", this.SdId, string.Empty));
            result.Add(XHelper.Attribute("Name", this.Name, string.Empty));
            result.Add(XHelper.Attribute(
                           "ElementType",
                           "SwComponentType", string.Empty));
            result.Add(XHelper.Attribute("X", this.Location.X, 0d));
            result.Add(XHelper.Attribute("Y", this.Location.Y, 0d));
            result.Add(XHelper.Attribute("Width", this.Width, 0));
            result.Add(XHelper.Attribute("Height", this.Height, 0));
            result.Add(XHelper.Attribute("BorderThickness", this.BorderThickness, 0));
            result.Add(XHelper.Attribute("FontSize", (double)this.FontSize, 0d));
            result.Add(XHelper.Attribute("FontFamily", this.FontFamily.Source, string.Empty));
            result.Add(XHelper.Attribute("ShowName", this.SwComponentTypeNameVisibility == Visibility.Visible, true));
            result.Add(XHelper.Attribute("ShowCategory", this.SwComponentCategoryVisibility == Visibility.Visible, true));
            result.Add(XHelper.Attribute("VerticalAlignment", this.VerticalAlignment.ToString(), string.Empty));
            result.Add(XHelper.Attribute("HorizontalAlignment", this.HorizontalAlignment.ToString(), string.Empty));
            result.Add(XHelper.Attribute("BackgroundColor", this.FillColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("FontColor", this.ForegroundColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("BorderColor", this.BorderColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("ZIndex", this.ZIndex, 0));
            // Each port writes its own element, which LoadFromXElement can read back by its Id or
            // Name together with its Side.
            result.Add(from s in this.PortPrototypesLeft select s.MakeXElement());
            result.Add(from s in this.PortPrototypesRight select s.MakeXElement());
            result.Add(from s in this.PortPrototypesTop select s.MakeXElement());
            result.Add(from s in this.PortPrototypesBottom select s.MakeXElement());
            return result;
        }

        #endregion

        #region Public interface methodes

        public void PushToBottomSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            // Keeps the port's current offset; the overload below clamps it to the new side's
            // length.
            int position = assemblyPortPrototypeViewModel.Position;
            this.PushToBottomSide(assemblyPortPrototypeViewModel, position, updatePortLayout);
        }

        public void PushToBottomSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            // When the side changes, the port is removed from every collection and added to the
            // bottom one, so it ends up in exactly one. These direct collection calls raise no
            // AddedSocket or RemovedSocket notification, unlike the private Add and Remove
            // helpers.
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Bottom)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Bottom;
                this.portPrototypesBottom.Add(assemblyPortPrototypeViewModel);
            }

            // Clamps the offset to 0..Width-34. With Width 200, 190 becomes 166 and -5 becomes 0.
            // Because the lower bound is applied last, a Width below 34 gives 0.
            position = Math.Min(position, Width - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;
            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        public void PushToLeftSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            // Same move as PushToBottomSide, but the offset is clamped against Height because left
            // offsets run down the side.
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Left)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Left;
                this.portPrototypesLeft.Add(assemblyPortPrototypeViewModel);
            }

            position = Math.Min(position, Height - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;
            if (updatePortLayout)
            {
                DoUpdatePortLayout();
            }
        }

        /// <summary>
        /// Pushes to left.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="updatePortLayout">if set to <c>true</c> [update port layout].</param>
        public void PushToLeftSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            // Keeps the current offset and lets the overload above clamp it against Height.
            int position = assemblyPortPrototypeViewModel.Position;
            this.PushToLeftSide(assemblyPortPrototypeViewModel, position, updatePortLayout);
        }

        public void PushToRightSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            // Same move for the right side, clamped against Height like the left side.
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Right)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Right;
                this.portPrototypesRight.Add(assemblyPortPrototypeViewModel);
            }

            position = Math.Min(position, Height - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;
            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        public void PushToRightSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            // Keeps the current offset and lets the overload above clamp it against Height.
            int position = assemblyPortPrototypeViewModel.Position;
            this.PushToRightSide(assemblyPortPrototypeViewModel, position, updatePortLayout);
        }

        /// <summary>
        /// Pushes to top.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="updatePortLayout">if set to <c>true</c> [update port layout].</param>
        public void PushToTopSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            // Keeps the current offset and lets the overload below clamp it against Width.
            int position = assemblyPortPrototypeViewModel.Position;
            this.PushToTopSide(assemblyPortPrototypeViewModel, position, updatePortLayout);
        }

        /// <summary>
        /// Pushes to top.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="position">The position of the port prototype view.</param>
        /// <param name="updatePortLayout">if set to <c>true</c> [update port layout].</param>
        public void PushToTopSide(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            // Top offsets, like bottom ones, run along the width and are clamped to 0..Width-34.
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Top)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Top;
                this.portPrototypesTop.Add(assemblyPortPrototypeViewModel);
            }

            position = Math.Min(position, Width - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;
            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        /// <summary>
        /// Removes all existing port prototype viewmodels.
        /// </summary>
        public void RemoveAllExistingPortPrototypeViewModelsWithoutPortPrototype()
        {
            // Asks every port view model on every side to remove itself, whether or not its domain
            // port still exists. Each side is walked over a ToList snapshot, so removal during the
            // loop cannot break the enumeration.
            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesTop.ToList())
            {
                sock.Remove();
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesLeft.ToList())
            {
                sock.Remove();
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesRight.ToList())
            {
                sock.Remove();
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesBottom.ToList())
            {
                sock.Remove();
            }
        }

        public void RemovePortPrototypeViewModel(AssemblyPortPrototypeViewModelInComponentDiagram sock)
        {
            // The collection is chosen by the port's Side, so a port is removed only if it sits in
            // the collection matching its Side. RemovedSocket is raised even when nothing was
            // removed.
            Remove(this.Find(sock.Side), sock);
        }

        public void SetAbsoulteAssemblyPortPosition(AssemblyPortPrototypeViewModelInComponentDiagram assemblyPortPrototypeViewModel, Point position)
        {
            // The point must lie inside or on the node's bounds. It must also lie on one edge,
            // tested left, right, top, bottom in that order, so a corner point is taken as left or
            // right. The offset is the distance along the edge minus 7, capped at Height or Width.
            // Example: a node at (100, 50) with height 200 and the point (100, 120) gives the left
            // edge at 120 - 50 - 7 = 63.
            Rect bounds = new Rect(Location.X, Location.Y, Width, Height);
            Vector distance = position - bounds.Location;
            if (!bounds.Contains(position))
            {
                throw new InvalidPositionException();
            }

            // Edges are matched with a double.Epsilon tolerance, which in practice needs an exact
            // coordinate; a point strictly inside the bounds reaches the final throw.
            if (Math.Abs(distance.X) < double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToLeftSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)(position.Y - bounds.Y) - 7, Height);
            }
            else if (Math.Abs(distance.X - bounds.Width) < double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToRightSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)(position.Y - bounds.Y) - 7, Height);
            }
            else if (Math.Abs(distance.Y) < double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToTopSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)(position.X - bounds.X - 7d), Width);
            }
            else if (Math.Abs(distance.Y - bounds.Height) < double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToBottomSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)(position.X - bounds.X - 7d), Width);
            }
            else
            {
                throw new InvalidPositionException();
            }
        }

        /// <summary>
        ///    Updates the PortPrototypeIcons.
        /// </summary>
        public void UpdatePortPrototypeIcons()
        {
            DoForAllPortPrototypes(x => { x.UpdatePortPrototypeIcon(); });
        }

        #endregion

        #region Private interface methodes

        private void Add(ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> portPrototypeViewModels, AssemblyPortPrototypeViewModelInComponentDiagram s)
        {
            // Ignores a view model already in the collection. Otherwise it adds it and raises
            // AddedSocket with the view model as the new value.
            if (portPrototypeViewModels.Contains(s))
            {
                return;
            }

            portPrototypeViewModels.Add(s);
            this.RaisePropertyChanged("AddedSocket", null, s);
        }

        /// <summary>
        /// Adds the port prototype.
        /// </summary>
        /// <param name="addedPortPrototype">The added port prototype.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        private IGraphicalPortPrototypeViewModel AddPortPrototype(IPortPrototype addedPortPrototype, Point position)
        {
            if (SwComponentType != null)
            {
                // Distances from the point to each edge are reduced by 15, and the side with the
                // strictly smallest distance wins. Left and right ports take the top distance as
                // offset, bottom ports the left distance, top ports the right distance, all
                // without clamping. Example: bounds (0, 0, 200, 100) and point (10, 50) give top
                // 35, bottom 35, left -5, right 175, so the port goes left at offset 35.
                Rect bounds = new Rect(Location.X, Location.Y, Width, Height);
                double distanceTop = position.Y - bounds.Top - 15;
                double distanceBottom = bounds.Bottom - 15 - position.Y;
                double distanceLeft = position.X - bounds.Left - 15;
                double distanceRight = bounds.Right - position.X - 15;

                if (distanceLeft < distanceTop && distanceLeft < distanceBottom && distanceLeft < distanceRight)
                {
                    AssemblyPortPrototypeViewModelInComponentDiagram tmp = new AssemblyPortPrototypeViewModelInComponentDiagram(this, addedPortPrototype, PortPrototypeSidePosition.Left);
                    tmp.Position = (int)distanceTop;
                    this.Add(this.portPrototypesLeft, tmp);
                    tmp.UpdatePortInterfaceViewModel();
                    return tmp;
                }
                else if (distanceRight < distanceTop && distanceRight < distanceBottom && distanceRight < distanceLeft)
                {
                    AssemblyPortPrototypeViewModelInComponentDiagram tmp = new AssemblyPortPrototypeViewModelInComponentDiagram(this, addedPortPrototype, PortPrototypeSidePosition.Right);
                    tmp.Position = (int)distanceTop;
                    this.Add(this.portPrototypesRight, tmp);
                    tmp.UpdatePortInterfaceViewModel();
                    return tmp;
                }
                else if (distanceBottom < distanceTop && distanceBottom < distanceRight && distanceBottom < distanceLeft)
                {
                    AssemblyPortPrototypeViewModelInComponentDiagram tmp = new AssemblyPortPrototypeViewModelInComponentDiagram(this, addedPortPrototype, PortPrototypeSidePosition.Bottom);
                    tmp.Position = (int)distanceLeft;
                    this.Add(this.portPrototypesBottom, tmp);
                    tmp.UpdatePortInterfaceViewModel();
                    return tmp;
                }
                else if (distanceTop < distanceRight && distanceTop < distanceBottom && distanceTop < distanceLeft)
                {
                    AssemblyPortPrototypeViewModelInComponentDiagram tmp = new AssemblyPortPrototypeViewModelInComponentDiagram(this, addedPortPrototype, PortPrototypeSidePosition.Top);
                    tmp.Position = (int)distanceRight;
                    this.Add(this.portPrototypesTop, tmp);
                    tmp.UpdatePortInterfaceViewModel();
                    return tmp;
                }
                else
                {
                    // Reached when no distance is strictly smallest, for example on a tie between
                    // two sides; the port then goes left at offset 14.
                    AssemblyPortPrototypeViewModelInComponentDiagram tmp = new AssemblyPortPrototypeViewModelInComponentDiagram(this, addedPortPrototype, PortPrototypeSidePosition.Left);
                    tmp.Position = 14;
                    this.Add(this.portPrototypesLeft, tmp);
                    tmp.UpdatePortInterfaceViewModel();
                    return tmp;
                }
            }

            return null;
        }

        /// <summary>
        ///     Adds a new port prototype to the swcomponents port prototype collection.
        /// </summary>
        /// <param name="portPrototypeInstance">the type of the new port prototype.</param>
        private AssemblyPortPrototypeViewModelInComponentDiagram AddPortPrototypeViewModel(IPortPrototype portPrototypeInstance)
        {
            AssemblyPortPrototypeViewModelInComponentDiagram result;
            // Ports that are IRPortPrototype start on the left, every other kind on the right. The
            // offset comes from FindFreeAssemblyPortPrototypePosition, which may grow Height. The
            // interface view model is updated only after the port is in its collection.
            if (portPrototypeInstance is IRPortPrototype)
            {
                result = new AssemblyPortPrototypeViewModelInComponentDiagram(this, portPrototypeInstance,
                                                                              PortPrototypeSidePosition.Left)
                {
                    Position =
                        this.FindFreeAssemblyPortPrototypePosition(
                            PortPrototypeSidePosition.Left)
                };
                this.Add(this.PortPrototypesLeft, result);
                result.UpdatePortInterfaceViewModel();
                return result;
            }

            result = new AssemblyPortPrototypeViewModelInComponentDiagram(
                this, portPrototypeInstance,
                PortPrototypeSidePosition.Right)
            {
                Position =
                    this.FindFreeAssemblyPortPrototypePosition(PortPrototypeSidePosition.Right)
            };
            this.Add(this.PortPrototypesRight, result);
            result.UpdatePortInterfaceViewModel();
            return result;
        }

        /// <summary>
        /// Creates the graphical descriptors.
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            // Builds twelve descriptors, each pairing a setter and a getter on this class with a
            // caption. Their order sets the index pairing used by ApplyStyleFrom, so inserting or
            // reordering entries changes which values are copied between nodes. Width and Height
            // use ComputeMinimumWidth and ComputeMinimumHeight as live lower bounds, so the
            // editable range follows the current port offsets.
            graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            GraphicalPropertyDescriptors.Add(
                new BrushDescriptor(
                    x => FillColor = x,
                    () => FillColor,
                    Resource.BackgroundColorCaption));

            GraphicalPropertyDescriptors.Add(
                new BrushDescriptor(
                    x => BorderColor = x,
                    () => BorderColor,
                    Resource.BorderColorCaption));

            GraphicalPropertyDescriptors.Add(
                new NumericIntegerDescriptor(
                    x => BorderThickness = x,
                    () => BorderThickness,
                    Resource.BorderThicknessCaption,
                    DefaultLayoutFactory.MinimumThicknessValue,
                    DefaultLayoutFactory.MaximumThicknessValue,
                    false));

            GraphicalPropertyDescriptors.Add(
                new BrushDescriptor(
                    x => ForegroundColor = x,
                    () => ForegroundColor,
                    Resource.FontColorCaption));

            GraphicalPropertyDescriptors.Add(
                new FontDescriptor(
                    x => FontFamily = x,
                    () => FontFamily,
                    Resource.FontFamilyCaption));

            GraphicalPropertyDescriptors.Add(
                new NumericFloatDescriptor(
                    x => FontSize = x,
                    () => FontSize,
                    Resource.FontSizeCaption,
                    DefaultLayoutFactory.MinimumFontSize,
                    DefaultLayoutFactory.MaximumFontSize));

            GraphicalPropertyDescriptors.Add(
                new NumericIntegerDescriptor(
                    x => Width = x,
                    () => Width,
                    Resource.WidthCaption,
                    ComputeMinimumWidth,
                    () => DefaultLayoutFactory.MaximumSwComponentTypeNodeWidth,
                    false));

            GraphicalPropertyDescriptors.Add(
                new NumericIntegerDescriptor(
                    x => Height = x,
                    () => Height,
                    Resource.HeightCaption,
                    ComputeMinimumHeight,
                    () => DefaultLayoutFactory.MaximumSwComponentTypeNodeHeight,
                    false));

            // The alignment descriptors exchange values as int and cast them back to the enum in
            // the setter. Each one also receives the current value and a list that holds only
            // Stretch.
            GraphicalPropertyDescriptors.Add(
                new ChoiseDescriptor(
                    x => VerticalAlignment = (VerticalAlignment)x,
                    () => (int)VerticalAlignment,
                    VerticalAlignment,
                    Resource.VerticalAlignmentCaption,
                    new List<object>
                    {
                        VerticalAlignment.Stretch
                    }));

            GraphicalPropertyDescriptors.Add(
                new ChoiseDescriptor(
                    x => HorizontalAlignment = (HorizontalAlignment)x,
                    () => (int)HorizontalAlignment,
                    HorizontalAlignment,
                    Resource.HorizontalAlignmentCaption,
                    new List<object>
                    {
                        HorizontalAlignment.Stretch
                    }));

            GraphicalPropertyDescriptors.Add(
                new BooleanDescriptor(
                    x => SwComponentTypeNameVisibility = x ? Visibility.Visible : Visibility.Collapsed,
                    () => SwComponentTypeNameVisibility == Visibility.Visible,
                    Resource.ShowNameCaption));

            GraphicalPropertyDescriptors.Add(
                new BooleanDescriptor(
                    x => SwComponentCategoryVisibility = x ? Visibility.Visible : Visibility.Collapsed,
                    () => SwComponentCategoryVisibility == Visibility.Visible,
                    Resource.ShowCategoryCaption));
        }

        /// <summary>
        /// Does for all port prototypes.
        /// </summary>
        /// <param name="action">The action.</param>
        private void DoForAllPortPrototypes(Action<AssemblyPortPrototypeViewModelInComponentDiagram> action)
        {
            // Visits left, bottom, right, top, each over a ToList snapshot. The action may
            // therefore add or remove ports without breaking the loop, but ports added during the
            // loop are not visited.
            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesLeft.ToList())
            {
                action.Invoke(sock);
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesBottom.ToList())
            {
                action.Invoke(sock);
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesRight.ToList())
            {
                action.Invoke(sock);
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesTop.ToList())
            {
                action.Invoke(sock);
            }
        }

        /// <summary>
        /// Finds the free assembly port prototype position.
        /// </summary>
        /// <param name="portPrototypeSidePosition">The port prototype side position.</param>
        /// <returns></returns>
        private int FindFreeAssemblyPortPrototypePosition(PortPrototypeSidePosition portPrototypeSidePosition)
        {
            // Only left and right are supported; top or bottom throws NotSupportedException. Null
            // entries are dropped and the remaining ports are sorted by offset.
            if (portPrototypeSidePosition == PortPrototypeSidePosition.Top ||
                portPrototypeSidePosition == PortPrototypeSidePosition.Bottom)
            {
                throw new NotSupportedException();
            }

            List<AssemblyPortPrototypeViewModelInComponentDiagram> list;

            if (portPrototypeSidePosition == PortPrototypeSidePosition.Left)
            {
                list =
                    this.portPrototypesLeft.Where(x => x != null)
                        .ToList()
                        .OrderBy(x => x.Position)
                        .ToList();
            }
            else
            {
                list =
                    this.portPrototypesRight.Where(x => x != null)
                        .ToList()
                        .OrderBy(x => x.Position)
                        .ToList();
            }

            // An empty side, or one whose first port sits farther than 68 from the corner, gets
            // the default corner distance.
            if (list.Count == 0)
            {
                return DefaultLayoutFactory.DefaultPortPrototypeCornerDistance;
            }

            if (list[0].Position > 68)
            {
                return DefaultLayoutFactory.DefaultPortPrototypeCornerDistance;
            }

            // Otherwise the first gap wider than 28 between neighbours takes the new port 21 below
            // the upper neighbour. Example: offsets 14, 35 and 80 have a gap of 45 between 35 and
            // 80, so the result is 56.
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i].Position - list[i - 1].Position > 28)
                {
                    return list[i - 1].Position + 14 + 7;
                }
            }

            // With no gap, the port goes 21 past the last one. If the last offset plus 40 exceeds
            // Height, Height grows by 28 through its setter, which still applies its range check.
            // If the new offset plus 40 would reach MaxHeight, the default corner distance is
            // returned instead. Example: last at 180 with height 200 raises Height to 228 and
            // yields 201.
            if (portPrototypeSidePosition == PortPrototypeSidePosition.Left || portPrototypeSidePosition == PortPrototypeSidePosition.Right)
            {
                if (list.Last().Position + 40 > Height)
                {
                    this.Height = Height + 28;
                }

                int position = list.Last().Position + 14 + 7;
                if (position + 40 < MaxHeight)
                {
                    return position;
                }

                return DefaultLayoutFactory.DefaultPortPrototypeCornerDistance;
            }

            return 0;
        }

        private void PortsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The user transaction and the graphical undo/redo transaction are both opened before
            // the suspend flag is checked, so they exist even when the event is ignored. Added
            // domain ports get view models on their default side, and a Reset rebuilds the sides
            // through DoUpdatePortLayout. Remove, Replace and Move actions are not handled here.
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName("PortsCollectionChanged"),
                       GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddPortPrototypeTransaction, this.Diagram),
                       UserTransactionType.ReadWrite, true, false))
            {
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.Diagram, "PortsCollectionChanged"))
                {
                    if (!SuspendPortPrototypeEvents)
                    {
                        if (e.Action == NotifyCollectionChangedAction.Add)
                        {
                            foreach (IPortPrototype port in e.NewItems.OfType<IPortPrototype>())
                            {
                                AddPortPrototypeViewModel(port);
                            }
                        }
                        else if (e.Action == NotifyCollectionChangedAction.Reset)
                        {
                            DoUpdatePortLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers the swcomponent's events.
        /// </summary>
        private void RegisterSwComponentTypeEvents()
        {
            // Unsubscribing first keeps a repeated registration from attaching the handlers twice.
            UnregisterSwComponentTypeEvents();
            ((INotifyPropertyChanged)SwComponentType.ShortName).PropertyChanged += ShortNamePropertyChanged;
            ((INotifyCollectionChanged)SwComponentType.Ports).CollectionChanged += PortsCollectionChanged;
        }

        /// <summary>
        /// Removes the specified port prototype view model.
        /// </summary>
        /// <param name="portPrototypeViewModels">
        /// The list of port prototype viewmodels.
        /// </param>
        /// <param name="portPrototypeViewModel">The port prototype viewmodel to remove.</param>
        private void Remove(ObservableCollection<AssemblyPortPrototypeViewModelInComponentDiagram> portPrototypeViewModels, AssemblyPortPrototypeViewModelInComponentDiagram portPrototypeViewModel)
        {
            // RemovedSocket carries the removed view model as the old value and null as the new
            // value, mirroring AddedSocket.
            portPrototypeViewModels.Remove(portPrototypeViewModel);
            this.RaisePropertyChanged("RemovedSocket", portPrototypeViewModel, null);
        }

        /// <summary>
        /// Removes the existing port prototype view model without port prototype.
        /// </summary>
        /// <param name="portPrototypeInstances">The list of port prototype instances.</param>
        private void RemoveExistingPortPrototypeViewModelWithoutPortPrototype(IEnumerable<IPortPrototype> portPrototypeInstances)
        {
            // The list is built once so that the Contains checks below do not enumerate the source
            // again. The match is by reference to the domain port.
            IList<IPortPrototype> list = portPrototypeInstances as IList<IPortPrototype> ?? portPrototypeInstances.ToList();
            // Each side is walked over a snapshot, so a view model removing itself cannot break
            // the enumeration.
            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesTop.ToList())
            {
                if (!list.Contains(sock.PortPrototype))
                {
                    sock.Remove();
                }
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesLeft.ToList())
            {
                if (!list.Contains(sock.PortPrototype))
                {
                    sock.Remove();
                }
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesRight.ToList())
            {
                if (!list.Contains(sock.PortPrototype))
                {
                    sock.Remove();
                }
            }

            foreach (AssemblyPortPrototypeViewModelInComponentDiagram sock in this.portPrototypesBottom.ToList())
            {
                if (!list.Contains(sock.PortPrototype))
                {
                    sock.Remove();
                }
            }
        }

        /// <summary>
        /// Get informed on swcomponent name changes.
        /// </summary>
        /// <param name="sender">The sender of the Short Name change.</param>
        /// <param name="e">The Event Args indicating the short name change.</param>
        private void ShortNamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes the domain short name back through the Name setter, so a rename made
            // elsewhere also raises the Name change and runs the uniqueness check.
            this.Name = this.SwComponentType.ShortName.Value;
        }

        /// <summary>
        /// Unregisters the swcomponent's events.
        /// </summary>
        private void UnregisterSwComponentTypeEvents()
        {
            ((INotifyPropertyChanged)this.SwComponentType.ShortName).PropertyChanged -= this.ShortNamePropertyChanged;
            ((INotifyCollectionChanged)this.SwComponentType.Ports).CollectionChanged -= this.PortsCollectionChanged;
        }

        /// <summary>
        /// Updates the non existing port prototype view model.
        /// </summary>
        /// <param name="portPrototypeInstance">The port prototype instance.</param>
        private void UpdateNonExistingPortPrototypeViewModel(IPortPrototype portPrototypeInstance)
        {
            // Compares by port reference, so a domain port that already has a view model on any
            // side is left as it is.
            if (this.FindPortPrototypeViewModel(portPrototypeInstance) == null)
            {
                this.AddPortPrototypeViewModel(portPrototypeInstance);
            }
        }
            #endregion

            /// <summary>
            /// The reference browser works on the wrapped domain type, not on this view model.
            /// </summary>
            public IReferrable GetEntityForReferenceBrowser()
            {
                return SwComponentType;
            }

            /// <summary>
            /// Explicit interface implementation that forwards both get and set to the base
            /// Location.
            /// </summary>
            Point IDiagramBaseNodeViewModel.Location
            {
              get
              {
                return base.Location;
              }

              set
              {
                base.Location = value;
              }
            }
    }
}
