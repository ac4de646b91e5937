/*
 * Draws a port interface as a shaded rectangle beside its owning diagram port, holding a collapse
 * handle, a header and an element list, plus a connection port and a connection link that are
 * added to the document rather than to this node. Setup runs in stages: the constructor or the
 * importer sets the port, the stored id, name and position; InitEntityReference resolves the
 * entity; InitAfterImport then builds the figure and its children, sizes the figure and subscribes
 * to changes. Layout runs from LayoutChildren through SetFigureSize, which sizes the figure from
 * the header and visible elements and then re-anchors the port figure and connection port, and
 * then places the text notice ports. The Add and Check methods forward to the entity according to
 * its interface kind, and subclasses supply entity lookup, list filling and change handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Northwoods.Go;
using Northwoods.Go.Xml;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// Implements IGoCollapsible, so Collapse and Expand switch whether the element list is shown
    /// and resize the figure.
    /// </summary>
    internal abstract class InterfaceInDiagramBasics : GoNode, IDiagramElementWithEntity, IDiagramElement, IDiagramElementWithNotices, IGoCollapsible
    {
        private readonly Color selectionColor = SystemColors.Highlight;
        private readonly Color selectionTextColor = SystemColors.HighlightText;
        /// <summary>
        /// Serialized identity used by InitEntityReference when no live entity is set; the EntityId
        /// getter falls back to this value when the combined id cannot be formed.
        /// </summary>
        private string entityId = string.Empty;
        private string entityName = string.Empty;
        private Color fillColor = CommonDiagramConstants.DefaultInterfaceColor;
        /// <summary>
        /// False by default, so the element list stays hidden until Expand, an IsExpanded setter or
        /// one of the Add methods sets it.
        /// </summary>
        private bool isExpanded;
        /// <summary>
        /// PointF.Empty means "not set", and InitFigure then derives the position from the port
        /// alignment; a stored position of exactly 0,0 also counts as unset.
        /// </summary>
        private PointF initialPosition = PointF.Empty;

        private IPortInterface interfaceInDiagram;
        protected DiagramBaseDocument diagramBaseDocument;
        private DiagramBasePort port;
        private GoRectangle figure;
        private InterfaceConnectionInDiagramBasics interfaceConnection;
        private InterfaceConnectionPortInDiagramBasics interfaceConnectionPort;
        /// <summary>
        /// Filled by the subclass through InitInterfaceElementList and AddInterfaceElement.
        /// </summary>
        internal InterfaceElementList interfaceElementList;
        private InterfaceElementListHeader interfaceElementListHeader;
        private InterfaceListGroupCollapsibleHandle collapsibleHandle;
        /// <summary>
        /// Created on first use by the TextNoticePorts property; read the list through that
        /// property, not through this field.
        /// </summary>
        private List<TextNoticePort> textNoticePorts;

        /// <summary>
        /// Only stores references; no figure or child is built until InitAfterImport runs.
        /// </summary>
        protected InterfaceInDiagramBasics(IPortInterface interfaceInDiagram, DiagramBaseDocument baseDocument, DiagramBasePort port)
        {
            this.interfaceInDiagram = interfaceInDiagram;
            this.diagramBaseDocument = baseDocument;
            this.port = port;
        }

        /// <summary>
        /// Leaves every reference null; the values then come through setters such as EntityId,
        /// EntityName, DiagramBasePort, InitialPosition, Visible, IsExpanded and FillColor, which
        /// match the binding names registered in InitBindingTransformer.
        /// </summary>
        protected InterfaceInDiagramBasics()
        {
        }

        protected DiagramBaseDocument DiagramBaseDocument
        {
            get { return diagramBaseDocument; }
        }

        /// <summary>
        /// Rebuilds the list through the subclass and then lays out; the layout step does nothing
        /// while Initializing, before the list exists, without a document, or while document
        /// updates are suspended.
        /// </summary>
        public void UpdateDiagramElement()
        {
            InitInterfaceElementList();
            LayoutChildren(null);
        }

        /// <summary>
        /// For importer.
        /// DiagramBaseDocument property can be null.
        /// </summary>
        public void InitDocumentReference(DiagramBaseDocument baseDocument)
        {
            this.diagramBaseDocument = baseDocument;
        }

        /// <summary>
        /// Unsubscribes first so that no change events fire during teardown, then removes the
        /// notice ports, the connection and the connection port and detaches from the port, and
        /// finally removes this node.
        /// </summary>
        public void RemoveFromDiagram()
        {
            this.DeleteDiagramElementChangedEventHandler();
            this.RemoveChildsFromDiagram();
            this.Remove();
        }

        /// <summary>
        /// Resolves the entity only when none is set and an id is stored: it looks up by id first
        /// and falls back to the name only if the id finds nothing. The match goes through the
        /// subclass GetEntity and is kept only if it is an IPortInterface. Returns whether an
        /// entity is present afterwards, including one that was already set.
        /// </summary>
        public bool InitEntityReference(object owner)
        {
            if (this.interfaceInDiagram == null && ( !string.IsNullOrEmpty(entityId) ))
            {
                var tempEntity = (object)null;
                if (!string.IsNullOrEmpty(entityId))
                {
                    tempEntity = diagramBaseDocument.GetEntityById(entityId, owner);
                }
                if (tempEntity == null && !string.IsNullOrEmpty(entityName))
                {
                    tempEntity = diagramBaseDocument.GetEntityByName(owner, entityName);
                }
                if (tempEntity != null)
                {
                    this.interfaceInDiagram = GetEntity(tempEntity) as IPortInterface;
                }
            }

            return interfaceInDiagram != null;
        }

        protected virtual void Init()
        {
        }

        public abstract object GetEntity(object element);

        public virtual void InitAfterImport()
        {
            this.AutoRescales = false;
            this.Deletable = false;
            this.port.PortInterface = this;

            InitFigure();

            InitInterfaceElements();

            this.LayoutInterfaceConnectionPort();

            this.SetFigureSize();

            if (this.interfaceConnection != null)
                this.interfaceConnection.Visible = this.Visible;

            // The port is only ever switched on here, never hidden.
            if (this.port != null && this.Visible)
                this.port.Visible = true;

            this.CreateDiagramElementChangedEventHandler();
        }
        /// <summary>
        /// Creates the transformer T, allowing a non-public parameterless constructor, and
        /// registers it with the listed binding names on the given reader/writer.
        /// </summary>
        internal static void InitBindingTransformer<T>(GoXmlReaderWriterBase rw)
        {
            var transformer = (T)Activator.CreateInstance(typeof(T), true);
            var expectedBindings = new List<string>
                                   {
                                       "EntityId",
                                       "EntityName",
                                       "DiagramBasePort",
                                       "InitialPosition",
                                       "Visible",
                                       "IsExpanded",
                                       "FillColor",
                                   };
            DiagramXmlBindingTransformerBasics.CreateNew(transformer, expectedBindings, rw);
        }

        /// <summary>
        /// The getter reports the live figure position, or Empty before the figure exists. The
        /// setter only stores the field, which takes effect at the next InitFigure.
        /// </summary>
        internal PointF InitialPosition
        {
            get { return this.figure != null ? this.figure.Position : PointF.Empty; }
            set { this.initialPosition = value; }
        }

        /// <summary>
        /// Creates the figure only once and adds it as a child. It places the figure relative to
        /// the port only if no position was stored.
        /// </summary>
        private void InitFigure()
        {
            if (this.figure == null)
            {
                this.figure = new GoRectangle
                              {
                                  Brush = new SolidBrush(this.fillColor),
                                  DragsNode = true,
                                  Selectable = false,
                                  Resizable = false,
                                  Shadowed = true
                              };
                this.Add(this.figure);
            }
            if (this.initialPosition.IsEmpty && this.port != null)
            {
                // Example with the port at 100,200: Bottom gives 130,230; Top gives 130,170; any
                // alignment not listed gives 130,200. For Left with a header 80 wide, the result
                // is 100-50-80 = -30,200, so the box ends 50 units left of the port.
                var portPos = this.port.Position;
                switch (this.port.Alignment)
                {
                    case PortAlignmentInDiagram.Bottom:
                        this.initialPosition = new PointF(portPos.X + 30, portPos.Y + 30);
                        break;
                    case PortAlignmentInDiagram.Top:
                        this.initialPosition = new PointF(portPos.X + 30, portPos.Y - 30);
                        break;
                    case PortAlignmentInDiagram.Left:
                        // This header is created only to measure its width and is not added to the
                        // node.
                        var header = InterfaceElementListHeader.CreateNew(this.InterfaceInDiagram);
                        var width = header.Size.Width;
                        this.initialPosition = new PointF((portPos.X - 50 - width), portPos.Y);
                        break;
                    default:
                        this.initialPosition = new PointF(portPos.X + 30, portPos.Y);
                        break;
                }
            }
            // Applied on every call, so calling this again moves the figure back to
            // initialPosition.
            this.figure.Position = this.initialPosition;
        }

        /// <summary>
        /// Each child is created only once. The connection port and the connection go into the
        /// document rather than into this node, so they do not move with the group and
        /// RemoveChildsFromDiagram must remove them separately. The connection joins this.port to
        /// the connection port, so it must come after it.
        /// </summary>
        private void InitInterfaceElements()
        {
            if (this.collapsibleHandle == null)
            {
                this.collapsibleHandle = InterfaceListGroupCollapsibleHandle.CreateNew();
                this.collapsibleHandle.Position = new PointF(this.figure.Left + 2, this.figure.Top + 3);
                this.Add(this.collapsibleHandle);
            }
            if (this.interfaceConnectionPort == null)
            {
                this.interfaceConnectionPort = InterfaceConnectionPortInDiagramBasics.CreateNew(this.diagramBaseDocument,
                                                                                                new PointF(this.figure.Left, this.figure.Position.Y + 5));
                this.diagramBaseDocument.Add(this.interfaceConnectionPort);
            }
            if (this.interfaceConnection == null)
            {
                this.interfaceConnection = InterfaceConnectionInDiagramBasics.CreateNew(this.diagramBaseDocument, this.port, this.interfaceConnectionPort);
                this.diagramBaseDocument.Add(this.interfaceConnection);
            }
            if (this.interfaceElementListHeader == null)
            {
                this.interfaceElementListHeader = InterfaceElementListHeader.CreateNew(this.InterfaceInDiagram);
                this.Add(this.interfaceElementListHeader);
            }
            if (this.interfaceElementList == null)
            {
                this.interfaceElementList = InterfaceElementList.CreateNew();
                this.Add(this.interfaceElementList);
            }

            // The header starts 3 units right of the collapse handle at the figure top, and the
            // list starts 1 unit below the header. Example: figure Left 10, handle width 12 gives
            // header X 25.
            var startPos = new PointF(this.figure.Left + this.collapsibleHandle.Width + 3, figure.Top);
            var secondPos = new PointF(startPos.X, startPos.Y + this.interfaceElementListHeader.Height + 1);

            this.interfaceElementListHeader.Position = startPos;
            this.interfaceElementList.Position = secondPos;
        }

        internal DiagramBasePort DiagramBasePort
        {
            get { return this.port; }
            set { this.port = value; }
        }

        /// <summary>
        /// Returns the stored id as read, not the combined id that the EntityId getter builds.
        /// </summary>
        public string GetLegacyEnitityId()
        {
            return entityId;
        }

        /// <summary>
        /// Requires a resolved entity; Entity is null until InitEntityReference succeeds.
        /// </summary>
        public bool CheckDeleteEntitiesFromProject()
        {
            return this.Entity.CheckDelete();
        }

        /// <summary>
        /// Deletion goes through the port, which decides whether it is allowed; handlers are
        /// removed only when it goes ahead.
        /// </summary>
        public void DeleteEntitiesFromProject()
        {
            if (this.port != null && this.port.CheckDeletePortInterfaceFromDiagram())
            {
                DeleteDiagramElementChangedEventHandler();
                this.port.DeletePortInterfaceFromDiagram();
            }
        }

        /// <summary>
        /// Unsubscribes any child that is a diagram element with an entity before the group removes
        /// it.
        /// </summary>
        public override bool Remove(GoObject obj)
        {
            var diagramElement = obj as IDiagramElementWithEntity;
            if (diagramElement != null)
            {
                diagramElement.DeleteDiagramElementChangedEventHandler();
            }
            return base.Remove(obj);
        }

        /// <summary>
        /// Iterates a snapshot and then clears the list. Requires the port to be set, because it is
        /// dereferenced at the end.
        /// </summary>
        public void RemoveChildsFromDiagram()
        {
            // remove TextNoticePorts
            foreach (var textNoticePort in this.TextNoticePorts.ToArray())
            {
                textNoticePort.RemoveFromDiagram();
            }
            this.TextNoticePorts.Clear();

            // remove interfaceConnection
            if (this.interfaceConnection != null)
                this.interfaceConnection.Remove();

            // remove interfaceConnectionPort
            if (this.interfaceConnectionPort != null)
                this.interfaceConnectionPort.Remove();

            this.port.PortInterface = null;
        }

        /// <summary>
        /// Width is the header width, or when expanded the widest interface element if that is
        /// wider. The header and the list both get that width, and the figure adds the margins, the
        /// handle width and 2. Example: header 80, elements 60 and 110, expanded gives 110, and
        /// with a handle 12 wide the figure is 110+left+right margins+14. Height is the header plus
        /// the top and bottom margins, plus the list height and 2 only when the list is visible.
        /// </summary>
        private void SetFigureSize()
        {
            if (this.interfaceElementList != null)
            {
                // The using block brackets all size changes with the helper and ends when it is
                // disposed.
                using (var helper = new SuspendChangedEventHelper(this.DiagramBaseDocument, this))
                {
                    this.DiagramBaseDocument.DiagramView.Selection.Clear();
                    // The list shows only when expanded and non-empty, so an expanded interface
                    // with no elements keeps the header-only height.
                    this.interfaceElementList.Visible = this.isExpanded && this.interfaceElementList.Count > 0;
                    var maxwidth = this.interfaceElementListHeader.Width;
                    if (this.isExpanded)
                    {
                        foreach (var item in this.interfaceElementList.Where(item => item is InterfaceElementInDiagramBasics))
                        {
                            maxwidth = Math.Max(maxwidth, item.Width);
                        }
                    }
                    this.interfaceElementListHeader.Width = maxwidth;
                    this.interfaceElementList.Width = maxwidth;
                    maxwidth += CommonDiagramConstants.InterfaceElementListLeftMargin + CommonDiagramConstants.InterfaceElementListRightMargin +
                                this.collapsibleHandle.Width + 2;
                    var maxheight = this.interfaceElementListHeader.Height +
                                    CommonDiagramConstants.InterfaceElementListTopMargin + CommonDiagramConstants.InterfaceElementListBottomMargin;
                    if (this.interfaceElementList.Visible)
                    {
                        maxheight += this.interfaceElementList.Height + 2;
                    }

                    this.figure.Height = maxheight;
                    this.figure.Width = maxwidth;
                    // The port figure and the connection port depend on the figure edges, so they
                    // are laid out after the resize.
                    this.port.LayoutPortFigure();
                    this.LayoutInterfaceConnectionPort();
                }
            }
        }

        /// <summary>
        /// The changed child is ignored; every call does a full layout.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            this.LayoutChildrenInternal();
        }

        private void LayoutChildrenInternal()
        {
            if (!this.Initializing && this.interfaceElementList != null && this.DiagramBaseDocument != null && !this.DiagramBaseDocument.SuspendUpdateDiagram)
            {
                this.SetFigureSize();
                this.LayoutTextNoticePorts();
            }
        }

        /// <summary>
        /// Only an actual change to the bounds, such as a move, re-anchors the connection port.
        /// </summary>
        public override RectangleF Bounds
        {
            get { return base.Bounds; }
            set
            {
                if (base.Bounds != value)
                {
                    base.Bounds = value;
                    this.LayoutInterfaceConnectionPort();
                }
            }
        }
        /// <summary>
        /// Picks the figure side that faces the port: a port X left of the figure center X uses the
        /// left edge, otherwise the right edge, 5 units below the top. Example: figure Left 100,
        /// width 80, center 140 and port X 90 give 100,Top+5. The view is invalidated only when the
        /// position actually changes.
        /// </summary>
        internal void LayoutInterfaceConnectionPort()
        {
            if (this.diagramBaseDocument != null && this.diagramBaseDocument.DiagramView != null && this.interfaceConnectionPort != null)
            {
                PointF interfaceConnectionPortPosition;
                var portPos = this.port.Position;
                if (portPos.X < this.figure.Center.X)
                {
                    interfaceConnectionPortPosition = new PointF(this.figure.Left, this.figure.Top + 5);
                }
                else
                {
                    interfaceConnectionPortPosition = new PointF(this.figure.Right, this.figure.Top + 5);
                }
                if (this.interfaceConnectionPort.Position != interfaceConnectionPortPosition)
                {
                    this.interfaceConnectionPort.Position = interfaceConnectionPortPosition;
                    diagramBaseDocument.DiagramView.Invalidate();
                }
            }
        }

        /// <summary>
        /// Selection handles are drawn around the rectangle rather than around the whole group.
        /// </summary>
        public override GoObject SelectionObject
        {
            get { return this.figure; }
        }

        internal GoRectangle Figure
        {
            get { return this.figure; }
            set { this.figure = value; }
        }

        internal void AddInterfaceElement(InterfaceElementInDiagramBasics element)
        {
            this.interfaceElementList.Add(element);
        }

        /// <summary>
        /// Printability follows visibility, and the connection and notice ports mirror it; the port
        /// is only switched on, never hidden, when this node hides.
        /// </summary>
        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                base.Printable = value;
                if (this.interfaceConnection != null)
                    this.interfaceConnection.Visible = value;
                if (this.port != null)
                {
                    if (value)
                        this.port.Visible = true;
                }
                foreach (var textNoticeBasicPort in this.TextNoticePorts)
                {
                    textNoticeBasicPort.SetVisible(value);
                }
            }
        }

        public override string ToString()
        {
            if (InterfaceInDiagram != null)
                return InterfaceInDiagram.ShortName.Value;
            return string.Empty;
        }

        internal IPortInterface InterfaceInDiagram
        {
            get { return this.interfaceInDiagram; }
        }

        public IIdentifiable Entity
        {
            get { return this.interfaceInDiagram; }
        }

        /// <summary>
        /// When the entity, the port and the port's entity are all available, the id is the XOR of
        /// the port id and the interface id, so the same interface shown on two ports gets two
        /// different ids. Otherwise it returns the stored string.
        /// </summary>
        public string EntityId
        {
            get
            {
                return (this.Entity != null && this.port != null && this.port.PortInDiagram != null) 
                    ? InterfaceInDiagramBasics.CombineGUIDs(this.port.PortInDiagram.SdId, this.Entity.SdId).ToString() 
                    : this.entityId;
            }
            set { this.entityId = value; }
        }

        /// <summary>
        /// The getter refreshes the cached name from the entity whenever one is resolved, so the
        /// cache holds the last known name once the entity is gone.
        /// </summary>
        internal string EntityName
        {
            get
            {
                if (this.Entity != null)
                    this.entityName = this.Entity.ShortName.Value;
                return this.entityName;
            }
            set { this.entityName = value; }
        }

        internal Color SelectionColor
        {
            get { return this.selectionColor; }
        }

        internal Color SelectionTextColor
        {
            get { return this.selectionTextColor; }
        }
        internal void Hide()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Each Add method does nothing unless the entity's own check passes, and it sets
        /// isExpanded first so that the new item is visible at the next layout. Apart from the
        /// parameterless AddNewModeDeclarationGroup, these methods do not lay out by themselves.
        /// </summary>
        internal void AddNewDataElement()
        {
            var senderReceiverInterface = this.interfaceInDiagram as ISenderReceiverInterface;
            if (senderReceiverInterface != null && senderReceiverInterface.CheckAddNewDataElement())
            {
                this.isExpanded = true;
                senderReceiverInterface.AddNewDataElement();
            }
        }
        /// <summary>
        /// Returns default(ElementCheckResult) when the interface is not of the kind needed.
        /// </summary>
        internal ElementCheckResult CheckAddNewDataElement()
        {
            var senderReceiverInterface = this.interfaceInDiagram as ISenderReceiverInterface;
            return senderReceiverInterface != null ? senderReceiverInterface.CheckAddNewDataElement() : default(ElementCheckResult);
        }

        internal void AddNewOperation()
        {
            var clientServerInterface = this.interfaceInDiagram as IClientServerInterface;
            if (clientServerInterface != null && clientServerInterface.CheckAddNewOperation())
            {
                this.isExpanded = true;
                clientServerInterface.AddNewOperation();
            }
        }
        internal ElementCheckResult CheckAddNewOperation()
        {
            var clientServerInterface = this.interfaceInDiagram as IClientServerInterface;
            return clientServerInterface != null ? clientServerInterface.CheckAddNewOperation() : default(ElementCheckResult);
        }
        /// <summary>
        /// Creates a new prototype in the interface and a new mode declaration group in the owning
        /// package, then types the prototype with that group. The cast of Owner to IARPackage
        /// throws InvalidCastException if the owner is some other kind. This overload also
        /// refreshes the diagram.
        /// </summary>
        internal void AddNewModeDeclarationGroup()
        {
            var modeSwitchInterface = this.interfaceInDiagram as IModeSwitchInterface;
            if (modeSwitchInterface != null && modeSwitchInterface.ModeGroup.CheckSetNew())
            {
                var modeGroupPrototype = modeSwitchInterface.ModeGroup.SetNew();
                var item = ((IARPackage)modeSwitchInterface.Owner).Elements.AddNewModeDeclarationGroup();
                if (modeGroupPrototype != null)
                {
                    modeGroupPrototype.TypeTref.Set(item);
                }
                this.isExpanded = true;
                this.UpdateDiagramElement();
            }
        }
        internal ElementCheckResult CheckAddNewModeDeclarationGroup()
        {
            var modeSwitchInterface = this.interfaceInDiagram as IModeSwitchInterface;
            return modeSwitchInterface != null ? modeSwitchInterface.ModeGroup.CheckSetNew() : default(ElementCheckResult);
        }

        /// <summary>
        /// Types the new prototype with the given group instead of creating one, and leaves layout
        /// to the caller.
        /// </summary>
        internal void AddNewModeDeclarationGroup(IModeDeclarationGroup modeDeclarationGroupType)
        {
            var modeSwitchInterface = this.interfaceInDiagram as IModeSwitchInterface;
            if (modeSwitchInterface != null && modeSwitchInterface.ModeGroup.CheckSetNew())
            {
                this.isExpanded = true;
                var modeGroupPrototype = modeSwitchInterface.ModeGroup.SetNew();
                if (modeGroupPrototype != null)
                {
                    modeGroupPrototype.TypeTref.Set(modeDeclarationGroupType);
                }
            }
        }
        /// <summary>
        /// Returns the same check as the parameterless overload.
        /// </summary>
        internal ElementCheckResult CheckAddNewModeDeclarationGroup(IModeDeclarationGroupPrototype modeDeclarationGroupType)
        {
            var modeSwitchInterface = this.interfaceInDiagram as IModeSwitchInterface;
            return modeSwitchInterface != null ? modeSwitchInterface.ModeGroup.CheckSetNew() : default(ElementCheckResult);
        }

        /// <summary>
        /// Adds a parameter to a parameter interface when its check passes.
        /// </summary>
        internal void AddNewCalibrationElementArray()
        {
            var senderReceiverInterface = this.interfaceInDiagram as IParameterInterface;
            if (senderReceiverInterface != null && senderReceiverInterface.CheckAddNewParameter())
            {
                this.isExpanded = true;
                senderReceiverInterface.AddNewParameter();
            }
        }

        internal void AddNewTrigger()
        {
            var triggerInterface = this.interfaceInDiagram as ITriggerInterface;
            if (triggerInterface != null && triggerInterface.Triggers.CheckAddNew())
            {
                this.isExpanded = true;
                triggerInterface.Triggers.AddNew();
            }
        }
        internal void AddNewNvData()
        {
            var nvDataInterface = this.interfaceInDiagram as INvDataInterface;
            if (nvDataInterface != null && nvDataInterface.NvDatas.CheckAddNew())
            {
                this.isExpanded = true;
                nvDataInterface.NvDatas.AddNew();
            }
        }
        internal ElementCheckResult CheckAddNewCalibrationElementArray()
        {
            var senderReceiverInterface = this.interfaceInDiagram as IParameterInterface;
            return senderReceiverInterface != null ? senderReceiverInterface.CheckAddNewParameter() : default(ElementCheckResult);
        }

        internal ElementCheckResult CheckAddNewTrigger()
        {
            var triggerInterface = this.interfaceInDiagram as ITriggerInterface;
            return triggerInterface != null ? triggerInterface.Triggers.CheckAddNew() : default(ElementCheckResult);
        }

        internal ElementCheckResult CheckAddNewNvData()
        {
            var nvDataInterface = this.interfaceInDiagram as INvDataInterface;
            return nvDataInterface != null ? nvDataInterface.NvDatas.CheckAddNew() : default(ElementCheckResult);
        }

        /// <summary>
        /// Places the notice 50 units right of and below this node's position, and sets the label
        /// only for a non-empty name. Returns the created node.
        /// </summary>
        internal object AddNewTextNotice(string name)
        {
            var textNoticePosition = new PointF(this.Position.X + 50, this.Position.Y + 50);
            var newTextnode = NoticeTextNode.CreateNew(this.diagramBaseDocument, this, textNoticePosition);
            if (newTextnode != null && !string.IsNullOrEmpty(name))
                newTextnode.Label.Text = name;
            return newTextnode;
        }

        internal void AddNewTextNotice(PointF position)
        {
            NoticeTextNode.CreateNew(this.diagramBaseDocument, this, position);
        }

        /// <summary>
        /// Runs the view's default action only for a plain double click in a DiagramBaseView;
        /// returns true in every case, which marks the event as handled.
        /// </summary>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            if (view != null && view is DiagramBaseView)
            {
                if (!evt.Shift && !evt.Control)
                {
                    ((DiagramBaseView)view).MakeDefaultAction();
                }
            }

            return true;
        }

        #region IGoCollapsible Members

        /// <summary>
        /// Sets the flag, lays out again and notifies the view; requires the document and its view
        /// to be present.
        /// </summary>
        public void Collapse()
        {
            this.isExpanded = false;
            this.LayoutChildren(null);
            this.DiagramBaseDocument.DiagramView.OnChanged(new GoChangedEventArgs());
        }

        public void Expand()
        {
            this.isExpanded = true;
            this.LayoutChildren(null);
            this.DiagramBaseDocument.DiagramView.OnChanged(new GoChangedEventArgs());
        }


        /// <summary>
        /// Always reports true; assignments are ignored.
        /// </summary>
        public bool Collapsible { get { return true; } set { } }

        /// <summary>
        /// The setter does not lay out; use Expand or Collapse for an immediate redraw.
        /// </summary>
        public bool IsExpanded { get { return this.isExpanded; } set { this.isExpanded = value; } }

        /// <summary>
        /// The getter reads the live brush of the figure, or the default color before the figure
        /// exists. The setter also stores the value for InitFigure to use.
        /// </summary>
        internal Color FillColor
        {
            get
            {
                return this.Figure != null ? this.Figure.BrushColor : CommonDiagramConstants.DefaultInterfaceColor;
            }
            set
            {
                this.fillColor = value;
                if (this.Figure != null)
                    this.Figure.BrushColor = value;
            }
        }

        #endregion

        /// <summary>
        /// Any property change refreshes the port's diagram element, which depends on the port
        /// being set.
        /// </summary>
        protected virtual void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            port.UpdateDiagramElement();
        }

        /// <summary>
        /// Only a top-level node, one with a layer and no parent, is moved within its layer when
        /// selected, so that it draws over its siblings.
        /// </summary>
        public override void OnGotSelection(GoSelection sel)
        {
            base.OnGotSelection(sel);
            if (this.Layer != null && this.Parent == null)
            {
                this.Layer.MoveAfter(null, this);
            }
        }

        #region Implementation of ITextNoticeContainer

        public List<TextNoticePort> TextNoticePorts
        {
            get { return textNoticePorts ?? (textNoticePorts = new List<TextNoticePort>()); }
        }

        /// <summary>
        /// The port starts at this node's position; LayoutTextNoticePorts moves it to an edge
        /// later.
        /// </summary>
        public TextNoticePort AddTextNoticePort()
        {
            var textNoticeBasicPort = TextNoticePort.CreateNew(this.diagramBaseDocument);
            textNoticeBasicPort.Position = this.Position;
            this.TextNoticePorts.Add(textNoticeBasicPort);
            return textNoticeBasicPort;
        }

        /// <summary>
        /// Chooses the edge from where the notice node lies relative to this node's center and puts
        /// the port at the midpoint of that figure edge. Example: figure Left 10, Top 20, width
        /// 100, height 40 with Top gives 60,20; any other alignment falls back to the left edge, as
        /// with Left. The notice node is then told the new port position.
        /// </summary>
        public void LayoutTextNoticePorts()
        {
            foreach (var textNoticeBasicPort in this.TextNoticePorts)
            {
                if (textNoticeBasicPort != null && textNoticeBasicPort.NoticeTextNode != null && this.Figure != null)
                {
                    var alignment = TextNoticePort.GetDependentPosition(textNoticeBasicPort.NoticeTextNode.Position, this.Center);
                    switch (alignment)
                    {
                        case PortAlignmentInDiagram.Left:
                            textNoticeBasicPort.Position = new PointF(this.Figure.Left, this.Figure.Top + this.Figure.Height/2);
                            break;
                        case PortAlignmentInDiagram.Right:
                            textNoticeBasicPort.Position = new PointF(this.Figure.Right, this.Figure.Top + this.Figure.Height/2);
                            break;
                        case PortAlignmentInDiagram.Top:
                            textNoticeBasicPort.Position = new PointF(this.Figure.Left + this.Figure.Width/2, this.Figure.Top);
                            break;
                        case PortAlignmentInDiagram.Bottom:
                            textNoticeBasicPort.Position = new PointF(this.Figure.Left + this.Figure.Width/2, this.Figure.Bottom);
                            break;
                        default:
                            textNoticeBasicPort.Position = new PointF(this.Figure.Left, this.Figure.Top + this.Figure.Height/2);
                            break;
                    }

                    textNoticeBasicPort.NoticeTextNode.SetPortPosition(textNoticeBasicPort);
                }
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// XORs the 16 bytes of the two GUIDs, so the argument order does not matter, and combining
        /// the result with g2 again gives back g1.
        /// </summary>
        internal static Guid CombineGUIDs(Guid g1, Guid g2)
        {
            var one = g1.ToByteArray();
            var two = g2.ToByteArray();
            var three = new byte[one.Length];

            for (var index = 0; index < one.Length; index++)
            {
                three[index] = (byte)(one[index] ^ two[index]);
            }
            return new Guid(three);
        }

        #endregion

        #region Need to override

        /// <summary>
        /// InitInterfaceElementList fills the element list for UpdateDiagramElement. The create and
        /// delete handlers subscribe and unsubscribe change tracking, which InitAfterImport,
        /// RemoveFromDiagram and Remove rely on.
        /// </summary>
        public abstract void InitInterfaceElementList();
        public abstract void CreateDiagramElementChangedEventHandler();
        public abstract void DeleteDiagramElementChangedEventHandler();
        #endregion
    }
}
