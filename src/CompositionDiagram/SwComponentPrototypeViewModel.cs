using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Layout;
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
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Services;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

using Northwoods.GoXam;
using Northwoods.GoXam.Model;

using DomainImages = torneTec.SystemDesk.DomainModel.Properties.DomainImages;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Contains the software component prototype node.
    /// </summary>
    internal class SwComponentPrototypeViewModel : DiagramBaseNodeViewModel, IHideable,
                                                   IContainsSdId, IDeleteable, IRemoveable, IPortPrototypePositionAdjustable,
                                                   IPortPrototypeAddable, IGraphicalPropertyEditable,
                                                   IHelpdeskEntryPoint, IPropertyDialogEntryPoint,
                                                   ILocateable, IValidateable, IRenameable, IDependencyElementsAddable,
                                                   IComponentDiagramEntryPoint, IDomainModelEntitySupportable,
                                                   ICopyable, IStyleApplieable, IDiagramOpenEntryPoint,
                                                   IRemoteBackgroundColorConfiguratable, IRemoteBorderColorConfiguratable,
                                                   ISupportsPortConnector, IRemoteForegroundColorConfiguratable,
                                                   IRemoteVisibleStateConfiguratable,
                                                   IPastable, IRemoteCategoryVisibleStateConfiguratable,
                                                   IRemoteNameVisibleStateConfiguratable,
                                                   IRemoteFontSizeConfiguratable, IRemoteBorderThicknessConfiguratable,
                                                   IRemoteLabelAlignmentConfiguratable, IRemoteNameConfiguratable, IRemoteFontFamilyConfiguratable,
                                                   ICleanup, IDependingFreeTextNoticeElement, IFreeTextNoticeAddable, ICompositionDiagramEntryPoint,
                                                   IGraphicalAssemlyPortPrototypeFindable, ISearchableElement, IHighlightable,
                                                   IReferenceBrowsable
    {
        #region Fields

        // Node view model for one software component prototype. It keeps four side collections of
        // assembly port view models in step with the ports of the referenced component type. A
        // port position is an offset along its side, and the node size is never set below what its
        // ports need.
        private readonly CompositionDiagramModel model;
        // Holds the component type whose Ports events are subscribed. When TypeTref changes, the
        // prototype already resolves to the new type, so this reference is the only way back to
        // the old one to unsubscribe. Being weak, it does not keep the old type alive.
        private readonly WeakReference<ISwComponentType> weakSwComponentTypeReference;
        private SolidColorBrush borderColor;
        private int borderThickness;
        private SolidColorBrush fillColor;
        private FontFamily fontFamily;
        private float fontSize;
        private FontStyle fontStyle;
        private SolidColorBrush foregroundColor;
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        private HorizontalAlignment horizontalAlignment;
        private bool isHighlighted = false;
        private Visibility isVisible;
        private double opacity = 1;
        private ObservableCollection<AssemblyPortPrototypeViewModel> portPrototypesBottom;
        private ObservableCollection<AssemblyPortPrototypeViewModel> portPrototypesLeft;
        private ObservableCollection<AssemblyPortPrototypeViewModel> portPrototypesRight;
        private ObservableCollection<AssemblyPortPrototypeViewModel> portPrototypesTop;
        // While true, PortsCollectionChanged ignores changes to the type's ports. The
        // AddXPortPrototype methods set it so the port they add to the model gets exactly one view
        // model, the one they build themselves.
        private bool suspendPortPrototypeEvents;
        private Visibility swComponentCategoryVisibility;
        private Visibility swComponentPrototypeNameVisibility;
        private VerticalAlignment verticalAlignment;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of SwComponentPrototypeViewModel.
        /// </summary>
        /// <param name="swComponentPrototype">The represented model element.</param>
        /// <param name="model">The parent diagram view model.</param>
        public SwComponentPrototypeViewModel(ISwComponentPrototype swComponentPrototype, CompositionDiagramModel model)
            : base(model)
        {
            this.model = model;
            this.fontSize = Properties.Settings.Default.AppearanceSwComponentFontSize;
            // Width and Height are set before the port collections exist. Their setters call
            // ComputeMinimumWidth and ComputeMinimumHeight, which therefore tolerate null
            // collections. A value outside the minimum and maximum is dropped by the setter and
            // the base default stays.
            this.Width = DefaultLayoutFactory.GetDefaultSwComponentPrototypeWidth();
            this.Height = DefaultLayoutFactory.GetDefaultSwComponentPrototypeHeight();
            // SwComponentPrototype must be set before RegisterEvents and before the weak type
            // reference, because both dereference it.
            this.SwComponentPrototype = swComponentPrototype;
            // SdId is captured once and never changes; it stays readable even after Cleanup has
            // cleared the prototype.
            this.SdId = SwComponentPrototype.SdId.ToString();
            this.Category = "NodeTemplate";
            // initialize appearance
            this.verticalAlignment = VerticalAlignment.Center;
            this.horizontalAlignment = HorizontalAlignment.Center;
            this.swComponentCategoryVisibility = Visibility.Visible;
            this.swComponentPrototypeNameVisibility = Visibility.Visible;
            this.fontFamily = new FontFamily(Properties.Settings.Default.AppearanceSwComponentFontFamily);
            // The cast yields null when the default brush is not a SolidColorBrush.
            this.fillColor = DefaultLayoutFactory.GetDefaultBrush(swComponentPrototype) as SolidColorBrush;
            this.foregroundColor = new SolidColorBrush(ColorExtensionMethods.FromHex(Properties.Settings.Default.AppearanceSwComponentFontColor));
            this.borderColor = new SolidColorBrush(ColorExtensionMethods.FromHex(Properties.Settings.Default.AppearanceSwComponentBorderColor));
            this.borderThickness = Properties.Settings.Default.AppearanceSwComponentBorderThickness;

            this.portPrototypesLeft = new ObservableCollection<AssemblyPortPrototypeViewModel>();
            this.portPrototypesRight = new ObservableCollection<AssemblyPortPrototypeViewModel>();
            this.portPrototypesBottom = new ObservableCollection<AssemblyPortPrototypeViewModel>();
            this.portPrototypesTop = new ObservableCollection<AssemblyPortPrototypeViewModel>();

            // Fixes the descriptor order that ApplyStyleFrom relies on, since both overloads match
            // descriptors by index.
            this.CreateGraphicalDescriptors();

            this.RegisterEvents();
            // Captures the type resolved now. If the prototype is not alive the target is null,
            // and TypeTrefPropertyChanged then skips the unsubscribe.
            this.weakSwComponentTypeReference = new WeakReference<ISwComponentType>(this.GetSwComponentTypeFromPrototype());
            this.RemoteNameVisibleAccessor = Properties.Settings.Default.AppearanceSwComponentShowName;
            this.RemoteCategoryVisibleAccessor = Properties.Settings.Default.AppearanceSwComponentShowCategory;
            // Parsing ignores case, and an empty or unknown setting falls back to Center. These
            // lines go through the property setters and so raise change notifications, unlike the
            // field assignments above.
            this.HorizontalAlignment = Enum.TryParse(Settings.Default.AppearanceSwComponentHorizontalAlignment, true, out HorizontalAlignment outHorizontal) ? outHorizontal : HorizontalAlignment.Center;
            this.VerticalAlignment = Enum.TryParse(Settings.Default.AppearanceSwComponentVerticalAlignment, true, out VerticalAlignment outVertical) ? outVertical : VerticalAlignment.Center;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets and sets the stroke color of the border.
        /// </summary>
        public SolidColorBrush BorderColor
        {
            get
            {
                // While highlighted the getter returns the highlight brush and leaves the stored
                // color untouched. A color set during highlighting shows only once the highlight
                // ends.
                return this.isHighlighted ? DefaultLayoutFactory.HighlightStroke as SolidColorBrush : this.borderColor;
            }
            set
            {
                var oldvalue = this.borderColor;
                this.borderColor = value;
                this.RaisePropertyChanged("BorderColor", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets and sets the thickness of the border.
        /// </summary>
        public int BorderThickness
        {
            get
            {
                return this.borderThickness;
            }
            set
            {
                var oldvalue = this.borderThickness;
                this.borderThickness = value;
                this.RaisePropertyChanged("BorderThickness", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets and returns the description.
        /// </summary>
        public string Description
        {
            get
            {
                // The model is read inside a user transaction, as in the other getters here that
                // read the prototype.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Description"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetDescriptionTransaction, this.model.GetDiagram())))
                {
                    var description = new StringBuilder();
                    var type = this.GetSwComponentTypeFromPrototype();
                    description.Append(Properties.Resource.APathCaption + this.SwComponentPrototype.AUTOSARPathName);
                    // A prototype whose type cannot be resolved still shows its path and
                    // description, followed by the unresolvable-type message at the end.
                    if (type != null)
                    {
                        description.Append(Environment.NewLine + Properties.Resource.ReferencingSwComponentTypeCaption + type.AUTOSARPathName);
                    }

                    if (this.SwComponentPrototype.SdDescription.Value != null)
                    {
                        description.Append(Environment.NewLine + Properties.Resource.DescriptionCaption + this.SwComponentPrototype.SdDescription.Value);
                    }

                    if (type == null)
                    {
                        description.Append(Environment.NewLine + Properties.Resource.SwComponentPrototypeContainsUnresolvableTypeMessage);
                    }

                    return description.ToString();
                }
            }
        }

        /// <summary>
        /// Gets and set the background fill color of the software component prototype.
        /// </summary>
        public SolidColorBrush FillColor
        {
            get
            {
                return this.fillColor;
            }
            set
            {
                var oldvalue = this.fillColor;
                this.fillColor = value;
                this.RaisePropertyChanged("FillColor", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }
            set
            {
                var oldvalue = this.fontFamily;
                this.fontFamily = value;
                this.RaisePropertyChanged("FontFamily", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public float FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                var oldvalue = this.fontSize;
                this.fontSize = value;
                this.RaisePropertyChanged("FontSize", oldvalue, value);
                // SwComponentCategoryFontSize is derived from FontSize, so bindings to it are
                // notified as well.
                this.RaisePropertyChanged("SwComponentCategoryFontSize", null, null); // adopt also the software component category
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }
            set
            {
                var oldvalue = this.fontStyle;
                this.fontStyle = value;
                this.RaisePropertyChanged("FontStyle", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        public SolidColorBrush ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }
            set
            {
                var oldvalue = this.foregroundColor;
                this.foregroundColor = value;
                this.RaisePropertyChanged("ForegroundColor", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets the highlight color of node.
        /// </summary>
        public SolidColorBrush HighlightColor
        {
            get
            {
                return this.isHighlighted ? DefaultLayoutFactory.HighlightStroke as SolidColorBrush : new SolidColorBrush(Colors.Transparent);
            }
        }

        /// <summary>
        /// Gets and sets the  horizontal alignment within the software component prototype.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                var oldvalue = this.horizontalAlignment;
                this.horizontalAlignment = value;
                this.RaisePropertyChanged("HorizontalAlignment", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets the icon of an implementation.
        /// </summary>
        public ImageSource ImplementationIcon
        {
            get
            {
                return DomainImages.SwcImplementation.Source;
            }
        }

        /// <summary>
        /// Gets the icon of an internal behavior.
        /// </summary>
        public ImageSource InternalBehaviorIcon
        {
            get
            {
                return DomainImages.SwcInternalBehavior.Source;
            }
        }

        /// <summary>
        /// Gets a value indicating if the referenced sw component is based on an
        /// application layer sw component type.
        /// </summary>
        public bool IsApplicationLayerSoftwareComponentType
        {
            get
            {
                var swComponentPrototype = this.GetSwComponentTypeFromPrototype();
                // NvBlock types count as both application and basic layer. Basic layer includes
                // them, so without this early return they would come out as not application layer.
                if (swComponentPrototype is INvBlockSwComponentType)
                {
                    return true;
                }

                // A prototype whose type cannot be resolved is neither application nor basic
                // layer.
                return swComponentPrototype != null && !this.IsBasicLayerSoftwareComponentType;
            }
        }

        /// <summary>
        /// Gets a value indicating if the referenced sw component is based on an
        /// basic layer sw component type.
        /// </summary>
        public bool IsBasicLayerSoftwareComponentType
        {
            get
            {
                var swComponentPrototype = this.GetSwComponentTypeFromPrototype();
                return swComponentPrototype != null && (swComponentPrototype is IComplexDeviceDriverSwComponentType
                    || swComponentPrototype is IEcuAbstractionSwComponentType || swComponentPrototype is IServiceSwComponentType
                    || swComponentPrototype is INvBlockSwComponentType);
            }
        }

        /// <summary>
        /// Gets the default value of the radius of the rounding rectangle shape.
        /// </summary>
        public int LayoutRoundingRadius
        {
            get
            {
                return DefaultLayoutFactory.GetDefaultLayoutRoundingRadius(this.SwComponentPrototype);
            }
        }

        /// <summary>
        /// Gets the graphical property descriptors used for external configuration.
        /// </summary>
        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get
            {
                return this.graphicalPropertyDescriptors;
            }
        }

        /// <summary>
        /// Gets the maximum height of the software component prototype.
        /// </summary>
        public int MaxHeight
        {
            get
            {
                return DefaultLayoutFactory.MaximumSwComponentTypeNodeHeight;
            }
        }

        /// <summary>
        /// Gets the maximum width of the software component prototype.
        /// </summary>
        public int MaxWidth
        {
            get
            {
                return DefaultLayoutFactory.MaximumSwComponentTypeNodeWidth;
            }
        }

        /// <summary>
        /// Gets the minimum height of the software component prototype.
        /// </summary>
        public override int MinHeight
        {
            get
            {
                return DefaultLayoutFactory.MinimumSwComponentPrototypeHeight;
            }
        }

        /// <summary>
        /// Gets the minimum width of the software component prototype.
        /// </summary>
        public override int MinWidth
        {
            get
            {
                return DefaultLayoutFactory.MinimumSwComponentPrototypeWidth;
            }
        }

        /// <summary>
        /// Gets the parent diagram view model.
        /// </summary>
        public CompositionDiagramModel Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// Gets the symbol for a missing port prototype.
        /// </summary>
        public ImageSource PortPrototypeInvisibleSymbol
        {
            get
            {
                return DiagramManagerImages.InvisiblePortPrototypeSymbol.Source;
            }
        }

        /// <summary>
        /// Gets the collection of bottom AssemblyPortPrototypeViewModel.
        /// </summary>
        public ObservableCollection<AssemblyPortPrototypeViewModel> PortPrototypesBottom
        {
            get
            {
                return this.portPrototypesBottom;
            }
        }

        /// <summary>
        /// Gets the collection of left AssemblyPortPrototypeViewModel.
        /// </summary>
        public ObservableCollection<AssemblyPortPrototypeViewModel> PortPrototypesLeft
        {
            get
            {
                return this.portPrototypesLeft;
            }
        }

        /// <summary>
        /// Gets the collection of right AssemblyPortPrototypeViewModel.
        /// </summary>
        public ObservableCollection<AssemblyPortPrototypeViewModel> PortPrototypesRight
        {
            get
            {
                return this.portPrototypesRight;
            }
        }

        /// <summary>
        /// Gets the collection of top AssemblyPortPrototypeViewModel.
        /// </summary>
        public ObservableCollection<AssemblyPortPrototypeViewModel> PortPrototypesTop
        {
            get
            {
                return this.portPrototypesTop;
            }
        }

        /// <summary>
        /// Gets the value if any AssemblyPortPrototypeViewModel is hidden. This is used by the buttons which adopts the diagram visibility of port prototypes.
        /// </summary>
        public Visibility ShowPortPrototypeInvisibleSymbol
        {
            get
            {
                // Only Hidden counts here; a Collapsed port does not bring up the symbol.
                return this.IterateAllPortPrototypes().Any(x => x.IsVisible == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets if the component icon should be shown.
        /// </summary>
        public Visibility ShowSwComponentIcon
        {
            get
            {
                return Properties.Settings.Default.ShowComponentIcons ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets the software component type category.
        /// </summary>
        public string SoftwareComponentCategory
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("SoftwareComponentCategory"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetSoftwareComponentCategoryTransaction, this.model.GetDiagram())))
                {
                    // TypeTref.Value is null when the reference cannot be resolved, and the
                    // caption is shown instead of an element type.
                    if (this.SwComponentPrototype.TypeTref.Value != null)
                    {
                        return this.SwComponentPrototype.TypeTref.Value.ElementType;
                    }
                    else
                    {
                        return Resource.UnresolvableSwComponentTypeTrefCaption;
                    }
                }
            }
        }

        /// <summary>
        /// Gets if the software component type category should be shown.
        /// </summary>
        public string SoftwareComponentCategorySymbol
        {
            get
            {
                // With watermarks off the symbol is an empty string, not null.
                if (!Properties.Settings.Default.ShowWatermarks)
                {
                    return string.Empty;
                }
                else
                {
                    return this.SoftwareComponentCategory;
                }
            }
        }

        /// <summary>
        /// Gets and sets a value indicating if events from port prototypes should be suspended.
        /// </summary>
        public bool SuspendPortPrototypeEvents
        {
            get
            {
                return this.suspendPortPrototypeEvents;
            }
            set
            {
                this.suspendPortPrototypeEvents = value;
            }
        }

        /// <summary>
        /// Gets the software component prototyp name font size, based on the font size.
        /// </summary>
        public float SwComponentCategoryFontSize
        {
            get
            {
                // Example: FontSize 12 gives a category font size of 9. A FontSize below 3 gives a
                // negative value.
                return this.FontSize - 3;
            }
        }

        /// <summary>
        /// Gets or sets the software component type category visibility.
        /// </summary>
        public Visibility SwComponentCategoryVisibility
        {
            get
            {
                return this.swComponentCategoryVisibility;
            }
            set
            {
                var oldvalue = this.swComponentCategoryVisibility;
                this.swComponentCategoryVisibility = value;
                this.RaisePropertyChanged("SwComponentCategoryVisibility", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets the software component icon.
        /// </summary>
        public ImageSource SwComponentIcon
        {
            get
            {
                if (this.GetSwComponentTypeFromPrototype() == null)
                {
                    return DiagramManagerImages.SmallWarningSymbolRotation0.Source;
                }

                return DefaultLayoutFactory.GetSwComponentTypeIcon(this.GetSwComponentTypeFromPrototype());
            }
        }

        /// <summary>
        /// Gets or sets the model element.
        /// </summary>
        public ISwComponentPrototype SwComponentPrototype { get; private set; }

        /// <summary>
        /// Gets or sets the software component prototyp name visibility.
        /// </summary>
        public Visibility SwComponentPrototypeNameVisibility
        {
            get
            {
                return this.swComponentPrototypeNameVisibility;
            }
            set
            {
                var oldvalue = this.swComponentPrototypeNameVisibility;
                this.swComponentPrototypeNameVisibility = value;
                this.RaisePropertyChanged("SwComponentPrototypeNameVisibility", oldvalue, value);
            }
        }

        /// <summary>
        /// Gets the default value if the layout rounding option should be used.
        /// </summary>
        public bool UseLayoutRounding
        {
            get
            {
                return DefaultLayoutFactory.GetDefaultUseLayoutRoundingOption(this.SwComponentPrototype);
            }
        }

        /// <summary>
        /// Gets and sets the vertical alignment within the software component prototype.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                var oldvalue = this.verticalAlignment;
                this.verticalAlignment = value;
                this.RaisePropertyChanged("VerticalAlignment", oldvalue, value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Cleanup method to remove itself from associated delegates and
        /// trigger removing weak delegates to remove them.
        /// </summary>
        /// <param name="onlyUnregister">Only unregister from events.</param>
        public void Cleanup(bool onlyUnregister = false)
        {
            // Ports are cleaned first, while the side collections still exist. With onlyUnregister
            // the collections and descriptors stay usable. Otherwise they and SwComponentPrototype
            // are set to null, and members that read them can no longer be used on this instance.
            this.DoForAllPortPrototypes(x => x.Cleanup(onlyUnregister));
            if (onlyUnregister)
            {
                this.UnregisterEvents();
            }
            else
            {
                this.UnregisterEvents();
                this.graphicalPropertyDescriptors.Clear();
                this.portPrototypesBottom.Clear();
                this.portPrototypesLeft.Clear();
                this.portPrototypesRight.Clear();
                this.portPrototypesTop.Clear();
                this.SwComponentPrototype = null;
                this.portPrototypesBottom = null;
                this.portPrototypesLeft = null;
                this.portPrototypesRight = null;
                this.portPrototypesTop = null;
                this.graphicalPropertyDescriptors = null;
            }
        }

        /// <summary>
        /// Checks if the associated component diagram could be opened.
        /// </summary>
        /// <returns>True, if an associated component exists.</returns>
        public bool CanOpenAssociatedComponentDiagram()
        {
            return this.GetSwComponentTypeFromPrototype() != null;
        }

        /// <summary>
        /// Opens the associated component diagram, if a associated component exists.
        /// </summary>
        public void OpenAssociatedComponentDiagram()
        {
            if (this.GetSwComponentTypeFromPrototype() != null)
            {
                ProvidedPorts.DiagramManager.OpenGraphicalComponentDiagram(this.GetSwComponentTypeFromPrototype(), this.model.ContextObject);
            }
        }

        /// <summary>
        /// Checks if the default diagram should be the component diagram.
        /// </summary>
        /// <returns>True, if the default diagram is the component diagram.</returns>
        public bool OpenComponentDiagramAsDefault()
        {
            // The component diagram is the default whenever the type is not a composition,
            // including when the type cannot be resolved.
            return !this.OpenCompositionDiagramAsDefault();
        }

        /// <summary>
        /// Opens the associated default composition diagram. This method is not supported for non composition components.
        /// </summary>
        public void OpenAssociatedDefaultCompositionDiagram()
        {
            // Only composition types have composition diagrams; for any other type nothing opens.
            var swcType = this.SwComponentPrototype.TypeTref.Value as ICompositionSwComponentType;
            if (swcType != null)
            {
                ProvidedPorts.DiagramManager.OpenCompositionDiagram(swcType, this.model.ContextObject);
            }
        }

        /// <summary>
        /// Checks if the composition diagram is the default diagram.
        /// </summary>
        /// <returns>True, if the composition diagram should be the default diagram.</returns>
        public bool OpenCompositionDiagramAsDefault()
        {
            return this.GetSwComponentTypeFromPrototype() is ICompositionSwComponentType;
        }

        /// <summary>
        /// Checks if it's possible for this element to open the default composition diagram.
        /// </summary>
        /// <returns>True, if it's a composition element.</returns>
        public bool SupportsOpenAssociatedDefaultCompositionDiagram()
        {
            return this.SwComponentPrototype.TypeTref.Value is ICompositionSwComponentType;
        }

        /// <summary>
        /// Gets the SdId of the represented element.
        /// </summary>
        public string SdId
        {
            get;
        }

        /// <summary>
        /// Gets the UUID of the represented software component prototype.
        /// </summary>
        public string Uuid
        {
            get
            {
                return this.SwComponentPrototype.Uuid.Value;
            }
        }

        /// <summary>
        /// Checks if this element could be copied.
        /// </summary>
        /// <returns>True, if copy operation is possible.</returns>
        public bool CanCopy()
        {
            return true;
        }

        /// <summary>
        /// Gets the list of depending elements, which should be taken into the copy action.
        /// </summary>
        /// <returns>List of depending elements.</returns>
        public List<GraphicalCopyItem> GetDependingElementsCopyList()
        {
            var copyList = new List<GraphicalCopyItem>();
            var portFtnCopyList = new List<FreeTextNoticeViewModel>();

            foreach (var portViewCopyItem in this.IterateAllPortPrototypes())
            {
                foreach (var ftn in portViewCopyItem.GetReferencingFreeTextNoticeElements())
                {
                    portFtnCopyList.Add(ftn);
                    // A notice attached to a port is tagged with that port's SdId, so it can be
                    // reattached to the copied port.
                    copyList.Add(new GraphicalCopyItem(this.SdId, portViewCopyItem.SdId, ftn));
                }
            }

            foreach (var ftn in this.GetReferencingFreeTextNoticeElements())
            {
                // A notice already added through one of the ports is not added a second time as a
                // node-level notice.
                if (!portFtnCopyList.Contains(ftn))
                {
                    copyList.Add(new GraphicalCopyItem(this.SdId, null, ftn));
                }
            }

            return copyList;
        }

        /// <summary>
        /// Gets the list with non graphical elements.
        /// </summary>
        /// <returns>List of non graphical elemenets.</returns>
        public List<IBaseElement> GetEntityCopyList()
        {
            return new List<IBaseElement>
            {
                this.GetEntity()
            };
        }

        /// <summary>
        /// Gets the list with graphical elements.
        /// </summary>
        /// <returns>List of graphical elemenets.</returns>
        public List<object> GetGraphicalCopyList()
        {
            return new List<object>();
        }

        /// <summary>
        /// Checks if the software component prototype could be removed in the AUTOSAR model.
        /// </summary>
        /// <returns>True, if delete operation is possible.</returns>
        public bool CanDelete()
        {
            return this.SwComponentPrototype.CheckDelete() && this.Model.MayEdit(this.SwComponentPrototype);
        }

        /// <summary>
        /// Gets the list of elements for deletion.
        /// </summary>
        /// <returns>Enumeration of elements for deletion.</returns>
        public IEnumerable<IBaseElement> GetElementsForDeletion()
        {
            return new List<IBaseElement>
            {
                this.SwComponentPrototype
            };
        }

        /// <summary>
        /// Removes the represented software component prototype with the AUTOSAR model
        /// and deletes also the graphical representation.
        /// </summary>
        public void Delete()
        {
            var deletionCheckResult = this.SwComponentPrototype.CheckDelete();
            if (deletionCheckResult)
            {
                // Notices are collected before the deletion because they are found through the
                // diagram model's links, which may be gone once the prototype is deleted.
                var freeTextNotices = this.GetReferencingFreeTextNoticeElements();

                if (this.SwComponentPrototype.DeleteForComfortableAccess())
                {
                    foreach (var ftn in freeTextNotices)
                    {
                        ftn.Remove();
                    }

                    // On success only the notices and the event subscriptions are dropped here;
                    // this method does not take the node out of the diagram model.
                    this.UnregisterEvents();
                }
            }
            else
            {
                // A failed check shows its message. A failed DeleteForComfortableAccess shows
                // nothing.
                deletionCheckResult.Message.Submit().Display();
            }
        }

        /// <summary>
        /// Determines the list of depending port prototypes.
        /// </summary>
        /// <returns>List of depending port prototypes.</returns>
        public List<IPortPrototype> DetermineDependingPortPrototypeElements()
        {
            var dependingPortPrototypes = new List<IPortPrototype>();

            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                foreach (var port in swComponentType.Ports)
                {
                    foreach (var conn in this.model.GraphicalCompositionDiagram.Composition.Connectors.OfType<IDelegationSwConnector>())
                    {
                        var leftPort = conn.GetLeftPortPrototype();
                        var rightPort = conn.GetRightPortPrototype();
                        // Each delegation connector touching a port of the type contributes the
                        // port at its other end. A port reached by several connectors contributes
                        // several entries, and duplicates are kept.
                        if (leftPort == port || rightPort == port)
                        {
                            // When both ends are the same port, neither branch adds anything.
                            if (leftPort != port)
                            {
                                dependingPortPrototypes.Add(leftPort);
                            }
                            else if (rightPort != port)
                            {
                                dependingPortPrototypes.Add(rightPort);
                            }
                        }
                    }
                }
            }

            return dependingPortPrototypes;
        }

        /// <summary>
        /// Determines the list of depending sw component prototypes.
        /// </summary>
        /// <returns>List of depending sw component prototypes.</returns>
        public List<ISwComponentPrototype> DetermineDependingSwComponentPrototypeElements()
        {
            var dependingSwComponents = new List<ISwComponentPrototype>();

            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                foreach (var port in swComponentType.Ports)
                {
                    foreach (var conn in this.model.GraphicalCompositionDiagram.Composition.Connectors.OfType<IAssemblySwConnector>())
                    {
                        var leftPort = conn.GetLeftPortPrototype();
                        var rightPort = conn.GetRightPortPrototype();
                        if (leftPort == port || rightPort == port)
                        {
                            var leftComponent = conn.GetLeftComponentPrototype();
                            var rightComponent = conn.GetRightComponentPrototype();

                            // The component at the other end of each assembly connector is taken.
                            // Entries that are this prototype itself or null are removed by the
                            // filter on return.
                            if (leftComponent == this.SwComponentPrototype)
                            {
                                dependingSwComponents.Add(rightComponent);
                            }
                            else if (rightComponent == this.SwComponentPrototype)
                            {
                                dependingSwComponents.Add(leftComponent);
                            }
                        }
                    }
                }
            }

            return dependingSwComponents.Where(x => x != this.SwComponentPrototype).Where(x => x != null).ToList();
        }

        /// <summary>
        /// Checks if depending element determination is supported (only when a component exists).
        /// </summary>
        /// <returns>True, when the component exists.</returns>
        public bool SupportsDependingElementsDetermination()
        {
            return this.GetSwComponentTypeFromPrototype() != null;
        }

        /// <summary>
        /// Gets and sets the name of this element.
        /// </summary>
        public string Name
        {
            get
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Name"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.GetShortNameTransaction, this.model.GetDiagram())))
                {
                    return this.SwComponentPrototype.ShortName.Value;
                }
            }
            set
            {
                // A null on either side makes the setter do nothing.
                if (this.Name != null && value != null)
                {
                    // Culture-sensitive comparison, used only to decide whether the uniqueness
                    // warning is shown.
                    var isNameChanged = !this.Name.Equals(value, StringComparison.CurrentCulture);
                    var result = this.SwComponentPrototype.ShortName.TrySet(value);
                    // Uniqueness is checked after TrySet, so it reflects the new name when the set
                    // succeeded. The warning does not undo the change: the name stays set.
                    var isNameUnique = ElementNameHelper.CheckUniqueName(this.SwComponentPrototype.Owner, this.SwComponentPrototype);
                    if (result)
                    {
                        this.RaisePropertyChanged(nameof(this.Name), this.Name, value);
                    }
                    else
                    {
                        result.Message.Submit().Display();
                    }

                    if (isNameChanged && !isNameUnique)
                    {
                        DiagramManagerMessages.NamesNotUniqueMessage().Submit().Display();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a FreeTextNoticeViewModel object to the software component prototype.
        /// </summary>
        /// <returns>The created FreeTextNoticeViewModel.</returns>
        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            return this.model.AddFreeTextNotice(this);
        }

        /// <summary>
        /// Checks if adding free text notices is allowed.
        /// </summary>
        /// <returns>True, if allowed.</returns>
        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        /// <summary>
        /// Gets the linked whole free text notice, which includes the elment itself.
        /// </summary>
        /// <returns>The list of free text notice view model.</returns>
        public List<FreeTextNoticeViewModel> GetReferencingFreeTextNoticeElements()
        {
            // Notices are gathered from both link directions. A notice linked both ways appears
            // twice, since the lists are joined without removing duplicates.
            var freeTextNotices = this.Model.GetToNodesForNode(this).OfType<FreeTextNoticeViewModel>().ToList();
            freeTextNotices.AddRange(this.Model.GetFromNodesForNode(this).OfType<FreeTextNoticeViewModel>());
            return freeTextNotices;
        }

        /// <summary>
        /// Gets the list of composition diagrams, iff the component type is a composition component.
        /// </summary>
        /// <returns>The list of composition diagrams.</returns>
        public List<IGraphicalCompositionDiagram> GetGraphicalCompositionDiagrams()
        {
            var compDiagramList = new List<IGraphicalCompositionDiagram>();
            if (this.GetSwComponentTypeFromPrototype() is ICompositionSwComponentType compositionComponent)
            {
                compDiagramList.AddRange(compositionComponent.CompositionDiagrams);
            }

            return compDiagramList;
        }

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <returns>Returns the represented software component prototype.</returns>
        public IBaseElement GetEntity()
        {
            return this.SwComponentPrototype;
        }

        /// <summary>
        /// As base interface of <see cref="AssemblyPortPrototypeViewModel"/>.
        /// </summary>
        /// <param name="id">The SDID of the AssemblyPortPrototypeViewModel.</param>
        /// <returns>The AssemblyPortPrototypeViewModel or null.</returns>
        public IGraphicalPortPrototypeViewModel FindGraphicalAssemblyPortPrototypeViewModel(string id)
        {
            return this.FindPortPrototypeViewModel(id);
        }

        /// <summary>
        /// Opens the associated help desk page.
        /// </summary>
        public void OpenAssociatedHelpDeskPage()
        {
            var compType = this.GetSwComponentTypeFromPrototype();
            if (compType != null)
            {
                compType.GetHelpContext()?.Show();
            }
            else
            {
                this.SwComponentPrototype.GetHelpContext()?.Show();
            }
        }

        /// <summary>
        /// Gets and icon for this element. The icon is based on the model elements.
        /// </summary>
        public System.Windows.Controls.Image EditorIcon
        {
            get
            {
                var swcType = this.GetSwComponentTypeFromPrototype();
                if (swcType != null)
                {
                    return swcType.ActualWpfImage;
                }
                else
                {
                    return DomainImages.GenericArElement;
                }
            }
        }

        /// <summary>
        /// Gets and returns the name of for the editor.
        /// </summary>
        public override string EditorName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Gets or sets the Visibility property. If the value is changed also changes the
        /// ports and the links.
        /// </summary>
        public override Visibility IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                // An unchanged value returns early, so the cascade below runs only on a real
                // change.
                if (this.isVisible != value)
                {
                    var oldvalue = this.isVisible;
                    // The cascade sets every port and every attached notice to the same value,
                    // then revisits the node's links.
                    this.isVisible = value;

                    // Set the port visibility
                    this.DoForAllPortPrototypes(x => x.IsVisible = value);

                    // hide or show associated free text notice elements
                    foreach (var ftn in this.GetReferencingFreeTextNoticeElements())
                    {
                        ftn.IsVisible = value;
                    }

                    // Take care for each link of this node
                    foreach (DiagramElementConnectorViewModel linkViewModel in this.Model.GetLinksForNode(this))
                    {
                        // is the port prototype visible for which this viewModel is connected => disable link visibilty
                        if (linkViewModel.From == this.SdId && linkViewModel.FromPort == this.SdId)
                        {
                            // Only links whose FromPort or ToPort equals this node's own SdId are
                            // changed in this loop. Such a link takes the new value only if both
                            // port endpoints are visible and is hidden otherwise, so showing the
                            // node does not show a link whose other end stays hidden.
                            linkViewModel.IsVisible = linkViewModel.AreBothPortPrototypeEndpointsVisible() ? value : Visibility.Hidden;
                        }

                        if (linkViewModel.To == this.SdId && linkViewModel.ToPort == this.SdId)
                        {
                            linkViewModel.IsVisible = linkViewModel.AreBothPortPrototypeEndpointsVisible() ? value : Visibility.Hidden;
                        }
                    }

                    // finally notify changes
                    this.RaisePropertyChanged("IsVisible", oldvalue, value);
                }
            }
        }

        /// <summary>
        /// Checks if the graphical element can be hidden.
        /// </summary>
        public bool CanHide()
        {
            return true;
        }

        /// <summary>
        /// Gets and sets a value indicating if the element should highlighted.
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                return this.isHighlighted;
            }
            set
            {
                // HighlightColor and BorderColor both read isHighlighted, so both are notified,
                // with null as the old value.
                if (this.isHighlighted != value)
                {
                    this.isHighlighted = value;
                    this.RaisePropertyChanged("HighlightColor", null, value);
                    this.RaisePropertyChanged("BorderColor", null, value);
                }
            }
        }

        /// <summary>
        /// Checks if the ProjectManager can locate the element.
        /// </summary>
        /// <returns>True, if the locate will be successful.</returns>
        public bool CanLocateInProjectManager()
        {
            return true;
        }

        /// <summary>
        /// Checks if the ProjectManager can locate the referenced type.
        /// </summary>
        /// <returns>True, if the locate will be successful.</returns>
        public bool CanLocateTypeInProjectManager()
        {
            return this.GetSwComponentTypeFromPrototype() != null;
        }

        /// <summary>
        /// Checks if AutosarSerializer can locate the file of the element.
        /// </summary>
        /// <returns>True, if the locate will be successful.</returns>
        public bool CanLocateInAutosarProjectFiles()
        {
            return this.SwComponentPrototype.IsSplitable;
        }

        /// <summary>
        /// Checks if AutosarSerializer can locate the file of the referenced type.
        /// </summary>
        /// <returns>True, if the locate will be successful.</returns>
        public bool CanLocateTypeInAutosarProjectFiles()
        {
            return this.GetSwComponentTypeFromPrototype() != null && this.GetSwComponentTypeFromPrototype().IsSplitable;
        }

        /// <summary>
        /// Selects the element in the ProjectManager.
        /// </summary>
        public void LocateInProjectManager()
        {
            ARViewComponentAccess.ARView.Locate(this.SwComponentPrototype, true);
        }

        /// <summary>
        /// Selects the referenced type in the ProjectManager.
        /// </summary>
        public void LocateTypeInProjectManager()
        {
            ARViewComponentAccess.ARView.Locate(this.GetSwComponentTypeFromPrototype(), true);
        }

        /// <summary>
        /// Locate the file of the element in the AUTOSAR serializer.
        /// </summary>
        public void LocateInAutosarProjectFiles()
        {
            AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(this.SwComponentPrototype, true);
        }

        /// <summary>
        /// Locate the file of the referenced type in the AUTOSAR serializer.
        /// </summary>
        public void LocateTypeInAutosarProjectFiles()
        {
            AutosarSerializerComponentAccess.AutosarSerializer.LocateInAutosarProjectFiles(this.GetSwComponentTypeFromPrototype(), true);
        }

        /// <summary>
        /// Checks if paste is allowed.
        /// </summary>
        /// <returns>True, if allowed.</returns>
        public bool CanPaste()
        {
            if (this.GetSwComponentTypeFromPrototype() != null && this.Model.MayEdit(this.SwComponentPrototype))
            {
                // Entries come from the project clipboard service. The system clipboard is
                // consulted only for the root id and the original entity ids.
                var clipBoardData = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();

                if (ClipboardManager.CheckGetDataObject() == true)
                {
                    // Content copied under another AUTOSAR root cannot be pasted here.
                    if (!this.SwComponentPrototype.RootAutosar.SdId.Equals(ClipboardManager.GetDataFromDataObject("CF_AutosarRootId")))
                    {
                        return false;
                    }

                    var entityIds = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");
                    if (clipBoardData == null || entityIds == null || clipBoardData.Count < 1)
                    {
                        // Missing clipboard data or ids are tolerated only while the diagram
                        // clipboard store still holds entries.
                        if (DiagramManagerClipboardStore.Store.Count == 0)
                        {
                            return false;
                        }
                    }

                    if (clipBoardData != null)
                    {
                        // A component accepts only port prototypes; a single entry of another kind
                        // makes the paste unavailable. All is true for an empty entry list.
                        return clipBoardData.All(x => x.Value is IPortPrototype);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Pastes element for the diagram.
        /// </summary>
        public void Paste()
        {
            // Requires a PortSupportingDiagram, because the pasted ports are added to its
            // SelectedPorts at the end.
            if (this.model.Diagram is PortSupportingDiagram diagram && this.CanPaste())
            {
                var ports = new List<Part>();
                var clipBoardData = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();
                var copyFtnList = new List<DiagramBaseNodeViewModel>();
                var addedAssemblyPorts = new List<AssemblyPortPrototypeViewModel>();

                if (ClipboardManager.CheckGetDataObject() == true)
                {
                    var entityIds = (Guid[])ClipboardManager.GetDataFromDataObject("CF_OriginalEntityIds");
                    if (clipBoardData == null || entityIds == null || clipBoardData.Count < 1)
                    {
                        if (DiagramManagerClipboardStore.Store.Count == 0)
                        {
                            return;
                        }
                    }

                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Paste"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteTransaction, this.model.GetDiagram()), UserTransactionType.Intern, true))
                    {
                        if (clipBoardData != null)
                        {
                            var clipBoardEntries = clipBoardData.ToList();
                            // entityIds is indexed in step with the clipboard entries. Both must
                            // list the elements in the same order, and entityIds must have at
                            // least as many entries as the clipboard.
                            var count = clipBoardEntries.ToList().Count;
                            for (var i = 0; i < count; i++)
                            {
                                var value = clipBoardEntries[i];
                                if (value.Value is IPortPrototype port)
                                {
                                    var newPort = this.GetSwComponentTypeFromPrototype().AddPortPrototypeCopy(port);
                                    var newView = this.FindPortPrototypeViewModel(newPort);
                                    addedAssemblyPorts.Add(newView);

                                    if (entityIds != null && newView != null)
                                    {
                                        // Each notice stored for the original entity is recreated
                                        // on the new port, with its style, text, width and height.
                                        var copiedFtnList = DiagramManagerClipboardStore.GetAssociatedElement(entityIds[i].ToString()).OfType<FreeTextNoticeViewModel>();
                                        foreach (FreeTextNoticeViewModel fromFtn in copiedFtnList)
                                        {
                                            FreeTextNoticeViewModel toFtn = newView.AddFreeTextNotice();
                                            copyFtnList.Add(toFtn);
                                            toFtn.ApplyStyleFrom(fromFtn);
                                            toFtn.Value = fromFtn.Value;
                                            toFtn.Width = fromFtn.Width;
                                            toFtn.Height = fromFtn.Height;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                // Selection happens after the transaction is closed. The new notices become the
                // diagram selection, and each new port is added to the port selection unless it is
                // already there.
                foreach (var ftn in copyFtnList)
                {
                    ports.Add((Part)this.Model.Diagram.PartManager.FindNodeForData(ftn, this.Model));
                }

                this.Model.Diagram.Select(ports);
                foreach (var port in addedAssemblyPorts)
                {
                    if (!diagram.SelectedPorts.Contains(port))
                    {
                        diagram.SelectedPorts.Add(port);
                        port.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adds an embedded ProvidedPortPrototypeViewModel to the node.
        /// </summary>
        /// <returns>Returns the created ProvidedPortPrototypeViewModel.</returns>
        public IGraphicalPortPrototypeViewModel AddPPortPrototype()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                // Suspending keeps the ports handler from building a second view model for the new
                // port, since the view model is built explicitly on the next lines.
                this.SuspendPortPrototypeEvents = true;
                var pPort = swComponentType.Ports.AddNewPPortPrototype(true);
                var result = this.AddPortPrototypeViewModel(pPort);
                this.SuspendPortPrototypeEvents = false;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Adds an embedded ProvidedPortPrototypeViewModel to the node.
        /// </summary>
        /// <param name="position">The position of the port on the visual tree.</param>
        /// <returns>Returns the created ProvidedPortPrototypeViewModel.</returns>
        public IGraphicalPortPrototypeViewModel AddPPortPrototype(Point position)
        {
            // Like the parameterless overload, except that the side and offset come from the edge
            // nearest to the given point rather than from the free-slot search.
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                this.SuspendPortPrototypeEvents = true;
                var pPort = swComponentType.Ports.AddNewPPortPrototype(true);
                var result = this.AddPortPrototype(pPort, position);
                this.SuspendPortPrototypeEvents = false;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Adds an embedded ProvidedRequiredPortPrototypeViewModel to the node.
        /// </summary>
        /// <returns>Returns the created ProvidedRequiredPortPrototypeViewModel.</returns>
        public IGraphicalPortPrototypeViewModel AddPrPortPrototype()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                this.SuspendPortPrototypeEvents = true;
                var prPort = swComponentType.Ports.AddNewPRPortPrototype(true);
                var result = this.AddPortPrototypeViewModel(prPort);
                this.SuspendPortPrototypeEvents = false;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Adds an embedded ProvidedRequiredPortPrototypeViewModel to the node.
        /// </summary>
        /// <param name="position">The position of the port on the visual tree.</param>
        /// <returns>Returns the created ProvidedRequiredPortPrototypeViewModel.</returns>
        public IGraphicalPortPrototypeViewModel AddPrPortPrototype(Point position)
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                this.SuspendPortPrototypeEvents = true;
                var prPort = swComponentType.Ports.AddNewPRPortPrototype(true);
                var result = this.AddPortPrototype(prPort, position);
                this.SuspendPortPrototypeEvents = false;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Adds an embedded RequiredPortPrototypeViewModel to the node.
        /// </summary>
        /// <returns>Returns the created RequiredPortPrototypeViewModel.</returns>
        public IGraphicalPortPrototypeViewModel AddRPortPrototype()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                this.SuspendPortPrototypeEvents = true;
                var rPort = swComponentType.Ports.AddNewRPortPrototype(true);
                var result = this.AddPortPrototypeViewModel(rPort);
                this.SuspendPortPrototypeEvents = false;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Adds an embedded RequiredPortPrototypeViewModel to the node.
        /// </summary>
        /// <param name="position">The position of the port on the visual tree.</param>
        /// <returns>Returns the created RequiredPortPrototypeViewModel.</returns>
        public IGraphicalPortPrototypeViewModel AddRPortPrototype(Point position)
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                this.SuspendPortPrototypeEvents = true;
                var rPort = swComponentType.Ports.AddNewRPortPrototype(true);
                var result = this.AddPortPrototype(rPort, position);
                this.SuspendPortPrototypeEvents = false;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Checks if a providing port could be added.
        /// </summary>
        /// <returns>True, if adding a port is allowed.</returns>
        public bool CanAddPPortPrototype()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();

            if (swComponentType == null)
            {
                return false;
            }

            // Both the type's own port check and the diagram's edit permission must pass. An
            // unresolved type returns false before either is asked.
            return swComponentType.Ports.CheckAddNewPPortPrototype() && this.model.MayEdit(this.SwComponentPrototype);
        }

        /// <summary>
        /// Checks if a requiring-providing port could be added.
        /// </summary>
        /// <returns>True, if adding a port is allowed.</returns>
        public bool CanAddPrPortPrototype()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();

            if (swComponentType == null)
            {
                return false;
            }

            // Parameter component types accept provided ports only; required and provided-required
            // ports are refused.
            if (swComponentType is IParameterSwComponentType)
            {
                return false;
            }

            return swComponentType.Ports.CheckAddNewPRPortPrototype() && this.Model.MayEdit(this.SwComponentPrototype);
        }

        /// <summary>
        /// Checks if a required port could be added.
        /// </summary>
        /// <returns>True, if adding a port is allowed.</returns>
        public bool CanAddRPortPrototype()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();

            if (swComponentType == null)
            {
                return false;
            }

            if (swComponentType is IParameterSwComponentType)
            {
                return false;
            }

            return swComponentType.Ports.CheckAddNewRPortPrototype() && this.Model.MayEdit(this.SwComponentPrototype);
        }

        /// <summary>
        /// Adjusts the position of AssemlyPortPrototypes to be as close to their referenced Port Prototypes on the parent Component Prototype.
        /// </summary>
        public void AdjustPortPrototypePosition(bool updatePortLayout = true)
        {
            this.DoForAllPortPrototypes(port =>
            {
                port.AdjustPortPrototypePosition(updatePortLayout);
            });
        }

        /// <summary>
        /// Displays the property dialog for the software component prototype.
        /// </summary>
        public void OpenAssociatedPropertyDialog()
        {
            DialogManagerComponentAccess.DialogManager.ShowDialog(this.SwComponentPrototype, this.model.ContextObject);
            this.Model.UpdateCompatibilityInformation();
        }

        /// <summary>
        /// Gets a value indicating whether the property dialog is the default open target.
        /// </summary>
        public bool OpenPropertyDialogAsDefault()
        {
            return !this.OpenCompositionDiagramAsDefault() && !this.OpenComponentDiagramAsDefault();
        }

        /// <summary>
        /// Gets and sets the background color of the element.
        /// </summary>
        public Color RemoteBackgroundColorAccessor
        {
            get
            {
                return this.FillColor.Color;
            }
            set
            {
                this.FillColor = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// Gets and sets the border color of the element.
        /// </summary>
        public Color RemoteBorderColorAccessor
        {
            get
            {
                return this.BorderColor.Color;
            }
            set
            {
                this.BorderColor = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// Gets and sets the border thickness of the element.
        /// </summary>
        public int RemoteBorderThicknessAccessor
        {
            get
            {
                return this.BorderThickness;
            }
            set
            {
                this.BorderThickness = value;
            }
        }

        /// <summary>
        /// Gets and sets the visibility of the software component category.
        /// </summary>
        public bool RemoteCategoryVisibleAccessor
        {
            get
            {
                return this.SwComponentCategoryVisibility == Visibility.Visible;
            }
            set
            {
                this.SwComponentCategoryVisibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets and sets the font family of the element.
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

        /// <summary>
        /// Gets and sets the font size of the element.
        /// </summary>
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
        /// Gets and sets the font color of the element.
        /// </summary>
        public Color RemoteForegroundColorAccessor
        {
            get
            {
                return this.ForegroundColor.Color;
            }
            set
            {
                this.ForegroundColor = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// Gets and sets the label alignment of the element.
        /// </summary>
        public RemoteLabelAlignment RemoteLabelAlignmentAccessor
        {
            get
            {
                // Only four alignment pairs map to named values. Every other pair, including
                // Center with Top and Left with Top, reads as Top.
                if (this.HorizontalAlignment == HorizontalAlignment.Center && this.VerticalAlignment == VerticalAlignment.Bottom)
                {
                    return RemoteLabelAlignment.Bottom;
                }
                else if (this.HorizontalAlignment == HorizontalAlignment.Center && this.VerticalAlignment == VerticalAlignment.Center)
                {
                    return RemoteLabelAlignment.Center;
                }
                else if (this.HorizontalAlignment == HorizontalAlignment.Left && this.VerticalAlignment == VerticalAlignment.Center)
                {
                    return RemoteLabelAlignment.Left;
                }
                else if (this.HorizontalAlignment == HorizontalAlignment.Right && this.VerticalAlignment == VerticalAlignment.Center)
                {
                    return RemoteLabelAlignment.Right;
                }
                else
                {
                    return RemoteLabelAlignment.Top;
                }

            }

            set
            {
                switch (value)
                {
                    case RemoteLabelAlignment.Bottom:
                        this.HorizontalAlignment = HorizontalAlignment.Center;
                        this.VerticalAlignment = VerticalAlignment.Bottom;
                        break;
                    case RemoteLabelAlignment.Center:
                        this.HorizontalAlignment = HorizontalAlignment.Center;
                        this.VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case RemoteLabelAlignment.Left:
                        this.HorizontalAlignment = HorizontalAlignment.Left;
                        this.VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case RemoteLabelAlignment.Right:
                        this.HorizontalAlignment = HorizontalAlignment.Right;
                        this.VerticalAlignment = VerticalAlignment.Center;
                        break;
                    // Any other value, Top included, sets Center with Top, so writing Top and
                    // reading it back gives Top.
                    default:
                        this.HorizontalAlignment = HorizontalAlignment.Center;
                        this.VerticalAlignment = VerticalAlignment.Top;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets and sets the name of the element.
        /// </summary>
        public string RemoteNameAccessor
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        /// <summary>
        /// Gets and sets the visibility of the software prototype name.
        /// </summary>
        public bool RemoteNameVisibleAccessor
        {
            get
            {
                return this.SwComponentPrototypeNameVisibility == Visibility.Visible;
            }
            set
            {
                this.SwComponentPrototypeNameVisibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Gets and sets the visibility of the element.
        /// </summary>
        public bool RemoteVisibleAccessor
        {
            get
            {
                return this.IsVisible == Visibility.Visible;
            }
            set
            {
                // False maps to Hidden, never to Collapsed.
                this.IsVisible = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Removes the graphical representation of a software component prototype.
        /// </summary>
        public void Remove()
        {
            // NOTE: Generate a single transaction, so that undo and redo is correct
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Remove"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.DeleteTransaction, this.Diagram), UserTransactionType.Intern, true))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.Diagram, nameof(this.Remove)))
            {
                // Notices go first, while their links to this node can still be found. The node is
                // then taken out of the model, and its ports are removed after it.
                var freeTextNotices = this.GetReferencingFreeTextNoticeElements();
                foreach (var ftn in freeTextNotices)
                {
                    ftn.Remove();
                }

                this.Model.DeleteSwComponentPrototypeViewModel(this);
                this.DoForAllPortPrototypes(x => x.Remove());

                this.UnregisterEvents();
                // Connected information is recomputed only after the node and its ports are gone.
                this.model.UpdatePortPrototypeConnectedInformation();
            } 
        }

        /// <summary>
        /// Renames the element. Use only for parameters.
        /// </summary>
        public void Rename()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets and sets the height.
        /// </summary>
        public sealed override int Height
        {
            get
            {
                return base.Height;
            }

            set
            {
                // A value outside MinHeight to MaxHeight is ignored and the height stays as it
                // was. In range, the height is raised to what the ports need. Example: left ports
                // at 10 and 60 need 60 + 20 + 14 = 94, so setting 80 stores 94, assuming MinHeight
                // is lower.
                if (value >= this.MinHeight && value <= this.MaxHeight)
                {
                    int minHeightFromPortPrototypes = this.ComputeMinimumHeight();
                    base.Height = minHeightFromPortPrototypes > value ? minHeightFromPortPrototypes : value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the opacity value.
        /// </summary>
        public double Opacity
        {
            get
            {
                return this.opacity;
            }

            set
            {
                // Changes of Double.Epsilon or less count as no change and raise nothing.
                if (Math.Abs(this.opacity - value) > Double.Epsilon)
                {
                    var oldValue = this.opacity;
                    this.opacity = value;
                    this.RaisePropertyChanged(nameof(this.Opacity), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets and sets the width.
        /// </summary>
        public sealed override int Width
        {
            get
            {
                return base.Width;
            }

            set
            {
                if (value >= this.MinWidth && value <= this.MaxWidth)
                {
                    int minWidthFromPortPrototypes = this.ComputeMinimumWidth();
                    // Width counterpart: out-of-range values are ignored, and in range the width
                    // is raised to the port-derived minimum.
                    base.Width = minWidthFromPortPrototypes > value ? minWidthFromPortPrototypes : value;
                }
            }
        }

        /// <summary>
        /// Gets the condition if the element is relevant for searching.
        /// </summary>
        public bool RelevantForSearch
        {
            get
            {
                return this.IsVisible == Visibility.Visible;
            }
        }

        /// <summary>
        /// Applies the style from an existing element.
        /// </summary>
        /// <param name="element">The element, from which the style should be taken.</param>
        public void ApplyStyleFrom(IStyleApplieable element)
        {
            // Descriptors are matched by position in the list. Both elements must have built their
            // lists in the same order, and the source list must be at least as long. Descriptors
            // flagged IgnoreDuringStyleApply keep their own value.
            for (int counter = 0; counter < this.graphicalPropertyDescriptors.Count; counter++)
            {
                if (!this.graphicalPropertyDescriptors[counter].IgnoreDuringStyleApply)
                {
                    this.graphicalPropertyDescriptors[counter].SetValue(element.GraphicalPropertyDescriptors[counter].GetValue());
                }
            }
        }

        /// <summary>
        /// Applies the style from a given graphical properties list with values.
        /// </summary>
        /// <param name="graphicalPropertyDescriptorsValues">The list with values.</param>
        public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues)
        {
            // Values are matched to descriptors by index, in CreateGraphicalDescriptors order. The
            // list needs an entry at every index, including the indexes of ignored descriptors.
            for (int counter = 0; counter < this.graphicalPropertyDescriptors.Count; counter++)
            {
                if (!this.graphicalPropertyDescriptors[counter].IgnoreDuringStyleApply)
                {
                    this.graphicalPropertyDescriptors[counter].SetValue(graphicalPropertyDescriptorsValues[counter]);
                }
            }
        }

        /// <summary>
        /// Checks if a style is applyable from the given element.
        /// </summary>
        /// <param name="element">The element, from which the style could taken.</param>
        /// <returns>True, if the element is not null, not obsolete and of the same type.</returns>
        public bool CanApplyStyleFrom(IStyleApplieable element)
        {
            // Requiring the same runtime type is what makes the descriptor lists line up for
            // ApplyStyleFrom.
            return element != null && !element.IsObsolete && this.GetType() == element.GetType();
        }

        /// <summary>
        /// Gets the relevant elements same as encountered in SystemConfigurator.
        /// </summary>
        public List<ISwComponentPrototype> GetPortConnectorElements()
        {
            // After Cleanup has cleared the prototype, the result is an empty list.
            if (this.SwComponentPrototype == null)
            {
                return new List<ISwComponentPrototype>();
            }

            return new List<ISwComponentPrototype>{ this.SwComponentPrototype };
        }

        /// <summary>
        /// Gets all assembly port prototype view models.
        /// </summary>
        /// <returns>All existing assembly port prototype view models of this node.</returns>
        public IEnumerable<AssemblyPortPrototypeViewModel> GetAllAssemblyPortPrototypeViewModels()
        {
            // Union drops duplicate references, unlike IterateAllPortPrototypes, which
            // concatenates.
            return this.PortPrototypesLeft.Union(this.PortPrototypesRight).Union(this.PortPrototypesTop).Union(this.PortPrototypesBottom);
        }

        /// <summary>
        /// Gets the base element list for validation.
        /// </summary>
        /// <returns>Returns a list with all elements for validation.</returns>
        public List<IBaseElement> GetBaseElementListForValidation()
        {
            var result = new List<IBaseElement>
            {
                this.SwComponentPrototype,
                this.GetSwComponentTypeFromPrototype()
            };

            // The type entry above is null when the type cannot be resolved. Each port then adds
            // its interface.
            this.DoForAllPortPrototypes(x => result.Add(x.PortPrototype.GetInterface()));
            return result;
        }

        /// <summary>
        /// Computes and returns the minimum height of the port prototype.
        /// </summary>
        /// <returns>Returns an integer representing the minimum height of the object model.</returns>
        public int ComputeMinimumHeight()
        {
            int maximumPositionLeftSide = 0;
            int maximumPositionRightSide = 0;
            // The null checks cover construction, when Height is set before the collections exist,
            // and the state after Cleanup.
            if (this.portPrototypesRight != null && this.portPrototypesRight.Count != 0)
            {
                maximumPositionRightSide = this.portPrototypesRight.Max(x => x.Position);
            }

            if (this.portPrototypesLeft != null && this.portPrototypesLeft.Count != 0)
            {
                maximumPositionLeftSide = this.portPrototypesLeft.Max(x => x.Position);
            }

            // Only left and right ports affect the height. Example: left ports at 10 and 60 and
            // none on the right give 60 + 20 + 14 = 94, unless MinHeight is larger.
            return Math.Max(Math.Max(maximumPositionLeftSide, maximumPositionRightSide) + 20 + 14, this.MinHeight);
        }

        /// <summary>
        /// Computes and returns the minimum width of the port prototype.
        /// </summary>
        /// <returns>Returns an integer representing the minimum Width of the object model.</returns>
        public int ComputeMinimumWidth()
        {
            int maximumPositionTopSide = 0;
            int maximumPositionBottomSide = 0;
            if (this.portPrototypesTop != null && this.portPrototypesTop.Count != 0)
            {
                maximumPositionTopSide = this.portPrototypesTop.Max(x => x.Position);
            }

            if (this.portPrototypesBottom != null && this.portPrototypesBottom.Count != 0)
            {
                maximumPositionBottomSide = this.portPrototypesBottom.Max(x => x.Position);
            }

            // Only top and bottom ports affect the width, with the same 34 added to the largest
            // offset.
            return Math.Max(Math.Max(maximumPositionTopSide, maximumPositionBottomSide) + 20 + 14, this.MinWidth);
        }

        /// <summary>
        /// Performs the initial port layouts by creating the view models
        /// needed based on ports in SystemDesks's application model, placing
        /// required ports on the left and all others on the right hand side,
        /// and reorganizing them by type.
        /// </summary>
        public void DoInitialPortLayout()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                foreach (var swComponentTypePortPrototype in swComponentType.Ports)
                {
                    this.AddPortPrototypeViewModel(swComponentTypePortPrototype);
                }
            }

            // The reorganising layouter runs for this node alone, and only when it reports that it
            // can lay out.
            var reOrganizationLayout = new PortPrototypeByTypeReorganizationLayouter(new List<DiagramBaseNodeViewModel> { this });
            if (reOrganizationLayout.CanLayout())
            {
                reOrganizationLayout.Layout();
            }
        }

        /// <summary>
        /// Updates the port layout only if the port is not already
        /// part of the SWComponentPrototype's port list.
        /// Port ViewModels are also removed if they are no longer
        /// in the SWComponentType's port list.
        /// </summary>
        public void DoUpdatePortLayout()
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                foreach (IPortPrototype swComponentTypePortPrototype in swComponentType.Ports)
                {
                    // Missing view models are added first. View models whose port has left the
                    // type are removed afterwards.
                    this.UpdateNonExistingPortPrototypeViewModel(swComponentTypePortPrototype);
                }

                this.RemoveExistingPortPrototypeViewModelWithoutPortPrototype(swComponentType.Ports);
            }
        }

        /// <summary>
        /// Finds the ObservableCollection which contains AssemblyPortPrototypeViewModel's based
        /// on PortPrototypeSidePosition.
        /// </summary>
        /// <param name="side">The PortPrototypeSidePositin to look for.</param>
        /// <returns>The ObservableCollection containing the requested Side.</returns>
        public ObservableCollection<AssemblyPortPrototypeViewModel> Find(PortPrototypeSidePosition side)
        {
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
                default:
                    // Any other side value yields null.
                    return null;
            }
        }

        /// <summary>
        /// Finds a port by its SdId. Returns null if the port does not exist yet.
        /// </summary>
        /// <param name="id">The SdId of the AssemblyPortPrototypeViewModel.</param>
        /// <returns>The AssemblyPortPrototypeViewModel.</returns>
        public AssemblyPortPrototypeViewModel FindPortPrototypeViewModel(string id)
        {
            // A null or empty id finds nothing; otherwise the match is exact SdId equality, first
            // hit wins.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            return this.IterateAllPortPrototypes().FirstOrDefault(x => x.SdId.Equals(id));
        }

        /// <summary>
        /// Finds the port prototype view model based on the port prototype.
        /// </summary>
        /// <param name="port">The given port prototype.</param>
        /// <returns>The AssemblyPortPrototypeViewModel.</returns>
        public AssemblyPortPrototypeViewModel FindPortPrototypeViewModel(IPortPrototype port)
        {
            if (port == null)
            {
                return null;
            }

            // Matching is by reference, so another object standing for the same port is not found.
            return this.IterateAllPortPrototypes().FirstOrDefault(x => ReferenceEquals(x.PortPrototype, port));
        }

        /// <summary>
        /// Finds a sock by its Name. Returns null if the sock does not exist yet.
        /// </summary>
        /// <param name="name">The Name of the PortViewModel to find.</param>
        /// <returns>A view model of only those ports which has the same name.</returns>
        public AssemblyPortPrototypeViewModel FindPortPrototypeViewModelByName(string name)
        {
            // The name is compared ordinally, so case matters. Only the first match is returned.
            return this.IterateAllPortPrototypes().FirstOrDefault(x => string.Equals(x.Name.ToString(System.Globalization.CultureInfo.InvariantCulture), name, StringComparison.Ordinal));
        }

        /// <summary>
        /// Iterates over all port prototypes.
        /// </summary>
        /// <returns>Returns a AssemblyPortPrototypeViewModel enumeration.</returns>
        public IEnumerable<AssemblyPortPrototypeViewModel> IterateAllPortPrototypes()
        {
            // Order is left, right, top, bottom. Throws ArgumentNullException once Cleanup has
            // nulled the collections.
            return this.portPrototypesLeft.Concat(this.portPrototypesRight).Concat(this.portPrototypesTop).Concat(this.portPrototypesBottom);
        }

        /// <summary>
        /// Gets a text, for showing it in the editor.
        /// </summary>
        /// <returns>A displayable text.</returns>
        public override string GetPrimarilyText()
        {
            return this.Name;
        }

        /// <summary>
        /// Gets the ISwComponentType from the ISwComponentPrototype model element.
        /// </summary>
        /// <returns>The software component type.</returns>
        public ISwComponentType GetSwComponentTypeFromPrototype()
        {
            // Every call opens its own user transaction. Returns null once the prototype is no
            // longer alive, and also when TypeTref does not resolve.
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("GetSwComponentTypeFromPrototype"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName("GetSwComponentTypeFromPrototypeTransaction", this.model.GetDiagram())))
            {
                if (this.SwComponentPrototype.CheckIsAlive())
                {
                    return this.SwComponentPrototype.TypeTref.Value;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Loads the layout of a port prototype from an XML element.
        /// </summary>
        /// <param name="c">The XML element.</param>
        /// <param name="sdIdDictionary">The dictionary of AssemblyPortPrototypeViewModel with SdId as key.</param>
        /// <param name="shortnameDictionary">The dictionary of AssemblyPortPrototypeViewModel with name as key.</param>
        public void LoadFromXElement(XElement c, System.Collections.Concurrent.ConcurrentDictionary<string, AssemblyPortPrototypeViewModel> sdIdDictionary, System.Collections.Concurrent.ConcurrentDictionary<string, AssemblyPortPrototypeViewModel> shortnameDictionary)
        {
            var isFound = false;
            // Lookup order is the SdId dictionary, then the name dictionary, then a linear search
            // of this node's ports by id and then by name. An element matching no port is ignored.
            var hasFoundBySdid = sdIdDictionary.TryGetValue(XHelper.Read("Id", c, string.Empty), out var assemblyPort);

            if (!hasFoundBySdid)
            {
                isFound = shortnameDictionary.TryGetValue(XHelper.Read("Name", c, string.Empty), out assemblyPort);
            }

            if (!(hasFoundBySdid || isFound))
            {
                assemblyPort = this.FindPortPrototypeViewModel(XHelper.Read("Id", c, string.Empty))
                   ?? this.FindPortPrototypeViewModelByName(XHelper.Read("Name", c, string.Empty));
            }

            if (assemblyPort != null)
            {
                assemblyPort.FontSize = XHelper.Read("FontSize", c, 0);
                assemblyPort.FontFamily = new FontFamily(XHelper.Read("FontFamily", c, "Microsoft Sans Serif"));
                assemblyPort.IsVisible = XHelper.Read("Visible", c, true) ? Visibility.Visible : Visibility.Hidden;
                assemblyPort.ForegroundColor = new SolidColorBrush(ColorExtensionMethods.FromHex(XHelper.Read("FontColor", c, string.Empty)));
                assemblyPort.NameVisibility = XHelper.Read("ShowName", c, true) ? Visibility.Visible : Visibility.Hidden;
                // Side must be a valid PortPrototypeSidePosition name. A missing Side reads as an
                // empty string, and Enum.Parse then throws ArgumentException.
                switch ((PortPrototypeSidePosition)Enum.Parse(typeof(PortPrototypeSidePosition), XHelper.Read("Side", c, string.Empty)))
                {
                    case PortPrototypeSidePosition.Top:
                        // The pushes pass false, so no port layout update runs for each loaded
                        // port.
                        this.PushToTopSide(assemblyPort, false);
                        break;
                    case PortPrototypeSidePosition.Right:
                        this.PushToRightSide(assemblyPort, false);
                        break;
                    case PortPrototypeSidePosition.Left:
                        this.PushToLeftSide(assemblyPort, false);
                        break;
                    default:
                        this.PushToBottomSide(assemblyPort, false);
                        break;
                }

                // Position is written after the push, so the stored offset is kept exactly as
                // loaded. The push only clamped the previous offset.
                assemblyPort.Position = XHelper.Read("Position", c, 0);
            }
        }

        /// <summary>
        /// Makes an XML element for this graph element.
        /// </summary>
        /// <param name="n">The XML namespace.</param>
        /// <returns>The XML element.</returns>
        public override XElement MakeXElement(XName n)
        {
            var result = new XElement(n);
            result.Add(XHelper.Attribute("Id", this.SdId, string.Empty));
            result.Add(XHelper.Attribute("UUID", this.Uuid, string.Empty));
            result.Add(XHelper.Attribute("Name", this.Name, string.Empty));
            result.Add(XHelper.Attribute("ElementType", "SwComponentPrototype", string.Empty));
            result.Add(XHelper.Attribute("X", base.Location.X, 0d));
            result.Add(XHelper.Attribute("Y", base.Location.Y, 0d));
            result.Add(XHelper.Attribute("Width", this.Width, 0));
            result.Add(XHelper.Attribute("Height", this.Height, 0));
            result.Add(XHelper.Attribute("BorderThickness", this.BorderThickness, 0));
            result.Add(XHelper.Attribute("FontSize", (double)this.FontSize, 0d));
            result.Add(XHelper.Attribute("FontFamily", this.FontFamily.Source, string.Empty));
            result.Add(XHelper.Attribute("ShowName", this.SwComponentPrototypeNameVisibility == Visibility.Visible, true));
            result.Add(XHelper.Attribute("ShowCategory", this.SwComponentCategoryVisibility == Visibility.Visible, true));
            result.Add(XHelper.Attribute("Visible", this.IsVisible == Visibility.Visible, true));
            result.Add(XHelper.Attribute("VerticalAlignment", this.VerticalAlignment.ToString(), string.Empty));
            result.Add(XHelper.Attribute("HorizontalAlignment", this.HorizontalAlignment.ToString(), string.Empty));
            result.Add(XHelper.Attribute("BackgroundColor", this.FillColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("FontColor", this.ForegroundColor.Color.ToString(), string.Empty));
            // The field is written, not BorderColor, so a highlighted node never persists the
            // highlight brush.
            result.Add(XHelper.Attribute("BorderColor", this.borderColor.Color.ToString(), string.Empty));
            result.Add(XHelper.Attribute("ZIndex", this.ZIndex, 0));
            // Ports are written in left, right, top, bottom order.
            result.Add(this.PortPrototypesLeft.Select(s => s.MakeXElement()));
            result.Add(this.PortPrototypesRight.Select(s => s.MakeXElement()));
            result.Add(this.PortPrototypesTop.Select(s => s.MakeXElement()));
            result.Add(this.PortPrototypesBottom.Select(s => s.MakeXElement()));
            return result;
        }

        /// <summary>
        /// Pushes the port onto bottom side. Conserves the position.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToBottomSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            var pos = assemblyPortPrototypeViewModel.Position;
            this.PushToBottomSide(assemblyPortPrototypeViewModel, pos, updatePortLayout);
        }

        /// <summary>
        /// Pushes the port onto bottom side.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="position">The position for the assembly port.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToBottomSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            // Removing the port from all four collections first keeps it in exactly one side. A
            // port already on this side stays in place and is only repositioned.
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Bottom)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Bottom;
                this.portPrototypesBottom.Add(assemblyPortPrototypeViewModel);
            }

            // Offsets are clamped to 0 through Width - 34. Example: with Width 120, an offset of
            // 100 becomes 86 and -5 becomes 0. A width under 34 forces every offset to 0.
            position = Math.Min(position, this.Width - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;

            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        /// <summary>
        /// Pushes the port onto left side with the given position.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="position">The position relative to port size.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToLeftSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Left)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Left;
                this.portPrototypesLeft.Add(assemblyPortPrototypeViewModel);
            }

            // Same clamp against Height: with Height 100, an offset of 80 becomes 66.
            position = Math.Min(position, this.Height - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;

            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        /// <summary>
        /// Pushes the port onto left base on the position before.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToLeftSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            var position = assemblyPortPrototypeViewModel.Position;
            this.PushToLeftSide(assemblyPortPrototypeViewModel, position, updatePortLayout);
        }

        /// <summary>
        /// Pushes the port onto right side.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="position">The position for the assembly port.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToRightSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Right)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Right;
                this.portPrototypesRight.Add(assemblyPortPrototypeViewModel);
            }

            position = Math.Min(position, this.Height - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;

            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        /// <summary>
        /// Pushes the port onto right based on position.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToRightSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            var position = assemblyPortPrototypeViewModel.Position;
            this.PushToRightSide(assemblyPortPrototypeViewModel, position, updatePortLayout);
        }

        /// <summary>
        /// Pushes the port onto top side.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToTopSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, bool updatePortLayout = true)
        {
            var pos = assemblyPortPrototypeViewModel.Position;
            this.PushToTopSide(assemblyPortPrototypeViewModel, pos, updatePortLayout);
        }

        /// <summary>
        /// Pushes the port onto top.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The assembly port prototype view model.</param>
        /// <param name="position">The position for the assembly port.</param>
        /// <param name="updatePortLayout">Update port layout after changes with true, otherwise false.</param>
        public void PushToTopSide(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, int position, bool updatePortLayout = true)
        {
            if (assemblyPortPrototypeViewModel.Side != PortPrototypeSidePosition.Top)
            {
                this.portPrototypesLeft.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesRight.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesTop.Remove(assemblyPortPrototypeViewModel);
                this.portPrototypesBottom.Remove(assemblyPortPrototypeViewModel);
                assemblyPortPrototypeViewModel.Side = PortPrototypeSidePosition.Top;
                this.portPrototypesTop.Add(assemblyPortPrototypeViewModel);
            }

            position = Math.Min(position, this.Width - 20 - 14);
            position = Math.Max(position, 0);
            assemblyPortPrototypeViewModel.Position = position;

            if (updatePortLayout)
            {
                this.DoUpdatePortLayout();
            }
        }

        /// <summary>
        /// Calculate temporarily local cache for getting the links
        /// based on direction within Diagram model.
        /// </summary>
        public void RecomputeTemporaryAssemblyPortIndexes()
        {
            var allConnectors = this.Model.GetLinksForNode(this).OfType<SwConnectorViewModel>().ToList();

            // Only ports with at least one local SwConnector get an index, numbered from 0 per
            // side in offset order. Unconnected ports keep whatever index they had. Example: left
            // ports at 50 and 20, both connected, plus one at 35 that is not, get 1, 0 and no
            // change.
            var leftPortViews = this.portPrototypesLeft.Where(x => x.FilterLocalSwConnectorElements(allConnectors).Any()).OrderBy(x => x.Position).ToList();
            var rightPortViews = this.portPrototypesRight.Where(x => x.FilterLocalSwConnectorElements(allConnectors).Any()).OrderBy(x => x.Position).ToList();
            var topPortViews = this.portPrototypesTop.Where(x => x.FilterLocalSwConnectorElements(allConnectors).Any()).OrderBy(x => x.Position).ToList();
            var bottomPortViews = this.portPrototypesBottom.Where(x => x.FilterLocalSwConnectorElements(allConnectors).Any()).OrderBy(x => x.Position).ToList();

            for (int counter = 0; counter < leftPortViews.Count; counter++)
            {
                leftPortViews[counter].Index = counter;
            }

            for (int counter = 0; counter < rightPortViews.Count; counter++)
            {
                rightPortViews[counter].Index = counter;
            }

            for (int counter = 0; counter < topPortViews.Count; counter++)
            {
                topPortViews[counter].Index = counter;
            }

            for (int counter = 0; counter < bottomPortViews.Count; counter++)
            {
                bottomPortViews[counter].Index = counter;
            }
        }

        /// <summary>
        /// Refreshes images and computation of the type icon/watermark.
        /// </summary>
        public void RefreshTypeIconsAndWatermarks()
        {
            this.RaisePropertyChanged("SoftwareComponentCategorySymbol", null, null);
            this.RaisePropertyChanged("ShowSwComponentIcon", null, null);
        }

        /// <summary>
        /// Removes all AssemblyPortPrototypeViewModel's without their corresponding PortPrototypes.
        /// This occurs when a user has changed the SWComponentType's type from for example SWC to
        /// Service Component at the port level.
        /// This method calls remove on each port.
        /// </summary>
        public void RemoveAllExistingPortPrototypeViewModelsWithoutPortPrototype()
        {
            // Removes every port view model, whether or not its port still exists in the type.
            this.DoForAllPortPrototypes(x => x.Remove());
        }

        /// <summary>
        /// Removes all SwConnector elements from the ViewModel.
        /// </summary>
        public void RemoveAllSwConnectorElementsFromViewModel()
        {
            // remove from viewmodel only
            foreach (var conn in this.Model.GetLinksForNode(this).ToList().Where(x => !(x is FreeTextNoticeConnectorViewModel)))
            {
                // The links were copied to a list first, because removing one changes the model's
                // link set. Free text notice connectors are kept.
                this.model.RemoveLink(conn);
            }
        }

        /// <summary>
        /// Removes the given port from its current port collection.
        /// </summary>
        /// <param name="sock">The port to remove.</param>
        public void RemovePortPrototypeViewModel(AssemblyPortPrototypeViewModel sock)
        {
            // The port is looked up only in the collection of its current Side. If Side and
            // collection disagree, nothing is removed.
            this.Remove(this.Find(sock.Side), sock.SdId);
        }

        /// <summary>
        /// Sets the port position based on the absolute cords on the diagram.
        /// </summary>
        /// <param name="assemblyPortPrototypeViewModel">The AssemblyPortPrototypeViewModel to set</param>
        /// <param name="position">The absolute position set as a Point struct.</param>
        public void SetAbsoluteAssemblyPortPosition(AssemblyPortPrototypeViewModel assemblyPortPrototypeViewModel, Point position)
        {
            Rect thisLocation = new Rect(this.Location.X, this.Location.Y, this.Width, this.Height);
            Vector offset = position - thisLocation.Location;

            // The point must lie within the node's bounds and exactly on one edge; anything else
            // throws InvalidPositionException. Corners resolve in the order left, right, top,
            // bottom.
            if (!thisLocation.Contains(position))
            {
                throw new InvalidPositionException();
            }

            if (Math.Abs(offset.X) < Double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToLeftSide(false);
                // Example: node top at 100 and a point at Y 150 on the left edge give 50 - 7 - 1 =
                // 42, capped at Height.
                assemblyPortPrototypeViewModel.Position = Math.Min((int)(position.Y - thisLocation.Y) - 7 - 1, this.Height);
            }
            else if (Math.Abs(offset.X - thisLocation.Width) < Double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToRightSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)(position.Y - thisLocation.Y) - 7 - 1, this.Height);
            }
            else if (Math.Abs(offset.Y) < Double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToTopSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)((position.X - thisLocation.X) - 7.0) - 1, this.Width);
            }
            else if (Math.Abs(offset.Y - thisLocation.Height) < Double.Epsilon)
            {
                assemblyPortPrototypeViewModel.PushToBottomSide(false);
                assemblyPortPrototypeViewModel.Position = Math.Min((int)((position.X - thisLocation.X) - 7.0) - 1, this.Width);
            }
            else
            {
                throw new InvalidPositionException();
            }
        }

        /// <summary>
        /// Updates the port prototype connected information.
        /// </summary>
        /// <param name="hashSet">The hash set with all referenced sw component ids containing ports.</param>
        public void UpdatePortPrototypeConnectedInformation(HashSet<string> hashSet)
        {
            this.DoForAllPortPrototypes(x => x.UpdatePortPrototypeConnectedInformation(hashSet));
        }

        /// <summary>
        /// Sets the height without any checks.
        /// </summary>
        /// <param name="value">The new height.</param>
        internal void ForceSetHeight(int value)
        {
            base.Height = value;
        }

        /// <summary>
        /// Sets the width without any checks.
        /// </summary>
        /// <param name="value">The new width.</param>
        internal void ForceSetWidth(int value)
        {
            base.Width = value;
        }

        /// <summary>
        /// Determines the side and the position of a port, based on the given mouse position.
        /// </summary>
        /// <param name="mousePosition">The absolute mouse position.</param>
        /// <returns>The side and the position on that side.</returns>
        internal (PortPrototypeSidePosition, int) GetPortPosition(Point mousePosition)
        {
            double distance;
            PortPrototypeSidePosition side;
            Point startPoint;
            var bounds = new Rect(base.Location.X, base.Location.Y, this.Width, this.Height);
            // All four edge distances drop the same 15, so it does not change which edge is
            // nearest. Ties go to left, then right, then bottom, then top. The last branch is
            // reached only when no comparison holds, as with NaN coordinates.
            var distanceTop = mousePosition.Y - bounds.Top - 15;
            var distanceBottom = bounds.Bottom - mousePosition.Y - 15;
            var distanceLeft = mousePosition.X - bounds.Left - 15;
            var distanceRight = bounds.Right - mousePosition.X - 15;

            if (distanceLeft <= distanceTop && distanceLeft <= distanceBottom && distanceLeft <= distanceRight)
            {
                // Example for the left side: node top at 100 and mouse at Y 160 give 160 - 100 -
                // 15 = 45 before grid rounding.
                distance = distanceTop;
                startPoint = bounds.TopLeft;
                side = PortPrototypeSidePosition.Left;
            }
            else if (distanceRight <= distanceTop && distanceRight <= distanceBottom && distanceRight <= distanceLeft)
            {
                distance = distanceTop;
                startPoint = bounds.TopLeft;
                side = PortPrototypeSidePosition.Right;
            }
            else if (distanceBottom <= distanceTop && distanceBottom <= distanceRight && distanceBottom <= distanceLeft)
            {
                distance = distanceLeft;
                startPoint = bounds.TopLeft;
                side = PortPrototypeSidePosition.Bottom;
            }
            else if (distanceTop <= distanceRight && distanceTop <= distanceBottom && distanceTop <= distanceLeft)
            {
                distance = distanceRight;
                startPoint = bounds.TopRight;
                side = PortPrototypeSidePosition.Top;
            }
            else
            {
                distance = 40;
                startPoint = bounds.TopLeft;
                side = PortPrototypeSidePosition.Left;
            }

            distance = this.RoundToGrid(distance, startPoint, side);
            // The rounded distance is truncated, not rounded, to an int.
            return (side, (int)distance);
        }

        /// <summary>
        /// Rounds the distance to the grid, if snapping to the grid is enabled.
        /// </summary>
        /// <param name="distance">The distance on the side.</param>
        /// <param name="startPoint">The start point of the side.</param>
        /// <param name="portSidePosition">The side of the port.</param>
        /// <returns>The rounded distance.</returns>
        internal double RoundToGrid(double distance, Point startPoint, PortPrototypeSidePosition portSidePosition)
        {
            // Without snapping the distance is returned unchanged.
            if (!this.Model.SnapToGrid)
            {
                return distance;
            }

            switch (portSidePosition)
            {
                case PortPrototypeSidePosition.Left:
                case PortPrototypeSidePosition.Right:
                    // The absolute coordinate is brought down to a grid line, then 8 more is
                    // subtracted. Example: grid 10, side starting at Y 103, distance 40 give (103
                    // + 40) % 10 = 3, so 40 - 3 - 8 = 29.
                    return distance - ((startPoint.Y + distance) % this.Model.GridSize) - 8;
                case PortPrototypeSidePosition.Top:
                case PortPrototypeSidePosition.Bottom:
                    return distance - ((startPoint.X + distance) % this.Model.GridSize) - 8;
                default:
                    return distance;
            }
        }

        #region helper methods

        /// <summary>
        /// Adds a view model for the given port prototype at the side and position nearest to the given point.
        /// </summary>
        /// <param name="addedPortPrototype">The added port prototype.</param>
        /// <param name="position">The absolute position.</param>
        /// <returns>The created port prototype view model.</returns>
        private IGraphicalPortPrototypeViewModel AddPortPrototype(IPortPrototype addedPortPrototype, Point position)
        {
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType == null)
            {
                return null;
            }

            // Side and offset come from the edge nearest to the point, not from the free-slot
            // search. Existing ports at that offset are not checked.
            var (side, portPosition) = this.GetPortPosition(position);
            var portViewModel = new AssemblyPortPrototypeViewModel(this, addedPortPrototype, side) { Position = portPosition };
            switch (side)
            {
                case PortPrototypeSidePosition.Left:
                    this.portPrototypesLeft.Add(portViewModel);
                    break;
                case PortPrototypeSidePosition.Right:
                    this.portPrototypesRight.Add(portViewModel);
                    break;
                case PortPrototypeSidePosition.Top:
                    this.portPrototypesTop.Add(portViewModel);
                    break;
                case PortPrototypeSidePosition.Bottom:
                    this.portPrototypesBottom.Add(portViewModel);
                    break;
                default:
                    // GetPortPosition returns one of the four sides, so this branch cannot be
                    // reached from the call above.
                    throw new ArgumentOutOfRangeException();
            }

            return portViewModel;
        }

        /// <summary>
        /// Adds the port prototype view model to the given collection, if not already contained.
        /// </summary>
        /// <param name="portPrototypeViewModels">The collection of port prototype view models.</param>
        /// <param name="sock">The port prototype view model to add.</param>
        private void AddPortPrototypeViewModel(ObservableCollection<AssemblyPortPrototypeViewModel> portPrototypeViewModels, AssemblyPortPrototypeViewModel sock)
        {
            // A view model already in the collection is neither added again nor announced with
            // AddedSocket.
            if (portPrototypeViewModels.Contains(sock))
            {
                return;
            }

            portPrototypeViewModels.Add(sock);
            this.RaisePropertyChanged("AddedSocket", null, sock);
        }

        /// <summary>
        /// Creates a view model for the given port prototype. Required ports are placed on the left side, all others on the right side.
        /// </summary>
        /// <param name="portPrototypeInstance">The port prototype.</param>
        /// <returns>The created port prototype view model.</returns>
        private AssemblyPortPrototypeViewModel AddPortPrototypeViewModel(IPortPrototype portPrototypeInstance)
        {
            // Required ports go left and all others go right; top and bottom are never chosen
            // here. FindFreeAssemblyPortPrototypePosition supports only left and right.
            var side = portPrototypeInstance is IRPortPrototype ? PortPrototypeSidePosition.Left : PortPrototypeSidePosition.Right;
            var portPrototypeViewModels = side == PortPrototypeSidePosition.Left ? this.PortPrototypesLeft : this.PortPrototypesRight;
            var portViewModel = new AssemblyPortPrototypeViewModel(this, portPrototypeInstance, side) { Position = this.FindFreeAssemblyPortPrototypePosition(side) };
            this.AddPortPrototypeViewModel(portPrototypeViewModels, portViewModel);
            return portViewModel;
        }

        /// <summary>
        /// Creates the graphical property descriptors used for external configuration.
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();
            // The order of these entries is the layout ApplyStyleFrom matches by index. Inserting
            // or reordering one shifts every value list built from an earlier order.
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.FillColor = x, () => this.FillColor, Resource.BackgroundColorCaption));
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.BorderColor = x, () => this.BorderColor, Resource.BorderColorCaption));
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.BorderThickness = x, () => this.BorderThickness, Resource.BorderThicknessCaption, DefaultLayoutFactory.MinimumThicknessValue, DefaultLayoutFactory.MaximumThicknessValue, false));
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(x => this.ForegroundColor = x, () => this.ForegroundColor, Resource.FontColorCaption));
            this.GraphicalPropertyDescriptors.Add(new FontDescriptor(x => this.FontFamily = x, () => this.FontFamily, Resource.FontFamilyCaption));
            this.GraphicalPropertyDescriptors.Add(new NumericFloatDescriptor(x => this.FontSize = x, () => this.FontSize, Resource.FontSizeCaption, DefaultLayoutFactory.MinimumFontSize, DefaultLayoutFactory.MaximumFontSize));
            // Width and Height take the port-derived minimum as their lower bound, evaluated each
            // time rather than fixed here.
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.Width = x, () => this.Width, Resource.WidthCaption, this.ComputeMinimumWidth, () => DefaultLayoutFactory.MaximumSwComponentTypeNodeWidth, true));
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x => this.Height = x, () => this.Height, Resource.HeightCaption, this.ComputeMinimumHeight, () => DefaultLayoutFactory.MaximumSwComponentTypeNodeHeight, true));
            // Stretch is excluded from the offered alignments.
            this.GraphicalPropertyDescriptors.Add(new ChoiseDescriptor(x => this.VerticalAlignment = (VerticalAlignment)x, () => (int)this.VerticalAlignment, this.VerticalAlignment, Resource.VerticalAlignmentCaption, new List<object> { VerticalAlignment.Stretch }));
            this.GraphicalPropertyDescriptors.Add(new ChoiseDescriptor(x => this.HorizontalAlignment = (HorizontalAlignment)x, () => (int)this.HorizontalAlignment, this.HorizontalAlignment, Resource.HorizontalAlignmentCaption, new List<object> { HorizontalAlignment.Stretch }));
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.SwComponentPrototypeNameVisibility = x ? Visibility.Visible : Visibility.Hidden, () => this.SwComponentPrototypeNameVisibility == Visibility.Visible, Resource.ShowNameCaption));
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.SwComponentCategoryVisibility = x ? Visibility.Visible : Visibility.Hidden, () => this.SwComponentCategoryVisibility == Visibility.Visible, Resource.ShowCategoryCaption));
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x => this.IsVisible = x ? Visibility.Visible : Visibility.Hidden, () => this.IsVisible == Visibility.Visible, Resource.IsVisibleCaption));
        }

        /// <summary>
        /// Do some action on all port prototypes.
        /// </summary>
        /// <param name="action">Action to iterate through all port prototypes.</param>
        private void DoForAllPortPrototypes(Action<AssemblyPortPrototypeViewModel> action)
        {
            // The snapshot lets actions such as Remove change the side collections during the
            // loop. Enumerating an ObservableCollection while it changes throws
            // InvalidOperationException.
            foreach (var item in this.IterateAllPortPrototypes().ToList())
            {
                action.Invoke(item);
            }
        }

        /// <summary>
        /// RefresCollapsedStates of ports.
        /// </summary>
        public void RefreshPortCollapsedState()
        {
            this.DoForAllPortPrototypes(x => x.RefreshCollapsedState());
        }

        /// <summary>
        /// Calculates the free assembly port position.
        /// </summary>
        /// <param name="portPrototypeSidePosition">The side for the assembly port.</param>
        /// <returns>A new anchor position.</returns>
        public int FindFreeAssemblyPortPrototypePosition(PortPrototypeSidePosition portPrototypeSidePosition)
        {
            // Only left and right are supported; top or bottom throws NotSupportedException.
            if (portPrototypeSidePosition == PortPrototypeSidePosition.Top || portPrototypeSidePosition == PortPrototypeSidePosition.Bottom)
            {
                throw new NotSupportedException();
            }

            List<AssemblyPortPrototypeViewModel> existingPorts;
            if (portPrototypeSidePosition == PortPrototypeSidePosition.Left)
            {
                existingPorts = this.portPrototypesLeft.Where(x => x != null).ToList().OrderBy(x => x.Position).ToList();
            }
            else
            {
                existingPorts = this.portPrototypesRight.Where(x => x != null).ToList().OrderBy(x => x.Position).ToList();
            }

            var defaultPosition = (int)this.RoundToGrid(DefaultLayoutFactory.DefaultPortPrototypeCornerDistance, this.Location, portPrototypeSidePosition);
            // Ports are spaced 21 apart, plus one grid size when snapping. Example: a grid of 10
            // gives a step of 31.
            var height = (int)(21 + (this.model.SnapToGrid ? this.Model.GridSize : 0));

            if (existingPorts.Count == 0)
            {
                return defaultPosition;
            }

            // A first port beyond offset 68 leaves the default offset free for the new port.
            if (existingPorts[0].Position > 68)
            {
                return defaultPosition;
            }

            for (int counter = 1; counter < existingPorts.Count; counter++)
            {
                // The first gap wider than the step is filled just after its lower port. Example
                // without snapping, ports at 10, 31 and 80: 31 - 10 = 21 is not wider than 21, but
                // 80 - 31 = 49 is, so the new offset is 31 + 21 = 52.
                if (existingPorts[counter].Position - existingPorts[counter - 1].Position > height)
                {
                    var theoreticalEndingPosition = existingPorts[counter - 1].Position + height;
                    return (int)this.RoundToGrid(theoreticalEndingPosition, this.Location, portPrototypeSidePosition);
                }
            }

            var lastPort = existingPorts.Last();
            var theoretiticalEndingPosition = lastPort.Position + height;

            theoretiticalEndingPosition = (int)this.RoundToGrid(theoretiticalEndingPosition, this.Location, portPrototypeSidePosition);
            // The node grows to the new offset plus 40. The Height setter ignores values above
            // MaxHeight, so the second check catches a node that could not grow, and the default
            // offset is returned then.
            var possibleHeight = theoretiticalEndingPosition + 40;
            if (possibleHeight > this.Height)
            {
                this.Height = possibleHeight;
            }

            if (possibleHeight > this.Height)
            {
                return defaultPosition;
            }
            else
            {
                return theoretiticalEndingPosition;
            }
        }

        /// <summary>
        /// Finds a port in the given socks collection by its SdId.
        /// </summary>
        /// <param name="socks">The collection of AssemblyPortPrototypeViewModels to seach in.</param>
        /// <param name="name">The SdId to search for.</param>
        /// <returns>The index of the AssemblyPortPrototypeViewModel with the given SdId in the given collection of AssemblyPortPrototypeViewModels.</returns>
        private int IndexOf(ObservableCollection<AssemblyPortPrototypeViewModel> socks, string name)
        {
            // Linear search by SdId; returns -1 when absent.
            for (int counter = 0; counter < socks.Count; counter++)
            {
                if (socks[counter].SdId == name)
                {
                    return counter;
                }
            }

            return -1;
        }

        /// <summary>
        /// Occurs when the collection Socks of the underlying swComponentType changed, which is
        /// handled within an transaction, which is not undo- and redo-able.
        /// </summary>
        /// <param name="sender">Event emitter.</param>
        /// <param name="e">Parameters for collection changed events.</param>
        private void PortsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("PortsCollectionChanged"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.AddPortPrototypeTransaction, this.Diagram), UserTransactionType.Intern, true))
            using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.Diagram, nameof(this.PortsCollectionChanged)))
            {
                // While suspended, changes to the type's ports are ignored entirely. Only Add and
                // Reset are handled here; removals, replacements and moves are not.
                if (!this.SuspendPortPrototypeEvents)
                {
                    if (e.Action == NotifyCollectionChangedAction.Add)
                    {
                        foreach (IPortPrototype port in e.NewItems.OfType<IPortPrototype>())
                        {
                            // Each added model port gets a new view model, on the left if required
                            // and otherwise on the right, at a free offset.
                            this.AddPortPrototypeViewModel(port);
                        }
                    }
                    else if (e.Action == NotifyCollectionChangedAction.Reset)
                    {
                        // A reset does not rebuild all ports. It adds missing view models and
                        // removes stale ones, so existing view models keep their side and offset.
                        this.DoUpdatePortLayout();
                    }
                }
            } 
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        private void RegisterEvents()
        {
            // Both register methods unsubscribe before subscribing, so calling them again does not
            // add the handlers twice.
            this.RegisterSwComponentTypeEvents();
            this.RegisterSwComponentPrototypeEvents();
        }

        /// <summary>
        /// Registers the events from the software component prototype.
        /// </summary>
        private void RegisterSwComponentPrototypeEvents()
        {
            this.UnregisterSwComponentPrototypeEvents();
            this.SwComponentPrototype.NotifyDeleted += this.SwComponentPrototypeNotifyDeleted;
            this.SwComponentPrototype.ShortName.PropertyChanged += this.ShortNamePropertyChanged;
            this.SwComponentPrototype.TypeTref.PropertyChanged += this.TypeTrefPropertyChanged;
        }

        /// <summary>
        /// Registers the events from the software component type.
        /// </summary>
        private void RegisterSwComponentTypeEvents()
        {
            this.UnregisterSwComponentTypeEvents();
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                // Only the type resolved now is subscribed; an unresolved type leaves no port
                // subscription.
                swComponentType.Ports.CollectionChanged += this.PortsCollectionChanged;
            }
        }

        /// <summary>
        /// Removes the AssemblyPortPrototypeViewModel with the given SdId from the ObservableCollection of AssemblyPortPrototypeViewModels.
        /// </summary>
        /// <param name="portPrototypeViewModels">The ObservableCollection of AssemblyPortPrototypeViewModels.</param>
        /// <param name="name">SdId of the port.</param>
        private void Remove(ObservableCollection<AssemblyPortPrototypeViewModel> portPrototypeViewModels, string name)
        {
            int index = this.IndexOf(portPrototypeViewModels, name);
            if (index >= 0)
            {
                var vm = portPrototypeViewModels[index];
                portPrototypeViewModels.Remove(vm);
                this.RaisePropertyChanged("RemovedSocket", vm, null);
            }
        }

        /// <summary>
        /// Removes existing port prototype view models, when ports were removed in the AUTOSAR model.
        /// </summary>
        /// <param name="portPrototypeInstances">All IPortPrototype instances.</param>
        private void RemoveExistingPortPrototypeViewModelWithoutPortPrototype(IEnumerable<IPortPrototype> portPrototypeInstances)
        {
            // Materialised once so Contains does not enumerate the source again for every port.
            var portPrototypes = portPrototypeInstances as IList<IPortPrototype> ?? portPrototypeInstances.ToList();
            this.DoForAllPortPrototypes(item =>
            {
                if (!portPrototypes.Contains(item.PortPrototype))
                {
                    item.Remove();
                }
            });
        }

        /// <summary>
        /// Occurs when the Name of the protype changes.
        /// </summary>
        /// <param name="sender">Event emitter.</param>
        /// <param name="e">Parameters for property change events.</param>
        private void ShortNamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs after the model name changed. Setting Name to the value it already has makes
            // isNameChanged false, so no uniqueness warning comes from here.
            this.Name = this.SwComponentPrototype.ShortName.Value;
        }

        /// <summary>
        /// Event handler of notification that the represented element is deleted.
        /// </summary>
        /// <param name="sender">Event emitter.</param>
        /// <param name="e">Event argument that has no useful content.</param>
        private void SwComponentPrototypeNotifyDeleted(object sender, EventArgs e)
        {
            // Deleting the prototype in the model removes the whole graphical node, including its
            // notices and ports.
            this.Remove();
        }

        /// <summary>
        /// Occurs when the type tref changes, which is redefining all ports.
        /// </summary>
        /// <param name="sender">Event emitter.</param>
        /// <param name="e">Parameters for property change events.</param>
        private void TypeTrefPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The old type is reached through the weak reference, because TypeTref already
            // resolves to the new one here.
            if (this.weakSwComponentTypeReference.TryGetTarget(out var weakSwComponentType))
            {
                this.UnregisterSwComponentTypeEvents(weakSwComponentType);
            }

            // Order: drop the diagram links, drop all port view models, build ports for the new
            // type, then subscribe to it and remember it in the weak reference.
            this.RemoveAllSwConnectorElementsFromViewModel();
            this.RemoveAllExistingPortPrototypeViewModelsWithoutPortPrototype();
            this.DoInitialPortLayout();

            this.RegisterSwComponentTypeEvents();
            this.weakSwComponentTypeReference.SetTarget(this.GetSwComponentTypeFromPrototype());
            this.RaisePropertyChanged("TypeTRef", null, null);
        }

        /// <summary>
        /// Unregisters both the SwComponentType and SwComponentPrototype events.
        /// </summary>
        private void UnregisterEvents()
        {
            this.UnregisterSwComponentTypeEvents();
            this.UnregisterSwComponentPrototypeEvents();
        }

        /// <summary>
        /// Unregisters the events from the software component prototype.
        /// </summary>
        private void UnregisterSwComponentPrototypeEvents()
        {
            this.SwComponentPrototype.NotifyDeleted -= this.SwComponentPrototypeNotifyDeleted;
            this.SwComponentPrototype.ShortName.PropertyChanged -= this.ShortNamePropertyChanged;
            this.SwComponentPrototype.TypeTref.PropertyChanged -= this.TypeTrefPropertyChanged;
        }

        /// <summary>
        /// Unregisters the events from the software component type.
        /// </summary>
        private void UnregisterSwComponentTypeEvents()
        {
            // The type is resolved anew, so after a TypeTref change this reaches the new type, not
            // the one that was subscribed.
            var swComponentType = this.GetSwComponentTypeFromPrototype();
            if (swComponentType != null)
            {
                swComponentType.Ports.CollectionChanged -= this.PortsCollectionChanged;
            }
        }

        /// <summary>
        /// Unregisters the events from the software component type.
        /// </summary>
        /// <param name="swComponentType">The given sw component type.</param>
        private void UnregisterSwComponentTypeEvents(ISwComponentType swComponentType)
        {
            if (swComponentType != null)
            {
                swComponentType.Ports.CollectionChanged -= this.PortsCollectionChanged;
            }
        }

        /// <summary>
        /// Updates or adds non existing port prototype view model, when ports were added in the AUTOSAR model.
        /// </summary>
        /// <param name="portPrototypeInstance">The port prototype instance.</param>
        private void UpdateNonExistingPortPrototypeViewModel(IPortPrototype portPrototypeInstance)
        {
            // A port that already has a view model keeps it, together with its side and offset.
            if (this.FindPortPrototypeViewModel(portPrototypeInstance) == null)
            {
                this.AddPortPrototypeViewModel(portPrototypeInstance);
            }
        }

        /// <summary>
        /// Updates the compatibility information.
        /// </summary>
        public void UpdateCompatibilityInformation()
        {
            // Only SwConnector links are updated; other links, such as notice connectors, are
            // skipped.
            foreach (DiagramElementConnectorViewModel conn in this.Model.GetLinksForNode(this))
            {
                SwConnectorViewModel swConn = conn as SwConnectorViewModel;
                swConn?.UpdateCompatibilityInformation();
            }
        }

        #endregion helper methods

        /// <summary>
        /// Gets the entity, which could be opened by the reference objects.
        /// </summary>
        /// <returns>Returns the element as IReferrable.</returns>
        public IReferrable GetEntityForReferenceBrowser()
        {
            return this.SwComponentPrototype;
        }

        #endregion Methods

        #region redirections

        /// <summary>
        /// Needed for SearchContext.
        /// </summary>
        Point ISearchableElement.Location
        {
            // The explicit implementation gives search the base location.
            get { return base.Location; }
        }

        #endregion redirections
    }
}
