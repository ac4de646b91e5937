/*
 * Provides the shared abstract diagram canvas: a GoView subclass bound to one IGraphicalDiagram
 * model whose title, zoom, grid size, grid visibility and snap setting it keeps in step in both
 * directions. User changes go through the overridden setters, which ask the model with CheckSet or
 * write it with Set/TrySet. Model PropertyChanged notifications are applied through base setters
 * or the private Internal setters so they are not written back. Selection, alignment, spacing,
 * z-order, printing, bitmap and SVG export and deletion work on the GoView Selection and the
 * DiagramBaseDocument. Subclasses supply command wiring, view activation, notice creation and
 * dirty-flag handling through the abstract members, and Init, not the constructor, copies the
 * model state into the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
using torneTec.SystemDesk.Core;
using Printing = System.Drawing.Printing;
using Forms = System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using System.Drawing.Drawing2D;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.Diagrams;
using IGraphicalDiagram = torneTec.SystemDesk.Entities.Diagrams.IGraphicalDiagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    public abstract class DiagramBaseView : GoView, IDiagramElementWithNotices
    {
        #region Fields
        /// <summary>
        /// The model this view presents. It is set once in the constructor and read by every setter
        /// that writes view settings back.
        /// </summary>
        readonly IGraphicalDiagram graphicalDiagram;

        /// <summary>
        /// Cached grid visibility. VisibleGridInternal compares against it, so GridStyle is
        /// reassigned only when the value flips. Because the field starts false, a model value of
        /// false during Init leaves GridStyle untouched.
        /// </summary>
        private bool visibleGrid;

        /// <summary>
        /// Cached snap flag. SnapToGridInternal uses it the same way, reassigning GridSnapDrag only
        /// when the value flips.
        /// </summary>
        private bool snapToGrid;

        /// <summary>
        /// Stays null until TextNoticePorts is first read and creates it.
        /// </summary>
        private List<TextNoticePort> textNoticePorts = null;
        /// <summary>
        /// Print target for Print, PageSetup and the preview. CreateChangedEventHandler wires its
        /// PrintPage event, DeleteChangedEventHandler unwires it, and PageSetup takes the dialog's
        /// document back into it when accepted.
        /// </summary>
        Printing.PrintDocument printDocument = new Printing.PrintDocument();       

        #endregion Fields

        #region Contructors and Initialisation

        /// <summary>
        /// Only stores the model. No view state is read from it until Init runs.
        /// </summary>
        protected DiagramBaseView(IGraphicalDiagram diagram)
        {
            graphicalDiagram = diagram;
        }

        /// <summary>
        /// Copies title, zoom, grid and snap from the model and then applies fixed GoView defaults.
        /// Title and zoom go through base.Text and base.DocScale, and grid values through
        /// base.GridCellSize and the Internal setters, so nothing is written back to the model
        /// while initialising. A ComponentDiagramView takes its title from the software component's
        /// short name, not the diagram name.
        /// </summary>
        protected virtual void Init()
        {
            if (this is ComponentDiagramView)
            {
                base.Text = ((ComponentDiagramView)this).ComponentDiagram.SoftwareComponent.ShortName.Value;
            }
            else
            {
                base.Text = graphicalDiagram.Name.Value;
            }

            base.DocScale = graphicalDiagram.ZoomFactor.Value;

            VisibleGridInternal = graphicalDiagram.ShowGrid.Value;
            // Grid cells are square: the single GridSize value supplies both width and height.
            base.GridCellSize = new SizeF(graphicalDiagram.GridSize.Value, graphicalDiagram.GridSize.Value);
            SnapToGridInternal = graphicalDiagram.SnapToGrid.Value;

            //  Set default values: GoView
            SheetStyle = GoViewSheetStyle.Sheet;
            BackgroundHasSheet = false;
            CompositingQuality = CompositingQuality.Default;
            PixelOffsetMode = PixelOffsetMode.Default;
            BackColor = Color.WhiteSmoke;

            Dock = Forms.DockStyle.Fill;
            Name = "DiagramBasics View";
            Size = new Size(472, 301);
            TabIndex = 0;

            DragsRealtime = false;
            ShowsNegativeCoordinates = true;
            GridSnapResize = GoViewSnapStyle.None;
            GridLineColor = Color.DarkGray;
            ShadowOffset = new SizeF(3, 3);
            PrimarySelectionColor = Color.YellowGreen;
            SecondarySelectionColor = Color.LightSeaGreen;
            // Port gravity follows the single-port size constant, so changing that constant also
            // changes how close a dragged link end must come to a port.
            PortGravity = DiagramBasicsConstants.SinglePortSize.Height;
            ContextClickSingleSelection = false;
        }

        #endregion Contructors and Initialisation

        #region Properties

        /// <summary>
        /// Returns the text notice ports of this diagram element.
        /// </summary>
        public List<TextNoticePort> TextNoticePorts
        {
            // Creates the empty list on first access, so callers never get null and can add to the
            // returned list directly.
            get
            {
                if (textNoticePorts == null)
                {
                    textNoticePorts = new List<TextNoticePort>();
                }

                return textNoticePorts;
            }
        }

        /// <summary>
        /// Adds an text notice port to this diagram element.
        /// </summary>
        /// <returns>Newly created text notice port.</returns>
        public TextNoticePort AddTextNoticePort()
        {
            return null;
        }

        /// <summary>
        /// Layouts the text notice ports by calculating and updating each port position.
        /// </summary>
        public void LayoutTextNoticePorts()
        {
        }

        /// <summary>
        /// Doc and DiagramBaseDoc both cast Document with as. They are null when the view holds a
        /// document of another type.
        /// </summary>
        internal DiagramBaseDocument Doc
        {
            get
            {
                return this.Document as DiagramBaseDocument;
            }
        }

        internal IGraphicalDiagram GraphicalDiagram
        {
            get
            {
                return this.Diagram;
            }
        }

        /// <summary>
        /// Creates EventHandler for Changed event of objects that are
        /// a part of this diagram.
        /// </summary>
        protected virtual void CreateChangedEventHandler()
        {
            // Subscribes PrintDocumentPage to the current printDocument. DeleteChangedEventHandler
            // is the matching removal.
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocumentPage);
        }

        /// <summary>
        /// Deletes EventHandler for Changed event of objects that are 
        /// a part of this diagram.
        /// </summary>
        protected virtual void DeleteChangedEventHandler()
        {
            // A newly created delegate for the same target and method compares equal to the one
            // added, so this removes the earlier subscription. Afterwards each entity-backed
            // element returned for the document detaches its own changed handlers.
            this.printDocument.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocumentPage);

            foreach (IDiagramElementWithEntity node in Doc.GetDiagramElements<IDiagramElementWithEntity>(Doc, true))
            {
                node.DeleteDiagramElementChangedEventHandler();
            }
        }

        protected IGraphicalDiagram Diagram
        {
            get
            {
                return this.graphicalDiagram;
            }
        }

        private DiagramBaseDocument DiagramBaseDoc
        {
            get { return this.Document as DiagramBaseDocument; }
        }

        

        /// <summary>
        /// The getter returns the cached field. The setter changes the view style first and then
        /// writes ShowGrid to the model with Set, without a CheckSet.
        /// </summary>
        public virtual bool Grid
        {
            get
            {
                return this.visibleGrid;
            }

            set
            {
                VisibleGridInternal = value;
                this.graphicalDiagram.ShowGrid.Set(value);
            }
        }

        /// <summary>
        /// View-only, write-only setter used by Init, Grid and model notifications. It never
        /// touches the model, so a change the model raised is not sent back to it.
        /// </summary>
        private bool VisibleGridInternal
        {
            set
            {
                if (value != this.visibleGrid)
                {
                    this.visibleGrid = value;

                    if (this.visibleGrid)
                    {
                        GridStyle = GoViewGridStyle.Dot;
                    }
                    else
                    {
                        GridStyle = GoViewGridStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Works like Grid, but the model is written with TrySet rather than Set.
        /// </summary>
        internal virtual bool SnapToGrid
        {
            get
            {
                return this.snapToGrid;
            }

            set
            {
                SnapToGridInternal = value;
                this.graphicalDiagram.SnapToGrid.TrySet(value);
            }
        }

        /// <summary>
        /// Maps the flag onto drag snapping: Jump when on, None when off. Resize snapping stays
        /// None, as set in Init.
        /// </summary>
        private bool SnapToGridInternal
        {
            set
            {
                if (value != this.snapToGrid)
                {
                    this.snapToGrid = value;

                    if (this.snapToGrid)
                    {
                        GridSnapDrag = GoViewSnapStyle.Jump;
                    }
                    else
                    {
                        GridSnapDrag = GoViewSnapStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Zoom commands, the mouse wheel and GoView itself all change zoom through this setter.
        /// </summary>
        public override float DocScale
        {
            get
            {
                return base.DocScale;
            }

            set
            {
                // Any difference larger than Double.Epsilon counts, so only an identical scale is
                // skipped, without a model write.
                if (Math.Abs(value - base.DocScale) > Double.Epsilon)
                {
                    // The value is clamped before the model is asked: anything below
                    // MinimumZoomFactor is raised to it and anything above MaximumZoomFactor is
                    // lowered to it.
                    if (value < CommonDiagramConstants.MinimumZoomFactor)
                    {
                        value = CommonDiagramConstants.MinimumZoomFactor;
                    }

                    if (value > CommonDiagramConstants.MaximumZoomFactor)
                    {
                        value = CommonDiagramConstants.MaximumZoomFactor;
                    }

                    // The view changes only if the model accepts the clamped value through
                    // CheckSet. If it refuses, view and model both keep their old scale.
                    if (this.graphicalDiagram.ZoomFactor.CheckSet(value))
                    {
                        base.DocScale = value;
                        this.graphicalDiagram.ZoomFactor.Set(value);
                    }
                }
            }
        }

        /// <summary>
        /// Only the height reaches the model, as GridSize. Init and the GridSize notification
        /// rebuild a square cell from it, so setting (10, 20) is saved as 20 and comes back as 20
        /// by 20.
        /// </summary>
        public override SizeF GridCellSize
        {
            get
            {
                return base.GridCellSize;
            }

            set
            {
                if ((value != base.GridCellSize) && (this.graphicalDiagram.GridSize.CheckSet(value.Height)))
                {
                    base.GridCellSize = value;
                    this.graphicalDiagram.GridSize.Set(value.Height);
                }
            }
        }

        /// <summary>
        /// Renaming the view renames the diagram model, but only when the name differs and the
        /// model accepts it through CheckSet.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                if ((value != base.Text) && (this.graphicalDiagram.Name.CheckSet(value)))
                {
                    base.Text = value;
                    this.graphicalDiagram.Name.Set(value);
                }
            }
        }

        #endregion Properties

        #region Method

        /// <summary>
        /// Applies model changes to the view inside a SuppressEvents user transaction. Each case
        /// writes through base setters or the Internal setters, not the overridden properties, so
        /// the change is not sent back to the model. Property names not listed are ignored.
        /// </summary>
        protected void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            using (UserTransaction userTransaction =
                UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.SuppressEvents))
            {
                switch (e.PropertyName)
                {
                    case "GridSize":
                        base.GridCellSize = new SizeF(Diagram.GridSize.Value, Diagram.GridSize.Value);
                        break;

                    case "ShowGrid":
                        VisibleGridInternal = Diagram.ShowGrid.Value;
                        break;

                    case "SnapToGrid":
                        SnapToGridInternal = Diagram.SnapToGrid.Value;
                        break;
                        
                    case "ZoomFactor":
                        base.DocScale = Diagram.ZoomFactor.Value;
                        break;

                    case "Author":
                        SetDiagramNoticeText();
                        break;

                    // A short name change refreshes the view title, the MDI tab text and the
                    // diagram notices. Component views use the software component's short name;
                    // all other views use the diagram name.
                    case "ShortName":
                        if (this is ComponentDiagramView)
                        {
                            base.Text = ((ComponentDiagramView)this).ComponentDiagram.SoftwareComponent.ShortName.Value;
                            this.SetMdiTabText(((ComponentDiagramView)this).ComponentDiagram.SoftwareComponent.ShortName.Value);
                        }
                        else
                        {
                            base.Text = Diagram.Name.Value;
                            this.SetMdiTabText(Diagram.Name.Value);
                        }

                        this.SetDiagramNoticeText();
                        break;

                    case "ActualImage":
                        this.SetMdiTabIcon();
                        break;
                }
            }
        }

        /// <summary>
        /// When the smallest X or smallest Y among non-connection elements is negative, every such
        /// element is shifted so both minima become zero. Example: elements at (-30, 10) and (50,
        /// 40) give offsets -30 and 10 and end at (0, 0) and (80, 30). Connections are left out of
        /// both the minimum and the move. With no elements, or no negative minimum, nothing moves.
        /// </summary>
        public void FixNegativeCoordinates()
        {
            // Get all diagram objects
            List<GoObject> allObjects = Doc.GetDiagramElements<IDiagramElement>(Doc, false).Where(
                item => !(item is ConnectionInDiagramBasics)).Cast<GoObject>().ToList();

            // Look if at least one diagram element is available
            if (allObjects.Count > 0)
            {
                float leftOffset = allObjects.Select(item => item.Position.X).Min();
                float topOffset = allObjects.Select(item => item.Position.Y).Min();

                // Are negative coordinates detected?
                if (leftOffset < 0 || topOffset < 0)
                {
                    foreach (GoObject diagramElement in allObjects)
                    {
                        diagramElement.Position = new PointF(diagramElement.Position.X - leftOffset, diagramElement.Position.Y - topOffset);
                    }
                }
            }
        }

        private void SetDiagramNoticeText()
        {
            // Writes the current diagram name into every DiagramInfoNotice in the document.
            foreach (DiagramInfoNotice infoNotice in DiagramBaseDoc.GetDiagramElements<DiagramInfoNotice>(DiagramBaseDoc, false))
            {
                infoNotice.DiagramName = Diagram.Name.Value;
                infoNotice.DiagramAuthor = "";
            }
        }

        /// <summary>
        /// After the base wheel handling, any in-place edit is ended and the view takes focus.
        /// </summary>
        protected override void OnMouseWheel(Forms.MouseEventArgs evt)
        {
            base.OnMouseWheel(evt);

            DoEndEdit();
            Focus();
        }

        #region Events
        internal void ZoomIn_Click(object sender, EventArgs e)
        {
            // Zoom in divides by 0.9 and rounds to two decimals, so 1.0 becomes 1.111… and then
            // 1.11. The DocScale setter still clamps the result and consults the model.
            float docScale = (float)(Math.Round((DocScale / 0.9f) * 100f) / 100);
            DocScale = docScale;
        }

        internal void ZoomOut_Click(object sender, EventArgs e)
        {
            // Zoom out multiplies by 0.9 and rounds to two decimals. From 1.11 this gives 0.999,
            // which rounds to 1.0, so one zoom in followed by one zoom out returns exactly to 100
            // %.
            float docScale = (float)(Math.Round((DocScale * 0.9f) * 100f) / 100);
            DocScale = docScale;
        }

        internal void ZoomFitToWindow_Click(object sender, EventArgs e)
        {
            RescaleToFit();
        }

        internal void ZoomTo100_Click(object sender, EventArgs e)
        {
            DocScale = 1f;
            // After resetting the zoom to 1, the view scrolls to the document's top-left corner.
            DocPosition = new PointF(DocumentTopLeft.X, DocumentTopLeft.Y);
        }

        internal void AlignLefts_Click(object sender, EventArgs e)
        {
            AlignLeftsInternal();
        }

        internal void AlignRights_Click(object sender, EventArgs e)
        {
            AlignRightsInternal();
        }

        internal void AlignTops_Click(object sender, EventArgs e)
        {
            AlignTopsInternal();
        }

        internal void AlignBottoms_Click(object sender, EventArgs e)
        {
            AlignBottomsInternal();
        }

        internal void SpaceBetweenAcross_Click(object sender, EventArgs e)
        {
            MakeEqualHorizontalSpacingInternal();
        }

        internal void SpaceBetweenDown_Click(object sender, EventArgs e)
        {
            MakeEqualVerticalSpacingInternal();
        }

        internal void MakeSameWidth_Click(object sender, EventArgs e)
        {
            MakeSameWidthInternal();
        }

        internal void MakeSameHeight_Click(object sender, EventArgs e)
        {
            MakeSameHeightInternal();
        }

        internal void MakeSameSize_Click(object sender, EventArgs e)
        {
            MakeSameSizeInternal();
        }

        /// <summary>
        /// Toggles through the public Grid property, so the model's ShowGrid is updated too.
        /// </summary>
        internal void ShowGrid_Click(object sender, EventArgs e)
        {
            Grid = !Grid;
        }

        /// <summary>
        /// Toggles through the SnapToGrid property, so the model is written as well.
        /// </summary>
        internal void SnapToGrid_Click(object sender, EventArgs e)
        {
            SnapToGrid = !SnapToGrid;
        }

        internal void AddNewFreeTextNode_Click(object sender, EventArgs e)
        {
            // A free text node is created at the last input point only when nothing, or a single
            // Boundary, is selected. Any other selection makes the command do nothing.
            using (UserTransaction userTransaction = UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.SuppressEvents))
            {
                if (LastInput != null && Selection != null)
                {
                    if (Selection.IsEmpty || Selection.Count == 1 && Selection.First is Boundary)
                    {
                        AddNewFreeTextNode(LastInput.DocPoint, null);
                    }
                }
            }
        }

        internal void AddDiagramNotice_Click(object sender, EventArgs e)
        {
            // Uses the same guard as the free text command. A diagram notice is added only on an
            // empty selection or a single selected Boundary.
            using (UserTransaction userTransaction = UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.SuppressEvents))
            {
                if (LastInput != null && Selection != null)
                {
                    if (Selection.IsEmpty || Selection.Count == 1 && Selection.First is Boundary)
                    {
                        AddNewDiagramNotice(LastInput.DocPoint);
                    }
                }
            }
        }

        internal void AddNewNoticeTextNode_Click(object sender, EventArgs e)
        {         
            // With nothing or a single Boundary selected, one standalone notice is created at the
            // last input point. Otherwise each selected node, port, interface or connection gets
            // its own notice at that point, and other selected types are skipped. The loop runs
            // over a copy of the selection, so objects added meanwhile are not enumerated.
            using (UserTransaction userTransaction = UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.SuppressEvents))
            {
                if (LastInput != null && Selection != null)
                {
                    if (Selection.IsEmpty || Selection.Count == 1 && Selection.First is Boundary)
                    {
                        AddNewNoticeTextNode(LastInput.DocPoint, null);
                    }
                    else
                    {
                        foreach (var goObject in Selection.ToList())
                        {
                            var node = goObject as DiagramBaseNode;
                            if (node != null)
                            {
                                node.AddNewNoticeTextNode(LastInput.DocPoint);
                            }

                            else
                            {
                                var port = goObject as DiagramBasePort;
                                if (port != null)
                                {
                                    port.AddNewNoticeTextNode(LastInput.DocPoint);
                                }
                                else
                                {
                                    var newInterface = goObject as InterfaceInDiagramBasics;
                                    if (newInterface != null)
                                    {
                                        newInterface.AddNewTextNotice(LastInput.DocPoint);
                                    }
                                    else
                                    {
                                        var connection = goObject as ConnectionInDiagramBasics;
                                        if (connection != null)
                                        {
                                            connection.AddNewTextNotice(LastInput.DocPoint);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        #endregion Events

        /// <summary>
        /// Runs after GoView's own handling. It moves selected elements forward inside their
        /// Boundary, creates the GUI command events, refreshes command enablement and publishes the
        /// selection globally.
        /// </summary>
        protected override void OnObjectGotSelection(GoSelectionEventArgs evt)
        {
            base.OnObjectGotSelection(evt);

            //Bring the selected diagramelement on top to see moving
            BringSelectedElementToFront();

            CreateGuiCommandEvents();
            EnableAllGuiCommands();

            UpdateGlobalSelection();
        }

        /// <summary>
        /// Losing a selection only refreshes which commands are enabled.
        /// </summary>
        protected override void OnObjectLostSelection(GoSelectionEventArgs evt)
        {
            base.OnObjectLostSelection(evt);

            EnableAllGuiCommands();
        }

        protected override void OnClick(EventArgs e)
        {
            // SetView runs before the base click handling, so the view is activated before GoView
            // processes the click.
            this.SetView();
            base.OnClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            this.SetView();
            this.EnableAllGuiCommands();

            UpdateGlobalSelection();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus clears the view and disables the commands with hasFocus false;
            // OnGotFocus does the reverse. Command events are created in OnEnter and deleted in
            // OnLeave.
            base.OnLostFocus(e);
            ClearView();
            EnableAllGuiCommands(false);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            DeleteGuiCommandEvents();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            CreateGuiCommandEvents();
        }

        /// <summary>
        /// Status starts at Undefined, becomes Opened through DiagramStatusOpened, and becomes
        /// Changed on the first relevant change. Nothing in this class moves it back to Opened.
        /// </summary>
        internal enum DiagramStatusEnum
        {
            Undefined,
            Opened,
            Changed
        }

        private DiagramStatusEnum diagramStatus = DiagramStatusEnum.Undefined;

        internal DiagramStatusEnum DiagramStatus
        {
            get { return diagramStatus; }

        }

        /// <summary>
        /// Changes from interfaces are ignored. Only the first change after DiagramStatusOpened
        /// marks the project dirty; changes while Undefined, or once the status is already Changed,
        /// do nothing here.
        /// </summary>
        internal void OnChanged(GoChangedEventArgs changedEventArgs)
        {
            if (changedEventArgs.GoObject is InterfaceInDiagramBasics)
            {
                return;
            }
            
            if (diagramStatus == DiagramStatusEnum.Opened)
            {
                diagramStatus = DiagramStatusEnum.Changed;
                if (!ProjectIsDirty)
                {
                    ProjectIsDirty = true;
                }
            }
        }

        internal void DiagramStatusOpened()
        {
            diagramStatus = DiagramStatusEnum.Opened;
        }

        internal abstract void OpenContextMenu(GoInputEventArgs evt, GoView view);

        /// <summary>
        /// External drag-and-drop produces no objects in this view.
        /// </summary>
        protected override IGoCollection DoExternalDrop(Forms.DragEventArgs evt)
        {
            return null;
        }

        /// <summary>
        /// Subclasses implement these hooks: wiring and enabling GUI commands, activating and
        /// clearing the view, tracking the project dirty flag, creating notices and text nodes,
        /// updating the MDI tab text and publishing the selection. The event handlers in this class
        /// call them.
        /// </summary>
        protected abstract void CreateGuiCommandEvents();

        protected abstract void DeleteGuiCommandEvents();

        internal abstract void EnableAllGuiCommands(bool hasFocus = true);

        protected abstract void SetView();

        protected abstract void ClearView();

        protected abstract bool ProjectIsDirty { get; set; }

        internal abstract object AddNewNoticeTextNode(PointF position, string text);

        internal abstract object AddNewFreeTextNode(PointF position, string text);

        internal abstract object AddNewDiagramNotice();

        internal abstract object AddNewDiagramNotice(PointF position);

        internal abstract void SetMdiTabText(string newDiagramName);

        protected override void OnBackgroundDoubleClicked(GoInputEventArgs evt)
        {
            base.OnBackgroundDoubleClicked(evt);
            // MakeDefaultAction is empty here, so a background double-click only does something in
            // subclasses that override it.
            MakeDefaultAction();
        }

        public virtual void OnContextClick(GoInputEventArgs evt)
        {
        }

        internal abstract void UpdateGlobalSelection();

        /// <summary>
        /// Gathers the whole selection first and adds it with a single AddRange between
        /// RaiseSelectionStarting and RaiseSelectionFinished. Only document layers that allow
        /// viewing and selecting are scanned, and Boundary children are added recursively. Nothing
        /// happens when the view forbids selection.
        /// </summary>
        public override void SelectAll()
        {
            if (CanSelectObjects())
            {
                GoCollection selectedObjects = new GoCollection();

                foreach (GoLayer layer in Layers)
                {
                    if (layer.IsInDocument && layer.CanViewObjects() && layer.CanSelectObjects())
                    {
                        foreach (GoObject goObject in layer)
                        {
                            // Select all views and obect that could be selected
                            if (goObject.CanView() && goObject.CanSelect())
                            {
                                selectedObjects.Add(goObject);

                                if (goObject is Boundary)
                                {
                                    //Select all boundary childs that could be seleted
                                    SelectBoundaryChilds((Boundary)goObject, selectedObjects);
                                }
                            }
                        }
                    }
                }

                // Raise the event that the selection will change
                RaiseSelectionStarting();

                // Select all objects in selected objects
                Selection.AddRange(selectedObjects);

                // Raise the event that the selection has changed
                RaiseSelectionFinished();
            }
        }

        /// <summary>
        /// Picks objects from every document layer using the view's rectangle style and maximum
        /// count, then adds the children of each picked Boundary. The loop runs over a copied array
        /// because SelectBoundaryChilds adds to selectedObjects while it runs. Unlike SelectAll, no
        /// selection starting or finished events are raised.
        /// </summary>
        public override void SelectInRectangle(RectangleF rect)
        {
            if (CanSelectObjects())
            {
                GoCollection selectedObjects = new GoCollection();

                foreach (GoLayer layer in Layers)
                {
                    if (layer.IsInDocument)
                    {
                        layer.PickObjectsInRectangle(rect, SelectInRectangleStyle, selectedObjects, MaximumSelectionCount);
                    }
                }

                foreach (GoObject goNode in selectedObjects.CopyArray())
                {
                    if (goNode is Boundary)
                    {
                        SelectBoundaryChilds((Boundary)goNode, selectedObjects);
                    }
                }
                Selection.AddRange(selectedObjects);
            }
        }

        /// <summary>
        /// Adds the viewable, selectable children of a Boundary, descending into a nested Boundary
        /// before testing that Boundary itself. So a nested Boundary's children are visited even
        /// when it cannot be selected. A null boundary adds nothing.
        /// </summary>
        private void SelectBoundaryChilds(Boundary boundary, GoCollection selectedObjects)
        {
            if (boundary != null)
            {
                foreach (GoObject childObject in boundary)
                {
                    if (childObject is Boundary)
                    {
                        SelectBoundaryChilds((Boundary)childObject, selectedObjects);
                    }
                    if (childObject.CanView() && childObject.CanSelect())
                    {
                        selectedObjects.Add(childObject);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false as soon as a selected Boundary or DiagramBaseNode reports a child that is
        /// also selected, or any AssemblyPortInDiagramBasics is selected. Other types do not affect
        /// the result, and an empty selection counts as valid.
        /// </summary>
        protected bool IsValidMultiSelection()
        {
            bool validMultiSelection = true;

            foreach (GoObject goNode in Selection)
            {
                if (goNode is Boundary)
                {
                    validMultiSelection = !((Boundary)goNode).IsChildAlsoSelected(Selection);

                    if (validMultiSelection == false)
                        break;
                    continue;
                }

                if (goNode is DiagramBaseNode)
                {
                    validMultiSelection = !((DiagramBaseNode)goNode).IsChildAlsoSelected(Selection);

                    if (validMultiSelection == false)
                        break;
                    continue;
                }

                if (goNode is AssemblyPortInDiagramBasics)
                {
                    validMultiSelection = false;
                    break;
                }
            }
            return validMultiSelection;
        }

        /// <summary>
        /// Tears the view down with changed events suspended. It unhooks handlers, turns off
        /// tooltips, clears the document and disposes this control, so the view cannot be used
        /// afterwards.
        /// </summary>
        internal void Delete()
        {
            using (new SuspendChangedEventHelper(DiagramBaseDoc, null))
            {
                DeleteChangedEventHandler();
                ToolTip.Active = false;
                DiagramBaseDoc.Clear();
                this.Dispose();
            }
        }

        /// <summary>
        /// Seeds the dialog from persisted page and printer settings, or fresh ones when none are
        /// saved. Stored margins pass through ConvertIn2MM before being shown. Only an OK result
        /// keeps the document and saves both settings; a missing printer is reported with
        /// NoPrinterAvailableMessage.
        /// </summary>
        internal void PageSetup()
        {
            using (Forms.PageSetupDialog pageSetupDialog = new Forms.PageSetupDialog())
            {
                if (DiagramBasicsSettings.Default.PageSettings == null)
                {
                    pageSetupDialog.PageSettings = new Printing.PageSettings();
                }
                else
                {
                    pageSetupDialog.PageSettings = DiagramBasicsSettings.Default.PageSettings;
                    
                    // Convert the received values (inch to millimeter)
                    pageSetupDialog.PageSettings.Margins = ConvertIn2MM(pageSetupDialog.PageSettings.Margins);
                }

                if (DiagramBasicsSettings.Default.PrinterSettings == null)
                {
                    pageSetupDialog.PrinterSettings = new Printing.PrinterSettings();
                }
                else
                {
                    pageSetupDialog.PrinterSettings = DiagramBasicsSettings.Default.PrinterSettings;
                }

                // The print document carries the diagram name as its document name.
                printDocument.DocumentName = Diagram.Name.Value;
                pageSetupDialog.Document = printDocument;

                try
                {
                    if (Forms.DialogResult.OK == pageSetupDialog.ShowDialog())
                    {
                        // Save the print document
                        printDocument = pageSetupDialog.Document;

                        // Save the dialog settings
                        DiagramBasicsSettings.Default.PageSettings = pageSetupDialog.PageSettings;
                        DiagramBasicsSettings.Default.PrinterSettings = pageSetupDialog.PrinterSettings;
                        DiagramBasicsSettings.Default.Save();
                    }
                }
                catch (System.Drawing.Printing.InvalidPrinterException)
                {
                    NoPrinterAvailableMessage message = new NoPrinterAvailableMessage();
                    message.Submit();
                    message.Display();
                }
            }
        }

        // Convert in(ch) to millimeter values
        private static Printing.Margins ConvertIn2MM(Printing.Margins marginsValue)
        {
            // Each margin is multiplied by 2.54 and rounded to an integer, so a left margin of 100
            // becomes 254. A null input returns a new default Margins.
            if (marginsValue != null)
            {
                return new Printing.Margins(Convert.ToInt32(marginsValue.Left * 2.54),
                                          Convert.ToInt32(marginsValue.Right * 2.54),
                                          Convert.ToInt32(marginsValue.Top * 2.54),
                                          Convert.ToInt32(marginsValue.Bottom * 2.54));
            }

            return new Printing.Margins();
        }

        protected override void PrintPreviewShowDialog(Printing.PrintDocument pd)
        {
            // Previews the view's own printDocument, the one PageSetup configures, with
            // anti-aliasing. A missing printer is reported instead of thrown.
            using (Forms.PrintPreviewDialog printPreviewDialog = new Forms.PrintPreviewDialog())
            {
                printPreviewDialog.UseAntiAlias = true;
                printDocument.DocumentName = Diagram.Name.Value;
                printPreviewDialog.Document = printDocument;
                printPreviewDialog.ShowIcon = false;
                try
                {
                    printPreviewDialog.ShowDialog();
                }
                catch (Printing.InvalidPrinterException)
                {                                     
                    NoPrinterAvailableMessage message = new NoPrinterAvailableMessage();
                    message.Submit();
                    message.Display();
                }
            }
        }

        public override void Print()
        {
            // Prints the view's printDocument only when the print dialog returns OK.
            if (PrintShowDialog(this.printDocument) == Forms.DialogResult.OK)
            {
                printDocument.Print();
            }
        }

        /// <summary>
        /// Follows Parent links to the top-level object. An object without a parent is returned as
        /// is, and null returns null.
        /// </summary>
        internal GoObject GetParentGroupObject(GoObject goObject)
        {
            // Use recursion to find parent group object (return current object if no parent object exists)
            return goObject != null && goObject.Parent != null ? GetParentGroupObject(goObject.Parent) : goObject;
        }

        /// <summary>
        /// Maps a selected object to the object whose geometry the align and size commands read and
        /// change. A DiagramBaseNode gives its Figure, and notice and free text nodes give their
        /// TextNodeFigure. Ports, interfaces, boundaries, info notices and any other type give the
        /// object itself.
        /// </summary>
        internal GoObject GetFigureObject(GoObject goObject)
        {
            if (goObject != null)
            {
                var node = goObject as DiagramBaseNode;

                if (node != null)
                {
                    return node.Figure;
                }

                var port = goObject as DiagramBasePort;

                if (port != null)
                {
                    return port;
                }

                var iface = goObject as InterfaceInDiagramBasics;

                if (iface != null)
                {
                    return iface;
                }

                var boundary = goObject as Boundary;

                if (boundary != null)
                {
                    return boundary;
                }

                var noticeTextNode = goObject as NoticeTextNode;

                if (noticeTextNode != null)
                {
                    return noticeTextNode.TextNodeFigure;
                }

                var freeTextNode = goObject as FreeTextNode;

                if (freeTextNode != null)
                {
                    return freeTextNode.TextNodeFigure;
                }

                var diagramNotice = goObject as DiagramInfoNotice;

                if (diagramNotice != null)
                {
                    return diagramNotice;
                }              
            }
            return goObject;
        }       

        ///////////////////////////////////////////////////////////////////
        #region Align Rights

        delegate void MakeSameMethodDelegate(GoObject firstFigure, GoObject figure);

        private void AlignLeftsInternal()
        {
            MakeSame(Selection,
                delegate(GoObject firstFigure, GoObject figure)
                {
                    // Example: with the reference figure at X 50, a figure at (120, 80) moves to
                    // (50, 80).
                    figure.Position = new PointF(firstFigure.Position.X, figure.Position.Y);
                });
        }

        private void AlignRightsInternal()
        {
            MakeSame(Selection,
                delegate(GoObject firstFigure, GoObject figure)
                {
                    // Right edges are matched by setting X to the reference Right minus the
                    // figure's own width. A reference Right of 200 and a width of 30 give X 170.
                    figure.Position = new PointF(firstFigure.Right - figure.Width, figure.Position.Y);
                });
        }

        private void AlignTopsInternal()
        {
            MakeSame(Selection,
                delegate(GoObject firstFigure, GoObject figure)
                {
                    figure.Position = new PointF(figure.Position.X, firstFigure.Position.Y);
                });
        }

        private void AlignBottomsInternal()
        {
            MakeSame(Selection,
                delegate(GoObject firstFigure, GoObject figure)
                {
                    // Bottom edges are matched the same way: the reference Bottom minus the
                    // figure's height.
                    figure.Position = new PointF(figure.Position.X, firstFigure.Bottom - figure.Height);
                });
        }

        private void MakeSameWidthInternal()
        {
            MakeSame(GetAutoSizeElementsFromSelection(),
                 delegate(GoObject firstFigure, GoObject figure)
                 {
                     // The int casts truncate sizes to whole units, so a reference width of 40.7
                     // sets 40.
                     figure.Size = new Size((int)firstFigure.Width, (int)figure.Height);
                 });
        }

        private void MakeSameHeightInternal()
        {
            MakeSame(GetAutoSizeElementsFromSelection(),
                 delegate(GoObject firstFigure, GoObject figure)
                 {
                     figure.Size = new Size((int)figure.Width, (int)firstFigure.Height);
                 });
        }

        private void MakeSameSizeInternal()
        {
            MakeSame(GetAutoSizeElementsFromSelection(),
                 delegate(GoObject firstFigure, GoObject figure)
                 {
                     figure.Size = new Size((int)firstFigure.Width, (int)firstFigure.Height);
                 });
        }

        /// <summary>
        /// Needs at least two items. The first item in list order is the reference and keeps its
        /// geometry; every other item whose figure differs is adjusted against it by the delegate.
        /// Every IDiagramElement, the reference included, then gets UpdateDiagramElement. Nothing
        /// happens when the first item maps to null.
        /// </summary>
        private void MakeSame(IEnumerable<GoObject> items, MakeSameMethodDelegate method)
        {
            // Copying to a list means the lazy selection filters are evaluated only once here.
            List<GoObject> itemList = items.ToList();

            // No element at least two elements selected?
            if (itemList.Count() > 1)
            {
                // Get first figure diagram element size/position
                GoObject firstFigure = GetFigureObject(itemList.First());

                if (firstFigure != null)
                {
                    //Set all values after the first one
                    foreach (GoObject goObject in itemList)
                    {
                        GoObject figure = GetFigureObject(goObject);

                        if (figure != null && figure != firstFigure)
                        {
                            // Use specified method to adapt the size
                            method(firstFigure, figure);
                        }

                        var node = goObject as IDiagramElement;
                        if (node != null)
                        {
                            node.UpdateDiagramElement();
                        }
                    }
                }
            }

        }
        #endregion Align Rights

        ///////////////////////////////////////////////////////////////////

        #region Make Equal Spacing

        private float CalculateSpacingAcross(IEnumerable<GoObject> diagramBaseNodes)
        {
            // Free horizontal gap per interval: from the leftmost left edge to the rightmost right
            // edge, minus all widths, divided by the selection count minus one. Example: nodes at
            // X 0, 30 and 100 with widths 10, 10 and 20 give (120 - 0 - 40) / 2 = 40. A negative
            // result means the widths exceed the span.
            float left = float.MaxValue;
            float right = float.MinValue;
            float totalWidth = 0f;

            foreach (GoObject goNode in diagramBaseNodes)
            {
                if (goNode != null)
                {
                    left = (goNode.Position.X < left) ? goNode.Position.X : left;
                    right = (goNode.Position.X + goNode.Size.Width > right) ? goNode.Position.X + goNode.Size.Width : right;
                    totalWidth += goNode.Size.Width;
                }
            }

            return (right - left - totalWidth) / (Selection.Count - 1);
        }

        /// <summary>
        /// True only when more than two elements are selected, every selected element is eligible
        /// for spacing, and the gap is not negative. Example: three 50-wide nodes within 0 to 100
        /// give (100 - 150) / 2 = -25, so the command is disabled.
        /// </summary>
        protected bool CanSpacingAcross()
        {
            if (Selection != null)
            {
                IEnumerable<GoObject> filteredSelection = GetAutoSpaceElementsFromSelection();

                int selectedCount = filteredSelection.Count();

                if (selectedCount > 2 && selectedCount == Selection.Count)
                {
                    return CalculateSpacingAcross(filteredSelection) >= 0f;
                }
            }
            return false;
        }

        private void MakeEqualHorizontalSpacingInternal()
        {
            IEnumerable<GoObject> filteredSelection = GetAutoSpaceElementsFromSelection();

            if (filteredSelection.Count() > 2)
            {
                float horizontalSpaceValue = CalculateSpacingAcross(filteredSelection);

                if (horizontalSpaceValue >= 0f)
                {
                    IComparer<GoObject> elementRightComparer = new ElementPositionComparer(Sorting.Horizontal);
                    List<GoObject> tempList = new List<GoObject>(filteredSelection);
                    // Elements are placed in the order produced by the comparer built with
                    // Sorting.Horizontal, and the first element in that order anchors the row.
                    tempList.Sort(elementRightComparer);
                    GoObject firstNode = tempList[0];

                    if (firstNode != null)
                    {
                        float accumulatedWidth = 0f;
                        for (int i = 0; i < tempList.Count; i++)
                        {
                            GoObject node = tempList[i];
                            if (node != null)
                            {
                                // Each X is the anchor's X plus i gaps plus the widths of all
                                // earlier elements. With the example above the positions are 0, 0
                                // + 40 + 10 = 50 and 0 + 80 + 20 = 100, so the last right edge
                                // stays at 120. At i = 0 the anchor is set to its own position.
                                node.Position = new PointF((firstNode.Position.X + (horizontalSpaceValue * i) + accumulatedWidth), node.Position.Y);
                                accumulatedWidth += node.Size.Width;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Vertical counterpart of CanSpacingAcross, with the same count, eligibility and
        /// non-negative gap checks.
        /// </summary>
        protected bool CanSpacingDown()
        {
            if (Selection != null)
            {
                IEnumerable<GoObject> filteredSelection = GetAutoSpaceElementsFromSelection();

                int selectedCount = filteredSelection.Count();

                if (selectedCount > 2 && selectedCount == Selection.Count)
                {
                    return CalculateSpacingDown(filteredSelection) >= 0f;
                }
            }
            return false;
        }

        private float CalculateSpacingDown(IEnumerable<GoObject> diagramBaseNodes)
        {
            // Same formula as the horizontal case, using tops, bottoms and heights. Tops 0, 25 and
            // 90 with heights 20, 20 and 30 give (120 - 0 - 70) / 2 = 25.
            float top = float.MaxValue;
            float bottom = float.MinValue;
            float totalHeight = 0f;

            foreach (GoObject diagramNode in diagramBaseNodes)
            {
                if (diagramNode != null)
                {
                    top = (diagramNode.Position.Y < top) ? diagramNode.Position.Y : top;
                    bottom = (diagramNode.Position.Y + diagramNode.Size.Height > bottom) ? diagramNode.Position.Y + diagramNode.Size.Height : bottom;
                    totalHeight += diagramNode.Size.Height;
                }
            }

            return (bottom - top - totalHeight) / (Selection.Count - 1);
        }

        /// <summary>
        /// A lazy filter over the live Selection, re-evaluated on every enumeration. Unlike the
        /// auto-size filter it includes DiagramInfoNotice. An empty list is returned when there is
        /// no selection.
        /// </summary>
        private IEnumerable<GoObject> GetAutoSpaceElementsFromSelection()
        {
            if (Selection != null)
            {
                // Only DiagramBaseNodes and DiagramNotices and FreeTextNodes can be auto sized...
                return Selection.Where(item => item is DiagramBaseNode || 
                                                item is NoticeTextNode ||
                                                item is DiagramInfoNotice ||
                                                item is FreeTextNode);
            }
            return new List<GoObject>();
        }

        /// <summary>
        /// Info notices are left out here, so the same-size commands leave them unchanged while the
        /// spacing commands move them.
        /// </summary>
        private IEnumerable<GoObject> GetAutoSizeElementsFromSelection()
        {
            if (Selection != null)
            {
                // Only DiagramBaseNodes, NoticeTextNodes and FreeTextNodes can be auto sized...
                return Selection.Where(item => item is DiagramBaseNode ||
                                            item is NoticeTextNode ||
                                            item is FreeTextNode);
            }
            return new List<GoObject>();
        }

        private void MakeEqualVerticalSpacingInternal()
        {
            IEnumerable<GoObject> filteredSelection = GetAutoSpaceElementsFromSelection();

            if (filteredSelection.Count() > 2)
            {
                float verticalSpaceValue = CalculateSpacingDown(filteredSelection);

                if (verticalSpaceValue >= 0f)
                {
                    IComparer<GoObject> elementTopComparer = new ElementPositionComparer(Sorting.Vertical);
                    List<GoObject> tempList = new List<GoObject>(filteredSelection);
                    tempList.Sort(elementTopComparer);
                    GoObject firstNode = tempList[0];

                    if (firstNode != null)
                    {
                        float accumulatedHeight = 0f;
                        for (int i = 0; i < tempList.Count; i++)
                        {
                            GoObject node = tempList[i];
                            if (node != null)
                            {
                                // Positions run down from the anchor's Y, adding one gap and the
                                // previous heights per step, in the order given by the
                                // Sorting.Vertical comparer.
                                node.Position = new PointF(node.Position.X, (firstNode.Position.Y + (verticalSpaceValue * i) + accumulatedHeight));

                                accumulatedHeight += node.Size.Height;
                            }
                        }
                    }
                }
            }
        }
        #endregion Make Equal Spacing

        #region Export

        /// <summary>
        /// Renders the document bounds into a PNG, scaled down when needed so neither side exceeds
        /// 32768 pixels, but never scaled up. Any failure is reported with
        /// DiagramBasicsBitmapExportErrorMessage; this includes zero-sized bounds, where the Bitmap
        /// constructor throws.
        /// </summary>
        internal void ExportAsBitmap(string fileName)
        {
            try
            {
                RectangleF diagramRect = Doc.ComputeBounds();
                Size imageSize = new Size((int)diagramRect.Width, (int)diagramRect.Height);

                // Calc the Size, because no image could be longer then 32768
                // Maximum available image size
                float maxImageSize = 32768f;

                // Calc the scale factor (image could not be more then 32768 pixel)
                float maxsizeReached = Math.Min(maxImageSize / imageSize.Width, maxImageSize / imageSize.Height);

                // Bounds of 65536 by 1000 give min(0.5, 32.768) = 0.5 and an image of 32768 by
                // 500. Bounds of 800 by 600 give factors above 1, which are capped to 1, so the
                // size is kept.
                if (maxsizeReached > 1)
                    maxsizeReached = 1;

                imageSize.Width = (int)(maxsizeReached * imageSize.Width);
                imageSize.Height = (int)(maxsizeReached * imageSize.Height);

                Bitmap bitmap = new Bitmap(imageSize.Width, imageSize.Height);
                Graphics g = Graphics.FromImage(bitmap);

                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

                GoView goView = new GoView();

                Color fillcolor = Color.Transparent;

                // The whole image is first filled with a transparent colour, so areas with no
                // objects stay transparent in the PNG.
                g.FillRectangle(new SolidBrush(fillcolor), 0, 0, imageSize.Width, imageSize.Height);

                // Move and scale the whole diagram image
                PointF point = diagramRect.Location;

                // Graphics transforms are prepended by default, so each point is first translated
                // so the bounds' top-left lands at the origin, then scaled by the same factor as
                // the image.
                g.ScaleTransform(maxsizeReached, maxsizeReached);
                g.TranslateTransform(-point.X, -point.Y);

                // Only objects that report CanView are painted, in document enumeration order.
                foreach (GoObject goObject in Doc)
                {
                    if (goObject.CanView())
                    {
                        goObject.Paint(g, goView);
                    }
                }

                g.Dispose();

                bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception ex)
            {
                DiagramBasicsBitmapExportErrorMessage message = new DiagramBasicsBitmapExportErrorMessage(GetExceptionText(ex));
                message.Submit();
                message.Display();
            }
        }

        /// <summary>
        /// Used only by SVG export. Left and top come from the smallest Left and Top of all diagram
        /// elements, moved out by 20 units. With no elements the Min call throws, and ExportAsSvg's
        /// catch reports it.
        /// </summary>
        private RectangleF GetDiagramRect()
        {
            // Get the dimensions of the whole diagram 
            float x = Doc.GetDiagramElements<IDiagramElement>(Doc, false).Cast<GoObject>().Select(item => item.Left).Min();
            float y = Doc.GetDiagramElements<IDiagramElement>(Doc, false).Cast<GoObject>().Select(item => item.Top).Min();
            float width = Doc.GetDiagramElements<IDiagramElement>(Doc, false).Cast<GoObject>().Select(item => item.Right).Max();
            float height = Doc.GetDiagramElements<IDiagramElement>(Doc, false).Cast<GoObject>().Select(item => item.Bottom).Max();
            x = x - 20;
            y = y - 20;
            width = width + 20;
            height = height + 20;

            // Set the resulting rectangle
            return new RectangleF(x, y, Math.Abs(x) + Math.Abs(width), Math.Abs(y) + Math.Abs(height));
        }

        internal void ExportAsBitmap()
        {
            // The save dialog proposes the diagram name as the file name; the export runs only on
            // OK.
            using (Forms.SaveFileDialog saveFileDialog = new Forms.SaveFileDialog())
            {
                saveFileDialog.Title = DiagramBasicsResources.SaveDiagramAsBitmapDialogCaption;
                saveFileDialog.FileName = Diagram.Name.Value;
                saveFileDialog.Filter = DiagramBasicsResources.FileSelectionPNGFiles;

                if (saveFileDialog.ShowDialog() == Forms.DialogResult.OK)
                {
                    ExportAsBitmap(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Switches the thread to the invariant culture during the export, so numbers are written
        /// with a period as decimal separator whatever the user's locale, and restores the previous
        /// culture afterwards. The writer renders this view's objects over the padded rectangle at
        /// scale 1, with pan and zoom controls and without painting the view itself.
        /// </summary>
        internal void ExportAsSvg(string fileName)
        {
            var oldCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                // Get the dimensions of the whole diagram
                RectangleF diagramRect = GetDiagramRect();

                Northwoods.Go.Svg.GoSvgWriter svgWriter = new Northwoods.Go.Svg.GoSvgWriter();
                svgWriter.View = this;
                svgWriter.PaintView = false;
                svgWriter.ObjectsLimitedToDocExtent = false;
                svgWriter.PanAndZoomControls = true;

                svgWriter.Generate(diagramRect, 1f, fileName);
            }
            catch (Exception ex)
            {
                DiagramBasicsBitmapExportErrorMessage message = new DiagramBasicsBitmapExportErrorMessage(GetExceptionText(ex));
                message.Submit();
                message.Display();
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCultureInfo;
        }

        internal void ExportAsSvg()
        {
            // Same flow as the bitmap variant, with the SVG caption and filter.
            using (Forms.SaveFileDialog saveFileDialog = new Forms.SaveFileDialog())
            {
                saveFileDialog.Title = DiagramBasicsResources.SaveDiagramAsSVGDialogCaption;
                saveFileDialog.FileName = Diagram.Name.Value;
                saveFileDialog.Filter = DiagramBasicsResources.FileSelectionSVGFiles;

                if (saveFileDialog.ShowDialog() == Forms.DialogResult.OK)
                {
                    ExportAsSvg(saveFileDialog.FileName);
                }
            }
        }
        #endregion Export

        /// <summary>
        /// Joins the non-empty messages of the exception and its inner chain with " - ", outermost
        /// first. Example: "A" wrapping an empty message that wraps "B" gives "A - B".
        /// </summary>
        internal static string GetExceptionText(Exception ex)
        {
            StringBuilder exception = new StringBuilder();

            if (!string.IsNullOrEmpty(ex.Message))
            {
                exception = new StringBuilder(ex.Message);
            }

            while (ex.InnerException != null)
            {
                ex = ex.InnerException;

                if (!string.IsNullOrEmpty(ex.Message))
                {
                    if (exception.Length > 0)
                        exception.Append(" - ");

                    exception.Append(ex.Message);
                }
            }
            return exception.ToString();
        }

        /// <summary>
        /// Removes the selected, deletable diagram elements from the diagram only; their entities
        /// are not deleted. A CompositionDiagramView can veto through CheckRemove. The loop runs
        /// over a copied array, so it is unaffected if removal alters the selection.
        /// </summary>
        internal void RemoveSelection()
        {
            bool doRemove = true;

            if (this is CompositionDiagramView)
            {
                doRemove = ((CompositionDiagramView)this).CheckRemove();
            }

            if (doRemove)
            {
                foreach (var goObject in Selection.CopyArray())
                {
                    var diagramElement = goObject as IDiagramElement;
                    if (diagramElement != null)
                    {
                        if (goObject.Deletable)
                        {
                            diagramElement.RemoveFromDiagram();
                        }
                    }
                }
                Doc.UpdateDiagram();
            }
        }

        /// <summary>
        /// Entity-backed elements are removed, and their entities deleted, only when
        /// CheckDeleteEntitiesFromProject agrees. Elements without an entity are simply removed.
        /// Composition documents then refresh the port connection layout before the diagram is
        /// updated.
        /// </summary>
        public override void DeleteSelection(GoSelection selection)
        {
            // Delete the diagram element(s) wich is/are selected
            foreach (GoObject goObject in Selection.CopyArray())
            {
                var diagramElementWithEntity = goObject as IDiagramElementWithEntity;
                if (diagramElementWithEntity != null)
                {
                    if (diagramElementWithEntity.CheckDeleteEntitiesFromProject())
                    {
                        // Remove diagram element from diagram
                        diagramElementWithEntity.RemoveFromDiagram();
                        diagramElementWithEntity.RemoveFromDiagram();

                        // Remove the related entity
                        diagramElementWithEntity.DeleteEntitiesFromProject();
                    }
                }
                else
                {
                    // Remove diagram elements without entity
                    var diagramElement = goObject as IDiagramElement;
                    if (diagramElement != null)
                    {
                        diagramElement.RemoveFromDiagram();
                    }
                }                    
            }

            // Update the port connection (if ports was changed)
            var doc = Doc as CompositionDiagramDocument;
            if (doc != null)
            {
                doc.UpdatePortConnetionLayoutInformation();
            }

            //Update the diagram for display
            Doc.UpdateDiagram();
        }

        #region SetToTop and Run

        internal void BringSelectedElementToFront()
        {
            // Only elements whose parent is a Boundary are reordered, within that boundary.
            // Top-level elements keep their place in their layer.
            foreach (var goObject in Selection)
            {
                // Diagram element is selected and is child of a packaged element?
                if (goObject != null && goObject.Parent is Boundary)
                {
                    // Bring selected element in front of all features of this packaged element
                    goObject.Parent.InsertAfter(null, goObject);
                }            
            }
        }

        internal void BringAllSelectedElementToFront()
        {
            // Reorders each selected object in every layer of its document that contains it.
            // Exceptions from a move are ignored, so the rest of the selection is still handled.
            foreach (GoObject goObject in Selection)
            {
                if (goObject != null)
                {
                    foreach (GoLayer layer in goObject.Document.Layers)
                    {
                        if (layer.Contains(goObject))
                        {
                            try
                            {
                                layer.MoveAfter(null, goObject);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }

        internal void SendAllSelectedElementToBack()
        {
            // Mirror of BringAllSelectedElementToFront, using MoveBefore; failures are likewise
            // ignored.
            foreach (GoObject goObject in Selection)
            {
                if (goObject != null)
                {
                    foreach (GoLayer layer in goObject.Document.Layers)
                    {
                        if (layer.Contains(goObject))
                        {
                            try
                            {
                                layer.MoveBefore(null, goObject);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }

        #endregion SetToTop

        /// <summary>
        /// With Ctrl, each notch of 120 zooms by 1 + 120 / 2400 = ×1.05 (×0.95 backwards). The
        /// cursor's document point is then put back under the cursor by shifting DocPosition by the
        /// difference before and after scaling. Otherwise each 120 of delta scrolls one line with
        /// the sign reversed, horizontally with Shift; integer division means deltas under 120 in
        /// size scroll nothing.
        /// </summary>
        public override void DoWheel(GoInputEventArgs evt)
        {
            if (evt != null && evt.Delta != 0)
            {
                if (evt.Control)
                {
                    PointF pos = this.DocPosition;
                    this.DocScale *= 1.0f + ((float)evt.Delta / 2400.0f);
                    PointF zoomedDocPoint = this.ConvertViewToDoc(evt.ViewPoint);
                    this.DocPosition = new PointF(pos.X + evt.DocPoint.X - zoomedDocPoint.X, pos.Y + evt.DocPoint.Y - zoomedDocPoint.Y);
                }
                else
                {
                    int lines = -evt.Delta / 120;
                    if (evt.Shift)
                        this.ScrollLine(lines, 0);
                    else
                        this.ScrollLine(0, lines);
                }
            }
        }

        protected virtual void SetMdiTabIcon()
        {
        }

        internal virtual void ShowHelp(int contextID)
        {
        }

        internal virtual void MakeDefaultAction()
        {
        }

        /// <summary>
        /// With a selection, collects the prototype of each prototypeable entity-backed element, or
        /// else its entity, and shows properties when any were found. With an empty selection it
        /// uses the composition's component type or the component diagram's software component.
        /// </summary>
        internal void ShowProperties()
        {
            if (Selection != null && !Selection.IsEmpty)
            {
                List<IBaseElement> entityList = new List<IBaseElement>();

                // Determine all related entities for the selected diagram elements
                foreach (GoObject goObject in Selection)
                {
                    if (goObject != null && goObject is IDiagramElementWithEntity)
                    {
                        // Is prototyp available
                        if (goObject is IPrototypeable)
                        {
                            entityList.Add(((IPrototypeable)goObject).Prototype);
                        }
                        else
                        {
                            entityList.Add(((IDiagramElementWithEntity)goObject).Entity);
                        }
                    }
                }

                if (entityList.Count > 0)
                {
                    ShowProperties(entityList);
                }
            }
            // no selection: use software component as current selection
            else if (Selection != null && Selection.IsEmpty)
            {
                // Determine entity for the current software component
                List<IBaseElement> entityList = new List<IBaseElement>();

                if (this is CompositionDiagramView)
                {
                    entityList.Add(((CompositionDiagramView)this).CompositionSwComponentType);
                }
                else if (this is ComponentDiagramView)
                {
                    entityList.Add(((ComponentDiagramView)this).ComponentDiagram.SoftwareComponent);
                }

                ShowProperties(entityList);
            }
        }

        /// <summary>
        /// In composition views, an empty selection shows the dialog for the component type.
        /// Otherwise only the first selected object counts: an entity-backed, prototypeable one
        /// with an entity shows its prototype, and a port shows its entity. Component views always
        /// show the software component. Application.DoEvents processes pending window messages
        /// before and after each dialog.
        /// </summary>
        internal virtual void ShowProperties(List<IBaseElement> entityList)
        {
            if (this is CompositionDiagramView)
            {
                CompositionDiagramView compositionView = (CompositionDiagramView)this;

                if (compositionView.Selection.Count == 0)
                {
                    compositionView.DiagramManagerPart.
                        RpDialogManager.ShowDialog(compositionView.CompositionSwComponentType);
                }
                else
                {
                    GoObject goObject = compositionView.Selection.First;
                    if (goObject != null)
                    {
                        if (goObject is IDiagramElementWithEntity && goObject is IPrototypeable)
                        {
                            if (((IDiagramElementWithEntity)goObject).Entity != null)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                compositionView.DiagramManagerPart.
                                    RpDialogManager.ShowDialog(((IPrototypeable)goObject).Prototype);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                        else if (goObject is DiagramBasePort)
                        {
                            if (((DiagramBasePort)goObject).Entity != null)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                compositionView.DiagramManagerPart.
                                    RpDialogManager.ShowDialog(((DiagramBasePort)goObject).Entity);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }
                }

            }
            else if (this is ComponentDiagramView)
            {
                ComponentDiagramView componentView = (ComponentDiagramView)this;

                System.Windows.Forms.Application.DoEvents();
                componentView.DiagramManagerPart.RpDialogManager.
                    ShowDialog(componentView.ComponentDiagram.SoftwareComponent);
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Refuses new connections unless a subclass overrides this.
        /// </summary>
        internal virtual bool CheckAddNewConnection(DiagramBasePort port)
        {
            return false;
        }

        /// <summary>
        /// Brings the current selection forward and activates the view before replacing the
        /// selection with the given element. Passing null only clears the selection.
        /// </summary>
        internal void SelectElement(GoObject element)
        {
            if (Selection != null)
            {
                BringSelectedElementToFront();
                SetView();//is needed for the software component
                Selection.Clear();
                if (element != null)
                {
                    Selection.Select(element);
                }
            }
        }

        /// <summary>
        /// Climbs Parent links while the parent is an IDiagramElement and updates only the topmost
        /// one. For example, a port inside a node inside a boundary, all diagram elements, updates
        /// the boundary. Elements that are not GoObjects update themselves.
        /// </summary>
        internal void UpdateDiagramElement(IDiagramElement element)
        {
            if (element != null)
            {
                GoObject goObject = element as GoObject;
                if (goObject != null)
                {
                    var parentDiagramElement = goObject.Parent as IDiagramElement;
                    if (parentDiagramElement != null)
                    {
                        UpdateDiagramElement(parentDiagramElement);
                    }
                    else
                    {
                        element.UpdateDiagramElement();
                    }
                }
                else
                {
                    element.UpdateDiagramElement();
                }
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Returns the non-null entities of the entity-backed selected elements, in selection order
        /// and without removing duplicates, so two elements sharing an entity add it twice. Returns
        /// an empty list when there is no selection.
        /// </summary>
        internal List<IBaseElement> CollectEntitiesFromSelection()
        {
            List<IBaseElement> entityList = new List<IBaseElement>();

            if (Selection != null)
            {
                // Determine all related entities for the selected diagram elements
                foreach (GoObject goObject in Selection)
                {
                    var diagramElementWithEntity = goObject as IDiagramElementWithEntity;
                    if (diagramElementWithEntity != null)
                    {
                        if (diagramElementWithEntity.Entity != null)
                        {
                            entityList.Add(diagramElementWithEntity.Entity);
                        }
                    }
                }
            }
            return entityList;
        }

        #endregion Helper
    }
}
