/*
 * Hosts a composition diagram in a Go view and handles drag-and-drop onto it from the toolbox and
 * from the project structure. CreateNew builds the view and then calls Init, which attaches the
 * document, installs the composition-specific tools and hooks change events. OnDragOver sorts each
 * drag by the data formats it carries and asks the Check* methods whether a drop would be
 * accepted. DoExternalDrop then creates the objects inside one user transaction, stacking several
 * dropped elements, and selects them. Each added component node takes its size, colours and port
 * layout from its own component diagram when one exists.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramTools;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.Enums;
    using torneTec.SystemDesk.Components.DiagramManager.Properties;
    using torneTec.SystemDesk.Components.ProjectManager;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
    using torneTec.SystemDesk.Entities.Diagram;
    using torneTec.SystemDesk.Entities.EntityFoundation;
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;
    using Northwoods.Go;

    internal partial class CompositionDiagramView : DiagramView
    {
        /// <summary>
        /// Owning part. Grid and SnapToGrid check it for null before syncing menu checks, while the
        /// drag-and-drop paths read the project manager's drag data through it without a check.
        /// </summary>
        private readonly DiagramManagerPart diagramManagerPart;
        /// <summary>
        /// Created in the constructor from the base diagram, but only attached as this view's
        /// Document inside Init.
        /// </summary>
        private readonly CompositionDiagramDocument doc;
        private ContextMenuStrip contextMenuStrip;
        private CompositionDiagramContextMenu compositionDiagramContextMenu;

        /// <summary>
        /// The constructor is private, so this factory is the way to get an instance; it guarantees
        /// Init runs only after the constructor has set both readonly fields.
        /// </summary>
        internal static CompositionDiagramView CreateNew(
            DiagramManagerPart diagramManagerPart, IGraphicalCompositionDiagram graphicalCompositionDiagram)
        {
            CompositionDiagramView compositionDiagramView = new CompositionDiagramView(
                diagramManagerPart, graphicalCompositionDiagram);
            compositionDiagramView.Init();

            return compositionDiagramView;
        }

        /// <summary>
        /// The base constructor stores the diagram first, so this.Diagram is already available here
        /// to build the composition document.
        /// </summary>
        private CompositionDiagramView(
            DiagramManagerPart diagramManagerPart, IGraphicalCompositionDiagram graphicalCompositionDiagram)
            : base(graphicalCompositionDiagram)
        {
            this.diagramManagerPart = diagramManagerPart;
            this.doc = CompositionDiagramDocument.CreateNew(this.Diagram as IGraphicalCompositionDiagram, this);
        }

        protected override void Init()
        {
            // The document is attached and base initialization runs while diagram updates are
            // suspended through the helper; the suspension ends when the using block disposes it.
            using (SuspendUpdateDiagramHelper helper = new SuspendUpdateDiagramHelper(this.doc, false))
            {
                this.Document = this.doc;
                base.Init();
            }

            // The composition tool manager becomes both the default and the current tool, and the
            // stock linking and dragging mouse tools are swapped for composition-specific ones.
            this.DefaultTool = new CompositionDiagramToolManager(this);
            this.Tool = this.DefaultTool;
            this.ReplaceMouseTool(typeof(GoToolLinkingNew), 
                new CompositionDiagramToolLinkingNew(this));
            this.ReplaceMouseTool(typeof(GoToolDragging), 
                new CompositionDiagramToolMoving(this));

            // Change events are hooked last, once the document and tools are in place.
            this.CreateChangedEventHandler();
        }

        /// <summary>
        /// The Diagram-property of DiagramView returns an IConnectedDiagram
        /// so CompositionDiagram ensures the diagram will be an IGraphicalCompositionDiagram.
        /// </summary>
        internal IGraphicalCompositionDiagram CompositionDiagram
        {
            // Yields null when the underlying diagram is not an IGraphicalCompositionDiagram.
            get { return this.Diagram as IGraphicalCompositionDiagram; }
        }

        private string Format
        {
            get { return "SDCompositionDiagram"; }
        }

        public override bool Grid
        {
            get
            {
                return base.Grid;
            }

            set
            {
                // Acts only on a real change, then mirrors the new state into the Show Grid menu
                // item when the part and the item exist.
                if (base.Grid != value)
                {
                    base.Grid = value;

                    if (this.diagramManagerPart != null)
                    {
                        if (this.diagramManagerPart.CompositionDiagramGuiCommands.ShowGridMenuItem != null)
                        {
                            this.diagramManagerPart.CompositionDiagramGuiCommands.ShowGridMenuItem.Checked = base.Grid;
                        }
                    }
                }
            }
        }

        internal override bool SnapToGrid
        {
            get
            {
                return base.SnapToGrid;
            }

            set
            {
                // Same pattern as Grid: on a real change the Snap To Grid menu item's check mark
                // follows base.SnapToGrid.
                if (base.SnapToGrid != value)
                {
                    base.SnapToGrid = value;

                    if (this.diagramManagerPart != null)
                    {
                        if (this.diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridMenuItem != null)
                        {
                            this.diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridMenuItem.Checked = 
                                base.SnapToGrid;
                        }
                    }
                }
            }
        }

        internal override DiagramManagerPart DiagramManagerPart
        {
            get
            {
                return this.diagramManagerPart;
            }
        }

        /// <summary>
        /// evt.X and evt.Y are screen coordinates; PointToClient followed by ConvertViewToDoc gives
        /// the document point that all the checks below use. The branches are tested in order:
        /// internal entity drag, toolbox item, internal Go selection, then project drag data;
        /// anything else gets no drop effect.
        /// </summary>
        protected override void OnDragOver(DragEventArgs evt)
        {
            Point clientPosition = new Point(evt.X, evt.Y);
            Point pos = this.PointToClient(clientPosition);
            PointF docPoint = this.ConvertViewToDoc(pos);
            IDataObject data = evt.Data;

            if (this.IsInternalDragDrop(evt) 
                && (data != null) && data.GetDataPresent("CF_Entity"))
            {
                // Only Drag&Drop in the same diagram is supported 
                // or Drag&Drop within one Diagram into a candidate
                // or diagram via TreeView is supported.
                base.OnDragOver(evt);
            }
            else 
            if ((data != null) && data.GetDataPresent("CF_Toolbox"))
            {
                object o = data.GetData("CF_Toolbox");
                // The toolbox payload is unboxed directly as a ToolboxItemType, so the data under
                // this format must be that enum.
                ToolboxItemType toolboxItemType = (ToolboxItemType)o;

                // The check also changes the selection to whatever lies under the pointer, so
                // dragging over the diagram moves the highlight along with the cursor.
                if (this.CheckDragOverFromToolbox(toolboxItemType, docPoint))
                {
                    evt.Effect = DragDropEffects.All;
                }
                else
                {
                    evt.Effect = DragDropEffects.None;
                }
            }
            else
            if ((data != null) && data.GetDataPresent("Northwoods.Go.GoSelection") && 
                this.IsInternalDragDrop(evt))
            {
                // Only move ports inside a SW-C slot in the CompositionDiagram
                // is supported!
                base.OnDragOver(evt);
            }
            else
            if ((data != null) && (this.diagramManagerPart.RpProjectManager.GetDragData().Count > 0))
            {
                // Drag&Drop from ARView to CompositionDiagram
                IBaseElement[] entities = 
                    this.diagramManagerPart.RpProjectManager.GetDragData().Values.ToArray();
                // The drop is offered as a link and withdrawn as soon as one element fails. For
                // example, with three dragged elements where the second already has a node here,
                // the effect becomes None and the third is never checked.
                evt.Effect = DragDropEffects.Link;

                foreach (IBaseElement element in entities)
                {
                    if (this.CheckDragOverFromARView(element, docPoint) != true)
                    {
                        evt.Effect = DragDropEffects.None;
                        return;
                    }
                }
            }
            else
            {
                evt.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Decides whether a toolbox item may be dropped at docPoint. The selected port is read
        /// before the selection is replaced by the object picked under the pointer. Interface items
        /// therefore depend on the earlier port selection, while the element items and the port
        /// items depend on the newly picked object. Item types not listed here leave the result
        /// false.
        /// </summary>
        private bool CheckDragOverFromToolbox(ToolboxItemType toolboxItemType, PointF docPoint)
        {
            bool result = false;
            IPortPrototype selectedGraphicalPort = this.GetSelectedGraphicalPort();
            GoObject link = this.PickObject(true, true, docPoint, true);

            if (link is IDiagramElement)
            {
                this.Selection.Select(link);
            }
            else
            {
                this.Selection.Clear();
            }

            switch (toolboxItemType)
            {
                case ToolboxItemType.ApplicationSwComponentType:
                case ToolboxItemType.ComplexDeviceDriverSwComponentType:
                case ToolboxItemType.EcuAbstractionSwComponentType:
                case ToolboxItemType.SensorActuatorSwComponentType:
                case ToolboxItemType.ServiceSwComponentType:
                case ToolboxItemType.ServiceProxySwComponentType:
                case ToolboxItemType.NvBlockSwComponentType:
                case ToolboxItemType.Composition:
                case ToolboxItemType.CalibrationComponent:
                    // Every component kind and composition item goes through the same check, with
                    // no type and no prototype given.
                    result = this.CheckAddNewComponent(null, null);
                    break;
                case ToolboxItemType.Boundary:
                    result = this.CheckAddNewBoundary();
                    break;
                case ToolboxItemType.ClientServerInterface:
                    // Interface items are accepted only when a port was selected; with no selected
                    // port the result stays false.
                    if (selectedGraphicalPort != null)
                    {
                        result = selectedGraphicalPort.CheckSetNewClientServerInterface();
                    }

                    break;
                case ToolboxItemType.ModeSwitchSenderReceiverInterface:
                    if (selectedGraphicalPort != null)
                    {
                        result = selectedGraphicalPort.CheckSetNewModeSenderReceiverInterface();
                    }

                    break;
                case ToolboxItemType.SenderReceiverInterface:
                    if (selectedGraphicalPort != null)
                    {
                        result = selectedGraphicalPort.CheckSetNewSenderReceiverInterface();
                    }

                    break;
                case ToolboxItemType.TriggerInterface:
                    if (selectedGraphicalPort != null)
                    {
                        result = selectedGraphicalPort.CheckSetNewTriggerInterface();
                    }

                    break;
                case ToolboxItemType.NvDataInterface:
                    if (selectedGraphicalPort != null)
                    {
                        result = selectedGraphicalPort.CheckSetNewNvDataInterface();
                    }

                    break;
                case ToolboxItemType.CalibrationSenderReceiverInterface:
                    if (selectedGraphicalPort != null)
                    {
                        result = selectedGraphicalPort.CheckSetNewParameterInterface();
                    }

                    break;
                case ToolboxItemType.DataElement:
                    // Data elements, operations, mode groups, triggers, NV data and calibration
                    // elements can only go onto an assembly port under the pointer, and that
                    // port's check result is returned directly.
                    if (link is AssemblyPortInCompositionDiagram)
                    {
                        return ((AssemblyPortInCompositionDiagram)link).CheckAddNewDataElement();
                    }

                    break;
                case ToolboxItemType.Operation:
                    if (link is AssemblyPortInCompositionDiagram)
                    {
                        return ((AssemblyPortInCompositionDiagram)link).CheckAddNewOperation();
                    }

                    break;
                case ToolboxItemType.ModeDeclarationGroup:
                    if (link is AssemblyPortInCompositionDiagram)
                    {
                        return ((AssemblyPortInCompositionDiagram)link).CheckAddNewModeDeclarationGroup();
                    }

                    break;
                case ToolboxItemType.Trigger:
                    if (link is AssemblyPortInCompositionDiagram)
                    {
                        return ((AssemblyPortInCompositionDiagram)link).CheckAddNewTrigger();
                    }

                    break;
                case ToolboxItemType.NvData:
                    if (link is AssemblyPortInCompositionDiagram)
                    {
                        return ((AssemblyPortInCompositionDiagram)link).CheckAddNewNvData();
                    }

                    break;
                case ToolboxItemType.CalibrationElement:
                    if (link is AssemblyPortInCompositionDiagram)
                    {
                        return ((AssemblyPortInCompositionDiagram)link).CheckAddNewParameter();
                    }

                    break;
                case ToolboxItemType.DiagramNote:
                    result = this.CheckAddNewDiagramNote();
                    break;
                case ToolboxItemType.PPort:
                    // Over a node the item becomes an assembly port on that node; otherwise it is
                    // checked as a new delegation port on the composition itself.
                    if (this.Selection.Primary is DiagramBaseNode)
                    {
                        result = this.CheckAddNewAssemblyPort(
                            (DiagramBaseNode)this.Selection.Primary, docPoint, PortDirection.Provided);
                    }
                    else
                    {
                        result = this.CheckAddNewDelegationPort(null);
                    }

                    break;
                case ToolboxItemType.RPort:
                    if (this.Selection.Primary is DiagramBaseNode)
                    {
                        // Calibration components reject required ports here, before the
                        // assembly-port check runs.
                        if (this.Selection.Primary is CalibrationComponentInCompositionDiagram &&
                            (toolboxItemType == ToolboxItemType.RPort))
                        {
                            // Only Server CalibrationPorts are allowed for CalibrationComponents
                            return false;
                        }

                        result = this.CheckAddNewAssemblyPort(
                            (DiagramBaseNode)this.Selection.Primary, docPoint, PortDirection.Required);
                    }
                    else
                    {
                        result = this.CheckAddNewDelegationPort(null);
                    }

                    break;
                case ToolboxItemType.Text:
                    result = this.CheckAddNewText();
                    break;
                case ToolboxItemType.TextNote:
                    result = this.CheckAddNewTextNote();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Validates one element dragged from the project structure. The selection is cleared
        /// first, so a drag from the tree never leaves an element highlighted. An entity is
        /// rejected when a node already carries its SdId as EntityId, which prevents duplicate
        /// nodes for the same entity.
        /// </summary>
        private bool CheckDragOverFromARView(IBaseElement entity, PointF docPoint)
        {
            // Check if there is an element with the same Id in the compositiondiagram.
            this.Selection.Clear();
            if (doc.GetDiagramElements<DiagramBaseNode>(doc, false).Any(
                element => element.EntityId.CompareTo(entity.SdId.ToString()) == 0))
            {
                return false;
            }
            else
            if (entity is IAtomicSwComponentType)
            {
                // Atomic, composition and parameter component types each use the component check,
                // with the type given and no prototype.
                return this.CheckAddNewComponent(entity as IAtomicSwComponentType, null);
            }
            else
            if (entity is ICompositionSwComponentType)
            {
                return this.CheckAddNewComponent(entity as ICompositionSwComponentType, null);
            }
            else
            if (entity is IParameterSwComponentType)
            {
                return this.CheckAddNewComponent(entity as IParameterSwComponentType, null);
            }
            else
            if (entity is IPortInterface)
            {
                // Interfaces depend on the drop point, unlike the component checks.
                return this.CheckAddNewInterface(entity as IPortInterface, docPoint);
            }
            else
            if (entity is ISwComponentPrototype)
            {
                // Currently the CompositionSwComponentType is not settable.
                return this.CheckAddNewComponent(null, entity as ISwComponentPrototype);
            }
            else
            if ((entity is IPortPrototype)
                && (entity.Owner != null) && (entity.Owner == this.CompositionSwComponentType))
            {
                return this.CheckAddNewDelegationPort(entity as IPortPrototype);
            }

            return false;
        }

        /// <summary>
        /// Everything created by one drop shares a single user transaction. The method returns
        /// null, so the created objects are reported by adding them to the view's Selection.
        /// </summary>
        protected override IGoCollection DoExternalDrop(DragEventArgs evt)
        {
            using (UserTransaction transaction = UserTransactionManager.CreateTransaction(UserTransactionType.Normal))
            {
                if ((evt != null) && (evt.Data != null))
                {
                    IDataObject data = evt.Data;

                    List<GoObject> selectedElements = new List<GoObject>();

                    Point clientPosition = new Point(evt.X, evt.Y);
                    Point pos = this.PointToClient(clientPosition);
                    PointF docPoint = this.ConvertViewToDoc(pos);

                    if (data.GetDataPresent("CF_Toolbox"))
                    {
                        object o = data.GetData("CF_Toolbox");
                        ToolboxItemType toolboxItemType = (ToolboxItemType)o;
                        // A toolbox drop creates its objects at the drop point through
                        // CreateObjectsFromToolbox.
                        this.CreateObjectsFromToolbox(toolboxItemType, docPoint);
                    }
                    else
                    if (this.diagramManagerPart.RpProjectManager.GetDragData().Count > 0)
                    {
                        // Drag&Drop from AR-Structure to CompDiagram
                        PointF currentDragPoint = docPoint;
                        IBaseElement[] entities = 
                            this.diagramManagerPart.RpProjectManager.GetDragData().Values.ToArray();
                        // Dragged elements are stacked. Each next position is first shifted 30
                        // right and 30 down; if the element produced a GoObject, the next position
                        // instead returns to the drop X and sits 20 below that object. Example: a
                        // drop at (100,100) whose first node is 60 high puts the second element at
                        // (100,180).
                        foreach (IBaseElement element in entities)
                        {
                            KeyValuePair<IIdentifiable, object> entity =
                                this.DoExternalDropHandleElement(element, currentDragPoint);
                            currentDragPoint = new PointF(
                                currentDragPoint.X + 30f, 
                                currentDragPoint.Y + 30f);
                            // A default pair means nothing was added, so nothing is selected and
                            // the next position keeps only the diagonal shift.
                            if (!entity.Equals(default(KeyValuePair<IIdentifiable, object>)))
                            {
                                GoObject link = entity.Value as GoObject;
                                selectedElements.Add(link);
                                if (link != null)
                                {
                                    currentDragPoint = new PointF(
                                        docPoint.X,
                                        link.Position.Y + link.Height + 20f);
                                }
                            }
                        }
                    }

                    // Selection is filled only after every element has been placed, so selection
                    // changes cannot affect the later drops.
                    foreach (GoObject link in selectedElements)
                    {
                        this.Selection.Add(link);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Adds the element and then adjusts a component node's size or appearance; the pair comes
        /// back unchanged to the caller.
        /// </summary>
        private KeyValuePair<IIdentifiable, object> DoExternalDropHandleElement(object obj, PointF docPoint)
        {
            KeyValuePair<IIdentifiable, object> kvp = this.AddDiagramElement(obj, docPoint);

            this.SetMinimumComponentWidth(kvp);

            return kvp;
        }

        /// <summary>
        /// Finds the first node shown in the component type's own diagram. An open view first
        /// writes its diagram XML, so the stored document reflects its current layout. If stored
        /// XML exists, the open view is used, or else a temporary view without a window is created.
        /// The method returns null when the type has no component diagram, no stored XML, or no
        /// view can be obtained.
        /// </summary>
        private DiagramBaseNode GetDiagramBaseNodeOfComponentDiagram(DiagramBaseNode diagramBaseNode)
        {
            DiagramBaseNode result = null;
            // The node's entity is cast to ISwComponentType without a check, so callers must pass
            // component nodes only.
            IGraphicalComponentDiagram currentGraphicalComponentDiagram =
                (diagramBaseNode.Entity as ISwComponentType).ComponentDiagram.Value;
            if (currentGraphicalComponentDiagram != null)
            {
                // Update DiagramView from CompositionSwComponentType.
                // with this workaround the SWC will have the right port-order.
                DiagramView view =
                    this.diagramManagerPart.GetExistingComponentDiagramView(currentGraphicalComponentDiagram);
                if (view != null)
                {
                    view.Doc.WriteDiagramXml();
                }

                // If there is a SWC Diagram with content.
                if (currentGraphicalComponentDiagram.DiagramXmlDocument.Value != null)
                {
                    if (view == null)
                    {
                        view = this.diagramManagerPart.GetTempComponentDiagramViewWithoutWindow(
                            currentGraphicalComponentDiagram) as DiagramView;
                    }

                    if (view != null)
                    {
                        result = view.Doc.GetDiagramElements<DiagramBaseNode>(view.Doc, false).FirstOrDefault();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies brush and pen colours, label alignment and figure size, then places each
        /// destination port with the same offset from the figure that its matching source port has.
        /// Ports are matched by EntityId. Example: a source figure at (10,10) with a port at
        /// (10,30) and a destination figure at (200,50) put that port at (200,70). A null source
        /// changes nothing, and destination ports with no match keep their place and colours.
        /// </summary>
        internal static void CopyDiagramBaseNodeAppearance(
            DiagramBaseNode sourceNode, DiagramBaseNode destinationNode)
        {
            if (sourceNode != null)
            {
                destinationNode.Figure.BrushColor = sourceNode.Figure.BrushColor;
                destinationNode.Figure.PenColor = sourceNode.Figure.PenColor;
                destinationNode.LabelAlignment = sourceNode.LabelAlignment;
                destinationNode.Figure.Size = sourceNode.Figure.Size;
                // The node is refreshed after its figure changes and before its ports are
                // positioned relative to the figure.
                destinationNode.UpdateDiagramElement();

                foreach (DiagramBasePort destinationPort in destinationNode.Ports)
                {
                    DiagramBasePort sourcePort = sourceNode.Ports.Cast<DiagramBasePort>().Where(
                            port => port.EntityId.CompareTo(destinationPort.EntityId) == 0).FirstOrDefault();
                    if (sourcePort != null)
                    {
                        float x = sourcePort.Position.X - 
                            sourceNode.Figure.Position.X + destinationNode.Figure.Position.X;
                        float y = sourcePort.Position.Y - 
                            sourceNode.Figure.Position.Y + destinationNode.Figure.Position.Y;
                        destinationPort.SetPosition(new PointF(x, y));
                        destinationPort.Figure.LineColor = sourcePort.Figure.LineColor;
                        destinationPort.Figure.FillColor = sourcePort.Figure.FillColor;
                    }
                }
            }
        }

        /// <summary>
        /// When the component has a diagram node of its own, that node's appearance is copied;
        /// otherwise the node only gets its minimum width. A default pair means nothing was added
        /// and is ignored, as is any value that is not a DiagramBaseNode.
        /// </summary>
        private void SetMinimumComponentWidth(KeyValuePair<IIdentifiable, object> element)
        {
            if (!element.Equals(default(KeyValuePair<IIdentifiable, object>)))
            {
                DiagramBaseNode diagramBaseNode = element.Value as DiagramBaseNode;
                if (diagramBaseNode != null)
                {
                    DiagramBaseNode componentDiagramBaseNode =
                        this.GetDiagramBaseNodeOfComponentDiagram(diagramBaseNode);
                    if (componentDiagramBaseNode != null)
                    {
                        CompositionDiagramView.CopyDiagramBaseNodeAppearance(
                            componentDiagramBaseNode, diagramBaseNode);
                    }
                    else
                    {
                        diagramBaseNode.SetMinimumComponentWidth();
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches by entity kind in this order: component types, component prototypes, port
        /// prototypes, port interfaces. Types and interfaces are added through the type-element
        /// method, while prototypes and ports use the part-element method, which takes the point
        /// first. Non-identifiable objects and any other kind yield the default pair, which callers
        /// read as nothing added.
        /// </summary>
        internal KeyValuePair<IIdentifiable, object> AddDiagramElement(object obj, PointF docPoint)
        {
            IIdentifiable rootElement = obj as IIdentifiable;
            if (rootElement != null)
            {
                ISwComponentType swComponentType =
                    rootElement as ISwComponentType;
                if (swComponentType != null)
                {
                    return this.AddDiagramElementFromTypeElement(swComponentType, docPoint);
                }
                else
                {
                    ISwComponentPrototype swComponentPrototype = rootElement as ISwComponentPrototype;
                    if (swComponentPrototype != null)
                    {
                        return this.AddDiagramElementFromPartElementInternal(docPoint, swComponentPrototype);
                    }
                    else
                    {
                        IPortPrototype portPrototype = rootElement as IPortPrototype;
                        if (portPrototype != null)
                        {
                            return this.AddDiagramElementFromPartElementInternal(docPoint, portPrototype);
                        }
                        else
                        {
                            IPortInterface portInterface = rootElement as IPortInterface;
                            if (portInterface != null)
                            {
                                return this.AddDiagramElementFromTypeElement(portInterface, docPoint);
                            }
                        }
                    }
                }
            }

            return default(KeyValuePair<IIdentifiable, object>);
        }
    }
}
