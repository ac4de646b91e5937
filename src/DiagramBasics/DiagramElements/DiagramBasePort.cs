/*
 * Shows an AUTOSAR port prototype as a GoDiagram port, either on the edge of a component node
 * (assembly ports) or directly on the document (delegation ports). A port is built with its
 * entity, or empty and later given an entity id or name; InitEntityReference resolves that to the
 * port prototype, and InitAfterImport then builds the figure, position, label, z-order and entity
 * change handler. Every move goes through SetPosition and GetAdaptedPortPosition, which snap the
 * point onto the nearest component edge and set Alignment. The Alignment setter relays to label,
 * figure and connection-spot layout. Entity property changes reach UpdateDiagramElement, and the
 * fill brush depends on unresolved, service and cached connected state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

using Northwoods.Go;
using Northwoods.Go.Xml;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// Abstract base port class
    /// </summary>
    /// <remarks>Inherit from GoPort</remarks>
    internal abstract class DiagramBasePort : GoPort, IDiagramElementWithEntity, IDiagramElement, IDiagramElementWithNotices
    {
        #region Private Members

        /// <summary>
        /// The AUTOSAR port prototype this port draws; null until passed in or resolved by
        /// InitEntityReference, and most layout, class and interface members read it.
        /// </summary>
        private IPortPrototype portInDiagram;
        private DiagramBaseDocument diagramBaseDocument;
        private DiagramBaseNode component;
        private Color initialTextColor = Color.Black;
        private PointF initialPosition;
        /// <summary>
        /// Stored only for assembly ports; for other ports the Alignment getter computes the value
        /// from the port prototype instead.
        /// </summary>
        private PortAlignmentInDiagram alignment = PortAlignmentInDiagram.Undefined;
        /// <summary>
        /// Three-state cache for IsConnected: null means not yet computed, and ResetConnectedCache
        /// or the Connected setter clear or override it.
        /// </summary>
        private bool? connected;
        private PortText label;
        private InterfaceInDiagramBasics portInterface;
        private PortFigure figure;
        /// <summary>
        /// Kept in step with Visible by the Visible setter and applied to the label at the end of
        /// LayoutLabel.
        /// </summary>
        private bool showLabel = true;
        /// <summary>
        /// Last known id and short name of the entity, refreshed by the EntityId and EntityName
        /// getters; InitEntityReference uses them to find the entity again when portInDiagram is
        /// null.
        /// </summary>
        private string entityId = string.Empty;
        private string entityName = string.Empty;
        /// <summary>
        /// flag, which indicates if the Tref of the respective port can not be resolved.
        /// </summary>
        protected bool hasUnresolvedInterface;
        /// <summary>
        /// Created lazily by TextNoticePorts, so read it through that property rather than the
        /// field.
        /// </summary>
        private List<TextNoticePort> textNoticePorts;

        #endregion Private Members

        /// <summary>
        /// Only stores references; no figure, label or layout exists until InitAfterImport runs.
        /// </summary>
        internal DiagramBasePort(IPortPrototype portInDiagram, DiagramBaseDocument baseDocument, PointF position, DiagramBaseNode component)
        {
            this.portInDiagram = portInDiagram;
            this.diagramBaseDocument = baseDocument;
            this.initialPosition = position;
            this.component = component;
        }

        /// <summary>
        /// Default constructor is used for a temporary port. This port is for copying in a transaction.
        /// </summary>
        protected DiagramBasePort()
            : this(null, null, PointF.Empty, null)
        {

        }

        /// <summary>
        /// Maps the entity found by id or name to the port prototype; InitEntityReference casts the
        /// result to IPortPrototype and keeps null when the cast fails.
        /// </summary>
        public abstract object GetEntity(object element);

        /// <summary>
        /// InitAfterImport registers this handler as its last step; RemoveFromDiagram and
        /// DeleteEntitiesFromProject unregister it through DeleteDiagramElementChangedEventHandler.
        /// </summary>
        public abstract void CreateDiagramElementChangedEventHandler();

        public abstract void DeleteDiagramElementChangedEventHandler();

        /// <summary>
        /// Gets or sets initially position of this port. It is used by process command of paste transaction.
        /// For example, layout ports in duplicated POE component.
        /// </summary>
        internal PointF InitialPosition
        {
            // The getter reports the current Position, while the setter only stores the value that
            // InitAfterImport later passes to SetPosition.
            get
            {
                return this.Position;
            }
            set
            {
                this.initialPosition = value;
            }
        }

        internal Color TextColor
        {
            // Reads the live color from the label's rotated text and falls back to black; the
            // setter only stores initialTextColor, which is applied when InitAfterImport creates
            // the label.
            get
            {
                if (this.Label != null && this.Label.RotatedText != null)
                {
                    return this.Label.RotatedText.TextColor;
                }
                return Color.Black;
            }
            set
            {
                this.initialTextColor = value;
            }
        }

        /// <summary>
        /// Updates diagram element after Entity was modified.
        /// </summary>
        public virtual void UpdateDiagramElement()
        {
            // Does nothing without a document. The order is port edge, then figure geometry, then
            // link spot, then link style, and finally a view invalidation, so each step sees the
            // results of the one before.
            if (this.DiagramBaseDocument != null)
            {
                LayoutPort();
                LayoutPortFigure();
                LayoutConnectionSpot();
                LayoutConnections();
                this.DiagramBaseDocument.InvalidateView(this);
            }
        }

        /// <summary>
        /// Init documentreference.
        /// </summary>
        /// <param name="baseDocument">The document</param>
        public void InitDocumentReference(DiagramBaseDocument baseDocument)
        {
            this.diagramBaseDocument = baseDocument;
        }

        /// <summary>
        /// Remove port from diagram.
        /// </summary>
        public void RemoveFromDiagram()
        {
            // The change handler is detached first so removing label, notices and interface does
            // not run entity callbacks on a half-removed port; base.Remove comes last.
            this.DeleteDiagramElementChangedEventHandler();

            RemoveChildsFromDiagram();

            base.Remove();
        }

        /// <summary>
        /// Init entity reference (from import).
        /// </summary>
        /// <param name="owner">Object to check during port entity search</param>
        /// <returns>True if entity could be found and set.</returns>
        public bool InitEntityReference(object owner)
        {
            // Resolution runs only when no prototype is held yet. The stored id is tried first and
            // the short name is the fallback, both looked up in the document relative to owner.
            if (this.portInDiagram == null)
            {
                object entity = null;

                if (!string.IsNullOrEmpty(this.entityId))
                {
                    entity = this.diagramBaseDocument.GetEntityById(this.entityId, owner);
                }

                // Example: an empty entityId and an entityName of "PortA" skip the id lookup and
                // search by name; if both are empty, entity stays null and the method returns
                // false.
                if (entity == null && !string.IsNullOrEmpty(this.entityName))
                {
                    entity = this.diagramBaseDocument.GetEntityByName(owner, this.entityName);
                }

                if (entity != null)
                {
                    this.portInDiagram = this.GetEntity(entity) as IPortPrototype;
                }
            }

            return (this.portInDiagram != null);
        }

        /// <summary>
        /// Must run after InitEntityReference has succeeded, because the label text reads
        /// portInDiagram.ShortName. It sets the GoPort behaviour flags, figure, position, label and
        /// z-order.
        /// </summary>
        public virtual void InitAfterImport()
        {
            // For PortInterfaceAssembly, PortInterfaceDelegation implements it.
            this.AutoRescales = false;
            this.EndSegmentLength = 0.0f;
            this.Selectable = true;
            this.ClearsLinksWhenRemoved = false;
            this.DragsNode = false;
            this.IsValidSelfNode = true;
            // Evaluated once here; HasUnresolvedInterface and GetBrushInternal read this flag
            // rather than checking the reference again.
            this.hasUnresolvedInterface = !this.InterfaceTrefResolveable();

            // A figure already present (for example from import) only rebuilds its geometry;
            // otherwise a new one is created for the prototype, and it becomes the PortObject
            // drawn for this port.
            if (this.figure != null)
            {
                this.figure.CreateGeometry();
            }
            else
            {
                this.figure = PortFigure.CreateNew(this.portInDiagram, this);
            }

            this.Style = GoPortStyle.Object;
            this.PortObject = this.Figure;

            // Only assembly ports without a stored position ask the component for a free slot for
            // their PortClass; a port with a stored position keeps it, and other ports with no
            // position keep the default one.
            if (this.initialPosition.IsEmpty && this is AssemblyPortInDiagramBasics)
            {
                this.initialPosition = this.component.GetFreePortPosition(this.PortClass);
            }

            if (!this.initialPosition.IsEmpty)
            {
                this.SetPosition(this.initialPosition);
            }

            // label should after figure init.
            if (this.label == null)
            {
                this.label = PortText.CreateNew(this);
                // The label starts with the prototype's short name and is added only where it is
                // not present yet: to the component group for assembly ports, to the document for
                // delegation ports.
                this.label.Text = this.portInDiagram.ShortName.Value;

                if (this is AssemblyPortInDiagramBasics)
                {
                    if (!this.component.Contains(this.label))
                    {
                        this.component.Add(this.label);
                    }
                }
                else if (this is DelegationPortInDiagramBasics)
                {
                    if (!this.diagramBaseDocument.Contains(this.label))
                    {
                        this.diagramBaseDocument.Add(this.label);
                    }
                }

                // initialTextColor defaults to black and may have been set through TextColor or
                // restored from an older file before this point.
                if (this.Label != null && this.Label.RotatedText != null)
                {
                    this.Label.RotatedText.TextColor = this.initialTextColor;
                }
            }

            this.LayoutLabel();

            if (this.portInterface != null)
            {
                this.portInterface.LayoutInterfaceConnectionPort();
            }

            // needs to be moved to the top of the z order - names are on top of other objects but under ports.
            this.SetVisiblity(this.Visible);

            // A port with a component goes to the end of the component's group; a free port goes
            // to the end of its layer instead.
            if (this.component != null)
            {
                this.component.InsertAfter(null, this);
            }
            else if (this.Layer != null)
            {
                this.Layer.MoveAfter(null, this);
            }

            // Registered last so entity events cannot trigger layout before the figure, label and
            // position exist.
            this.CreateDiagramElementChangedEventHandler();
        }

        protected virtual void Init()
        {
            // The size is set within an InitializeHelper scope; OnBoundsChanged skips LayoutPort
            // while Initializing is true, and GetBrush returns black during that time.
            using (new InitializeHelper(this))
            {
                this.Size = new SizeF(10, 10);
            }
        }

        internal static void InitBindingTransformer<T>(GoXmlReaderWriterBase rw)
        {
            // The true argument allows non-public parameterless constructors, such as the
            // protected default constructor of this class.
            T instance = (T)Activator.CreateInstance(typeof(T), true);

            // These property names are handed to the binding transformer as its blacklist, next to
            // the instance of T it describes.
            List<string> blackList = new List<string> {
                "EntityId",
                "EntityName",
                "InitialPosition",
                "Component",
                "Visible",
                "TextColor",
                "ShowLabel"
            };

            DiagramXmlBindingTransformerBasics.CreateNew(instance, blackList, rw);
        }

        internal bool ShowLabel
        {
            get
            {
                return this.showLabel;
            }
            set
            {
                this.showLabel = value;
            }
        }

        public List<TextNoticePort> TextNoticePorts
        {
            get
            {
                // Created on first read, so callers never see null and can add or iterate straight
                // away.
                if (this.textNoticePorts == null)
                {
                    this.textNoticePorts = new List<TextNoticePort>();
                }
                return this.textNoticePorts;
            }
        }

        /// <summary>
        /// Returns the stored initial color, not the label's current color that the TextColor
        /// getter reports.
        /// </summary>
        internal Color GetLegacyTextColor()
        {
            return this.initialTextColor;
        }

        public TextNoticePort AddTextNoticePort()
        {
            // The notice port starts at the port's current position and is kept in
            // TextNoticePorts, so LayoutTextNoticePorts and the Visible setter move and hide it
            // with this port.
            TextNoticePort textNoticePort = TextNoticePort.CreateNew(this.diagramBaseDocument);
            textNoticePort.Position = this.Position;
            this.TextNoticePorts.Add(textNoticePort);
            return textNoticePort;
        }

        internal DiagramBaseNode Component
        {
            get
            {
                // Falls back to the GoDiagram parent when no component was passed in, and keeps
                // that result in the field.
                if (this.component == null)
                {
                    this.component = this.Parent as DiagramBaseNode;
                }
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }

        /// <summary>
        /// Hides GoObject.Position with new, so only callers holding a DiagramBasePort reference go
        /// through SetPosition's edge snapping; calls through a GoObject reference set the base
        /// value directly.
        /// </summary>
        public new PointF Position
        {
            get
            {
                return base.Position;
            }

            set
            {
                this.SetPosition(value);
            }
        }

        internal void SetPosition(PointF position)
        {
            PortAlignmentInDiagram adaptedAlignment;
            // Passes the field, not the Component property, so until the field is set the point
            // passes through unchanged and the stored alignment is kept.
            PointF adaptedPosition = GetAdaptedPortPosition(this.component, this.alignment, position, out adaptedAlignment);

            this.Alignment = adaptedAlignment;

            base.Position = adaptedPosition;
        }

        internal static PointF GetAdaptedPortPosition(DiagramBaseNode component, PortAlignmentInDiagram portAlignment, PointF position, out PortAlignmentInDiagram adaptedAlignment)
        {
            // Without a component there is no edge to snap to, so the point and alignment are
            // returned unchanged.
            if (component == null)
            {
                adaptedAlignment = portAlignment;
                return position;
            }

            float left = component.Figure.Left;
            float right = component.Figure.Right;
            float top = component.Figure.Top;
            float bottom = component.Figure.Bottom;

            float x = position.X;
            float y = position.Y;

            // The point is first clamped into the component figure's rectangle, so a point far
            // outside behaves like the nearest point on or inside the box.
            x = Math.Max(x, left);
            x = Math.Min(x, right);

            y = Math.Max(y, top);
            y = Math.Min(y, bottom);

            // Distances from the clamped point to the left, right, top and bottom edges; the
            // smallest one picks the edge to snap to.
            float dx0 = Math.Abs(x - left);
            float dx1 = Math.Abs(x - right);
            float dy0 = Math.Abs(y - top);
            float dy1 = Math.Abs(y - bottom);

            float[] d = { dx0, dx1, dy0, dy1 };
            // Ties are broken in the order left, right, top, bottom. Example: figure left 100,
            // right 200, top 50, bottom 150, point (190, 60) gives distances 90, 10, 10, 90; the
            // right edge wins over the top, x becomes 195 and the alignment becomes Right.
            float min = d.Min();

            // if port will not pasted to a component(x=0,y=0)
            if ((Math.Abs(dx0 - min) < double.Epsilon))
            {
                // Subtracting 5 is half of the 10x10 size set in Init, so the port straddles the
                // chosen edge.
                x = left - 5.0f;
                adaptedAlignment = PortAlignmentInDiagram.Left;
            }
            else if ((Math.Abs(dx1 - min) < double.Epsilon))
            {
                x = right - 5.0f;
                adaptedAlignment = PortAlignmentInDiagram.Right;
            }
            else if ((Math.Abs(dy0 - min) < double.Epsilon))
            {
                y = top - 5.0f;
                adaptedAlignment = PortAlignmentInDiagram.Top;
            }
            else if ((Math.Abs(dy1 - min) < double.Epsilon))
            {
                y = bottom - 5.0f;
                adaptedAlignment = PortAlignmentInDiagram.Bottom;
            }
            else
            {
                x = left - 5.0f;
                adaptedAlignment = PortAlignmentInDiagram.Left;
            }

            // Along the chosen edge the port keeps 15 units from each corner; the extra 10 allows
            // for the port's own size. Continuing the example, y = 60 rises to 65 and may be at
            // most 150 − 25 = 125, so the result is (195, 65).
            switch (adaptedAlignment)
            {
                case PortAlignmentInDiagram.Top:
                case PortAlignmentInDiagram.Bottom:
                    x = Math.Max(x, left + 15.0f);
                    x = Math.Min(x, right - 15.0f - 10.0f);
                    break;
                case PortAlignmentInDiagram.Right:
                case PortAlignmentInDiagram.Left:
                    y = Math.Max(y, top + 15.0f);
                    y = Math.Min(y, bottom - 15.0f - 10.0f);
                    break;
                default:
                    break;
            }

            return new PointF(x, y);
        }

        internal DiagramBaseDocument DiagramBaseDocument
        {
            get
            {
                return this.diagramBaseDocument;
            }
        }

        public string GetLegacyEnitityId()
        {
            return this.entityId;
        }

        public PointF GetLegacyInitialPosition()
        {
            return this.initialPosition;
        }

        /// <summary>
        /// Moves only when this is an assembly port; MoveDelegationPort below does the same for
        /// delegation ports, and any other type ignores the call.
        /// </summary>
        internal void MoveAssemblyPort(PointF position)
        {
            AssemblyPortInDiagramBasics port = this as AssemblyPortInDiagramBasics;
            if (port != null)
            {
                this.SetPosition(position);
            }
        }

        internal void MoveDelegationPort(PointF position)
        {
            DelegationPortInDiagramBasics port = this as DelegationPortInDiagramBasics;
            if (port != null)
            {
                this.SetPosition(position);
            }
        }

        /// <summary>
        /// Re-snaps the port to its component edge after every bounds change, except while
        /// initializing.
        /// </summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);

            if (!this.Initializing)
            {
                LayoutPort();
            }
        }

        internal void LayoutPort()
        {
            // Skipped without a document or while the document suspends diagram updates, so bulk
            // changes don't lay out each port on its own.
            if (this.DiagramBaseDocument != null && !this.DiagramBaseDocument.SuspendUpdateDiagram)
            {
                LayoutPortInternal();
            }
        }

        private void LayoutPortInternal()
        {
            // Keeps the port's coordinate along the edge and replaces the other coordinate with
            // the edge itself. SetPosition then clamps and re-centres the port, so ports follow a
            // component whose figure was resized.
            if (this.component != null)
            {

                float x = this.Position.X, y = this.Position.Y;

                switch (this.Alignment)
                {
                    case PortAlignmentInDiagram.Left:
                        {
                            x = this.component.Figure.Left;
                            this.SetPosition(new PointF(x, y));
                            break;
                        }
                    case PortAlignmentInDiagram.Right:
                        {
                            x = this.component.Figure.Right;
                            this.SetPosition(new PointF(x, y));
                            break;
                        }
                    case PortAlignmentInDiagram.Top:
                        {
                            y = this.component.Figure.Top;
                            this.SetPosition(new PointF(x, y));
                            break;
                        }
                    case PortAlignmentInDiagram.Bottom:
                        {
                            y = this.component.Figure.Bottom;
                            this.SetPosition(new PointF(x, y));
                            break;
                        }
                    default:
                        break;
                }
            }

            // Label and notice ports are laid out even when there is no component, because
            // delegation ports have labels too.
            LayoutLabel();
            LayoutTextNoticePorts();
        }

        internal void LayoutLabel()
        {
            if (this.label != null)
            {
                // For assembly ports the label sits inside the component: to the right of a left
                // port, to the left of a right port, rotated 90 degrees below a top port and
                // rotated 270 degrees above a bottom port.
                if (this is AssemblyPortInDiagramBasics)
                {
                    switch (this.Alignment)
                    {
                        case PortAlignmentInDiagram.Left:
                            label.Angle = 0;
                            label.Position = new PointF(this.Position.X + 15.0f, this.Position.Y);
                            break;

                        case PortAlignmentInDiagram.Right:
                            label.Angle = 0;
                            // Example: a right port at X 195 with a label 40 wide puts the label
                            // at X 150, leaving 5 units between label and port.
                            var right = label.GetRealBounds();
                            label.Position = new PointF(this.Position.X - right.Width - 5.0f, this.Position.Y);
                            break;

                        case PortAlignmentInDiagram.Top:
                            label.Angle = 90;
                            label.Position = new PointF(this.Position.X, this.Position.Y + 15.0f);
                            break;

                        case PortAlignmentInDiagram.Bottom:
                            label.Angle = 270;
                            var bottom = label.GetRealBounds();
                            label.Position = new PointF(this.Position.X, this.Position.Y - bottom.Height - 5.0f);
                            break;

                        default:
                            break;
                    }
                }
                else if (this is DelegationPortInDiagramBasics)
                {
                    label.Angle = 0;
                    // Delegation labels are never rotated: a required port has its label to the
                    // left, and any other port has it 15 units to the right.
                    if (this.portInDiagram is IRPortPrototype)
                    {
                        var right = label.GetRealBounds();
                        label.Position = new PointF(this.Position.X - right.Width - 5.0f, this.Position.Y);
                    }
                    else
                    {
                        label.Position = new PointF(this.Position.X + 15.0f, this.Position.Y);
                    }
                }

                // Applies showLabel last, so a hidden port's label stays hidden after every
                // relayout.
                this.Label.Visible = this.showLabel;
            }
        }

        internal IPortPrototype PortInDiagram
        {
            get
            {
                return this.portInDiagram;
            }
        }

        internal PortAlignmentInDiagram Alignment
        {
            get
            {
                // Only assembly ports return the stored value. Other ports report Right when they
                // hold a prototype and Left when they don't.
                if (this is AssemblyPortInDiagramBasics)
                {
                    return this.alignment;
                }

                // base port and delegation port should always seat outside.
                if (this.PortInDiagram != null)
                {
                    if (this.PortInDiagram is IRPortPrototype)
                    {
                        return PortAlignmentInDiagram.Right;
                    }

                    return PortAlignmentInDiagram.Right;
                }

                return PortAlignmentInDiagram.Left;
            }

            set
            {
                // The value is stored only for assembly ports, but label, figure, link spot and
                // interface connection are laid out again for every port type.
                if (this is AssemblyPortInDiagramBasics)
                {
                    this.alignment = value;
                }

                LayoutLabel();
                LayoutPortFigure();
                LayoutConnectionSpot();

                if (this.portInterface != null)
                {
                    this.portInterface.LayoutInterfaceConnectionPort();
                }
            }
        }

        internal void LayoutPortFigure()
        {
            // Rebuilds the figure geometry and fill color unless there is no document, no figure,
            // or diagram updates are suspended.
            if (this.DiagramBaseDocument != null && !this.DiagramBaseDocument.SuspendUpdateDiagram && this.Figure != null)
            {
                this.Figure.CreateGeometry();
                this.Figure.UpdateFillColor();
            }
        }

        private void LayoutConnections()
        {
            // Refreshes the line style of every attached link that is a ConnectionInDiagramBasics;
            // other link types are left as they are.
            var enumerator = this.Links;
            foreach (IGoLink link in enumerator)
            {
                var connection = link as ConnectionInDiagramBasics;
                if (connection != null)
                {
                    connection.SetLineStyle();
                }
            }
        }

        internal PortText Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        internal InterfaceInDiagramBasics PortInterface
        {
            get
            {
                return portInterface;
            }
            set
            {
                portInterface = value;
            }
        }

        internal PortDirection PortDirection
        {
            get
            {
                // Any prototype that is not a provided port, including a null one, counts as
                // Required.
                if (this.portInDiagram is IPPortPrototype)
                {
                    return PortDirection.Provided;
                }
                else
                {
                    return PortDirection.Required;
                }
            }
        }

        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // Acts only on a real change. Show and print state of the port, label, figure,
                // component icon, links and notice ports all follow the new value.
                if (this.Visible != value)
                {
                    // we need to set visble for show or hide other elements.
                    base.Visible = value;
                    // there is no concept of label show/hide in here.
                    this.showLabel = value;

                    // base diagram class should not display in print
                    // base diagram class is just for write the wires.
                    base.Printable = value;
                    this.SetVisiblity(value);

                    // after showing or hideing a delegation port, the component need update.
                    if (this.Component != null)
                    {
                        this.Component.ShowOrHidePortsInvisibleIcon();
                    }

                    var iterator = this.Links;

                    foreach (IGoLink link in iterator)
                    {
                        var connection = link as ConnectionInDiagramBasics;

                        // A link stays visible only if both of its ends are visible; showing one
                        // end again leaves a link hidden when its other end is still hidden.
                        if (connection != null && (connection.FromPort == this || connection.ToPort == this))
                        {
                            connection.Visible = connection.FromPort.GoObject.Visible && connection.ToPort.GoObject.Visible;
                        }
                    }

                    // Reads TextNoticePorts, so the list is created here if it did not exist yet.
                    foreach (var t in this.TextNoticePorts)
                    {
                        t.SetVisible(value);
                    }
                }
            }
        }

        private void SetVisiblity(bool visible)
        {
            // Applies show and print state to label and figure together.
            if (this.label != null)
            {
                this.label.Visible = visible;
                this.label.Printable = visible;
            }

            // Black triangle
            if (this.Figure != null)
            {
                this.Figure.Visible = visible;
                this.Figure.Printable = visible;
            }

            // The interface is only ever hidden here; showing the port again does not show its
            // interface.
            if (this.portInterface != null && !this.Visible)
            {
                this.portInterface.Visible = false;
                this.portInterface.Printable = false;
            }
        }

        /// <summary>
        /// Shows interfaces dialog.
        /// </summary>
        internal static void ShowInterfacesDialog(DiagramBaseView baseView)
        {
            // Lists every InterfaceInDiagramBasics element in the view's document in a modal
            // dialog, which the using block disposes after it closes.
            using (var dlg = new VisibleDialog(baseView))
            {
                dlg.Text = DiagramBasicsResources.ShowInterfacesDialog;

                var objectList = baseView.Doc.GetDiagramElements<InterfaceInDiagramBasics>(baseView.Doc, false).ToList();
                dlg.SetInterfaces(objectList);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Handle double click on a component.
        /// </summary>
        /// <param name="evt">The mouseevent</param>
        /// <param name="view">The view the doubleclick was done</param>
        /// <returns>Always true, because we handle all events ourself</returns>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            // Only a plain double-click, without Control or Shift, runs the view's default action.
            if (!evt.Control && !evt.Shift)
            {
                if (view != null && view is DiagramBaseView)
                {
                    ((DiagramBaseView)view).MakeDefaultAction();
                }
            }

            return true;
        }

        protected virtual void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // All updates for one property change are grouped in a single SharedLink user
            // transaction.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.SharedLink))
            {
                // if entity has changed which is identifiable by these property names
                // then call update diagram element to fire events to change the diagram element
                switch (e.PropertyName)
                {
                    // Only these property names cause a relayout; any other change to the entity
                    // is ignored here.
                    case "ProvidedInterfaceTref":
                    case "RequiredInterfaceTref":
                    case "IsUsedInConnection":
                    case "IsServiceInterfaceIncluded":
                    case "ShowsName":
                    case "TextAlignment":
                    case "Alignment":
                        {
                            // update port and underlying port interface
                            UpdateDiagramElement();
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        internal IPortInterface SetNewSenderReceiverInterface(bool showInDiagram = false)
        {
            // Every SetNew... method below follows this pattern: the check result is compared with
            // true; on success the prototype sets the interface, otherwise the check's message is
            // submitted and displayed and null is returned.
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewSenderReceiverInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewSenderReceiverInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetSenderInterface()
        {
            // Returns the current interface only when it is a sender-receiver interface;
            // GetReceiverInterface applies the same type test, and the client, server, mode switch
            // and calibration getters apply theirs.
            if (this.GetInterface() is ISenderReceiverInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewSenderReceiverInterface(ISenderReceiverInterface senderInterface, bool showInDiagram = false)
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewSenderReceiverInterface((IPortInterface)senderInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewSenderReceiverInterface((IPortInterface)senderInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface SetNewSenderReceiverInterface()
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewSenderReceiverInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewSenderReceiverInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface SetNewNvDataInterface(INvDataInterface dataInterface, bool showInDiagram = false)
        {
            IPortInterface result = null;
            // Assigns a given NV data interface after CheckSetNewNvDataInterface has accepted it;
            // the overload without an argument lets the prototype create a new one.
            var check = portInDiagram.CheckSetNewNvDataInterface((IPortInterface)dataInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewNvDataInterface((IPortInterface)dataInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface SetNewNvDataInterface()
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewNvDataInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewNvDataInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetReceiverInterface()
        {
            if (this.GetInterface() is ISenderReceiverInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewSenderReceiverInterface(ISenderReceiverInterface receiverInterface)
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewSenderReceiverInterface((IPortInterface)receiverInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewSenderReceiverInterface((IPortInterface)receiverInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetServerInterface()
        {
            if (this.GetInterface() is IClientServerInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewClientServerInterface(IClientServerInterface serverInterface)
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewClientServerInterface((IPortInterface)serverInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewClientServerInterface((IPortInterface)serverInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetClientInterface()
        {
            if (this.GetInterface() is IClientServerInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewClientServerInterface()
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewClientServerInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewClientServerInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface SetNewTriggerServerInterface()
        {
            IPortInterface result = null;
            // Despite the server in its name, this pair uses the trigger interface check and
            // setter.
            var check = portInDiagram.CheckSetNewTriggerInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewTriggerInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface SetNewTriggerServerInterface(ITriggerInterface triggerInterface)
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewTriggerInterface((IPortInterface)triggerInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewTriggerInterface((IPortInterface)triggerInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetModeSwitchReceiverInterface()
        {
            if (this.GetInterface() is IModeSwitchInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewModeSwitchSenderReceiverInterface()
        {
            IPortInterface result = null;
            // Uses the mode sender-receiver check and setter, once without an argument and once
            // with a given mode switch interface.
            var check = portInDiagram.CheckSetNewModeSenderReceiverInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewModeSenderReceiverInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetModeSwitchSenderInterface()
        {
            if (this.GetInterface() is IModeSwitchInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewModeSwitchSenderReceiverInterface(IModeSwitchInterface modeSenderInterface)
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewModeSenderReceiverInterface((IPortInterface)modeSenderInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewModeSenderReceiverInterface((IPortInterface)modeSenderInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetCalibrationReceiverInterface()
        {
            if (this.GetInterface() is IParameterInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewCalibrationSenderReceiverInterface(IParameterInterface calibrationReceiverInterface)
        {
            IPortInterface result = null;
            // Calibration ports are set through the parameter interface check and setter; the
            // IPortInterface overload below passes its argument on without a cast.
            var check = portInDiagram.CheckSetNewParameterInterface((IPortInterface)calibrationReceiverInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewParameterInterface((IPortInterface)calibrationReceiverInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface GetCalibrationSenderInterface()
        {
            if (this.GetInterface() is IParameterInterface)
            {
                return this.GetInterface();
            }

            return null;
        }

        internal IPortInterface SetNewCalibrationSenderReceiverInterface()
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewParameterInterface();
            if (check == true)
            {
                result = portInDiagram.SetNewParameterInterface();
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal IPortInterface SetNewCalibrationSenderReceiverInterface(IPortInterface calibrationSenderInterface)
        {
            IPortInterface result = null;
            var check = portInDiagram.CheckSetNewParameterInterface(calibrationSenderInterface);
            if (check == true)
            {
                result = portInDiagram.SetNewParameterInterface(calibrationSenderInterface);
            }
            else
            {
                check.Message.Submit().Display();
            }

            return result;
        }

        internal object AddNewNoticeTextNode(string name)
        {
            PointF textPosition = this.Position;
            // Example: a port at (195, 65) places the new notice text node at (245, 115).
            PointF position = new PointF(textPosition.X + 50.0f, textPosition.Y + 50.0f);
            if (this.CheckAddNewNoticeTextNode(position))
            {
                var noticeTextNode = NoticeTextNode.CreateNew(this.diagramBaseDocument, this, position);

                // The name replaces the node's label text only when it is non-empty; null is
                // returned when CheckAddNewNoticeTextNode rejects the position.
                if (noticeTextNode != null && !string.IsNullOrEmpty(name))
                {
                    noticeTextNode.Label.Text = name;
                }

                return noticeTextNode;
            }
            return null;
        }

        internal void AddNewNoticeTextNode(PointF position)
        {
            // Same as the named variant, but at a given position and without returning the node.
            if (this.CheckAddNewNoticeTextNode(position))
            {
                NoticeTextNode.CreateNew(this.diagramBaseDocument, this, position);
            }
        }

        private bool CheckAddNewNoticeTextNode(PointF position)
        {
            return IsPositionNotNegative(position);
        }

        private static bool IsPositionNotNegative(PointF position)
        {
            return true;
        }

        public bool CheckDeleteEntitiesFromProject()
        {
            // Reads Entity without a null test, so it needs a resolved prototype.
            return this.Entity.CheckDelete();
        }

        public void DeleteEntitiesFromProject()
        {
            if (this.CheckDeleteEntitiesFromProject())
            {
                // The change handler is detached before the entity is deleted, so deletion events
                // do not reach this port.
                DeleteDiagramElementChangedEventHandler();
                this.Entity.Delete();

                // Only composition diagram documents have their stored port connection layout
                // information refreshed after the deletion.
                var compositionDiagramDocument = this.diagramBaseDocument as CompositionDiagramDocument;
                if (compositionDiagramDocument != null)
                {
                    compositionDiagramDocument.UpdatePortConnetionLayoutInformation();
                }
            }
        }

        public virtual bool Remove(GoObject obj)
        {
            // Detaches the change handler of a removed child that carries an entity, and always
            // returns true so removal goes ahead.
            var diagramElementWithEntity = obj as IDiagramElementWithEntity;
            if (diagramElementWithEntity != null)
            {
                diagramElementWithEntity.DeleteDiagramElementChangedEventHandler();
            }
            // if I want to prevent the Port from being deleted, I return "false", otherwise "true"
            return true;
        }

        public void RemoveChildsFromDiagram()
        {
            // Removes label, notice ports and port interface; the port itself is removed by
            // RemoveFromDiagram.
            if (this.label != null)
            {
                this.label.Remove();
            }
            RemoveTextNoticePortsFromDiagram();

            RemovePortInterfaceFromDiagram();
        }

        internal void RemoveTextNoticePortsFromDiagram()
        {
            // Iterates over an array copy, so removals that change the list do not break the loop;
            // the list is cleared afterwards.
            foreach (var textNoticePort in this.TextNoticePorts.ToArray())
            {
                textNoticePort.RemoveFromDiagram();
            }
            this.TextNoticePorts.Clear();
        }

        internal void RemovePortInterfaceFromDiagram()
        {
            if (this.PortInterface != null)
            {
                this.PortInterface.RemoveFromDiagram();
            }
        }

        internal bool CheckDeletePortInterfaceFromDiagram()
        {
            // Answers whether the provided or required interface reference may be cleared; false
            // when there is no prototype or it is neither kind.
            if (this.portInDiagram != null)
            {
                if (this.portInDiagram is IPPortPrototype)
                {
                    return ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.CheckClear();
                }
                else if (this.portInDiagram is IRPortPrototype)
                {
                    return ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.CheckClear();
                }
            }
            return false;
        }

        internal void DeletePortInterfaceFromDiagram()
        {
            // Clears the entity's interface reference rather than removing any diagram object
            // directly; no check is made here, so callers use CheckDeletePortInterfaceFromDiagram
            // first.
            if (this.portInDiagram != null)
            {
                if (this.portInDiagram is IPPortPrototype)
                {
                    ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.Clear();
                }
                else if (this.portInDiagram is IRPortPrototype)
                {
                    ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.Clear();
                }
            }
        }

        /// <summary>
        /// dragging a list of selected instances
        /// </summary>
        /// <param name="view"></param>
        /// <param name="origLoc"></param>
        /// <param name="newLoc"></param>
        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            // After the default move the new point is snapped back onto the component edge, so a
            // dragged port slides along its component instead of leaving it.
            base.DoMove(view, origLoc, newLoc);

            // it should move with component without changing location.
            SetPosition(newLoc);

            // Reports a bounds change from the old to the new location so attached links reroute
            // to the snapped port.
            LinksOnPortChanged(GoObject.ChangedBounds, 0, origLoc, GoObject.NullRect, 0, newLoc, GoObject.NullRect);
        }

        public void LayoutTextNoticePorts()
        {
            foreach (var t in this.TextNoticePorts)
            {
                // Each notice port is placed on the port's FromSpot, and its notice text node, if
                // any, is realigned to it.
                t.Position = this.GetSpotLocation(FromSpot);

                var noticeTextNode = t.NoticeTextNode;
                if (noticeTextNode != null)
                {
                    noticeTextNode.SetPortPosition(t);
                }
            }
        }

        /// <summary>
        /// Sets alignment spot of this
        /// </summary>
        private void LayoutConnectionSpot()
        {
            // Assembly ports attach links on the side matching their alignment, which faces out of
            // the component.
            if (this is AssemblyPortInDiagramBasics)
            {
                switch (this.Alignment)
                {
                    case PortAlignmentInDiagram.Left:
                        this.ToSpot = GoObject.MiddleLeft;
                        this.FromSpot = GoObject.MiddleLeft;
                        break;
                    case PortAlignmentInDiagram.Right:
                        this.ToSpot = GoObject.MiddleRight;
                        this.FromSpot = GoObject.MiddleRight;
                        break;
                    case PortAlignmentInDiagram.Top:
                        this.ToSpot = GoObject.MiddleTop;
                        this.FromSpot = GoObject.MiddleTop;
                        break;
                    case PortAlignmentInDiagram.Bottom:
                        this.ToSpot = GoObject.MiddleBottom;
                        this.FromSpot = GoObject.MiddleBottom;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Other ports attach links on the side opposite their alignment: a Left port links
                // from its middle right, and Right or any other alignment links from the middle
                // left.
                switch (Alignment)
                {
                    case PortAlignmentInDiagram.Left:
                        this.ToSpot = GoObject.MiddleRight;
                        this.FromSpot = GoObject.MiddleRight;
                        break;
                    case PortAlignmentInDiagram.Right:
                        this.ToSpot = GoObject.MiddleLeft;
                        this.FromSpot = GoObject.MiddleLeft;
                        break;
                    default:
                        this.ToSpot = GoObject.MiddleLeft;
                        this.FromSpot = GoObject.MiddleLeft;
                        break;
                }
            }
        }

        #region IDiagramElementWithEntity Members

        /// <summary>
        /// Gets the entity corresponding to this diagram element. May be null.
        /// </summary>
        public IIdentifiable Entity
        {
            get
            {
                return this.portInDiagram;
            }
        }

        public string EntityId
        {
            get
            {
                // Refreshed from the entity's SdId on every read, so the stored id tracks the
                // entity and remains available when the entity is gone.
                if (this.Entity != null)
                {
                    this.entityId = this.Entity.SdId.ToString();
                }
                return this.entityId;
            }
            set
            {
                this.entityId = value;
            }
        }

        internal string EntityName
        {
            get
            {
                // Same refresh for the short name, which InitEntityReference uses as its fallback
                // lookup key.
                if (this.Entity != null)
                {
                    this.entityName = this.Entity.ShortName.Value;
                }
                return this.entityName;
            }
            set
            {
                this.entityName = value;
            }
        }

        #endregion // IDiagramElementWithEntity Members

        internal PortFigure Figure
        {
            get
            {
                return figure;
            }
        }

        /// <summary>
        /// Calculates a string that is to display as a tooltip
        /// </summary>
        /// <param name="view">The current view</param>
        /// <returns>The string to display as tooltip</returns>
        public override string GetToolTip(GoView view)
        {
            string result = string.Empty;
            // Builds "component / port" and appends " / interface" when known. Any exception is
            // swallowed, so the tooltip can be empty or stop after the parts built before the
            // failure.
            try
            {
                if (this.PortInDiagram != null && this.Component != null && this.Component.Entity != null)
                {
                    result = this.Component.Entity.ShortName.Value + " / " + this.PortInDiagram.ShortName.Value;

                    if (this.PortInterface != null && this.PortInterface.Entity != null)
                    {
                        result += " / " + this.PortInterface.Entity.ShortName.Value;
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Gets the port class enum depending on the enclosed port prototype.
        /// </summary>
        public PortClassEnumInDiagram PortClass
        {
            get
            {
                // Required ports map to Client, Receiver, ModeSwitchReceiver, CalibrationReceiver,
                // TriggerReceiver or NvdataReceiver, and provided ports to the matching server and
                // sender classes.
                if (this.portInDiagram is IRPortPrototype)
                {
                    var iRequiredInterfaceTref = ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref;

                    // A reference whose CheckGet fails gives SinglePort before its value is read.
                    if (iRequiredInterfaceTref != null && !iRequiredInterfaceTref.CheckGet())
                    {
                        return PortClassEnumInDiagram.SinglePort;
                    }

                    var intf = (IPortInterface)((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.Value;
                    // Tests run in this order, so an interface object matching several interface
                    // types gets the first class that matches.
                    if (intf is IClientServerInterface)
                    {
                        return PortClassEnumInDiagram.Client;
                    }
                    if (intf is ISenderReceiverInterface)
                    {
                        return PortClassEnumInDiagram.Receiver;
                    }
                    if (intf is IModeSwitchInterface)
                    {
                        return PortClassEnumInDiagram.ModeSwitchReceiver;
                    }
                    if (intf is IParameterInterface)
                    {
                        return PortClassEnumInDiagram.CalibrationReceiver;
                    }
                    if (intf is ITriggerInterface)
                    {
                        return PortClassEnumInDiagram.TriggerReceiver;
                    }
                    if (intf is INvDataInterface)
                    {
                        return PortClassEnumInDiagram.NvdataReceiver;
                    }
                }
                else if (this.portInDiagram is IPPortPrototype)
                {
                    var iProvidedInterfaceTref = ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref;

                    if (iProvidedInterfaceTref != null && !iProvidedInterfaceTref.CheckGet())
                    {
                        return PortClassEnumInDiagram.SinglePort;
                    }

                    var intf = (IPortInterface)((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.Value;
                    if (intf is IClientServerInterface)
                    {
                        return PortClassEnumInDiagram.Server;
                    }
                    if (intf is ISenderReceiverInterface)
                    {
                        return PortClassEnumInDiagram.Sender;
                    }
                    if (intf is IModeSwitchInterface)
                    {
                        return PortClassEnumInDiagram.ModeSwitchSender;
                    }
                    if (intf is IParameterInterface)
                    {
                        return PortClassEnumInDiagram.CalibrationSender;
                    }
                    if (intf is ITriggerInterface)
                    {
                        return PortClassEnumInDiagram.TriggerSender;
                    }
                    if (intf is INvDataInterface)
                    {
                        return PortClassEnumInDiagram.NvdataSender;
                    }
                }

                // Reached for a null or unknown interface, or a prototype that is neither a
                // required nor a provided port.
                return PortClassEnumInDiagram.SinglePort;
            }
        }

        public override bool CanLinkFrom()
        {
            return CanLink();
        }

        public override bool CanLinkTo()
        {
            return CanLink();
        }

        private bool CanLink()
        {
            // A link may start or end here only when the document has a view and that view's
            // CheckAddNewConnection accepts this port.
            return this.DiagramBaseDocument != null && this.DiagramBaseDocument.DiagramView != null && this.DiagramBaseDocument.DiagramView.CheckAddNewConnection(this);
        }

        public override string ToString()
        {
            if (this.label == null)
            {
                return string.Empty;
            }

            return this.label.Text;
        }

        public string ToString(bool owner)
        {
            // With owner set and both labels present, gives "componentLabel/portLabel"; otherwise
            // just the port label, or an empty string without a label.
            if (owner && this.label != null && this.component != null && this.component.Label != null)
            {
                return this.component.Label.Text + "/" + this.label.Text;
            }
            else
            {
                return ToString();
            }
        }

        /// <summary>
        /// Shared static brushes, reused by every port instance.
        /// </summary>
        protected static readonly TextureBrush brushIsServiceInterfaceIncluded = new TextureBrush(DiagramBasicsResources.IsServiceBitmap);
        protected static readonly SolidBrush brushConnected = new SolidBrush(Color.White);
        protected static readonly SolidBrush brushBlack = new SolidBrush(Color.Black);

        private Brush GetBrushInternal(Color value)
        {
            // Priority: unresolved interface, then service interface, then connected (white), then
            // the requested color.
            if (this.HasUnresolvedInterface)
            {
                return CommonDiagramConstants.UnresolvedInterfaceBrush;
            }

            if (this.IsServiceInterfaceIncluded)
            {
                return brushIsServiceInterfaceIncluded;
            }

            if (this.IsConnected())
            {
                return brushConnected;
            }

            if (value == Color.Black)
            {
                return brushBlack;
            }

            // Black reuses the shared brush; any other color gets a new SolidBrush on each call.
            return new SolidBrush(value);
        }

        internal void ResetConnectedCache()
        {
            // Clearing the cache makes the next IsConnected call scan the connectors again.
            this.connected = null;
        }

        internal bool IsConnected()
        {
            // A cached answer returns at once; both results are cached before returning, so the
            // connector scan runs once until the cache is reset.
            if (this.connected != null)
            {
                return (bool) connected;
            }

            // Branch for a port on a prototyped component: scans the connectors of the composition
            // that owns the component prototype.
            if (this.component is IPrototypeable)
            {
                var prototypeable = this.component as IPrototypeable;
                if (prototypeable.Prototype != null)
                {
                    var componentPrototype = ((IPrototypeable)this.Component).Prototype;
                    var swComponent = componentPrototype.Owner as ICompositionSwComponentType;
                    if (swComponent != null)
                    {
                        foreach (var connector in swComponent.Connectors.OfType<IAssemblySwConnector>())
                        {
                            // testing PPortInCompositionInstanceRef on null, since we have had an exeption since we dont read these
                            // references from the arxml
                            if (connector.ProviderIref.Value != null)
                            {
                                // An assembly connector counts only if its requester or provider
                                // side targets this port and one of its context components is this
                                // component's prototype, compared by SdId.
                                if (connector.RequesterIref.Value != null &&
                                    (connector.RequesterIref.Value.TargetRPortRef.Value == this.portInDiagram
                                      || connector.ProviderIref.Value.TargetPPortRef.Value == this.portInDiagram))
                                {
                                    if (connector.ProviderIref.Value != null
                                        && connector.RequesterIref.Value != null
                                        && connector.ProviderIref.Value.ContextComponentRef.Value != null
                                        && connector.RequesterIref.Value.ContextComponentRef.Value != null
                                        && (connector.ProviderIref.Value.ContextComponentRef.Value.SdId == prototypeable.Prototype.SdId
                                             || connector.RequesterIref.Value.ContextComponentRef.Value.SdId == prototypeable.Prototype.SdId))
                                    {
                                        this.connected = true;
                                        return true;
                                    }
                                }
                            }
                        }

                        // A delegation connector counts when its outer port is this port, or its
                        // inner port reference targets this port within this component's
                        // prototype.
                        foreach (var connector in swComponent.Connectors.OfType<IDelegationSwConnector>())
                        {
                            if (connector.OuterPortRef.Value == this.portInDiagram)
                            {
                                this.connected = true;
                                return true;
                            }

                            if (connector.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                            {
                                if (((IPPortInCompositionInstanceRef)connector.InnerPortIref.Value).TargetPPortRef.Value == this.portInDiagram)
                                {
                                    var component =
                                        ((IPPortInCompositionInstanceRef)connector.InnerPortIref.Value).ContextComponentRef.Value;
                                    if (component != null && component.SdId == prototypeable.Prototype.SdId)
                                    {
                                        this.connected = true;
                                        return true;
                                    }
                                }
                            }

                            if(connector.InnerPortIref.Value is IRPortInCompositionInstanceRef)
                            {
                                if(((IRPortInCompositionInstanceRef)connector.InnerPortIref.Value).TargetRPortRef.Value == this.portInDiagram)
                                {
                                    var component =
                                        ((IRPortInCompositionInstanceRef)connector.InnerPortIref.Value).ContextComponentRef.Value;
                                    if (component != null && component.SdId == prototypeable.Prototype.SdId)
                                    {
                                        this.connected = true;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            else if (this.component == null)
            {
                // Branch for a port with no component, such as a delegation port: its owner is
                // cast to a composition type, whose delegation connectors are searched.
                foreach (var connector in ((ICompositionSwComponentType)this.portInDiagram.Owner).Connectors.OfType<IDelegationSwConnector>())
                {
                    if (connector.InnerPortIref.Value is IPPortInCompositionInstanceRef
                        && ((IPPortInCompositionInstanceRef)connector.InnerPortIref.Value).TargetPPortRef.Value == this.portInDiagram
                        && ((IPPortInCompositionInstanceRef)connector.InnerPortIref.Value).ContextComponentRef.Value != null)
                    {
                        this.connected = true;
                        return true;
                    }

                    if (connector.InnerPortIref.Value is IRPortInCompositionInstanceRef
                        && ((IRPortInCompositionInstanceRef)connector.InnerPortIref.Value).TargetRPortRef.Value == this.portInDiagram
                        && ((IRPortInCompositionInstanceRef)connector.InnerPortIref.Value).ContextComponentRef.Value != null)
                    {
                        this.connected = true;
                        return true;
                    }

                    // An outer-port match needs an inner reference with both a target port and a
                    // context component set.
                    if (connector.OuterPortRef.Value == this.portInDiagram)
                    {
                        if (connector.InnerPortIref.Value is IRPortInCompositionInstanceRef
                            && ((IRPortInCompositionInstanceRef)connector.InnerPortIref.Value).TargetRPortRef.Value != null
                            && ((IRPortInCompositionInstanceRef)connector.InnerPortIref.Value).ContextComponentRef.Value != null)
                        {
                            this.connected = true;
                            return true;
                        }

                        if (connector.InnerPortIref.Value is IPPortInCompositionInstanceRef
                            && ((IPPortInCompositionInstanceRef)connector.InnerPortIref.Value).TargetPPortRef.Value != null
                            && ((IPPortInCompositionInstanceRef)connector.InnerPortIref.Value).ContextComponentRef.Value != null)
                        {
                            this.connected = true;
                            return true;
                        }
                    }
                }
            }

            // No connector matched, so false is cached as well.
            this.connected = false;
            return false;
        }

        /// <summary>
        /// Indicates if this port instance play a service role of it's encapsulated port prototype. 
        /// </summary>
        public bool IsServiceInterfaceIncluded
        {
            get
            {
                // True only when the interface reference resolves, holds a value, and that
                // interface's IsService flag is set; an unset flag counts as false.
                if (this.portInDiagram is IRPortPrototype)
                {
                    return ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.CheckGet() && ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.Value != null && ((IPortInterface)(((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.Value)).IsService.Value.GetValueOrDefault();
                }
                else if (this.portInDiagram is IPPortPrototype)
                {
                    return ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.Value != null && ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.CheckGet() && ((IPortInterface)(((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.Value)).IsService.Value.GetValueOrDefault();
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Indicates if the port instance contains a interface tref, which can not be resolved.
        /// </summary>
        public bool HasUnresolvedInterface
        {
            get
            {
                return this.hasUnresolvedInterface;
            }
        }

        /// <summary>
        /// Writing here overrides the cache that IsConnected fills; null forces a fresh scan.
        /// </summary>
        public bool? Connected
        {
            get
            {
                return this.connected;
            }
            set
            {
                this.connected = value;
            }
        }

        public IPortInterface GetInterface()
        {
            // Returns the required or provided interface only when the reference has a value and
            // CheckGet passes; otherwise, or for other prototypes, null.
            if (this.portInDiagram is IRPortPrototype)
            {
                var requiredInterfaceTref = ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref;
                if (requiredInterfaceTref.Value != null && requiredInterfaceTref.CheckGet())
                {
                    return ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.Value;
                }

                return null;
            }
            if (this.portInDiagram is IPPortPrototype)
            {
                var providedInterfaceTref = ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref;
                if (providedInterfaceTref.Value != null && providedInterfaceTref.CheckGet())
                {
                    return ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.Value;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// check if PortInterface is resolveable;
        /// </summary>
        /// <returns></returns>
        protected internal bool InterfaceTrefResolveable()
        {
            // A reference counts as resolvable when it has no access error or only a missing
            // interface description; a prototype of neither kind counts as resolvable.
            if (this.portInDiagram is IRPortPrototype)
            {
                var state = ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.AUTOSARReference;
                return state.AccessError == ORTargetAccessErrorKind.None || ((IRPortPrototype)this.portInDiagram).RequiredInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.MissingInterfaceDescription;
            }
            if (this.portInDiagram is IPPortPrototype)
            {
                var state = ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.AUTOSARReference;
                return state.AccessError == ORTargetAccessErrorKind.None || ((IPPortPrototype)this.portInDiagram).ProvidedInterfaceTref.AUTOSARReference.AccessError == ORTargetAccessErrorKind.MissingInterfaceDescription;
            }

            //should not happen as one of the two states should have been entered.
            return true;
        }

        internal virtual Brush GetBrush(Color value)
        {
            // Returns black while diagram updates are suspended or the port is initializing, so
            // the state checks are skipped during those phases.
            if (this.DiagramBaseDocument != null && this.DiagramBaseDocument.SuspendUpdateDiagram)
            {
                return brushBlack;
            }
            if (this.Initializing)
            {
                return brushBlack;
            }
            return this.GetBrushInternal(value);
        }

        /// <summary>
        /// determines, if two ports don't have the same porttype, are the same interfacetype and have the same tref type
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        internal bool HasCompatibleInterfaceWith(DiagramBasePort port)
        {
            // Two ports of the same direction are never compatible.
            if (this.PortDirection == port.PortDirection)
            {
                return false;
            }

            // Exactly one of the two ports fills portP and the other fills portR, since their
            // directions differ.
            IPPortPrototype portP = null;
            IRPortPrototype portR = null;
            if (this.PortInDiagram is IPPortPrototype)
            {
                portP = (IPPortPrototype)this.PortInDiagram;
            }
            else
            {
                portR = (IRPortPrototype)this.PortInDiagram;
            }
            if (port.PortInDiagram is IPPortPrototype)
            {
                portP = (IPPortPrototype)port.PortInDiagram;
            }
            else
            {
                portR = (IRPortPrototype)port.PortInDiagram;
            }

            // When either interface reference has no value, the pair is treated as compatible.
            if (portP == null || portR == null || portP.ProvidedInterfaceTref.Value == null || portR.RequiredInterfaceTref.Value == null)
            {
                return true;
            }

            // Otherwise both interfaces must have the same runtime type; for example two
            // client-server interfaces match, while a client-server and a sender-receiver
            // interface do not.
            return portP.ProvidedInterfaceTref.Value.GetType() == portR.RequiredInterfaceTref.Value.GetType();
        }
    }
}
