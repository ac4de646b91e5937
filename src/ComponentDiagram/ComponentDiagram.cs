/*
 * Hosts a WPF component diagram that puts a software component type on a Northwoods GoXam diagram
 * view, together with its bar items, commands, paging and print support. The constructor installs
 * custom tools and a ComponentDiagramModel, registers events and creates commands. ReloadDiagram
 * rebuilds the diagram from the stored graphical diagram, and SaveDiagram writes the model back to
 * it as XML. PrepareForUndoRedo pauses commands and unregisters events, and ReloadDiagram resumes
 * the commands. Cleanup(false) goes further: it detaches the model, tools and references, so the
 * instance cannot be used afterwards. The two autolayout methods share one layouter path and
 * differ only in whether they open user and undo/redo transactions.
 */
using DevExpress.Xpf.Bars;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Commands;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Layout;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Tool;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.Progress;
using torneTec.SystemDesk.Core.UndoRedo;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.Diagrams;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using Color = System.Windows.Media.Color;
using Cursor = System.Windows.Input.Cursor;
using Line = System.Windows.Shapes.Line;
using Point = System.Windows.Point;
using Northwoods.GoXam;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram
{
    internal partial class ComponentDiagram : UserControl, ICleanup, IDiagram
    {
        #region whole diagram
        /// <summary>
        /// Commands owned by this diagram. They are paused during reload and undo/redo preparation,
        /// and removed and cleaned up by a full Cleanup.
        /// </summary>
        private readonly List<AbstractCleanableCommand> commands;
        /// <summary>
        /// Set up against the diagram view in the constructor. Cleanup(false) sets it to null, so
        /// PreviewingPrintManager returns null after that.
        /// </summary>
        private PreviewingPrintManager previewingPrintManager;
        private IWindow window;
        // fields for nodes of the bar manager
        #region fields for nodes of the bar managers
        private readonly BarEditItem zoomTrackBarEditItem;
        #endregion

        // fields for commands
        #region fields for commands
        private AlignBottomsCommand alignBottomsCommand;
        private AlignLeftsCommand alignLeftsCommand;
        private AlignRightsCommand alignRightsCommand;
        private AlignTopsCommand alignTopsCommand;
        private ApplyStyleCommand applyStyleCommand;
        private AutoLayoutCommand autoLayoutCommand;
        private bool autoLayoutDiagram;
        private BringForwardCommand bringForwardCommand;
        private BringToTopCommand bringToTopCommand;
        private ClearSelectionCommand clearSelectionCommand;
        private CopyCommand copyCommand;
        private CopyStyleCommand copyStyleCommand;
        private DeleteCommand deleteCommand;
        private FitToSizeCommand fitToSizeCommand;
        private IGraphicalComponentDiagram graphicalComponentDiagram;
        private HorizontalSpaceLayoutCommand horizontalSpaceLayoutCommand;
        private BarCheckItem inPlacePrintPreviewBarCheckItem;
        private InPlacePrintPreviewCommand inPlacePrintPreviewCommand;
        private bool isCompletelyLoaded;
        private BarCheckItem landscapePageFormatBarCheckItem;
        private LandscapePageSetupCommand landscapePageSetupCommand;
        private ProgressBarSet loadingProgressBarSet;
        private ProgressBarSet reloadingProgressBarSet;
        private MakeSameHeightsCommand makeSameHeightsCommand;
        private MakeSameSizeCommand makeSameSizeCommand;
        private MakeSameWidthsCommand makeSameWidthsCommand;
        private BarSubItem paperFormats;
        /// <summary>
        /// Current paper size; PageWidth, PageHeight and the inch properties all derive from it. It
        /// starts as the first definition flagged as default.
        /// </summary>
        private PaperSizeDefinition paperSizeDefinition;
        private PasteCommand pasteCommand;
        private BarCheckItem portraitPageFormatBarCheckItem;
        private PortraitPageSetupCommand portraitPageSetupCommand;
        private PrintCommand printCommand;
        private PrintPreviewCommand printPreviewCommand;
        private SaveAsPngCommand saveAsPngCommand;
        private SaveAsXpsCommand saveAsXpsCommand;
        private SelectAllCommand selectAllCommand;
        private SendBackCommand sendBackCommand;
        private SendToBottomCommand sendToBottomCommand;
        private BarCheckItem showGridBarCheckItem;
        private ShowGridCommand showGridCommand;
        private BarCheckItem snapToGridBarCheckItem;
        private SnapToGridCommand snapToGridCommand;
        private ISwComponentType swComponentType;
        private UnsupportedCommand unsupportedCommand;
        private ValidateCommand validateCommand;
        private ValidateSelectionCommand validateSelectionCommand;
        private VerticalSpaceLayoutCommand verticalSpaceLayoutCommand;
        private ZoomLevelConfigurationCommand zoomLevelConfigurationCommand;
        private ZoomTo100PercentCommand zoomTo100PercentCommand;
        private ZoomToSelectionCommand zoomToSelectionCommand;
        #endregion
        /// <summary>
        /// Handler lists kept by the diagram. ReloadDiagram adds a handler through
        /// RegisterNewLayoutCompletedEvent so it can signal the wait handle it returns.
        /// </summary>
        private readonly List<EventHandler<Northwoods.GoXam.DiagramEventArgs>> layoutCompletedEvents;
        private readonly List<EventHandler<Northwoods.GoXam.DiagramEventArgs>> initialLayoutCompletedEvents;
        private List<ManualResetEventSlim> manualResetEventSlimList;

        /// <summary>
        /// directlyVisible only makes the view visible right away; otherwise its visibility is left
        /// as set in markup. contextObject is passed straight to the model.
        /// </summary>
        public ComponentDiagram(IGraphicalComponentDiagram graphicalComponentDiagram, ISwComponentType swComponentType,
            IBaseElement contextObject, IWindow window, bool directlyVisible = false)
        {
            // InitializeComponent must run first, because every following line uses
            // componentDiagramView, which the markup creates.
            InitializeComponent();
            manualResetEventSlimList = new();
            layoutCompletedEvents = new();
            initialLayoutCompletedEvents = new();
            this.window = window;
            this.swComponentType = swComponentType;
            // Undo is disabled both on the view and on the model (HasUndoManager = false) so GoXam
            // keeps no undo history of its own; undo and redo here go through the UndoRedo and
            // transaction managers used elsewhere in this class.
            this.componentDiagramView.AllowUndo = false;
            commands = new();
            // First throws InvalidOperationException if no definition in PaperSizeDefinitionList
            // is flagged IsDefault, so the diagram cannot be built without one.
            paperSizeDefinition = PaperSizeDefinitions.PaperSizeDefinitionList.First(x => x.IsDefault);
            this.graphicalComponentDiagram = graphicalComponentDiagram;
            previewingPrintManager = new();
            this.componentDiagramView.LayoutManager = new Northwoods.GoXam.LayoutManager();
            // The dragging, text editing and resizing tools receive this diagram; the other tools
            // are created without it.
            this.componentDiagramView.DraggingTool = new ComponentDiagramDraggingTool(this);
            this.componentDiagramView.DragSelectingTool = new ComponentDiagramDragSelectingTool();
            this.componentDiagramView.ClickSelectingTool = new ComponentDiagramClickSelectingTool();
            this.componentDiagramView.PanningTool = new ComponentDiagramPanningTool();
            this.componentDiagramView.LinkingTool = new ComponentDiagramLinkingTool();
            this.componentDiagramView.RelinkingTool = new ComponentDiagramRelinkingTool();
            this.componentDiagramView.TextEditingTool = new ComponentDiagramTextEditingTool(this);
            this.componentDiagramView.ResizingTool = new ComponentDiagramResizingTool(this);
            // Fetches the zoom track bar item that ZoomTrackBarVisible later shows or hides.
            zoomTrackBarEditItem = DiagramManagerPart.GetZoomTrackBarEditItem();

            // AllowPrint stays at the view's default unless SystemSupportsPrinting returns true.
            // Any exception, including one thrown while listing printers, forces it to false.
            try
            {
                // Call a method that must raise System.Drawing.Printing.InvalidPrinterException if no printer is available.
                if (PrintManager.SystemSupportsPrinting())
                {
                    this.componentDiagramView.AllowPrint = true;
                }
            }
            catch (Exception)
            {
                // HACK: Even retrieving a single printer triggers exceptions on some systems
                //       (e.g. if a printer driver is broken or "rogue"). Do not allow printing
                //       and silently ignore the exception
                this.componentDiagramView.AllowPrint = false;
            }

            // create model for node and link templates
            var model = new ComponentDiagramModel(graphicalComponentDiagram, this.componentDiagramView, this, contextObject,
                UpdatePrintPreviewGrid)
            {
                NodeKeyPath = "SdId",
                Modifiable = true,
                HasUndoManager = false,
            };
            // The model keys nodes by their SdId property. NodeIsGroupPath and GroupNodePath let
            // nodes whose IsSubGraph is true act as groups, and other nodes name their group
            // through SubGraphKey.
            model.NodeKeyPath = "SdId";
            model.NodeIsGroupPath = "IsSubGraph";
            model.GroupNodePath = "SubGraphKey";
            model.HasUndoManager = false;

            // Assigning the model is what binds the view to the graphical diagram. Model and
            // ComponentDiagramModel cast this value, so they fail if another model type is set.
            this.componentDiagramView.Model = model;

            if (directlyVisible)
            {
                this.componentDiagramView.Visibility = Visibility.Visible;
            }

            // Events are registered before the print manager is initialised and before the
            // commands are created, so the commands find a fully wired view.
            RegisterEvents();
            this.previewingPrintManager.Init(this.componentDiagramView);

            CreateCommands();
        }

        /// <summary>
        /// Hard cast: it throws if the view's model does not implement IAbstractDiagramModel, and
        /// it returns null once Cleanup has cleared the model.
        /// </summary>
        public IAbstractDiagramModel Model => (IAbstractDiagramModel)componentDiagramView.Model;

        internal ComponentDiagramModel ComponentDiagramModel => (ComponentDiagramModel)Model;

        public bool ZoomTrackBarVisible
        {
            get => zoomTrackBarEditItem.IsVisible;
            set => zoomTrackBarEditItem.IsVisible = value;
        }

        public BarCheckItem SnapToGridBarCheckItem => snapToGridBarCheckItem;

        public BarCheckItem ShowGridBarCheckItem => showGridBarCheckItem;

        public ProgressBarSet LoadingProgressBarSet => loadingProgressBarSet;

        public PaperSizeDefinition PaperSizeDefinition
        {
            get => paperSizeDefinition;
            set => paperSizeDefinition = value;
        }

        /// <summary>
        /// Converts inches to WPF device-independent units at 96 per inch; for a definition 11
        /// inches high this gives 96 * 11 = 1056.
        /// </summary>
        public double PageHeight => 96 * paperSizeDefinition.Height;

        /// <summary>
        /// Same conversion for the width; a definition 8.5 inches wide gives 96 * 8.5 = 816 units.
        /// </summary>
        public double PageWidth => 96 * paperSizeDefinition.Width;

        public double PageWidthInInch => paperSizeDefinition.Width;

        public double PageHeightInInch => paperSizeDefinition.Height;

        public Northwoods.GoXam.Diagram DiagramView => componentDiagramView;

        public PortSupportingDiagram PortSupportingDiagramView => (PortSupportingDiagram)DiagramView;

        public IWindow Window => window;

        public PreviewingPrintManager PreviewingPrintManager => previewingPrintManager;

        public BarCheckItem LandscapePageFormatBarCheckItem => landscapePageFormatBarCheckItem;

        public BarCheckItem PortraitPageFormatBarCheckItem => portraitPageFormatBarCheckItem;

        /// <summary>
        /// With onlyUnregister = true, only the model cleanup (passed the same flag) and
        /// UnregisterEvents run, which leaves the view usable for a later reload. Otherwise event
        /// handlers and commands are also removed, and the view, tools, window and domain
        /// references are set to null.
        /// </summary>
        public void Cleanup(bool onlyUnregister = false)
        {
            if (componentDiagramView.Model is ICleanup cleanableModel)
            {
                cleanableModel.Cleanup(onlyUnregister);
            }

            if (onlyUnregister)
            {
                UnregisterEvents();
                return;
            }

            UnregisterEventHandlers();
            UnregisterEvents();

            RemoveCommands();
            CleanUpCommands();

            loadingProgressBarSet = null;

            // The parts model, model, part manager, layout manager and several tools are detached
            // before the view reference itself is dropped, so the view holds no links back to the
            // model or this diagram.
            componentDiagramView.PartsModel = null;
            componentDiagramView.Model = null;
            componentDiagramView.PartManager = null;
            componentDiagramView.LayoutManager = null;
            componentDiagramView.LinkingTool = null;
            componentDiagramView.RelinkingTool = null;
            componentDiagramView.DraggingTool = null;
            componentDiagramView.PanningTool = null;
            componentDiagramView.ClickSelectingTool = null;
            componentDiagramView = null;
            window = null;
            GridPattern = null;
            graphicalComponentDiagram = null;
            swComponentType = null;
            previewingPrintManager = null;
        }

        /// <summary>
        ///     Return whether the diagram is in a internal transaction. This internal transaction is needed for some commands to
        ///     execute otherwise the functionality won't work.
        /// </summary>
        public bool IsInInternalTransaction => componentDiagramView.IsInTransaction;

        public string DiagramName => swComponentType.ShortName.Value;

        /// <summary>
        /// Serialises the model inside a user transaction and stamps the result with the build
        /// version. It returns null when the view's model is not a ComponentDiagramModel. Unlike
        /// SaveDiagram, it stores nothing and ignores the Modified flag.
        /// </summary>
        public XElement GetDiagramXmlDocument()
        {
            using (UserTransactionManager.CreateTransaction(
                       UserTransactionManagerExtensions.GenerateTransactionName(nameof(GetDiagramXmlDocument)),
                       Properties.Resource.SaveDiagramTransaction, UserTransactionType.Normal))
            {
                if (componentDiagramView.Model is ComponentDiagramModel model)
                {
                    var xElement = model.Save<DiagramBaseNodeViewModel, SwConnectorViewModel>("ComponentDiagram",
                        "Element", "Connection");
                    xElement.Add(new XAttribute("Version",
                        ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersionString));
                    return xElement;
                }
            }

            return null;
        }

        /// <summary>
        /// First half of an undo/redo cycle: commands are paused and events are unregistered,
        /// without the full teardown. ReloadDiagram then rebuilds the content and resumes the
        /// commands.
        /// </summary>
        public void PrepareForUndoRedo()
        {
            PauseCommands();
            Cleanup(true);
        }

        /// <summary>
        /// Rebuilds the whole diagram inside a GoXam "Reload" transaction and returns a handle that
        /// the LayoutCompleted handler registered below sets. Callers can wait on it until that
        /// handler has run. Selection is cleared and commands are paused before the elements are
        /// removed, and commands are resumed only after the view is refreshed.
        /// </summary>
        public WaitHandle ReloadDiagram(UndoRedoStep undoRedoStep, string transactionDisplayText)
        {
            componentDiagramView.StartTransaction("Reload");

            var resetEvent = new AutoResetEvent(false);

            // just for progress bar during undo/redo
            if (reloadingProgressBarSet == null)
            {
                reloadingProgressBarSet = ProgressDialogManager.OpenProgressBar(
                    ProgressBarSettings.Create(transactionDisplayText, 0d, 100d, 1, false, true));
                ProgressDialogManager.ReportProgress(reloadingProgressBarSet,
                    string.Format(Properties.Resource.ReloadingDiagramElementsTransaction, DiagramName));
            }

            componentDiagramView.SelectedParts.Clear();
            componentDiagramView.SelectedPorts.Clear();
            PauseCommands();
            // Snap-to-grid stays off while elements are removed and reloaded. It is switched back
            // on only inside the ComponentDiagramModel branch, so it stays off if the model is of
            // another type.
            Model.ActivateSnapToGrid = false;
            isCompletelyLoaded = false;

            // All current elements are removed before InitializeDiagram translates the component
            // type into view models again.
            ComponentDiagramModel.RemoveAllDiagramElements(true);

            // Initialize diagram does the translation of the Swct to VM
            InitializeDiagram();

            if (componentDiagramView.Model is ComponentDiagramModel model)
            {
                // set settings //
                model.SnapToGrid = graphicalComponentDiagram.SnapToGrid.Value;
                model.ShowGrid = graphicalComponentDiagram.ShowGrid.Value;
                model.GridSize = graphicalComponentDiagram.GridSize.Value;

                //Add LayoutCompleted event for first time new load
                RegisterNewLayoutCompletedEvent(delegate(object o, Northwoods.GoXam.DiagramEventArgs args)
                {
                    resetEvent.Set();
                });

                // The background colour is applied only when the stored value is non-null and
                // parses as hex; otherwise the model keeps its current background.
                if (graphicalComponentDiagram.BackgroundColor.Value != null &&
                    graphicalComponentDiagram.BackgroundColor.Value.CanParseFromHex())
                {
                    var background = new SolidColorBrush(graphicalComponentDiagram.BackgroundColor.Value.FromHex());
                    model.BackgroundColor = background;
                }

                // Stored layout XML is reapplied only if the graphical diagram holds a document.
                // Its InnerXml is reparsed into an XElement for the model loader.
                if (graphicalComponentDiagram.DiagramXmlDocument.Value != null)
                {
                    var xElement = XElement.Parse(graphicalComponentDiagram.DiagramXmlDocument.Value.InnerXml);
                    model.LoadFromXElement(xElement);
                }

                // Notes are updated with true after a load, while SaveDiagram calls Update(false)
                // before serialising.
                foreach (var nodeViewModel in Model.NodesSource.OfType<DiagramNoteViewModel>())
                {
                    nodeViewModel.Update(true);
                }

                ReorganizeBoundaries();

                Model.ActivateSnapToGrid = true;
            }

            // The window caption is refreshed from the component type's short name, the same value
            // DiagramName returns.
            Window.Caption = swComponentType.ShortName.Value;

            ResumeCommands();
            TriggerRefresh();
            componentDiagramView.CommitTransaction("Reload");
            return resetEvent;
        }

        /// <summary>
        /// Yields null when the component type is no longer alive instead of reading its
        /// ComponentDiagram value.
        /// </summary>
        public IGraphicalDiagram GraphicalDiagram
            => !swComponentType.CheckIsAlive()
                ? null
                : swComponentType.ComponentDiagram.Value;

        public bool IsCompletelyLoaded => isCompletelyLoaded;

        /// <summary>
        /// Writes to the graphical diagram only when the model reports Modified. The XML, grid
        /// settings and page size in inches are copied over, and then Modified is cleared, so a
        /// second call with no edits in between does nothing.
        /// </summary>
        public void SaveDiagram()
        {
            // ALMOST only the DiagramElements are saved, therefore UndoRedo is not necessary. Only the Size and Position of the diagram is saved and undone. Luckily this is saved by the underlying and contained Diagram in the first place, that is why the whole command should not be undone.
            using (UndoRedoManager.IgnoreUndoRedoTracking())
            {
                using (UserTransactionManager.CreateTransaction(
                           UserTransactionManagerExtensions.GenerateTransactionName(nameof(SaveDiagram)),
                           GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                               Properties.Resource.SaveDiagramTransaction, this)))
                {
                    if (componentDiagramView.Model is ComponentDiagramModel model)
                    {
                        if (model.Modified)
                        {
                            foreach (var nodeViewModel in Model.NodesSource.OfType<DiagramNoteViewModel>())
                            {
                                nodeViewModel.Update(false);
                            }

                            // The XElement is written out as a string and loaded into an
                            // XmlDocument because DiagramXmlDocument holds an XmlDocument.
                            // ReloadDiagram reverses this by parsing its InnerXml.
                            var xDocument = new XmlDocument();
                            var xElement = model.Save<DiagramBaseNodeViewModel, SwConnectorViewModel>(
                                "ComponentDiagram", "Element", "Connection");
                            xElement.Add(new XAttribute("Version",
                                ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersionString));
                            xDocument.LoadXml(xElement.ToString());
                            graphicalComponentDiagram.DiagramXmlDocument.Set(xDocument);

                            graphicalComponentDiagram.SnapToGrid.Set(model.SnapToGrid);
                            graphicalComponentDiagram.ShowGrid.Set(model.ShowGrid);
                            graphicalComponentDiagram.GridSize.Set((float)model.GridSize);
                            // Page size is stored in inches, not in the 96-per-inch units that
                            // PageWidth and PageHeight return.
                            graphicalComponentDiagram.PageHeight.Set((float)PageHeightInInch);
                            graphicalComponentDiagram.PageWidth.Set((float)PageWidthInInch);

                            model.Modified = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shuts down the active tool by cancelling, deactivating and then stopping it, and finally
        /// clears CurrentTool. Nothing happens when no tool is active.
        /// </summary>
        public void ResetTool()
        {
            if (componentDiagramView.CurrentTool != null)
            {
                componentDiagramView.CurrentTool.DoCancel();
                componentDiagramView.CurrentTool.DoDeactivate();
                componentDiagramView.CurrentTool.DoStop();
                componentDiagramView.CurrentTool = null;
            }
        }

        public void CloseEditorInstances()
        {
            ResetTool();
        }

        /// <summary>
        ///     Executes the autolayout algorithm independent from a command.
        /// </summary>
        public void ExecuteAutolayout()
        {
            // Unlike ExecuteInitialAutolayout, this version also opens a user transaction and a
            // graphical undo/redo transaction around the layout, so it is recorded as an auto
            // layout step.
            componentDiagramView.StartTransaction("Execute Autolayout");

            if (componentDiagramView.Model is ComponentDiagramModel model)
            {
                using (UserTransactionManager.CreateTransaction(
                           UserTransactionManagerExtensions.GenerateTransactionName(nameof(ExecuteAutolayout)),
                           GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(
                               Properties.Resource.AutoLayoutTransaction, this), UserTransactionType.Normal, true))
                {
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this, nameof(ExecuteAutolayout)))
                    {
                        // Only the first SwComponentTypeViewModel among the nodes is used;
                        // FirstOrDefault yields null if none exists, and the layouter gets that
                        // value as is.
                        var swComponentTypeViewModel = componentDiagramView.NodesSource
                            .OfType<SwComponentTypeViewModel>().FirstOrDefault();
                        var layouter = new ComponentDiagramLayouter(swComponentTypeViewModel,
                            componentDiagramView.PartManager, model);

                        // Layout runs only when the layouter reports it can. ZoomToFit runs either
                        // way, and is skipped only while the view has no panel.
                        if (layouter.CanLayout())
                        {
                            layouter.Layout();
                        }

                        componentDiagramView.Panel?.ZoomToFit();
                    }
                }
            }

            componentDiagramView.CommitTransaction("Execute Autolayout");
        }

        /// <summary>
        ///     Executes the autolayout algorithm independent from a command.
        /// </summary>
        public void ExecuteInitialAutolayout()
        {
            componentDiagramView.StartTransaction("Execute Autolayout");

            if (componentDiagramView.Model is ComponentDiagramModel model)
            {
                var swComponentTypeViewModel =
                    componentDiagramView.NodesSource.OfType<SwComponentTypeViewModel>().FirstOrDefault();
                var layouter = new ComponentDiagramLayouter(swComponentTypeViewModel, componentDiagramView.PartManager,
                    model);

                if (layouter.CanLayout())
                {
                    layouter.Layout();
                }

                componentDiagramView.Panel?.ZoomToFit();
            }

            componentDiagramView.CommitTransaction("Execute Autolayout");
        }

        /// <summary>
        /// Pairs each node selected by selectorFunction with its domain entity. Nodes that are not
        /// IDomainModelEntitySupportable get a null key. For supportable nodes the key is null when
        /// the entity is not IIdentifiable, and the value is the same node object.
        /// </summary>
        public List<KeyValuePair<IIdentifiable, object>> GetAllEntitiesAndViewModelsOfDiagram(
            Func<DiagramBaseNodeViewModel, bool> selectorFunction)
        {
            var allEntitiesAndViewModels = new List<KeyValuePair<IIdentifiable, object>>();
            foreach (var nodeViewModel in componentDiagramView.NodesSource.OfType<DiagramBaseNodeViewModel>()
                         .Where(selectorFunction))
            {
                if (nodeViewModel is not IDomainModelEntitySupportable supportable)
                {
                    allEntitiesAndViewModels.Add(new KeyValuePair<IIdentifiable, object>(null, nodeViewModel));
                    continue;
                }

                allEntitiesAndViewModels.Add(new KeyValuePair<IIdentifiable, object>(
                    supportable.GetEntity() as IIdentifiable, supportable));
            }

            return allEntitiesAndViewModels;
        }

        /// <summary>
        /// Has no effect unless the view's model is a ComponentDiagramModel; ReloadDiagram relies
        /// on this call to rebuild the view models after removing all elements.
        /// </summary>
        public void InitializeDiagram()
        {
            if (componentDiagramView.Model is ComponentDiagramModel model)
            {
                model.InitializeSwComponentType();
            }
        }
        #endregion
    }
}
