/*
 * Backs the graphical editor for one software component's diagram. It holds the component, its
 * port interfaces, notes, texts, free-text notices and boundaries as node and link view models,
 * and wraps edits in named model transactions that the undo/redo layer records. Construction wires
 * together the diagram control, the persisted graphical diagram and a refresh callback, then
 * builds the descriptors a property editor uses for background, grid size, snapping and grid
 * visibility. Loading from XML relies on the component node already being present, as
 * InitializeSwComponentType adds it; it restores that node and its ports first, then the port
 * interfaces and free elements that refer to them. While change tracking is on, node inserts,
 * deletes and most property changes mark both this model and the owning project dirty. Copy fills
 * the diagram clipboard store and the system clipboard, Paste rebuilds boundaries, texts and
 * notices from that store, and Cleanup tears everything down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Layout;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.ProjectManager;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Help;
using torneTec.SystemDesk.Core.UndoRedo;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Services;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    /// <summary>
    /// Links the diagram control's node/link model to the component's persisted graphical data.
    /// Through the interfaces it implements, it lets the surrounding UI add notes, texts, notices
    /// and boundaries, open help and property dialogs, edit graphical properties, paste and clean
    /// up.
    /// </summary>
    internal class ComponentDiagramModel : AbstractDiagramModel, IDiagramNoteAddable, IDiagramTextAddable,
        IHelpdeskEntryPoint, IPropertyDialogEntryPoint, ICleanup, IGraphicalPropertyEditable, IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        #region Member-Variables
        /// <summary>
        /// Diagram domain object this model presents. GetDiagram returns it, and the paste
        /// transaction is keyed to it.
        /// </summary>
        private readonly ComponentDiagram componentDiagram;
        /// <summary>
        /// Control that displays this model. Grid, background, mouse position and selection are all
        /// read from or written to it, and full cleanup sets it to null.
        /// </summary>
        private Northwoods.GoXam.Diagram diagram;
        /// <summary>
        /// Refresh callback, invoked after every node insert or delete handled by the overrides
        /// below.
        /// </summary>
        private Action forceUpdateFunction;
        /// <summary>
        /// Persisted graphical diagram. It supplies the software component, background colour,
        /// owner and project, so nearly every property and the dirty marking depend on it.
        /// </summary>
        private IGraphicalComponentDiagram graphicalComponentDiagram;
        /// <summary>
        /// Filled once by CreateGraphicalDescriptors in the constructor, and cleared and dropped by
        /// a full Cleanup.
        /// </summary>
        private List<IGraphicalPropertyDescriptor> graphicalPropertyDescriptors;
        /// <summary>
        /// Set when tracked edits happen or when loading finds port counts that differ from the
        /// saved data. Only this class's own code sets it to true; nothing here resets it.
        /// </summary>
        private bool modified;

        #endregion
        #region Construction and Destruction
        /// <summary>
        /// The links collection is created before RegisterEvents and the descriptors run. The
        /// refresh callback is stored only at the end, so node inserts or deletes during
        /// construction would find it unset.
        /// </summary>
        public ComponentDiagramModel(IGraphicalComponentDiagram graphicalComponentDiagram, Northwoods.GoXam.Diagram diagram, ComponentDiagram componentDiagram, IBaseElement contextObject, Action forceUpdateFunction)
        {
            this.diagram = diagram;
            this.componentDiagram = componentDiagram;
            ContextObject = contextObject;
            this.graphicalComponentDiagram = graphicalComponentDiagram;
            LinksSource = new ObservableCollection<DiagramElementConnectorViewModel>();
            RegisterEvents();
            CreateGraphicalDescriptors();
            this.forceUpdateFunction = forceUpdateFunction;
        }
        

        /// <summary>
        /// With onlyUnregister true, children are told to unregister and the model stays populated.
        /// With false, children are cleaned, every element is removed and all references are
        /// released, after which the name, grid and background members can no longer be used.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            //dispose all node and links.
            foreach (var item in NodesSource.OfType<ICleanup>())
            {
                // Children are cleaned before this model drops them, so each node gets the same
                // onlyUnregister flag before removal.
                item.Cleanup(onlyUnregister);
            }

            foreach (var item in LinksSource.OfType<ICleanup>())
            {
                item.Cleanup(onlyUnregister);
            }
            
            // The unregister-only path stops here, keeping nodes, links, descriptors and fields
            // intact for later reuse.
            if (onlyUnregister)
            {
                UnregisterEvents();
                return;
            }

            UnregisterEvents();
            // Called with the default false, so nodes are not cleaned a second time; the loops
            // above already did that.
            RemoveAllDiagramElements();
            
            graphicalPropertyDescriptors.Clear();

            ContextObject = null;
            diagram = null;
            forceUpdateFunction = null;
            graphicalComponentDiagram = null;
            graphicalPropertyDescriptors = null;

            // Empty sequences replace the collections instead of null, so code that still
            // enumerates NodesSource or LinksSource after cleanup sees nothing rather than
            // failing.
            LinksSource = Enumerable.Empty<DiagramElementConnectorViewModel>();
            NodesSource = Enumerable.Empty<DiagramBaseNodeViewModel>();
        }

        #endregion
        
        #region Properties
        
        

        /// <summary>
        /// Uses the component's short name. This needs graphicalComponentDiagram, so it fails after
        /// a full Cleanup.
        /// </summary>
        public override string DiagramName
        {
            get
            {
                return graphicalComponentDiagram.SoftwareComponent.ShortName.Value;
            }
        }

        public IGraphicalComponentDiagram GraphicalComponentDiagram
        {
            get { return graphicalComponentDiagram; }
        }

        /// <summary>
        /// The getter reads only the snap cell width. The setter keeps the cells square and does
        /// not set Modified.
        /// </summary>
        public override double GridSize
        {
            get
            {
                return Diagram.GridSnapCellSize.Width;
            }

            set
            {
                StartTransaction("ChangedGridSize");
                // Snap cells and the visible grid pattern get the same square size, so for value
                // 10 both become 10 by 10 and snapped nodes line up with drawn lines.
                Diagram.GridSnapCellSize = new Size(value, value);
                Diagram.GridPattern.CellSize = new Size(value, value);
                CommitTransaction("ChangedGridSize");
            }
        }

        public Northwoods.GoXam.Diagram Diagram
        {
            get
            {
                return diagram;
            }
        }

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// Shows or hides the grid and keeps the toolbar check item in step with it.
        /// </summary>
        public bool ShowGrid
        {
            get
            {
                return Diagram.GridVisible;
            }

            set
            { 
                // Modified is raised only under change tracking and only for a real change, so
                // setting the current value again leaves the flag alone.
                if (TrackChanges && Diagram.GridVisible != value)
                {
                    Modified = true;
                }
                StartTransaction("ChangedShowGrid");
                Diagram.GridVisible = value;
                // If no such bar item exists or it is not a check item, the cast yields null and
                // only the diagram itself is updated.
                var showGridCheckBarItem = BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramShowGridBarCheckItem) as DevExpress.Xpf.Bars.BarCheckItem;
                if (showGridCheckBarItem != null)
                {
                    showGridCheckBarItem.IsChecked = value;
                }
                

                CommitTransaction("ChangedShowGrid");
            }
        }

        /// <summary>
        /// Same pattern as ShowGrid, applied to grid snapping and its own toolbar check item.
        /// </summary>
        public override bool SnapToGrid
        {
            get
            {
                return Diagram.GridSnapEnabled;
            }

            set
            {
                if (TrackChanges && Diagram.GridSnapEnabled != value)
                {
                    Modified = true;
                }
                StartTransaction("ChangedGridSnapEnabled");
                Diagram.GridSnapEnabled = value;
                var snapToGridCheckBarItem = BarKeeperComponentAccess.BarKeeper.GetBarItem(BarItemKeys.DiagramSnapGridBarCheckItem) as DevExpress.Xpf.Bars.BarCheckItem;
                if (snapToGridCheckBarItem != null)
                {
                    snapToGridCheckBarItem.IsChecked = value;
                }
                CommitTransaction("ChangedGridSnapEnabled");
            }
        }

        /// <summary>
        /// The colour is stored as a hex string on the graphical diagram. The getter builds a new
        /// brush on each call, so callers never share a brush instance.
        /// </summary>
        public System.Windows.Media.SolidColorBrush BackgroundColor
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(graphicalComponentDiagram.BackgroundColor.Value.FromHex());
            }

            set
            {
                // The grid is switched off across the background change and restored afterwards.
                // Because this goes through ShowGrid, each switch runs its own transaction, and
                // under tracking it marks the model modified when the grid was visible.
                var tempSnapToGrid = ShowGrid;
                ShowGrid = false;
                
                
                //transactionName used by UndoRedoManager so must be kept resouce independent
                StartTransaction("ChangedBackgroundColor");
                Diagram.Background = value;
                // Both the live control and the persisted hex value are updated inside one
                // transaction, so undo reverts them together.
                graphicalComponentDiagram.BackgroundColor.Set(value.Color.ToHex()); 
                CommitTransaction("ChangedBackgroundColor");
                ShowGrid = tempSnapToGrid;
            }
        }

       
        #endregion
        /// <summary>
        /// Overloads without a position place the new element at the last mouse point the diagram
        /// recorded in model coordinates.
        /// </summary>
        public BoundaryViewModel AddBoundary()
        {
            return AddBoundary(Diagram.LastMousePointInModel, null);
        }

        public bool CanAddBoundary()
        {
            return true;
        }

        public DiagramNoteViewModel AddDiagramNote()
        {
            return AddDiagramNote(Diagram.LastMousePointInModel);
        }


        /// <summary>
        /// Returns false once any note exists, so this entry point allows at most one note per
        /// diagram. Loading from XML does not apply this check.
        /// </summary>
        public bool CanAddDiagramNote()
        {
            return !NodesSource.OfType<DiagramNoteViewModel>().Any();
        }

        public DiagramTextViewModel AddDiagramText()
        {
            return AddDiagramText(Diagram.LastMousePointInModel);
        }

        public bool CanAddDiagramText()
        {
            return true;
        }

        public FreeTextNoticeViewModel AddFreeTextNotice()
        {
            return AddFreeTextNotice(Diagram.LastMousePointInModel);
        }

        public bool CanAddFreeTextNotice()
        {
            return true;
        }

        public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors
        {
            get { return graphicalPropertyDescriptors; }
        }

        public void OpenAssociatedHelpDeskPage()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.ComponentDiagram);
        }

        /// <summary>
        /// Looks only at the graphical store. Paste also checks the system clipboard and the
        /// project clipboard service before doing anything.
        /// </summary>
        public bool CanPaste()
        {
            if (DiagramManagerClipboardStore.Store.Count == 0)
            {
                return false;
            }

            return true;
        }

        public void Paste()
        {
            Paste(diagram.LastMousePointInModel);
        }

        /// <summary>
        /// After ShowDialog returns, port prototype icons are refreshed, because edits made in the
        /// dialog can affect them.
        /// </summary>
        public void OpenAssociatedPropertyDialog()
        {
            DialogManagerComponentAccess.DialogManager.ShowDialog(GraphicalComponentDiagram.SoftwareComponent, this.ContextObject, null);
            UpdateServiceInterfaceInformation();
        }

        public bool OpenPropertyDialogAsDefault() 
        {
            return true;
        }

        /// <summary>
        /// Collects validation targets from every validateable node and link, then appends the
        /// software component itself. Elements that several view models report appear more than
        /// once.
        /// </summary>
        public override List<IBaseElement> GetBaseElementListForValidation()
        {
            var returnList = new List<IBaseElement>();
            foreach (var item in NodesSource.OfType<IValidateable>())
            {
                returnList.AddRange(item.GetBaseElementListForValidation());
            }
            foreach (var item in LinksSource.OfType<IValidateable>())
            {
                returnList.AddRange(item.GetBaseElementListForValidation());
            }
            returnList.Add(graphicalComponentDiagram.SoftwareComponent);

            return returnList;
        }

        /// <summary>
        /// The optional id reaches the view model constructor. Loading passes the stored id, while
        /// interactive adds pass null.
        /// </summary>
        public BoundaryViewModel AddBoundary(Point position, string id = null)
        {
            var boundary = new BoundaryViewModel(this, id) {Location = position};
            StartTransaction("AddBoundary");
            AddNode(boundary);
            // Each Add method raises an AddNode change inside its own transaction, so listeners
            // see the new node as one undoable step.
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.AddNode, Data = boundary });
            CommitTransaction("AddBoundary");
            return boundary;
        }

        public DiagramNoteViewModel AddDiagramNote(Point position)
        {
            var diagramNote = new DiagramNoteViewModel(this) { Location = position };
            StartTransaction("AddDiagramNote");
            AddNode(diagramNote);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.AddNode, Data = diagramNote });
            CommitTransaction("AddDiagramNote");
            return diagramNote;
        }

        public DiagramTextViewModel AddDiagramText(Point position)
        {
            var diagramText = new DiagramTextViewModel(this) { Location = position };
            StartTransaction("AddDiagramText");
            AddNode(diagramText);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.AddNode, Data = diagramText });
            CommitTransaction("AddDiagramText");
            return diagramText;
        }

        public FreeTextNoticeViewModel AddFreeTextNotice(Point position)
        {
            var freeTextNotice = new FreeTextNoticeViewModel(this) { Location = position };
            StartTransaction("AddFreeTextNotice");
            AddNode(freeTextNotice);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.AddNode, Data = freeTextNotice });
            CommitTransaction("AddFreeTextNotice");
            return freeTextNotice;
        }

        /// <summary>
        /// Creates a notice at the last mouse point and links it to the given component or port
        /// interface, if it is one of those.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice(DiagramBaseNodeViewModel associatedDiagramElement)
        {
            return AddFreeTextNotice(Diagram.LastMousePointInModel, associatedDiagramElement);
        }

        public FreeTextNoticeViewModel AddFreeTextNotice(Point position, DiagramBaseNodeViewModel associatedDiagramElement)
        {
            var freeTextNotice = new FreeTextNoticeViewModel(this) { Location = position };
            StartTransaction("AddFreeTextNotice");
            AddNode(freeTextNotice);
            var swComponentType = associatedDiagramElement as SwComponentTypeViewModel;
            if (swComponentType != null)
            {
                // The component's own SdId is given as the from-parameter here, while the port
                // overload below passes a port id. In InsertLink this parameter is used to look up
                // a port prototype.
                AddLink(swComponentType, swComponentType.SdId, freeTextNotice, freeTextNotice.SdId);
            }
            var portInterface = associatedDiagramElement as PortInterfaceViewModel;
            if (portInterface != null)
            {
                AddLink(portInterface, portInterface.SdId, freeTextNotice, freeTextNotice.SdId);
            }

            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.AddNode, Data = freeTextNotice });
            // ChangedLink is raised even when the associated element is neither a component nor a
            // port interface and no link was added.
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.ChangedLink, Data = freeTextNotice });
            CommitTransaction("AddFreeTextNotice");
            return freeTextNotice;
        }

        public FreeTextNoticeViewModel AddFreeTextNotice(ISwComponentTypeViewModel associatedDiagramElement, string portId)
        {
            return AddFreeTextNotice(Diagram.LastMousePointInModel, associatedDiagramElement, portId);
        }

        /// <summary>
        /// Links the notice to a specific port of the component, using portId as the
        /// from-parameter. At runtime the interface argument must be a SwComponentTypeViewModel, or
        /// the cast throws.
        /// </summary>
        public FreeTextNoticeViewModel AddFreeTextNotice(Point position, ISwComponentTypeViewModel associatedDiagramElement, string portId)
        {
            var freeTextNotice = new FreeTextNoticeViewModel(this) { Location = position };
            StartTransaction("AddFreeTextNotice");
            AddNode(freeTextNotice);
            if (associatedDiagramElement != null)
            {
                AddLink((SwComponentTypeViewModel)associatedDiagramElement, portId, freeTextNotice, freeTextNotice.SdId);
            }

            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.AddNode, Data = freeTextNotice });
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.ChangedLink, Data = freeTextNotice });
            CommitTransaction("AddFreeTextNotice");
            return freeTextNotice;
        }

        /// <summary>
        /// The Can methods return false for an empty selection before constructing a layouter. The
        /// Make methods below call First() without that guard, so they throw on an empty list
        /// unless the Can check ran first.
        /// </summary>
        public bool CanMakeAlignmentLayout(AlignmentLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            if (selectedViewModels.Count == 0)
            {
                return false;
            }

            // The first selected view model is the reference that the others are aligned to. The
            // same rule applies to same-size layouts.
            var layoutObject = new AlignmentLayouter(selectedViewModels, selectedViewModels.First(), layoutMode);
            return layoutObject.CanLayout();
        }

        public bool CanMakeSameLayout(DimensionLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            if (selectedViewModels.Count == 0)
            {
                return false;
            }

            var layoutObject = new DimensionLayouter(selectedViewModels, selectedViewModels.First(), layoutMode);
            return layoutObject.CanLayout();
        }

        /// <summary>
        /// Spacing needs no reference element, only the selection and the mode.
        /// </summary>
        public bool CanMakeSpaceLayout(SpaceLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            if (selectedViewModels.Count == 0)
            {
                return false;
            }

            var layoutObject = new SpaceLayouter(selectedViewModels, layoutMode);
            return layoutObject.CanLayout();
        }

        /// <summary>
        /// Rejects every drag from the project manager unless a subclass overrides it.
        /// </summary>
        public virtual bool CheckArElementsDragFromProjectManager(IList<IBaseElement> elementsToCheck)
        {
            return false;
        }

        /// <summary>
        /// Matches both the interface node's id and its port prototype's id, ignoring case. The
        /// same interface can therefore appear once per port and still be found unambiguously.
        /// </summary>
        public PortInterfaceViewModel FindPortInterfaceViewModel(string id, string portPrototypeId)
        {
            return NodesSource.OfType<PortInterfaceViewModel>().FirstOrDefault(x => x.SdId.Equals(id, StringComparison.InvariantCultureIgnoreCase) && x.AssemblyPortPrototypeViewModel.SdId.Equals(portPrototypeId, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Fallback lookup by names, used when stored ids no longer match, for example after
        /// elements were recreated.
        /// </summary>
        public PortInterfaceViewModel FindPortInterfaceViewModelByShortName(string shortName, string portPrototypeShortName)
        {
            return NodesSource.OfType<PortInterfaceViewModel>().FirstOrDefault(x => x.Name.Equals(shortName, StringComparison.InvariantCultureIgnoreCase)
                && x.AssemblyPortPrototypeViewModel.Name.Equals(portPrototypeShortName, StringComparison.InvariantCultureIgnoreCase));
        }

        public override IDiagram GetDiagram()
        {
            return componentDiagram;
        }

        /// <summary>
        /// Returns the first component node, or null before InitializeSwComponentType has added
        /// one.
        /// </summary>
        public SwComponentTypeViewModel GetPrimarySwComponentOfDiagram()
        {
            return NodesSource.OfType<SwComponentTypeViewModel>().FirstOrDefault();
        }
      
        /// <summary>
        /// Adds a component node only when the diagram's owner is a software component type.
        /// Otherwise the diagram stays empty.
        /// </summary>
        public void InitializeSwComponentType()
        {
            ISwComponentType swComponentType = graphicalComponentDiagram.Owner as ISwComponentType;
            if (swComponentType != null)
            {
                var viewModel = new SwComponentTypeViewModel(swComponentType, this);
                StartTransaction("InitializeSwComponentType");
                AddNode(viewModel); 
                // The initial port layout runs inside the same transaction as the insert, so both
                // are undone as one step.
                viewModel.DoInitialPortLayout();
                CommitTransaction("InitializeSwComponentType");
            }
            
        }

        /// <summary>
        /// Restores saved positions and styles onto existing nodes, and recreates free elements
        /// from the XML, in two passes. Afterwards it compares port counts against the component to
        /// decide whether the diagram is out of date.
        /// </summary>
        public void LoadFromXElement(XElement e)
        {
            var comparerPortPrototypeCounter = 0; //variable to count all created PortPrototypeViewModels
            var comparerPortInterfaceCounter = 0; //variable to count all created PortInterfaceViewModels
           
            // Elements are processed in ascending ZIndex order, for example ZIndex 1 before ZIndex
            // 3. Only SwComponentType entries are acted on in this pass.
            foreach (var elementXElem in from x in e.Elements("Element")
                orderby XHelper.Read("ZIndex", x, 0)
                select x)
            {
                var elementType = XHelper.Read("ElementType", elementXElem, string.Empty);
                if (elementType.Equals("SwComponentType", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The component node is not created here. If none exists yet, the saved
                    // component entry is skipped.
                    SwComponentTypeViewModel swComponentTypeViewModel = GetPrimarySwComponentOfDiagram();

                    if (swComponentTypeViewModel != null)
                    {
                        swComponentTypeViewModel.Location = new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d));
                        swComponentTypeViewModel.BorderThickness = XHelper.Read("BorderThickness", elementXElem, 0);
                        swComponentTypeViewModel.FontSize = XHelper.Read("FontSize", elementXElem, 0);
                        swComponentTypeViewModel.FontFamily = new FontFamily(XHelper.Read("FontFamily", elementXElem, "Microsoft Sans Serif"));
                        // Alignment values are parsed by enum name from the stored strings.
                        swComponentTypeViewModel.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), XHelper.Read("VerticalAlignment", elementXElem, string.Empty));
                        swComponentTypeViewModel.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), XHelper.Read("HorizontalAlignment", elementXElem, string.Empty));
                        swComponentTypeViewModel.SwComponentTypeNameVisibility = XHelper.Read("ShowName", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                        swComponentTypeViewModel.SwComponentCategoryVisibility = XHelper.Read("ShowCategory", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                        swComponentTypeViewModel.FillColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("BackgroundColor", elementXElem, string.Empty).FromHex());
                        swComponentTypeViewModel.ForegroundColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("FontColor", elementXElem, string.Empty).FromHex());
                        swComponentTypeViewModel.BorderColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("BorderColor", elementXElem, string.Empty).FromHex());
                        swComponentTypeViewModel.ZIndex = XHelper.Read("ZIndex", elementXElem, 0);

                        // Counts the stored PortPrototype entries that match existing ports before
                        // they are loaded. The counter is assigned, not summed, so with several
                        // component entries the last one counts.
                        comparerPortPrototypeCounter = elementXElem.Elements("PortPrototype").Count(swComponentTypeViewModel.PortPrototypeAlreadyExists);
                        foreach (var portXElem in elementXElem.Elements("PortPrototype"))
                        {
                            swComponentTypeViewModel.LoadFromXElement(portXElem);
                                                         
                        }
                        // Saved height and width are applied after the port layout pass, so the
                        // stored values are the last ones written.
                        swComponentTypeViewModel.DoUpdatePortLayout();
                        swComponentTypeViewModel.Height = XHelper.Read("Height", elementXElem, 0);
                        swComponentTypeViewModel.Width = XHelper.Read("Width", elementXElem, 0);
                    }
                    
                }
            }

            //Load all PortInterfaces (must be loaded after loading complete component)
            foreach (var elementXElem in e.Elements("Element"))
            {
                // Second pass, in document order. Port interfaces need the ports restored above,
                // and free-text notices look up nodes and ports that must already exist.
                var elementType = XHelper.Read("ElementType", elementXElem, string.Empty);
                if (elementType.Equals("PortInterface", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Looks up the interface by id first, then by short names if no id matches.
                    var portInterface = FindPortInterfaceViewModel(XHelper.Read("Id", elementXElem, string.Empty), XHelper.Read("ReferencingPortElementId", elementXElem, string.Empty));
                    if (portInterface == null)
                    {
                        portInterface = FindPortInterfaceViewModelByShortName(XHelper.Read("Name", elementXElem, string.Empty), XHelper.Read("ReferencingPortElementName", elementXElem, string.Empty));
                    }

                    if (portInterface != null)
                    {
                        portInterface.Location = new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d));
                        portInterface.Height = XHelper.Read("Height", elementXElem, 0);
                        portInterface.Width = XHelper.Read("Width", elementXElem, 0);

                        portInterface.BorderThickness = XHelper.Read("BorderThickness", elementXElem, 0);
                        portInterface.FontSize = XHelper.Read("FontSize", elementXElem, 0);
                        portInterface.FontFamily = new System.Windows.Media.FontFamily(XHelper.Read("FontFamily", elementXElem, "Microsoft Sans Serif"));

                        portInterface.FillColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("BackgroundColor", elementXElem, string.Empty).FromHex());
                        portInterface.ForegroundColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("FontColor", elementXElem, string.Empty).FromHex());
                        portInterface.BorderColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("BorderColor", elementXElem, string.Empty).FromHex());
                        portInterface.ZIndex = XHelper.Read("ZIndex", elementXElem, 0);
                        portInterface.IsVisible = XHelper.Read("Visible", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                        portInterface.IsExpanded = XHelper.Read("IsExpanded", elementXElem, false);
                        // Counts only interfaces that were actually found, so saved entries for
                        // vanished interfaces lower the count.
                        comparerPortInterfaceCounter++;

                    }
                }
                else if (elementType.Equals("DiagramText", StringComparison.InvariantCultureIgnoreCase))
                {
                    var diagramText = AddDiagramText(new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d)));
                    if (diagramText != null)
                    {
                        // The id is assigned after creation, and a fresh GUID is used when the XML
                        // has none.
                        diagramText.SdId = XHelper.Read("Id", elementXElem, Guid.NewGuid().ToString());
                        diagramText.Height = XHelper.Read("Height", elementXElem, 0);
                        diagramText.Width = XHelper.Read("Width", elementXElem, 0);
                        diagramText.StrokeThickness = XHelper.Read("BorderThickness", elementXElem, 0);

                        diagramText.Color = new System.Windows.Media.SolidColorBrush(XHelper.Read("BackgroundColor", elementXElem, string.Empty).FromHex());
                        diagramText.Stroke = new System.Windows.Media.SolidColorBrush(XHelper.Read("BorderColor", elementXElem, string.Empty).FromHex());

                        // Without a Version attribute on the root, the text is taken as plain text
                        // and converted to RTF using the stored font size (default 12.0) and font
                        // family. With a Version attribute, it is stored unchanged.
                        if (string.IsNullOrEmpty(XHelper.Read("Version", e, string.Empty)))
                        {
                            diagramText.Value = XHelper.Read("Text", elementXElem, string.Empty).ConvertToRtf(XHelper.Read("FontSize", elementXElem, 12.0), XHelper.Read("FontFamily", elementXElem, "Microsoft Sans Serif"));
                        }
                        else
                        {
                            diagramText.Value = XHelper.Read("Text", elementXElem, string.Empty);
                        }

                        diagramText.ZIndex = XHelper.Read("ZIndex", elementXElem, 0);
                        diagramText.IsVisible = XHelper.Read("Visible", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                else if (elementType.Equals("FreeTextNotice", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Resolves the element the notice belongs to by key, then by name, ignoring
                    // case. The result is null when the key is missing or the found node cannot
                    // carry notices.
                    var associatedDiagramElement = FindNodeByKey(XHelper.Read("ReferencingElementId", elementXElem, string.Empty)) as IDependingFreeTextNoticeElement;
                    if (associatedDiagramElement == null)
                    {
                        associatedDiagramElement = NodesSource.OfType<IDependingFreeTextNoticeElement>().FirstOrDefault(x => x.Name.Equals(XHelper.Read("ReferencingElementName", elementXElem, string.Empty), StringComparison.InvariantCultureIgnoreCase));
                    }

                    AssemblyPortPrototypeViewModelInComponentDiagram associatedPort = null;
                    // A port is searched only when a port id is stored and an owning element was
                    // found. Ports of all component nodes are searched by id, then by name if no
                    // id matched.
                    if (!string.IsNullOrEmpty(XHelper.Read("ReferencingPortElementId", elementXElem, string.Empty)) && associatedDiagramElement != null)
                    {
                        foreach (var item in NodesSource.OfType<SwComponentTypeViewModel>())
                        {
                            foreach (var port in item.GetListOfAllPortPrototypes())
                            {
                                if (port.SdId.Equals(XHelper.Read("ReferencingPortElementId", elementXElem, string.Empty), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    associatedPort = port;
                                    break;
                                }
                            }
                        }

                        if (associatedPort == null)
                        {
                            foreach (var item in NodesSource.OfType<SwComponentTypeViewModel>())
                            {
                                foreach (var port in item.GetListOfAllPortPrototypes())
                                {
                                    if (port.Name.Equals(XHelper.Read("ReferencingPortElementName", elementXElem, string.Empty), StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        associatedPort = port;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    FreeTextNoticeViewModel freeTextNotice;
                    // Three cases: no owner gives a free notice at the stored point, an owner
                    // without a port lets the owner create it, and a port lets the port create it.
                    if (associatedDiagramElement == null)
                    {
                        freeTextNotice = AddFreeTextNotice(new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d)));
                    }
                    else if (associatedPort == null)
                    {
                        freeTextNotice = associatedDiagramElement.AddFreeTextNotice();
                    }
                    else
                    {
                        freeTextNotice = associatedPort.AddFreeTextNotice();
                    }

                    if (freeTextNotice != null)
                    {
                        if (associatedDiagramElement != null)
                        {
                            // Notices created by an owner or port get the stored location
                            // afterwards. The free case already received it at creation.
                            freeTextNotice.Location = new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d));
                        }

                        // The stored id goes into OriginalSdId, not SdId, and a new GUID is used
                        // when it is absent.
                        freeTextNotice.OriginalSdId = XHelper.Read("Id", elementXElem, Guid.NewGuid().ToString());
                        freeTextNotice.Height = XHelper.Read("Height", elementXElem, 0);
                        freeTextNotice.Width = XHelper.Read("Width", elementXElem, 0);
                        freeTextNotice.StrokeThickness = XHelper.Read("BorderThickness", elementXElem, 0);

                        freeTextNotice.Color = new System.Windows.Media.SolidColorBrush(XHelper.Read("BackgroundColor", elementXElem, string.Empty).FromHex());
                        freeTextNotice.Stroke = new System.Windows.Media.SolidColorBrush(XHelper.Read("BorderColor", elementXElem, string.Empty).FromHex());

                        if (string.IsNullOrEmpty(XHelper.Read("Version", e, string.Empty)))
                        {
                            freeTextNotice.Value = XHelper.Read("Text", elementXElem, string.Empty).ConvertToRtf(XHelper.Read("FontSize", elementXElem, 12.0), XHelper.Read("FontFamily", elementXElem, "Microsoft Sans Serif"));
                        }
                        else
                        {
                            freeTextNotice.Value = XHelper.Read("Text", elementXElem, string.Empty);
                        }
                        freeTextNotice.ZIndex = XHelper.Read("ZIndex", elementXElem, 0);
                        freeTextNotice.IsVisible = XHelper.Read("Visible", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                else if (elementType.Equals("DiagramNote", StringComparison.InvariantCultureIgnoreCase))
                {
                    var diagramNote = AddDiagramNote(new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d)));
                    if (diagramNote != null)
                    {
                        diagramNote.SdId = XHelper.Read("Id", elementXElem, Guid.NewGuid().ToString());
                        diagramNote.Height = XHelper.Read("Height", elementXElem, 0);
                        diagramNote.Width = XHelper.Read("Width", elementXElem, 0);
                        diagramNote.CreationAutor = XHelper.Read("CreatedBy", elementXElem, string.Empty);
                        diagramNote.ModificationAutor = XHelper.Read("ModifiedBy", elementXElem, string.Empty);
                        diagramNote.CreatedDate = XHelper.Read("CreatedAt", elementXElem, string.Empty);
                        diagramNote.LastModifiedDate = XHelper.Read("ModifiedAt", elementXElem, string.Empty);
                        diagramNote.Name = XHelper.Read("Name", elementXElem, string.Empty);
                        diagramNote.StrokeThickness = XHelper.Read("BorderThickness", elementXElem, 0);
                        diagramNote.FontSize = (float)XHelper.Read("FontSize", elementXElem, 0.0);
                        diagramNote.FontFamily = new System.Windows.Media.FontFamily(XHelper.Read("FontFamily", elementXElem, "Microsoft Sans Serif"));
                        diagramNote.Color = new System.Windows.Media.SolidColorBrush(XHelper.Read("BackgroundColor", elementXElem, string.Empty).FromHex());
                        diagramNote.ForegroundColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("FontColor", elementXElem, string.Empty).FromHex());
                        diagramNote.Stroke = new System.Windows.Media.SolidColorBrush(XHelper.Read("BorderColor", elementXElem, string.Empty).FromHex());
                        diagramNote.ZIndex = XHelper.Read("ZIndex", elementXElem, 0);
                        diagramNote.IsVisible = XHelper.Read("Visible", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                    }
                }
                else if (elementType.Equals("Boundary", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The id is read before creation so it can be passed to the boundary's
                    // constructor.
                    var id = XHelper.Read("Id", elementXElem, Guid.NewGuid().ToString());
                    var boundary = AddBoundary(new Point(XHelper.Read("X", elementXElem, 0.0d), XHelper.Read("Y", elementXElem, 0.0d)), id);
                    if (boundary != null)
                    {
                        boundary.Height = XHelper.Read("Height", elementXElem, 0);
                        boundary.Width = XHelper.Read("Width", elementXElem, 0);
                        boundary.StrokeThickness = XHelper.Read("BorderThickness", elementXElem, 0);
                        boundary.FontSize = (float)XHelper.Read("FontSize", elementXElem, 0.0);
                        boundary.FontFamily = new System.Windows.Media.FontFamily(XHelper.Read("FontFamily", elementXElem, "Microsoft Sans Serif"));
                        boundary.Color = new System.Windows.Media.SolidColorBrush(XHelper.Read("BackgroundColor", elementXElem, string.Empty).FromHex());
                        boundary.ForegroundColor = new System.Windows.Media.SolidColorBrush(XHelper.Read("FontColor", elementXElem, string.Empty).FromHex());
                        boundary.Stroke = new System.Windows.Media.SolidColorBrush(XHelper.Read("BorderColor", elementXElem, string.Empty).FromHex());
                        boundary.Value = XHelper.Read("Name", elementXElem, string.Empty);
                        // The border style is parsed by enum name from the stored string.
                        boundary.BorderStyle = (BorderStyle)Enum.Parse(typeof(BorderStyle), XHelper.Read("BorderStyle", elementXElem, string.Empty));
                        boundary.ZIndex = XHelper.Read("ZIndex", elementXElem, 0);
                        boundary.IsVisible = XHelper.Read("Visible", elementXElem, true) ? Visibility.Visible : Visibility.Hidden;
                    }
                }
            }

            //check modified information
            var swComponent = GetPrimarySwComponentOfDiagram().SwComponentType;
            // Example: the component has 4 ports, 3 of them with an interface, but only 2
            // interfaces were loaded, so 3 ≠ 2 marks the diagram modified.
            if (swComponent.Ports.Count(x => x.GetInterface() != null) != comparerPortInterfaceCounter)
            {
                modified = true;
            }
            // Example: the XML lists 3 PortPrototype entries that match existing ports but the
            // component has 4, so a port added outside the diagram marks it modified.
            if (((IListDescriptor<IPortPrototype>)swComponent.Ports).Count != comparerPortPrototypeCounter)
            {
                modified = true;
            }
        }

        /// <summary>
        /// Expects at least one selected view model; the first is the reference.
        /// </summary>
        public void MakeAlignmentLayout(AlignmentLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            var layoutObject = new AlignmentLayouter(selectedViewModels, selectedViewModels.First(), layoutMode);
            layoutObject.Layout();
        }

        public void MakeSameLayout(DimensionLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            var layoutObject = new DimensionLayouter(selectedViewModels, selectedViewModels.First(), layoutMode);
            layoutObject.Layout();
        }

        /// <summary>
        /// Applies the chosen spacing mode to the selection. CanMakeSpaceLayout guards the empty
        /// case.
        /// </summary>
        public void MakeSpaceLayout(SpaceLayoutMode layoutMode, List<DiagramBaseNodeViewModel> selectedViewModels)
        {
            var layoutObject = new SpaceLayouter(selectedViewModels, layoutMode);
            layoutObject.Layout();
        }
        /// <summary>
        /// Unregistering first keeps repeated registration from stacking handlers.
        /// </summary>
        public void RegisterEvents()
        {
            UnregisterEvents();
        }

        /// <summary>
        /// The remove methods delete and announce the node in one named transaction, so undo
        /// restores it whole.
        /// </summary>
        public override void RemoveBoundaryViewModel(BoundaryViewModel boundaryViewModel)
        {
            StartTransaction("RemoveBoundaryViewModel");
            DeleteNode(boundaryViewModel);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.RemoveNode, Data = boundaryViewModel });
            CommitTransaction("RemoveBoundaryViewModel");
        }

        public override void RemoveDiagramNoteViewModel(DiagramNoteViewModel diagramNoteViewModel)
        {
            StartTransaction("RemoveDiagramNoteViewModel");
            DeleteNode(diagramNoteViewModel);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.RemoveNode, Data = diagramNoteViewModel });
            CommitTransaction("RemoveDiagramNoteViewModel");
        }

        public override void RemoveDiagramTextViewModel(DiagramTextViewModel diagramTextViewModel)
        {
            StartTransaction("RemoveDiagramTextViewModel");
            DeleteNode(diagramTextViewModel);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.RemoveNode, Data = diagramTextViewModel });
            CommitTransaction("RemoveDiagramTextViewModel");
        }

        /// <summary>
        /// Links touching the notice are deleted in both directions before the node, so no
        /// connector is left pointing at a removed node.
        /// </summary>
        public override void RemoveFreeTextNoticeViewModel(FreeTextNoticeViewModel freeTextNoticeViewModel)
        {
            StartTransaction("RemoveFreeTextNoticeViewModel");
            // ToList snapshots the links, because deleting them changes the sequence being
            // enumerated.
            foreach (var fromlink in GetFromLinksForNode(freeTextNoticeViewModel).ToList())
            {
                DeleteLink(fromlink);
            }
            foreach (var tolink in GetToLinksForNode(freeTextNoticeViewModel).ToList())
            {
                DeleteLink(tolink);
            }
            DeleteNode(freeTextNoticeViewModel);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.RemoveNode, Data = freeTextNoticeViewModel });
            CommitTransaction("RemoveFreeTextNoticeViewModel");
        }

        /// <summary>
        /// Same order as notice removal: outgoing and incoming connectors first, then the interface
        /// node.
        /// </summary>
        public void RemovePortInterface(PortInterfaceViewModel portInterfaceViewModel)
        {
            StartTransaction("RemovePortInterface");
            foreach (var fromlink in GetFromLinksForNode(portInterfaceViewModel).ToList())
            {
                DeleteLink(fromlink);
            }
            foreach (var tolink in GetToLinksForNode(portInterfaceViewModel).ToList())
            {
                DeleteLink(tolink);
            }
            DeleteNode(portInterfaceViewModel);
            RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.RemoveNode, Data = portInterfaceViewModel });
            CommitTransaction("RemovePortInterface");
        }

        public void UnregisterEvents()
        {
        }

        /// <summary>
        /// A user-level transaction wraps the diagram model transaction, so the icon refresh
        /// appears as one named step. Nothing happens when no component node exists.
        /// </summary>
        public void UpdateServiceInterfaceInformation()
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("UpdateServiceInterfaceInformation"), Resource.UpdateCompatibilityInformationTransaction))
            {
                StartTransaction("UpdateCompatibilityInformation");
                var swComponent = GetPrimarySwComponentOfDiagram();
                swComponent?.UpdatePortPrototypeIcons();
                CommitTransaction("UpdateCompatibilityInformation");
            }
        }

        /// <summary>
        /// After the base delete, the refresh callback runs, then the model and project are flagged
        /// dirty when tracking is on and a project exists.
        /// </summary>
        protected override void DeleteNode(DiagramBaseNodeViewModel nodedata)
        {
            base.DeleteNode(nodedata);
            // The callback is stored in the constructor and cleared by Cleanup, so deletes are
            // expected only between those two points.
            forceUpdateFunction();
            if (TrackChanges)
            {
                if (graphicalComponentDiagram?.GetProject() != null)
                {
                    Modified = true;
                    graphicalComponentDiagram.GetProject().IsProjectDirty = true;
                }
            }
        }

        /// <summary>
        /// Turns certain component property changes into diagram change notifications, then handles
        /// dirty tracking for every node.
        /// </summary>
        protected override void HandleNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.HandleNodePropertyChanged(sender, e);
            var swComponentType = sender as SwComponentTypeViewModel;
            if (swComponentType != null)
            {
                // Adding or removing a socket changes which ports links can attach to, so a
                // ChangedLink is raised for the component.
                if (e.PropertyName == "AddedSocket" || e.PropertyName == "RemovedSocket")
                {
                    RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.ChangedLink, Data = swComponentType });
                }
            }

            if (swComponentType != null)
            {
                // A name or icon change only affects how the node looks, so ChangedNode is enough.
                // IsVisible below is handled the same way.
                if (e.PropertyName == "Name" || e.PropertyName == "PortPrototypeIcon")
                {
                    RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.ChangedNode, Data = swComponentType });
                }
            }

            if (swComponentType != null)
            {
                if (e.PropertyName == "IsVisible")
                {
                    RaiseChanged(new ModelChangedEventArgs { Model = this, Change = ModelChange.ChangedNode, Data = swComponentType });
                }
            }
            if (TrackChanges)
            {
                // SubGraphKey, PortPrototypeIcon and Stroke changes do not mark anything dirty.
                // Any other property name on any node sets Modified and the project's dirty flag.
                if (graphicalComponentDiagram?.GetProject() != null && !e.PropertyName.Equals("SubGraphKey") && !e.PropertyName.Equals("PortPrototypeIcon") && !e.PropertyName.Equals("Stroke"))
                {
                    Modified = true;
                    graphicalComponentDiagram.GetProject().IsProjectDirty = true;
                }
            }
        }

        /// <summary>
        /// Creates the connector view model for a new link, inside a user transaction. Notice links
        /// come from a component, optionally via a port, or from a port interface. Interface links
        /// come from a component port. Other pairs return null.
        /// </summary>
        protected override DiagramElementConnectorViewModel InsertLink(DiagramBaseNodeViewModel fromdata, string fromparam, DiagramBaseNodeViewModel todata, string toparam)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), Resource.CreateNewConnectorTransaction))
            {
                var freeTextNoticeViewModel = todata as FreeTextNoticeViewModel;
                if (freeTextNoticeViewModel != null)
                {
                    FreeTextNoticeConnectorViewModel freeTextNoticeConnector = null;
                    var swComponentTypeViewModel = fromdata as SwComponentTypeViewModel;
                    if (swComponentTypeViewModel != null)
                    {
                        // fromparam is treated as a port id. If it names no port, for example a
                        // component's own SdId, the notice connector attaches to the component as
                        // a whole.
                        var portPrototype = swComponentTypeViewModel.FindPortPrototypeViewModel(fromparam);
                        freeTextNoticeConnector = portPrototype == null ? new FreeTextNoticeConnectorViewModel(freeTextNoticeViewModel, swComponentTypeViewModel, this)
                            : new FreeTextNoticeConnectorViewModel(freeTextNoticeViewModel, swComponentTypeViewModel, portPrototype, this);
                    }

                    var portInterfaceViewModel = fromdata as PortInterfaceViewModel;
                    if (portInterfaceViewModel != null)
                    {
                        freeTextNoticeConnector = new FreeTextNoticeConnectorViewModel(freeTextNoticeViewModel, portInterfaceViewModel, this);
                    }
                    AddLink(freeTextNoticeConnector);
                    return freeTextNoticeConnector;
                }
                else
                {
                    // For a port interface target, the component's port found from fromparam is
                    // passed to the connector, even when the lookup yields null.
                    var portInterfaceViewModel = todata as PortInterfaceViewModel;
                    if (portInterfaceViewModel != null)
                    {
                        var swComponentTypeViewModel = fromdata as SwComponentTypeViewModel;
                        if (swComponentTypeViewModel != null)
                        {
                            var portPrototype = swComponentTypeViewModel.FindPortPrototypeViewModel(fromparam);
                            var portInterfaceConnectorViewModel = new PortInterfaceConnectorViewModel(portInterfaceViewModel, swComponentTypeViewModel, portPrototype, this);
                            AddLink(portInterfaceConnectorViewModel);
                            return portInterfaceConnectorViewModel;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Mirrors DeleteNode: base insert, refresh callback, then dirty flags under tracking when
        /// a project exists.
        /// </summary>
        protected override void InsertNode(DiagramBaseNodeViewModel nodedata)
        {
            base.InsertNode(nodedata);
            forceUpdateFunction();
            if (TrackChanges)
            {
                if (graphicalComponentDiagram?.GetProject() != null)
                {
                    Modified = true;
                    graphicalComponentDiagram.GetProject().IsProjectDirty = true;
                }
            }
        }
       

        /// <summary>
        /// Builds two parallel copies. Graphical view models go into the diagram clipboard store,
        /// and deep-copied domain entities go to the project clipboard service and the system
        /// clipboard.
        /// </summary>
        public void Copy(List<ICopyable> elements)
        {
            // Copying is kept out of undo/redo history, so copying never adds an undo step.
            using (UndoRedoManager.IgnoreUndoRedoTracking())
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Copy"), Resource.CopyTransaction, UserTransactionType.Unterminated, true))
                {
                    var listToCopy = new List<IBaseElement>();

                    //add diagram elements
                    foreach (var item in elements)
                    {
                        if (item.CanCopy())
                        {
                            // Entity copies are gathered before any clipboard is cleared, so only
                            // copyable items contribute.
                            listToCopy.AddRange(item.GetEntityCopyList());
                        }
                    }

                    // All three clipboards are emptied before refilling, so no data from an
                    // earlier copy mixes with this one.
                    ClipboardManager.Clear();
                    DiagramManagerClipboardStore.Clear();
                    ServiceProvider.TryGetService<IProjectClipboardService>().ClearData();

                    foreach (var item in elements)
                    {
                        if (item.CanCopy())
                        {
                            var graphicalCopyList = item.GetGraphicalCopyList();
                            var graphicalCopyListReduced = item.GetDependingElementsCopyList();

                            DiagramManagerClipboardStore.AddElements(graphicalCopyList);
                            DiagramManagerClipboardStore.AddAssociatedElements(graphicalCopyListReduced);
                           
                        }
                    }

                    // An element that is also in the association store is removed from the main
                    // store. It is then pasted only through its association, not a second time on
                    // its own.
                    foreach (var graphicalCopyListResultItem in DiagramManagerClipboardStore.Store.ToList())
                    {
                        if (
                            DiagramManagerClipboardStore.AssociationStore.Any(
                                x => x.Element == graphicalCopyListResultItem))
                        {
                            DiagramManagerClipboardStore.Store.Remove(graphicalCopyListResultItem);
                        }
                    }

                    IBaseElement[] entityCopyListResult;

                    // Deep copies run while target resolution is delayed. The same protocol
                    // variable is passed by reference to each call, so whatever it holds after one
                    // copy is available to the next.
                    using (ProjectManagerComponentAccess.ProjectManager.ActiveProject.DelayTargetResolve())
                    {
                        ICloneProtocol protocol = null;
                        entityCopyListResult = listToCopy.Select(item => ((ICloneableEntity)item).DeepCopy<IBaseElement>(ref protocol)).ToArray();
                    }
                    // sdIds are the new copies' ids and orgSdIds are the source ids in the same
                    // order. typeNames holds each distinct copied type once.
                    var sdIds = entityCopyListResult.Select(item => item.SdId).ToArray();
                    var orgSdIds = listToCopy.Select(item => item.SdId).ToArray();
                    var typeNames = entityCopyListResult.GroupBy(item => item.GetType()).Select(temp => temp.Key).ToArray();

                    // The system and project clipboards are filled only when at least one entity
                    // was copied. Otherwise they stay cleared, though the graphical store may
                    // still hold elements.
                    if (sdIds.Length != 0 && entityCopyListResult.Length != 0)
                    {
                        var dataObject = new DataObject("CF_EntityIds", sdIds);
                        dataObject.SetData("CF_EntityTypes", typeNames);
                        dataObject.SetData("CF_OriginalEntityIds", orgSdIds);
                        dataObject.SetData("CF_AutosarRootId", graphicalComponentDiagram.SoftwareComponent.RootAutosar.SdId);
                        // The plain-text form lists the short names of the copied identifiable
                        // elements, each followed by a newline.
                        var textformat = string.Concat(listToCopy.OfType<IIdentifiable>().Select(item => item.ShortName.Value + Environment.NewLine));

                        dataObject.SetText(textformat);
                        ClipboardManager.SetDataObject(dataObject, false);
                        ServiceProvider.TryGetService<IProjectClipboardService>().SetData(entityCopyListResult);
                    }
                }
            }
        }

        /// <summary>
        /// Recreates boundaries, texts and notices from the clipboard store at one position, lines
        /// them up, then selects them. Other stored element kinds are skipped.
        /// </summary>
        public void Paste(Point lastInputPosition)
        {
            if (CanPaste())
            {
                var pastedViewModels = new List<Part>();
                var list = new List<DiagramBaseNodeViewModel>();
                var data = ServiceProvider.TryGetService<IProjectClipboardService>().GetData();

                //Paste Graphical Elements
                var currentDiagram = diagram.Model as ComponentDiagramModel;
                // Pastes into whatever model the diagram currently shows, and only when that model
                // is a component diagram model and the system clipboard has data.
                if (currentDiagram != null && ClipboardManager.CheckGetDataObject())
                {
                    // Stops only when both the project clipboard data and the graphical store are
                    // empty. The project data is not used further here.
                    if ((data == null || data.Count < 1) && DiagramManagerClipboardStore.Store.Count == 0)
                    {
                        return;
                    }

                    //paste
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("Paste"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.PasteTransaction, GetDiagram()), UserTransactionType.Unterminated, true))
                    {
                        // The graphical transaction sits inside the user transaction, so each
                        // pasted element joins one undo step tied to this diagram.
                        using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(GetDiagram(), "Paste"))
                        {
                            foreach (var graphicalElement in DiagramManagerClipboardStore.Store)
                            {
                                var viewModel = graphicalElement as FreeTextNoticeViewModel;
                                var diagramText = graphicalElement as DiagramTextViewModel;
                                var boundary = graphicalElement as BoundaryViewModel;
                                // Each element is added at the same input point, and its text,
                                // style when compatible, width and height are copied from the
                                // stored element.
                                if (boundary != null)
                                {
                                    var newBoundary = currentDiagram.AddBoundary(lastInputPosition);
                                    newBoundary.Value = boundary.Value;
                                    if (newBoundary.CanApplyStyleFrom(boundary))
                                    {
                                        newBoundary.ApplyStyleFrom(boundary);
                                    }
                                    newBoundary.Width = boundary.Width;
                                    newBoundary.Height = boundary.Height;
                                    list.Add(newBoundary);
                                }
                                else if (diagramText != null)
                                {
                                    var newDiagramText = currentDiagram.AddDiagramText(lastInputPosition);
                                    newDiagramText.Value = diagramText.Value;
                                    if (newDiagramText.CanApplyStyleFrom(diagramText))
                                    {
                                        newDiagramText.ApplyStyleFrom(diagramText);
                                    }
                                    newDiagramText.Width = diagramText.Width;
                                    newDiagramText.Height = diagramText.Height;
                                    list.Add(newDiagramText);
                                }
                                else if (viewModel != null)
                                {
                                    var freeTextNotice = currentDiagram.AddFreeTextNotice(lastInputPosition);
                                    freeTextNotice.Value = viewModel.Value;
                                    if (freeTextNotice.CanApplyStyleFrom(viewModel))
                                    {
                                        freeTextNotice.ApplyStyleFrom(viewModel);
                                    }

                                    freeTextNotice.Width = viewModel.Width;
                                    freeTextNotice.Height = viewModel.Height;
                                    list.Add(freeTextNotice);
                                }
                            }
                        }
                    }
                    // Every pasted element starts at one point, and LineUpLayouter spreads them
                    // out when it can lay them out.
                    var layouter = new LineUpLayouter(list);
                    if (layouter.CanLayout())
                    {
                        layouter.Layout();
                    }

                    // Looks up the diagram part for each pasted view model so the selection below
                    // covers what was just pasted.
                    foreach (var viewModel in list)
                    {
                        pastedViewModels.Add(diagram.PartManager.FindNodeForData(viewModel, diagram.Model));
                    }
                }
                // Runs whenever CanPaste is true. If nothing was pasted, it is called with an
                // empty list.
                diagram.Select(pastedViewModels);
            }
        }
        /// <summary>
        /// Each descriptor pairs a setter and a getter with a caption. The setters go through the
        /// properties above, so edits from a property editor get the same transactions and dirty
        /// marking as direct edits.
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            GraphicalPropertyDescriptors.Add(new BrushDescriptor(x =>
            {
                BackgroundColor = x;
            }, () =>
            {
                return BackgroundColor;
            }, Resource.BackgroundColorCaption));
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(x =>
            {
                GridSize = x;
            }, () =>
            {
                // The grid size is truncated to an integer for editing, so 12.7 shows as 12. The
                // editor is limited to the minimum and maximum grid sizes from
                // DefaultLayoutFactory.
                return (int)GridSize;
            }, Resource.GridSizeCaption, DefaultLayoutFactory.MinimumGridSize, DefaultLayoutFactory.MaximumGridSize,false));

            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x =>
            {
                this.SnapToGrid = x;
            }, () =>
            {
                return this.SnapToGrid;
            }, Resource.SnapToGrid));

            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(x =>
            {
                this.ShowGrid = x;
            }, () =>
            {
                return this.ShowGrid;
            }, Resource.ShowGridCaption));


        }
        /// <summary>
        /// Removes every link and then every node in one transaction. With cleanUpElements true,
        /// each node is also cleaned up fully after removal.
        /// </summary>
        public void RemoveAllDiagramElements(bool cleanUpElements = false)
        {
            StartTransaction("RemoveAllDiagramElements");
            // Links go first so no connector remains that refers to a removed node. Both loops
            // work on ToList snapshots because removal changes the collections.
            foreach (var elementConnectorViewModel in LinksSource.OfType<DiagramElementConnectorViewModel>().ToList())
            {
                DeleteLink(elementConnectorViewModel);
            }
            foreach (var diagramBaseNodeViewModel in NodesSource.OfType<DiagramBaseNodeViewModel>().ToList())
            {
                // Nodes are marked obsolete before removal, so handlers reacting to the removal
                // can tell the node is being discarded.
                diagramBaseNodeViewModel.IsObsolete = true;
                RemoveNode(diagramBaseNodeViewModel);

                if (cleanUpElements)
                {
                    if (diagramBaseNodeViewModel is ICleanup)
                    {
                        ((ICleanup)diagramBaseNodeViewModel).Cleanup(onlyUnregister: false);
                    }
                }
            }
            CommitTransaction("RemoveAllDiagramElements");
        }
    }
}
