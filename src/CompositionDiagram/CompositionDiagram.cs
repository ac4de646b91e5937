using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Commands;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Tool;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.UndoRedo;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Model;
using Northwoods.GoXam.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// Code behind for the usercontrol which represents a composition diagram.
    /// </summary>
    internal partial class CompositionDiagram : UserControl, ICleanup, IDiagram
    {
        #region Member

        /// <summary>
        /// The commands of the diagram.
        /// </summary>
        private readonly List<AbstractCleanableCommand> commands = null;

        /// <summary>
        /// Manages the print preview.
        /// </summary>
        private PreviewingPrintManager previewingPrintManager = null;

        /// <summary>
        /// The window.
        /// </summary>
        private IWindow window = null;

        /// <summary>
        /// Trackbar edit item for the zoom preview.
        /// </summary>
        private readonly BarEditItem zoomTrackBarEditItem;

        /// <summary>
        /// Member for ActionMode property.
        /// </summary>
        private ActionMode actionMode;

        /// <summary>
        /// Member for AlignBottomsCommand property.
        /// </summary>
        private AlignBottomsCommand alignBottomsCommand;

        /// <summary>
        /// Member for AlignLeftsCommand property.
        /// </summary>
        private AlignLeftsCommand alignLeftsCommand;

        /// <summary>
        /// Member for AlignRightsCommand property.
        /// </summary>
        private AlignRightsCommand alignRightsCommand;

        /// <summary>
        /// Member for AlignTopsCommand property.
        /// </summary>
        private AlignTopsCommand alignTopsCommand;

        /// <summary>
        /// Member for ApplyStyleCommand property.
        /// </summary>
        private ApplyStyleCommand applyStyleCommand;

        /// <summary>
        /// Member for AutoHeightCommand property.
        /// </summary>
        private AutoHeightCommand autoHeightCommand;

        /// <summary>
        /// Member for AutoLayoutCommand property.
        /// </summary>
        private AutoLayoutCommand autoLayoutCommand;

        /// <summary>
        /// Member for AutoSizeCommand property.
        /// </summary>
        private AutoSizeCommand autoSizeCommand;

        /// <summary>
        /// Member for AutoWidthCommand property.
        /// </summary>
        private AutoWidthCommand autoWidthCommand;

        /// <summary>
        /// Member for BringForwardCommand property.
        /// </summary>
        private BringForwardCommand bringForwardCommand;

        /// <summary>
        /// Member for BringToTopCommand property.
        /// </summary>
        private BringToTopCommand bringToTopCommand;

        /// <summary>
        /// Member for ClearSelectionCommand property.
        /// </summary>
        private ClearSelectionCommand clearSelectionCommand;

        /// <summary>
        /// Member for ConnectionAutoLayoutCommand property.
        /// </summary>
        private ConnectionAutoLayoutCommand connectionAutoLayoutCommand;

        /// <summary>
        /// Member for ConnectionModeBarCheckItem property.
        /// </summary>
        private BarCheckItem connectionModeBarCheckItem;

        /// <summary>
        /// Member for ConnectionModeCommand property.
        /// </summary>
        private ConnectionModeCommand connectionModeCommand;

        /// <summary>
        /// Member for ConnectPortsWizardCommand property.
        /// </summary>
        private ConnectPortsWizardCommand connectPortsWizardCommand;

        /// <summary>
        /// Member for CopyCommand property.
        /// </summary>
        private CopyCommand copyCommand;

        /// <summary>
        /// Member for CopyStyleCommand property.
        /// </summary>
        private CopyStyleCommand copyStyleCommand;

        /// <summary>
        /// Member for DeleteCommand property.
        /// </summary>
        private DeleteCommand deleteCommand;

        /// <summary>
        /// Member for FitToWindowCommand property.
        /// </summary>
        private FitToWindowCommand fitToWindowCommand;

        /// <summary>
        /// Member for GraphicalCompositionDiagram property.
        /// </summary>
        private IGraphicalCompositionDiagram graphicalCompositionDiagram;

        /// <summary>
        /// Member for HideSelectedElementsCommand property.
        /// </summary>
        private HideSelectedElementsCommand hideSelectedElementsCommand;

        /// <summary>
        /// Member for HorizontalSpaceLayoutCommand property.
        /// </summary>
        private HorizontalSpaceLayoutCommand horizontalSpaceLayoutCommand;

        /// <summary>
        /// Member for ImportDiagramXmlCommand property.
        /// </summary>
        private ImportDiagramXmlCommand importDiagramXmlCommand;

        /// <summary>
        /// Member for InPlacePrintPreviewBarCheckItem property.
        /// </summary>
        private BarCheckItem inPlacePrintPreviewBarCheckItem;

        /// <summary>
        /// Member for InPlacePrintPreviewCommand property.
        /// </summary>
        private InPlacePrintPreviewCommand inPlacePrintPreviewCommand;

        /// <summary>
        /// Member for InvertSelectionCommand property.
        /// </summary>
        private InvertSelectionCommand invertSelectionCommand;

        /// <summary>
        /// Member for IsCompletelyLoaded property.
        /// </summary>
        private bool isCompletelyLoaded = false;

        /// <summary>
        /// Member for LandscapePageFormatBarCheckItem property.
        /// </summary>
        private BarCheckItem landscapePageFormatBarCheckItem;

        /// <summary>
        /// Member for LandscapePageSetupCommand property.
        /// </summary>
        private LandscapePageSetupCommand landscapePageSetupCommand;

        /// <summary>
        /// Needed for the preview mouse handling.
        /// </summary>
        private IHighlightable lastHighligtedElement;

        /// <summary>
        /// Member for LinkTemplateLevel property.
        /// </summary>
        private LinkTemplateLevel linkTemplateLevel;

        /// <summary>
        /// Member for LoadingProgressBarSet property.
        /// </summary>
        private ProgressBarSet loadingProgressBarSet;

        /// <summary>
        /// The progress bar used when the diagram is reloaded after some changes.
        /// </summary>
        private ProgressBarSet reloadingProgressBarSet;

        /// <summary>
        /// Member for MakeSameHeightsCommand property.
        /// </summary>
        private MakeSameHeightsCommand makeSameHeightsCommand;

        /// <summary>
        /// Member for MakeSameSizeCommand property.
        /// </summary>
        private MakeSameSizeCommand makeSameSizeCommand;

        /// <summary>
        /// Member for MakeSameWidthsCommand property.
        /// </summary>
        private MakeSameWidthsCommand makeSameWidthsCommand;

        /// <summary>
        /// Member for PaperFormats property.
        /// </summary>
        private BarSubItem paperFormats;

        /// <summary>
        /// Member for PaperSizeDefinition property.
        /// </summary>
        private PaperSizeDefinition paperSizeDefinition;

        /// <summary>
        /// Member for PasteAsLinkCommand property.
        /// </summary>
        private PasteAsLinkCommand pasteAsLinkCommand;

        /// <summary>
        /// Member for PasteCommand property.
        /// </summary>
        private PasteCommand pasteCommand;

        /// <summary>
        /// Member for PortPrototypeByConnectorReorganizationLayouterCommand property.
        /// </summary>
        private PortPrototypeByConnectorReorganizationLayouterCommand portPrototypeByConnectorReorganizationLayouterCommand;

        /// <summary>
        /// Member for PortPrototypeByNameReorganizationLayouterCommand property.
        /// </summary>
        private PortPrototypeByNameReorganizationLayouterCommand portPrototypeByNameReorganizationLayouterCommand;

        /// <summary>
        /// Member for PortPrototypeByTypeReorganizationLayouterCommand property.
        /// </summary>
        private PortPrototypeByTypeReorganizationLayouterCommand portPrototypeByTypeReorganizationLayouterCommand;

        /// <summary>
        /// Member for PortPrototypeDistanceRearrangementLayouterCommand property.
        /// </summary>
        private PortPrototypeDistanceRearrangementLayouterCommand portPrototypeDistanceRearrangementLayouterCommand;

        /// <summary>
        /// Member for PortraitPageFormatBarCheckItem property.
        /// </summary>
        private BarCheckItem portraitPageFormatBarCheckItem;

        /// <summary>
        /// Member for PortraitPageSetupCommand property.
        /// </summary>
        private PortraitPageSetupCommand portraitPageSetupCommand;

        /// <summary>
        /// Member for PrintCommand property.
        /// </summary>
        private PrintCommand printCommand;

        /// <summary>
        /// Member for PrintPreviewCommand property.
        /// </summary>
        private PrintPreviewCommand printPreviewCommand;

        /// <summary>
        /// Member for SaveAsPngCommand property.
        /// </summary>
        private SaveAsPngCommand saveAsPngCommand;

        /// <summary>
        /// Member for SaveAsXmlCommand property.
        /// </summary>
        private SaveAsXmlCommand saveAsXmlCommand;

        /// <summary>
        /// Member for SaveAsXpsCommand property.
        /// </summary>
        private SaveAsXpsCommand saveAsXpsCommand;

        /// <summary>
        /// Member for SelectAllCommand property.
        /// </summary>
        private SelectAllCommand selectAllCommand;

        /// <summary>
        /// Select by element type
        /// </summary>
        private SelectByTypeCommand selectByTypeCommand;

        /// <summary>
        /// Member for SendBackCommand property.
        /// </summary>
        private SendBackCommand sendBackCommand;

        /// <summary>
        /// Member for SendToBottomCommand property.
        /// </summary>
        private SendToBottomCommand sendToBottomCommand;

        /// <summary>
        /// Cache for best performance when the user moves the mouse arond.
        /// </summary>
        private bool showComponentIconsPreferencesCache;

        /// <summary>
        /// Member for ShowDiagramSearchBarCheckItem property.
        /// </summary>
        private BarCheckItem showDiagramSearchBarCheckItem;

        /// <summary>
        /// Member for ShowDiagramToolbarCommand property.
        /// </summary>
        private ShowDiagramToolbarCommand showDiagramToolbarCommand;

        /// <summary>
        /// Member for ShowFilterDialogCommand property.
        /// </summary>
        private ShowFilterDialogCommand showFilterDialogCommand;

        /// <summary>
        /// Member for ShowGridCheckBarCheckItem property.
        /// </summary>
        private BarCheckItem showGridCheckBarCheckItem;

        /// <summary>
        /// Member for ShowGridCommand property.
        /// </summary>
        private ShowGridCommand showGridCommand;

        /// <summary>
        /// Member for ShowHideAllAuxiliaryElementsCommand property.
        /// </summary>
        private ShowHideAllAuxiliaryElementsCommand showHideAllAuxiliaryElementsCommand;

        /// <summary>
        /// Member for ShowHideAllConnectionsCommand property.
        /// </summary>
        private ShowHideAllConnectionsCommand showHideAllConnectionsCommand;

        /// <summary>
        /// Member for ShowHideAllDelegationPortPrototypesCommand property.
        /// </summary>
        private ShowHideAllDelegationPortPrototypesCommand showHideAllDelegationPortPrototypesCommand;

        /// <summary>
        /// Member for ShowHideAllElementsCommand property.
        /// </summary>
        private ShowHideAllElementsCommand showHideAllElementsCommand;

        /// <summary>
        /// Member for ShowHideAllSwComponentPrototypesCommand property.
        /// </summary>
        private ShowHideAllSwComponentPrototypesCommand showHideAllSwComponentPrototypesCommand;

        /// <summary>
        /// Member for ShowParentDiagramsCommand property.
        /// </summary>
        private ShowParentDiagramsCommand showParentDiagramsCommand;

        /// <summary>
        /// Member for ShowsCurrentlyTemporarilyDigramElements property.
        /// </summary>
        private bool showsCurrentlyTemporarilyDigramElements = false;

        /// <summary>
        /// Cache for best performance when the user moves the mouse arond.
        /// </summary>
        private bool showWatermarksPreferencesCache;

        /// <summary>
        /// Member for SnapToGridBarCheckItem property.
        /// </summary>
        private BarCheckItem snapToGridBarCheckItem;

        /// <summary>
        /// Member for SnapToGridCommand property.
        /// </summary>
        private SnapToGridCommand snapToGridCommand;

        /// <summary>
        /// Member for ValidateCommand property.
        /// </summary>
        private ValidateCommand validateCommand;

        /// <summary>
        /// Member for ValidateSelectionCommand property.
        /// </summary>
        private ValidateSelectionCommand validateSelectionCommand;

        /// <summary>
        /// Member for VerticalSpaceLayoutCommand property.
        /// </summary>
        private VerticalSpaceLayoutCommand verticalSpaceLayoutCommand;

        /// <summary>
        /// Member for ZoomLevelConfigurationCommand property.
        /// </summary>
        private ZoomLevelConfigurationCommand zoomLevelConfigurationCommand;

        /// <summary>
        /// Member for ZoomTo100PercentCommand property.
        /// </summary>
        private ZoomTo100PercentCommand zoomTo100PercentCommand;

        /// <summary>
        /// Member for ZoomToSelectionCommand property.
        /// </summary>
        private ZoomToSelectionCommand zoomToSelectionCommand;

        /// <summary>
        /// Member for the AlwaysSupportedCommands.
        /// </summary>
        private AlwaysSupportedCommand alwaysSupportedCommand;

        private readonly List<ManualResetEventSlim> layoutCompletedManualResetEventSlimList = new List<ManualResetEventSlim>();
        private readonly List<ManualResetEventSlim> initialLayoutCompletedManualResetEventSlimList = new List<ManualResetEventSlim>();

        #endregion Member

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="CompositionDiagram"/>.
        /// </summary>
        /// <param name="graphicalCompositionDiagram">The IGraphicalCompositionDiagram this editor is used for.</param>
        /// <param name="contextObject">Classifier for the diagram.</param>
        /// <param name="window">
        /// The <see cref="IWindow"/> the diagram will be shown in. It is needed to set the caption and to add commands. Can be null.
        /// </param>
        public CompositionDiagram(IGraphicalCompositionDiagram graphicalCompositionDiagram, IBaseElement contextObject, IWindow window)
        {
            this.InitializeComponent();
            this.window = window;

            // First throws InvalidOperationException if no paper size definition is marked as
            // default, so at least one default entry is required.
            this.paperSizeDefinition = PaperSizeDefinitions.PaperSizeDefinitionList.First(x => x.IsDefault);
            // Undo in the view and in the model (below) is switched off. Undo and redo reach this
            // diagram through PrepareForUndoRedo and ReloadDiagram, which rebuild it from the
            // stored XML.
            this.compositionDiagramView.AllowUndo = false;
            this.commands = new List<AbstractCleanableCommand>();
            this.graphicalCompositionDiagram = graphicalCompositionDiagram;
            this.previewingPrintManager = new PreviewingPrintManager();
            this.compositionDiagramView.ToolTip = new ToolTip();
            this.compositionDiagramView.PartManager = new CompositionDiagramPartManager();
            this.compositionDiagramView.LayoutManager = new LayoutManager();
            // Tools that get this diagram passed in can reach the diagram's own state, while the
            // others work only on the view.
            this.compositionDiagramView.LinkingTool = new CompositionDiagramLinkingTool(this);
            this.compositionDiagramView.RelinkingTool = new CompositionDiagramRelinkingTool();
            this.compositionDiagramView.DraggingTool = new CompositionDiagramDraggingTool(this);
            this.compositionDiagramView.PanningTool = new CompositionDiagramPanningTool();
            this.compositionDiagramView.ClickSelectingTool = new CompositionDiagramClickSelectingTool();
            this.compositionDiagramView.DragSelectingTool = new CompositionDiagramDragSelectingTool();
            this.compositionDiagramView.TextEditingTool = new CompositionDiagramTextEditingTool(this);
            this.compositionDiagramView.LinkReshapingTool = new CompositionDiagramLinkReshapingTool(this);
            this.compositionDiagramView.ResizingTool = new CompositionDiagramResizingTool(this);

            this.zoomTrackBarEditItem = DiagramManagerPart.GetZoomTrackBarEditItem();
            // Both preferences are read once here, and later changes to the settings are not seen
            // by this instance.
            this.showComponentIconsPreferencesCache = Settings.Default.ShowComponentIcons;
            this.showWatermarksPreferencesCache = Settings.Default.ShowWatermarks;
            // Any exception from the printing check is treated as printing not being supported. If
            // the check returns false, AllowPrint keeps the view's own default.
            try
            {
                if (PrintManager.SystemSupportsPrinting())
                {
                    this.compositionDiagramView.AllowPrint = true;
                }
            }
            catch (Exception)
            {
                this.compositionDiagramView.AllowPrint = false;
            }

            // The model must exist before it is read below. If it is not a
            // CompositionDiagramModel, the cast gives null and the key, group and undo settings
            // are skipped.
            InitializeModel(this.graphicalCompositionDiagram, contextObject);
            CompositionDiagramModel model = this.compositionDiagramView.Model as CompositionDiagramModel;
            if (model != null)
            {
                this.compositionDiagramView.Model.Modifiable = true;
                // The model resolves node keys, group flags and group membership by these property
                // names on the node data, so renaming SdId, IsSubGraph or SubGraphKey on the view
                // models breaks node lookup and grouping without a compile error.
                model.NodeKeyPath = "SdId";
                model.NodeIsGroupPath = "IsSubGraph";
                model.GroupNodePath = "SubGraphKey";

                model.HasUndoManager = false;
            }

            // Events are registered only after model and tools are set, and commands are created
            // after the print manager is bound to the view. Move mode is activated last, when
            // everything it may touch exists.
            RegisterEvents();
            this.diagramToolbar.CompositionDiagram = this;
            this.previewingPrintManager.Init(this.compositionDiagramView);

            CreateCommands();

            ActivateMoveActionMode();
        }
        #endregion Constructors

        #region Eventhandling

        /// <summary>
        /// Called when the LayoutCompleted event is raised.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">The <see cref="DiagramEventArgs"/> instance containing the event data.</param>
        private void CompositionDiagramViewLayoutCompleted(object sender, DiagramEventArgs e)
        {
            // Every registered event is set on every completed layout and none is reset or removed
            // here. A handle returned by ReloadDiagram therefore stays signaled from the first
            // layout after it was registered until Cleanup.
            foreach (ManualResetEventSlim manualResetEventSlim in this.layoutCompletedManualResetEventSlimList)
            {
                manualResetEventSlim.Set();
            }
        }
        #endregion Eventhandling

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether a zoom trackbar visible.
        /// </summary>
        /// <value><c>true</c> if a zoom trackbar visible; otherwise, <c>false</c>.</value>
        public bool ZoomTrackBarVisible
        {
            get
            {
                return this.zoomTrackBarEditItem.IsVisible;
            }

            set
            {
                this.zoomTrackBarEditItem.IsVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the ActionMode.
        /// </summary>
        /// <value>The actual ActionMode.</value>
        public ActionMode ActionMode
        {
            get
            {
                return this.actionMode;
            }

            set
            {
                this.actionMode = value;
            }
        }

        /// <summary>
        /// Gets the asynchronous software architecture message.
        /// </summary>
        /// <value>The asynchronous software architecture message.</value>
        protected AsyncSoftwareArchitectureUserControl AsyncSoftwareArchitectureMessage
        {
            get { return this.asyncSoftwareArchitectureMessage; }
        }

        /// <summary>
        /// Gets a value indicating whether the CompositionDiagram is active regarding to asynchronous loading.
        /// </summary>
        public bool IsActive
        {
            // The diagram counts as active only while the asynchronous loading message is hidden.
            get { return !this.AsyncSoftwareArchitectureMessage.IsVisible; }
        }

        /// <summary>
        /// Gets the role of the composion diagram.
        /// </summary>
        public virtual CompositionDiagramRole CompositionDiagramRole
        {
            get
            {
                return CompositionDiagramRole.CompositionDiagram;
            }
        }

        /// <summary>
        /// Gets the diagram kind.
        /// </summary>
        public virtual DiagramKind DiagramKind
        {
            get
            {
                return DiagramKind.CompositionDiagram;
            }
        }

        /// <summary>
        /// Gets the diagram tooltip.
        /// </summary>
        /// <value>Diagram tooltip; otherwise <c>null</c>.</value>
        public ToolTip DiagramTooltip
        {
            get { return this.compositionDiagramView.ToolTip as ToolTip; }
        }

        /// <summary>
        /// Gets the diagram view of the User interface.
        /// </summary>
        /// <value>The diagram view.</value>
        public Diagram DiagramView
        {
            get
            {
                return this.compositionDiagramView;
            }
        }

        /// <summary>
        /// Returns the corresponding diagram view as <see cref="PortSupportingDiagram"/>.
        /// </summary>
        /// <value>The port supporting diagram view.</value>
        public PortSupportingDiagram PortSupportingDiagramView
        {
            get
            {
                // This cast throws InvalidCastException if the view is not a
                // PortSupportingDiagram.
                return (PortSupportingDiagram)this.DiagramView;
            }
        }

        /// <summary>
        /// Gets the Model for AbstractDiagramModel.
        /// </summary>
        public IAbstractDiagramModel Model
        {
            get
            {
                // These casts throw if the view's model is of another type, and after a full
                // Cleanup the view itself is null.
                return (IAbstractDiagramModel)this.compositionDiagramView.Model;
            }
        }

        /// <summary>
        /// Gets the CompositionDiagramModel.
        /// </summary>
        internal CompositionDiagramModel CompositionDiagramModel
        {
            get
            {
                return (CompositionDiagramModel)this.compositionDiagramView.Model;
            }
        }

        /// <summary>
        /// Gets the graphical composition diagram.
        /// </summary>
        /// <value>
        /// The graphical composition diagram.
        /// </value>
        public IGraphicalCompositionDiagram GraphicalCompositionDiagram
        {
            get { return this.graphicalCompositionDiagram; }
        }

        /// <summary>
        /// Gets the SnapToGridBarCheckItem.
        /// </summary>
        public BarCheckItem SnapToGridBarCheckItem
        {
            get
            {
                return this.snapToGridBarCheckItem;
            }
        }

        /// <summary>
        /// Gets the ShowGridCheckBarCheckItem.
        /// </summary>
        public BarCheckItem ShowGridCheckBarCheckItem
        {
            get
            {
                return this.showGridCheckBarCheckItem;
            }
        }

        /// <summary>
        /// Gets the PageWidth.
        /// </summary>
        public double PageWidth
        {
            get
            {
                // 96 is the number of WPF device-independent units per inch, so the paper width is
                // taken as inches. For example, a width of 8.5 gives 816 units.
                return 96 * this.paperSizeDefinition.Width;
            }
        }
        /// <summary>
        /// Gets the PageHeight.
        /// </summary>
        public double PageHeight
        {
            // Same conversion as PageWidth. A height of 11 gives 1056 units.
            get { return 96 * this.paperSizeDefinition.Height; }
        }

        /// <summary>
        /// Gets the InPlacePrintPreviewBarCheckItem.
        /// </summary>
        public BarCheckItem InPlacePrintPreviewBarCheckItem
        {
            get { return this.inPlacePrintPreviewBarCheckItem; }
        }

        /// <summary>
        /// Gets the window.
        /// </summary>
        public IWindow Window
        {
            get { return this.window; }
        }

        /// <summary>
        /// Gets the PreviewingPrintManager.
        /// </summary>
        public PreviewingPrintManager PreviewingPrintManager
        {
            get { return this.previewingPrintManager; }
        }

        /// <summary>
        /// Gets the ConnectionModeBarCheckItem.
        /// </summary>
        public BarCheckItem ConnectionModeBarCheckItem
        {
            get { return this.connectionModeBarCheckItem; }
        }

        /// <summary>
        /// Gets the LoadingProgressBarSet.
        /// </summary>
        public ProgressBarSet LoadingProgressBarSet
        {
            get { return this.loadingProgressBarSet; }
        }

        /// <summary>
        /// Gets or sets the PaperSizeDefinition.
        /// </summary>
        public PaperSizeDefinition PaperSizeDefinition
        {
            get
            {
                return this.paperSizeDefinition;
            }

            set
            {
                this.paperSizeDefinition = value;
            }
        }

        /// <summary>
        /// Gets the LandscapePageFormatBarCheckItem.
        /// </summary>
        public BarCheckItem LandscapePageFormatBarCheckItem
        {
            get { return this.landscapePageFormatBarCheckItem; }
        }

        /// <summary>
        /// Gets the PortraitPageFormatBarCheckItem.
        /// </summary>
        public BarCheckItem PortraitPageFormatBarCheckItem
        {
            get { return this.portraitPageFormatBarCheckItem; }
        }

        #endregion Properties

        #region Implemented Interface Methods

        /// <summary>
        /// Cleanup memory
        /// </summary>
        /// <param name="onlyUnregister">default false, if true, only unregister events is called</param>
        public void Cleanup(bool onlyUnregister = false)
        {
            // The model and view clean-up above the branch runs in both modes, with the
            // onlyUnregister flag passed on so they can limit themselves to unhooking too.
            if (this.compositionDiagramView.Model is ICleanup)
            {
                ((ICleanup)this.compositionDiagramView.Model).Cleanup(onlyUnregister);
            }

            this.compositionDiagramView.Cleanup(onlyUnregister);

            // With onlyUnregister the model, view, commands and tools are kept and only events are
            // unhooked. This is the mode PrepareForUndoRedo uses, so the same instance can be
            // rebuilt by ReloadDiagram afterwards.
            if (onlyUnregister)
            {
                UnregisterEvents();
                return;
            }

            // The loading progress bar is closed before its reference is dropped further down.
            // Otherwise it could no longer be closed.
            ProgressDialogManager.CloseProgressBar(this.LoadingProgressBarSet);

            // Events are unhooked before commands are removed and cleaned, so no handler runs
            // against a command that is already torn down.
            UnregisterEvents();
            RemoveCommands();
            CleanUpCommands();

            this.lastHighligtedElement = null;
            this.compositionDiagramView.PartsModel = null;
            this.compositionDiagramView.Model = null;
            // From here on IsActive throws, because it reads the message control that has just
            // been dropped.
            this.asyncSoftwareArchitectureMessage = null;
            this.compositionDiagramView.PartManager = null;
            this.compositionDiagramView.LayoutManager = null;
            this.compositionDiagramView.LinkingTool = null;
            this.compositionDiagramView.RelinkingTool = null;
            this.compositionDiagramView.DraggingTool = null;
            this.compositionDiagramView.PanningTool = null;
            this.compositionDiagramView.ClickSelectingTool = null;

            // After this line every member that reaches the view throws, so a full Cleanup is
            // final. A second call fails at the first view access, and PrepareForUndoRedo must use
            // Cleanup(true) to keep the instance usable for ReloadDiagram.
            this.compositionDiagramView = null;
            this.graphicalCompositionDiagram = null;
            this.loadingProgressBarSet = null;
            this.previewingPrintManager = null;
            this.window = null;
            this.GridPattern = null;

            // Disposing these also invalidates every WaitHandle returned by ReloadDiagram. A
            // caller still waiting on one must be finished before the full Cleanup runs.
            foreach (ManualResetEventSlim manualResetEventSlim in this.layoutCompletedManualResetEventSlimList)
            {
                manualResetEventSlim.Dispose();
            }

            foreach (ManualResetEventSlim manualResetEventSlim in this.initialLayoutCompletedManualResetEventSlimList)
            {
                manualResetEventSlim.Dispose();
            }

            // Clearing the lists after disposal keeps the LayoutCompleted handler from calling Set
            // on a disposed event.
            this.layoutCompletedManualResetEventSlimList.Clear();
            this.initialLayoutCompletedManualResetEventSlimList.Clear();
        }

        /// <summary>
        /// Gets a value indicating whether an internal transaction is active.
        /// </summary>
        /// <remarks>
        /// This indicator does not cover the transactions that fire when the SD UI is used.
        /// The goal is to have a mechanism to prevent the firing of undo redo relevant events while a layout is being applied to the diagram.
        /// </remarks>
        public bool IsInInternalTransaction
        {
            get
            {
                // This reflects view transactions such as the one around ReloadDiagram, and not
                // the user transactions opened in SaveDiagram.
                return this.compositionDiagramView.IsInTransaction;
            }
        }

        /// <summary>
        /// Saves the diagram.
        /// </summary>
        public void SaveDiagram()
        {
            // Saving is kept out of undo tracking so that writing the XML back to the domain
            // object does not create an undo step of its own.
            using (UndoRedoManager.IgnoreUndoRedoTracking())
            using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName(nameof(SaveDiagram)), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.SaveDiagramTransaction, this), UserTransactionType.Layout, false, false))
            {
                CompositionDiagramModel model = this.compositionDiagramView.Model as CompositionDiagramModel;
                // Nothing is written unless the model reports changes, and the flag is cleared at
                // the end, so calling this twice in a row saves only once.
                if (model != null && model.Modified)
                {
                    foreach (DiagramNoteViewModel swComponentPrototypeViewModel in model.NodesSource.OfType<DiagramNoteViewModel>())
                    {
                        swComponentPrototypeViewModel.Update(false);
                    }

                    // Points will be saved to model.
                    foreach (Link dataLink in this.compositionDiagramView.Links)
                    {
                        SwConnectorViewModel line = dataLink.Data as SwConnectorViewModel;
                        if (line != null)
                        {
                            // Do not use reference. List can be changed later on.
                            line.Points = new List<Point>(dataLink.Route.Points);
                        }
                    }

                    XmlDocument xmlDoc = new XmlDocument();
                    // The saved root is named CompositionDiagram, with nodes as Element and links
                    // as Connection. ReloadDiagram reads the same shape back through
                    // LoadFromXElement.
                    XElement xml = model.Save<DiagramBaseNodeViewModel, SwConnectorViewModel>("CompositionDiagram", "Element", "Connection");
                    xml.Add(new XAttribute("Version", ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersionString));
                    // The role is written so the stored XML records which kind of composition
                    // diagram produced it. Subclasses change it by overriding
                    // CompositionDiagramRole.
                    xml.Add(new XAttribute("Role", this.CompositionDiagramRole.ToString()));

                    // The XElement is turned into an XmlDocument by going through its string form,
                    // because the domain property stores an XmlDocument.
                    xmlDoc.LoadXml(xml.ToString());

                    this.GraphicalCompositionDiagram.DiagramXmlDocument.Set(xmlDoc);
                    this.GraphicalCompositionDiagram.SnapToGrid.Set(model.SnapToGrid);
                    this.GraphicalCompositionDiagram.ShowGrid.Set(model.ShowGrid);
                    // Grid and page sizes are narrowed from double to float for storage, so very
                    // fine fractional values may not survive a save and reload unchanged.
                    this.GraphicalCompositionDiagram.GridSize.Set((float)model.GridSize);
                    // The page size written here comes from the current paper size definition, not
                    // from the model.
                    this.GraphicalCompositionDiagram.PageHeight.Set((float)this.PageHeight);
                    this.GraphicalCompositionDiagram.PageWidth.Set((float)this.PageWidth);

                    model.Modified = false;
                }
            }
        }

        /// <summary>
        /// Cleans up temporarily sibling digram elements and resets global selection of tool.
        /// </summary>
        public void CloseEditorInstances()
        {
            // Temporary elements are removed before the tool is reset, so the reset does not act
            // on elements that are about to disappear.
            this.RemoveTemporarilyDigramElements();
            this.ResetTool();
        }

        /// <summary>
        /// Prepares for undo redo.
        /// </summary>
        public void PrepareForUndoRedo()
        {
            // Commands are paused before events are unhooked, so no command reacts while undo or
            // redo replaces the stored diagram.
            this.PauseCommands();
            this.Cleanup(true);
        }

        /// <summary>
        /// Reloads the diagram.
        /// </summary>
        /// <param name="undoRedoStep">Undo redo step.</param>
        /// <param name="transactionDisplayText">Transaction display text.</param>
        /// <returns>A wait handle that will signal after an eventual layout operation has finished.</returns>
        public virtual WaitHandle ReloadDiagram(UndoRedoStep undoRedoStep, string transactionDisplayText)
        {
            // The reload runs inside one view transaction, so IsInInternalTransaction reports true
            // until the commit at the end.
            this.compositionDiagramView.StartTransaction("Reload");

            // The wait handle is registered before the transaction work starts, so the layout that
            // the reload triggers is the one that signals it.
            ManualResetEventSlim layoutManualResetEventSlim = RegisterNewLayoutWaitHandler();

            // An open reload progress bar is reused, so repeated reloads report into the same bar
            // rather than opening another.
            if (this.reloadingProgressBarSet == null)
            {
                this.reloadingProgressBarSet = ProgressDialogManager.OpenProgressBar(ProgressBarSettings.Create(transactionDisplayText, 0, 100, 1, false, true));
                ProgressDialogManager.ReportProgress(this.reloadingProgressBarSet, string.Format(Resource.ReloadingDiagramElementsTransaction, this.DiagramName));
            }

            // Selection is cleared first because all diagram elements are removed and recreated
            // below.
            this.compositionDiagramView.SelectedParts.Clear();
            this.compositionDiagramView.SelectedPorts.Clear();
            this.PauseCommands();
            // Snap to grid is off while elements are restored so stored positions are taken
            // exactly as saved. It is switched back on only after loading and reorganisation.
            this.Model.ActivateSnapToGrid = false;
            // The diagram is marked as not completely loaded while its elements are rebuilt.
            this.isCompletelyLoaded = false;

            this.CompositionDiagramModel.RemoveAllDiagramElements(true);

            // to avoid not-updated routes
            this.DiagramView.LayoutCompleted += this.UpdateRoutes;
            // Route changes are kept from being written back into the link data while the diagram
            // is rebuilt, so the points loaded from XML are not overwritten by intermediate
            // routes.
            this.DiagramView.PartManager.UpdatesRouteDataPoints = false;

            CompositionDiagramModel model = this.compositionDiagramView.Model as CompositionDiagramModel;
            if (model != null)
            {
                // Without stored XML the model stays empty after the removal above, but the grid
                // settings and background colour are still applied.
                if (this.GraphicalCompositionDiagram.DiagramXmlDocument.Value != null)
                {
                    // InnerXml of the stored document includes its root element, which is parsed
                    // back into the same element shape that SaveDiagram produces.
                    model.LoadFromXElement(XElement.Parse(this.GraphicalCompositionDiagram.DiagramXmlDocument.Value.InnerXml));
                }

                model.SnapToGrid = this.GraphicalCompositionDiagram.SnapToGrid.Value;
                model.ShowGrid = this.GraphicalCompositionDiagram.ShowGrid.Value;
                model.GridSize = this.GraphicalCompositionDiagram.GridSize.Value;
                // An absent or unparsable hex value leaves the current background brush unchanged
                // and raises no error.
                if (this.GraphicalCompositionDiagram.BackgroundColor.Value != null && ColorExtensionMethods.CanParseFromHex(this.GraphicalCompositionDiagram.BackgroundColor.Value))
                {
                    model.BackgroundColor = new SolidColorBrush(ColorExtensionMethods.FromHex(this.GraphicalCompositionDiagram.BackgroundColor.Value));
                }

                // Notes are updated with true when loading and with false in SaveDiagram, so the
                // two calls handle the two directions between note and model.
                foreach (DiagramNoteViewModel swComponentPrototypeViewModel in this.Model.NodesSource.OfType<DiagramNoteViewModel>())
                {
                    swComponentPrototypeViewModel.Update(true);
                }
            }

            // These run after the model is fully loaded because they work on the restored
            // elements, ports and connections.
            ReorganizeBoundaries();
            UpdatePortPrototypeConnectedInformation();
            UpdateCompatibilityInformation();

            this.Model.ActivateSnapToGrid = true;
            // The window is optional, so the caption is set only when one was passed to the
            // constructor.
            if (this.Window != null)
            {
                this.Window.Caption = this.graphicalCompositionDiagram.Name.Value;
            }
            RefreshWindowIcon();

            // Commands are resumed only after loading, caption and icon are done, so they never
            // act on a half-built diagram.
            ResumeCommands();

            TriggerRefresh();

            this.UpdateRoutes();

            this.compositionDiagramView.CommitTransaction("Reload");
            // The caller gets the handle and not the event, and the event stays in the list until
            // Cleanup disposes it.
            return layoutManualResetEventSlim.WaitHandle;
        }

        public string DiagramName
        {
            get
            {
                // The null check covers only a cleaned-up diagram. Name is still dereferenced
                // whenever the diagram is set.
                return this.graphicalCompositionDiagram?.Name.Value;
            }
        }
        #endregion Implemented Interface Methods
    }
}
