/*
 * Abstract diagram link that joins two ports and stands for one ISwConnector entity, with the
 * composition subclass supplying entity filtering and change subscriptions. A link made in code
 * gets its connector and ports in the constructor, then Init sets the ports, pen and non-deletable
 * flag, and InitAfterImport sets routing, restores saved points, picks the line style, syncs
 * visibility with the end ports and subscribes to entity events. A link loaded from XML has only
 * its stored EntityId until InitEntityReference looks the connector up through the document. Text
 * notice ports sit on the middle segment of the route and are repositioned on every
 * LayoutChildren. The remaining methods let the user insert or collapse route points, rebuild the
 * route from layout points and delete the connector entity from the project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// class ConnectionInDiagramBasics
    /// </summary>
    internal abstract class ConnectionInDiagramBasics : GoLabeledLink, IDiagramElementWithEntity, IDiagramElement, IDiagramElementWithNotices
    {
        #region Variables

        /// <summary>
        /// Connector entity behind this link; null after a parameterless construction until
        /// InitEntityReference resolves it from entityId.
        /// </summary>
        private ISwConnector portConnection;
        /// <summary>
        /// Not readonly because InitDocumentReference can set it after construction; most methods
        /// dereference it without a null check.
        /// </summary>
        protected DiagramBaseDocument diagramBaseDocument;
        protected readonly DiagramBasePort port1;
        protected readonly DiagramBasePort port2;
        /// <summary>
        /// Created lazily by the TextNoticePorts property, so read it through that property rather
        /// than this field.
        /// </summary>
        private List<TextNoticePort> textNoticePorts;
        /// <summary>
        /// Stored SdId text of the connector; it is the only link to the entity while
        /// portConnection is still null after loading.
        /// </summary>
        private string entityId = string.Empty;
        private string entityName = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionInDiagramBasics"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="port1">The port1.</param>
        /// <param name="port2">The port2.</param>
        /// <param name="baseDocument">The base document.</param>
        protected ConnectionInDiagramBasics(ISwConnector connection, DiagramBasePort port1, DiagramBasePort port2, DiagramBaseDocument baseDocument)
        {
            //Init variables
            this.portConnection = connection;
            // Only stored here; FromPort and ToPort are not set until Init runs.
            this.diagramBaseDocument = baseDocument;
            this.port1 = port1;
            this.port2 = port2;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionInDiagramBasics"/> class.
        /// </summary>
        protected ConnectionInDiagramBasics()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Updates the diagram element.
        /// </summary>
        public void UpdateDiagramElement()
        {
            // Passing null means no particular child changed, so the base layout and the
            // notice-port placement both run.
            this.LayoutChildren(null);
        }

        /// <summary>
        /// Initializes the document reference.
        /// </summary>
        /// <param name="baseDocument">The base document.</param>
        public void InitDocumentReference(DiagramBaseDocument baseDocument)
        {
            // Lets a link built with the parameterless constructor get its document before
            // InitEntityReference or any event wiring uses it.
            this.diagramBaseDocument = baseDocument;
        }

        /// <summary>
        ///     Removes this GoObject from its Document or parent GoGroup, and removes any relationships to its Document
        ///     or parent GoGroup.
        /// </summary>
        public void RemoveFromDiagram()
        {
            // Notice ports are removed first, while this link still knows them through
            // TextNoticePorts.
            this.RemoveChildsFromDiagram();

            this.Remove();
        }

        /// <summary>
        /// Resolves the connector from the stored entityId when it is not yet known and returns
        /// whether a connector is now set; an existing connector is kept and the owner is ignored
        /// in that case.
        /// </summary>
        public bool InitEntityReference(object owner)
        {
            if (this.portConnection == null)
            {
                var entity = (object)null;
                // With an empty id no lookup is made, so the method returns false and the link
                // keeps no entity.
                if (!string.IsNullOrEmpty(this.entityId))
                {
                    // Requires diagramBaseDocument to be set already, either by the constructor or
                    // by InitDocumentReference.
                    entity = this.diagramBaseDocument.GetEntityById(this.entityId, owner);
                }

                // The found object goes through the subclass's GetEntity filter, so an object of
                // the wrong type leaves portConnection null and the method returns false.
                if (entity != null)
                {
                    // Note: following pattern can be used when large inheritance chain of a entity exists 
                    // and the entities should lie in the same startFolder
                    this.portConnection = this.GetEntity(entity) as ISwConnector;
                }
            }

            return this.portConnection != null;
        }

        #endregion

        #region Protected methods

        /// <summary>
        ///     Init the object.
        /// </summary>
        protected void Init()
        {
            // All setup below runs inside the helper's scope; the helper object is disposed when
            // the block ends.
            using (new DiagramBasics.Diagram.InitializeHelper(this))
            {
                this.PenColor = Color.Black;

                // Attaching the ports here makes this link one of their connections, which is why
                // their caches are reset below.
                this.FromPort = this.port1;
                this.ToPort = this.port2;

                // Users cannot delete the link directly; removal goes through RemoveFromDiagram or
                // DeleteEntitiesFromProject.
                this.Deletable = false;

                // reset cache in ports
                if (null != this.port1) { this.port1.ResetConnectedCache(); }
                // Each port is checked for null on its own, so a link with one missing end still
                // initialises.
                if (null != this.port2) { this.port2.ResetConnectedCache(); }
            }
        }

        /// <summary>
        ///     Calling after import the object.
        /// </summary>
        public virtual void InitAfterImport()
        {
            // Every link is set up with orthogonal, Bezier-styled and node-avoiding routing; these
            // settings are applied again each time this method runs.
            this.Orthogonal = true;

            this.RealLink.Style = GoStrokeStyle.Bezier;

            this.AdjustingStyle = GoLinkAdjustingStyle.Stretch;

            // The user cannot drag the link ends to other ports; the connected ports are fixed by
            // the connector entity.
            this.Relinkable = false;
            this.ResizesRealtime = true;

            this.AutoRescales = false;
            this.AvoidsNodes = true;

            // Runs before the saved points are restored; it only changes the pen and invalidates
            // the view and ports.
            this.SetLineStyle();

            // initialPoints is set only through the Points setter, normally during XML load;
            // without it the router's own points stay in place.
            if (this.RealLink != null && this.initialPoints != null)
            {
                // Clearing first makes the saved route replace the computed one instead of being
                // appended to it.
                this.RealLink.ClearPoints();

                foreach (var point in this.initialPoints)
                {
                    this.RealLink.AddPoint(point);
                }
            }

            // HACK:Update connection visibility after loading connection points.
            if (this.FromPort != null && this.ToPort != null && this.Visible)
            {
                // The assignment goes through the Visible override, so hiding the link here also
                // hides its notice ports; a link already hidden stays hidden.
                this.Visible = this.FromPort.GoObject.Visible && this.ToPort.GoObject.Visible;
            }

            // Set Event handlers after load 
            this.CreateDiagramElementChangedEventHandler();
        }

        /// <summary>
        ///     Initializes the BindingTransformerds used for Loading and Saving.
        /// </summary>
        /// <typeparam name="T">The GoXmlBindingTransformer</typeparam>
        /// <param name="rw">The <see cref="GoXmlReaderWriterBase" /> instance</param>
        internal static void InitBindingTransformer<T>(GoXmlReaderWriterBase rw)
        {
            // The true argument allows a non-public parameterless constructor, so T can keep its
            // constructors private.
            var dummyTransformer = (T)Activator.CreateInstance(typeof(T), true);

            // A transformer is used to support the correct reading and saving of an exemplary xml file independent of its structure
            var transformerArray = new List<string>() 
			{
                "EntityId",
                "FromPort",
                "ToPort",
                "Points",
                "PenColor",
                "Visible"
			};

            // Create a new transformer
            DiagramXmlBindingTransformerBasics.CreateNew(dummyTransformer, transformerArray, rw);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Never returns null; the first read creates an empty list.
        /// </summary>
        public List<TextNoticePort> TextNoticePorts
        {
            get { return this.textNoticePorts ?? (this.textNoticePorts = new List<TextNoticePort>()); }
        }

        #endregion

        #region TextNoticePorts

        /// <summary>
        /// Add NoticeTextNode to Connection
        /// </summary>
        /// <returns>TextNoticePort</returns>
        public TextNoticePort AddTextNoticePort()
        {
            // The new port is only created and recorded here; callers are responsible for wiring
            // it to a notice node.
            var textNoticePort = TextNoticePort.CreateNew(this.diagramBaseDocument);
            // position adjusted after LayoutTextNoticePorts
            // to position it in the documents default size (see setup there)
            textNoticePort.Position = this.FromPort.GoObject.Position;
            // Registering it here is what makes LayoutTextNoticePorts, Visible and
            // RemoveChildsFromDiagram handle this port later.
            this.TextNoticePorts.Add(textNoticePort);
            return textNoticePort;
        }

        /// <summary>
        /// Returns the stored id as it is, without refreshing it from the entity as EntityId does;
        /// CreateNew in the subclass compares it with an entity's SdId to reuse an existing link.
        /// </summary>
        public string GetLegacyEnitityId()
        {
            return this.entityId;
        }

        /// <summary>
        /// Places every notice port on the midpoint of the segment a–b; for a=(10,20) and b=(50,20)
        /// that is (30,20).
        /// </summary>
        private void LayoutTextNoticePortsSetPosition(PointF a, PointF b)
        {
            var avg = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);
            // layout all notice ports onto 
            foreach (var textPort in this.TextNoticePorts)
            {
                // The port's middle spot is put on the point, so the port is centred on the
                // segment rather than hanging off it.
                textPort.SetSpotLocation(GoObject.Middle, avg);
                if (textPort.NoticeTextNode != null)
                {
                    // Moves an attached note node along with its port.
                    textPort.NoticeTextNode.SetPortPosition(textPort);
                }
                    
            }
        }

        /// <summary>
        /// To be called from LayoutChildren.
        /// </summary>
        public void LayoutTextNoticePorts()
        {
            // abort if there are no notice ports
            if (this.TextNoticePorts.Count <= 0)
                return;

            // re query (because of label layout)
            var realLink = this.RealLink;

            // abort if we have a weird link type
            if (!realLink.Orthogonal)
                return;

            // aort if we are too small
            var ptsCount = realLink.PointsCount;
            // Integer division: 6 points give center 3, 5 points give center 2.
            var center = ptsCount/2;
            if (center < 0) return;

            // get middle for even lengths
            if (ptsCount%2 == 0)
            {
                // position is ok
                if (center - 1 >= 0)
                {
                    // the connection point 
                    var a = realLink.GetPoint(center - 1); 
                    // For an even count the middle lies between points center-1 and center, e.g.
                    // points 2 and 3 of a 6-point route.
                    var b = realLink.GetPoint(center);
                    // With fewer than two points (center 0) nothing is placed and the ports keep
                    // their old position.
                    LayoutTextNoticePortsSetPosition(a, b);
                }
                // no visible label for now
            }
            // get middle for uneven lengths 
            else if (center - 1 >= 0 && center + 1 <= realLink.PointsCount)
            {
                // pos is ok
                // center point is part of two lines (which always contain the label), get the longer one
                var l1p1 = realLink.GetPoint(center - 1);
                // For an odd count the middle point belongs to two segments, (center-1, center)
                // and (center, center+1).
                var l1p2 = realLink.GetPoint(center);
                var l2p1 = realLink.GetPoint(center + 1);
                // minimize costs for sqrt, we don't need it just for comparison
                var length1 = (l1p2.X - l1p1.X)*(l1p2.X - l1p1.X) + (l1p2.Y - l1p1.Y)*(l1p2.Y - l1p1.Y);
                // Squared lengths are compared, which gives the same order as true lengths without
                // a square root.
                var length2 = (l2p1.X - l1p2.X)*(l2p1.X - l1p2.X) + (l2p1.Y - l1p2.Y)*(l2p1.Y - l1p2.Y);
                // On equal lengths the first segment wins. Example: (10,0),(10,20),(50,20) gives
                // 400 against 1600, so the second segment is used and the ports go to (30,20).
                if (length1 >= length2)
                {
                    LayoutTextNoticePortsSetPosition(l1p1, l1p2);
                }
                else
                { 
                    LayoutTextNoticePortsSetPosition(l1p2, l2p1);
                }
            }
        }

        #endregion

        #region Export/Import

        /// <summary>
        /// Exported as the XML "Points" value; on read it returns a copy of the live route, on
        /// write it only stores the points until InitAfterImport applies them.
        /// </summary>
        internal PointF[] Points
        {
            get
            {
                if (this.RealLink != null)
                {
                    return this.RealLink.CopyPointsArray();
                }
                else
                {
                    // A link without a real stroke exports an empty array instead of null.
                    return new PointF[0];
                }
            }
            set
            {
                // A copy is kept so later changes to the caller's array do not alter the saved
                // route.
                this.initialPoints = value.Clone() as PointF[];
            }
        }
        private PointF[] initialPoints;

        #endregion

        #region DeleteFromProject methods
        /// <summary>
        /// Assumes Entity is set and implements IBaseElement; the cast of the result to bool throws
        /// if CheckDelete returns null.
        /// </summary>
        public bool CheckDeleteEntitiesFromProject()
        {
            return (bool)((IBaseElement)this.Entity).CheckDelete();
        }

        /// <summary>
        /// Deletes the connector entity itself, not only the link, and only when
        /// CheckDeleteEntitiesFromProject allows it.
        /// </summary>
        public void DeleteEntitiesFromProject()
        {
            if (this.CheckDeleteEntitiesFromProject())
            {
                // Handlers are detached before Delete runs, so this link's own deleted and
                // property-changed handlers are no longer subscribed when the entity goes away.
                this.DeleteDiagramElementChangedEventHandler();
                ((IBaseElement)this.Entity).Delete();

                // Only a composition document recalculates its port connection layout after the
                // deletion; other documents skip this step.
                CompositionDiagram.DiagramElements.CompositionDiagramDocument compositionDocument = this.diagramBaseDocument as CompositionDiagram.DiagramElements.CompositionDiagramDocument;
                if (compositionDocument != null)
                {
                    compositionDocument.UpdatePortConnetionLayoutInformation();
                }
            }
        }

        /// <summary>
        /// Removing a child that carries an entity also unsubscribes its entity events, so the
        /// removed child no longer reacts to that entity.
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

        #endregion

        #region IDiagramElementWithEntity

        /// <summary>
        /// Remove child obj
        /// </summary>
        public void RemoveChildsFromDiagram()
        {
            // Iterates a snapshot, so the loop is not affected if removing a port changes the
            // list.
            foreach (var obj in this.TextNoticePorts.ToArray())
            {
                obj.RemoveFromDiagram();
            }
            // Clearing afterwards leaves no stale ports even when a removal did not take them out
            // of the list.
            this.TextNoticePorts.Clear();
        }

        /// <summary>
        /// Gets the Entity.
        /// </summary>
        /// <value>The Entity.</value>
        public IIdentifiable Entity
        {
            get
            {
                return this.portConnection;
            }
        }

        /// <summary>
        ///     Gets or sets the entity id.
        /// </summary>
        /// <value>The entity id.</value>
        public string EntityId
        {
            get
            {
                // When the entity is known its SdId overwrites the cached text, so the stored
                // value follows the entity once resolved.
                if (this.Entity != null)
                {
                    this.entityId = ((IBaseElement)this.Entity).SdId.ToString();
                }

                // Before resolution this is the value read from XML, which InitEntityReference
                // uses for the lookup.
                return this.entityId;
            }
            set
            {
                this.entityId = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        /// <value>The name of the entity.</value>
        internal string EntityName
        {
            // Works like EntityId: the cached name is refreshed from the entity's ShortName and
            // otherwise returned as last set.
            get
            {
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

        /// <summary>
        /// Subclasses return the element when it is the connector type they accept and null
        /// otherwise; InitEntityReference relies on null meaning rejection.
        /// </summary>
        public abstract object GetEntity(object element);

        #endregion

        #region CreateRealLink
        /// <summary>
        ///     Creates the real link.
        /// </summary>
        /// <returns>The link.</returns>
        public override GoLink CreateRealLink()
        {
            // The base link calls this to make the stroke that RealLink returns, so the route
            // points live in a RealConnection.
            return RealConnection.CreateNew();
        }

        #endregion

        /// <summary>
        /// Called at the end of InitAfterImport; implementations subscribe to the entity's deleted
        /// and property-changed events.
        /// </summary>
        public abstract void CreateDiagramElementChangedEventHandler();

        /// <summary>
        /// Called by DeleteEntitiesFromProject and by Remove for entity-bearing children;
        /// implementations must unsubscribe exactly what the create method subscribed.
        /// </summary>
        public abstract void DeleteDiagramElementChangedEventHandler();

        #region LineStyle

        /// <summary>
        ///     Sets the line style.
        /// </summary>
        internal void SetLineStyle()
        {
            // Dash patterns in pen-width units: dashed is 10 on and 3 off, dotted is 1 on and 3
            // off.
            float[] dashed = new float[] { 10, 3 };
            float[] dotted = new float[] { 1, 3 };

            //get the current linestyle
            ConnectionLineStyleInDiagram currentLineStyle = ConnectionLineStyleInDiagram.Undefined;

            //if the style was set in the xml file
            if (this.Pen != null)
            {
                // First reads which style the current pen shows, for example a pen restored from
                // the saved file.
                if (this.Pen.DashStyle == DashStyle.Solid)
                {
                    currentLineStyle = ConnectionLineStyleInDiagram.Solid;
                }
                else if (this.Pen.DashStyle == DashStyle.Custom)
                {
                    // A custom pattern that matches neither array leaves the current style
                    // Undefined, which always differs from the target below.
                    if (this.Pen.DashPattern.SequenceEqual(dashed))
                    {
                        currentLineStyle = ConnectionLineStyleInDiagram.Dashed;
                    }
                    else if (this.Pen.DashPattern.SequenceEqual(dotted))
                    {
                        currentLineStyle = ConnectionLineStyleInDiagram.Dotted;
                    }
                }
            }

            //if there is an entity
            if (this.portConnection != null)
            {
                //recalculate the correct linestyle
                this.portConnection.CheckConnection();
                // The target style is Solid, so a change is made whenever the pen read above was
                // not solid: a loaded dashed {10,3} pen is replaced by a solid 1-pixel pen in
                // PenColor.
                ConnectionLineStyleInDiagram lineStyleInDiagram = ConnectionLineStyleInDiagram.Solid;

                //if they differ
                if (lineStyleInDiagram != currentLineStyle)
                {
                    //and set the correct
                    switch (lineStyleInDiagram)
                    {
                        case ConnectionLineStyleInDiagram.Solid:
                            // A new pen is built from PenColor rather than changing the old one,
                            // so the current colour is kept while the width becomes 1.
                            this.Pen = new Pen(new SolidBrush(this.PenColor), 1);
                            this.Pen.DashStyle = DashStyle.Solid;
                            break;
                        case ConnectionLineStyleInDiagram.Dashed:
                            this.Pen = new Pen(new SolidBrush(this.PenColor), 1);
                            this.Pen.DashStyle = DashStyle.Solid;
                            this.Pen.DashPattern = dashed;
                            break;
                        case ConnectionLineStyleInDiagram.Dotted:
                            this.Pen = new Pen(new SolidBrush(this.PenColor), 1);
                            this.Pen.DashStyle = DashStyle.Solid;
                            this.Pen.DashPattern = dotted;
                            break;
                        default:
                            break;
                    }
                    //invalidate the view
                    this.diagramBaseDocument.InvalidateView(this);

                    //and invalidate the parent ports
                    if (this.port1 != null)
                    {
                        // The end ports are updated too because the style change must be redrawn
                        // at both ends of the link.
                        this.port1.UpdateDiagramElement();
                    }
                    if (this.port2 != null)
                    {
                        this.port2.UpdateDiagramElement();
                    }
                }
            }
        }
        #endregion

        #region Override GoGroup
        /// <summary>
        /// Orthogonal routes need more than 6 points and others more than 4 before a point may be
        /// removed; for example 7 orthogonal points allow it and 6 do not.
        /// </summary>
        internal bool CanRemovePoint()
        {
            return
                this.RealLink.PointsCount
                >
                (this.Orthogonal
                    ? 6
                    : 4);
        }
        #endregion

        #region Inherited

        /// <summary>Called when this figure is resized.</summary>
        /// <param name="view">view in which interaction occurred</param>
        /// <param name="origRect">old size</param>
        /// <param name="newPoint">new point</param>
        /// <param name="whichHandle">which resizing handle</param>
        /// <param name="evttype">mouse or key input</param>
        /// <param name="min">the desired minimum size</param>
        /// <param name="max">the desired maximum size</param>
        public override void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle, GoInputState evttype, SizeF min, SizeF max)
        {
        }
        /// <summary>Called when this figure is moved.</summary>
        /// <param name="view">view in which interaction occurred</param>
        /// <param name="origLoc">old location</param>
        /// <param name="newLoc">new location</param>
        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
        }

        /// <summary>
        /// Showing or hiding the link also affects its printability, its notice ports and, when
        /// shown, both end ports.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // Setting the same value again does nothing, so notice ports and end ports are
                // only touched on a real change.
                if (this.Visible != value)
                {
                    base.Visible = value;
                    // Printable follows Visible, so a hidden link is also left out of printing.
                    base.Printable = value;
                    foreach(var tNoticePort in this.TextNoticePorts)
                    {
                        tNoticePort.SetVisible(value);
                    }
                    if (value)
                    {
                        // Showing a link forces both end port objects visible, while hiding it
                        // leaves the ports as they are.
                        if (this.FromPort != null) { this.FromPort.GoObject.Visible = true; }
                        if (this.ToPort != null) { this.ToPort.GoObject.Visible = true; }
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the Visible setter, so notice ports are hidden as well.
        /// </summary>
        internal void Hide()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Gets the displayable text information of this object.
        /// </summary>
        /// <returns>displayable text.</returns>
        public override string ToString()
        {
            // The arrow form is used only when the connector and both ends are DiagramBasePort
            // instances; otherwise the base text is returned.
            if (this.portConnection != null)
            {
                if (this.FromPort is DiagramBasePort && this.ToPort is DiagramBasePort)
                {
                    // Produces text like "<from port> --> <to port>" using the ports'
                    // ToString(true) form.
                    return ((DiagramBasePort)this.FromPort).ToString(true) + " --> " + ((DiagramBasePort)this.ToPort).ToString(true);
                }
            }
            return base.ToString();
        }

        internal ISwConnector PortConnection
        {
            get { return this.portConnection; }
        }

        /// <summary>
        /// After any entity property change the link relays itself out, including notice ports, and
        /// then the whole diagram is updated.
        /// </summary>
        protected virtual void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateDiagramElement();
            this.diagramBaseDocument.UpdateDiagram();
        }

        #endregion

        #region OnContextClick

        /// <summary>
        /// Places the new note at the position of the link's source port object; FromPort must be
        /// set.
        /// </summary>
        internal void AddTextNote()
        {
            // calculate position from port (start point of connection)
            PointF pos = this.FromPort.GoObject.Position;
            this.AddNewTextNotice(pos);
        }

        /// <summary>
        /// Creates a note 50 units right of and below the link's position and sets its label text
        /// when a name is given; returns the node or null.
        /// </summary>
        internal object AddNewTextNotice(string name)
        {
            // calculate position relative to the connection position
            var pos = new PointF(50 + this.Position.X, 50 + this.Position.Y);
            // CheckAddNewTextNotice returns true for any position, so creation is always
            // attempted.
            if (this.CheckAddNewTextNotice(pos))
            {
                var textNode = NoticeTextNode.CreateNew(this.diagramBaseDocument, this, pos);
                if (textNode != null)
                {
                    if (!string.IsNullOrEmpty(name))
                    {
                        textNode.Label.Text = name; 
                    }
                }
                // Returns the node even when the label was left at its default because no name was
                // given.
                return textNode;
            }
            return null;
        }

        /// <summary>
        /// Same as the overload above but without a label text and without returning the node.
        /// </summary>
        internal void AddNewTextNotice(PointF position)
        {
            if (this.CheckAddNewTextNotice(position))
            {
                NoticeTextNode.CreateNew(this.diagramBaseDocument, this, position);
            }
        }

        /// <summary>
        /// Returns true for every position, so both callers always go on to create a note.
        /// </summary>
        private bool CheckAddNewTextNotice(PointF position)
        {
            return true;
        }

        #endregion

        #region GetToolTip

        /// <summary>
        /// Builds "ComponentA / PortA =&gt; ComponentB / PortB" from both ends; any missing port,
        /// component or entity gives an empty string.
        /// </summary>
        public override string GetToolTip(GoView view)
        {
            string text = string.Empty;

            try
            {
                // Each level is checked before it is dereferenced, so a half-built link gets no
                // tooltip instead of an error.
                if (this.port1 != null && this.port2 != null)
                {
                    if (this.port1.PortInDiagram != null && this.port2.PortInDiagram != null)
                    {
                        DiagramBaseNode operationPrototype1 = this.port1.Component;
                        DiagramBaseNode operationPrototype2 = this.port2.Component;

                        if (operationPrototype1 != null && operationPrototype2 != null)
                        {
                            if (operationPrototype1.Entity != null && operationPrototype2.Entity != null)
                            {
                                // All four ShortName values are read in one expression, so any
                                // exception during it leaves text empty.
                                text = operationPrototype1.Entity.ShortName.Value + " / " + this.port1.PortInDiagram.ShortName.Value + " => " + operationPrototype2.Entity.ShortName.Value + " / " + this.port2.PortInDiagram.ShortName.Value;
                            }
                        }
                    }
                }
            }
            catch
            { }

            // Exceptions are swallowed above, so the tooltip is empty rather than failing.
            return text;
        }

        #endregion

        /// <summary>
        /// Returns the highest index whose point equals the first point exactly; for points P,P,Q,R
        /// the result is 1, and for an empty route 0.
        /// </summary>
        private int GetFirstPointIndex()
        {
            // Point-editing methods clamp to this index, so points that repeat the start point are
            // treated as part of the fixed end.
            int index = 0;
            // special treatment for SwConnector to exclude the second point of a 4 point connection 
            if (RealLink.PointsCount > 0)
            {
                PointF startPoint = RealLink.GetPoint(index);
                for (int i = 0; i < RealLink.PointsCount; i++)
                {
                    // Exact PointF equality is used, so a point that only nearly matches the start
                    // is not counted.
                    if (RealLink.GetPoint(i).Equals(startPoint))
                        index = Math.Max(index, i);
                }
            }
            return index;
        }

        /// <summary>
        /// Returns the lowest index above 0 whose point equals the last point exactly; for P,Q,R,R
        /// the result is 2.
        /// </summary>
        private int GetLastPointIndex()
        {
            // An empty route gives -1, and the loop below is skipped.
            int index = RealLink.PointsCount - 1;
            // special treatment for SwConnector to exclude the second last point of a 4 point connection 
            if (RealLink.PointsCount > 0)
            {
                PointF endPoint = RealLink.GetPoint(index);
                // The loop stops before index 0, so the first point is never treated as a copy of
                // the end point.
                for (int i = RealLink.PointsCount - 1; i > 0; i--)
                {
                    if (RealLink.GetPoint(i).Equals(endPoint))
                        index = Math.Min(index, i);
                }
            }
            return index;
        }

        #region
        /// <summary>
        /// Splits the segment nearest the last mouse position by adding points at the closest spot
        /// on it; returns true only when points were added.
        /// </summary>
        internal bool InsertPoint(GoView view)
        {
            bool addpoint = false;
            if (view != null && this.RealLink != null)
            {
                // Uses the document coordinates of the last input, so this must be called during
                // or right after the mouse action.
                PointF inputPoint = view.LastInput.DocPoint;
                GoStroke link = this.RealLink;
                // The segment index is clamped below into [firstPointIndex, lastPointIndex] so
                // repeated end points are never split.
                int segment = link.GetSegmentNearPoint(inputPoint);
                int firstPointIndex = this.GetFirstPointIndex();
                int lastPointIndex = this.GetLastPointIndex();
                // workaround for SwConnector
                segment = Math.Max(segment, firstPointIndex);
                // Example: with 6 points where points 0 and 1 are equal and points 4 and 5 are
                // equal, a hit on segment 0 is moved to 1 and one on segment 4 stays at 4.
                segment = Math.Min(segment, lastPointIndex);

                PointF nearestPoint;
                // segment < lastPointIndex keeps segment + 1 inside the route, and the insert
                // happens only when a nearest point on the segment is found.
                if (segment >= firstPointIndex && segment < lastPointIndex && GoStroke.NearestPointOnLine(link.GetPoint(segment), link.GetPoint(segment + 1), inputPoint, out nearestPoint))
                {
                    // Both inserts go to index segment + 1, so two equal points end up between the
                    // segment's ends and the point count grows by two.
                    this.RealLink.InsertPoint(segment + 1, new PointF(nearestPoint.X,
                        nearestPoint.Y));
                    this.RealLink.InsertPoint(segment + 1, new PointF(nearestPoint.X,
                        nearestPoint.Y));

                    //Workaround to redraw handles correctly
                    view.Selection.Clear();
                    // Selection is rebuilt so the handles match the new points.
                    view.Selection.Select(this);
                    link.AddSelectionHandles(view.Selection, this);
                    addpoint = true;
                }
            }

            return addpoint;
        }

        /// <summary>
        /// True when a view and stroke exist and the route has at least 4 points, the fewest
        /// RemoveSegment works on.
        /// </summary>
        internal bool CheckRemoveSegment(DiagramBaseView view)
        {
            // This is a weaker condition than the one inside RemoveSegment, so true here does not
            // guarantee that a segment is moved.
            if (view != null && this.RealLink != null && this.RealLink.PointsCount > 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collapses the segment nearest the mouse onto the line of a neighbouring point, so it
        /// lines up with the segment before or after; the point count does not change.
        /// </summary>
        internal void RemoveSegment(DiagramBaseView view)
        {
            if (view != null && this.RealLink != null)
            {
                PointF inputPoint = view.LastInput.DocPoint;
                GoStroke link = this.RealLink;

                // Needs a point before and after the segment, so routes with 3 or fewer points are
                // left untouched.
                if (link.PointsCount > 3)
                {
                    // The hit segment is clamped to the movable range in the same way as in
                    // InsertPoint.
                    int segment = link.GetSegmentNearPoint(inputPoint);
                    int firstPointIndex = this.GetFirstPointIndex();
                    int lastPointIndex = this.GetLastPointIndex();
                    // workaround for SwConnector
                    segment = Math.Max(segment, firstPointIndex);
                    segment = Math.Min(segment, lastPointIndex);
                    // Only segments with a point before them and two after them are changed, so
                    // segment - 1 and segment + 2 are valid indexes; other hits change nothing but
                    // still refresh the selection.
                    if (segment > firstPointIndex && segment < lastPointIndex - 1)
                    {
                        // The points before and after tell where the segment can be moved to line
                        // up with its neighbours.
                        PointF segmentPointBefore = link.GetPoint(segment - 1);
                        PointF segmentStart = link.GetPoint(segment);
                        PointF segmentEnd = link.GetPoint(segment + 1);
                        PointF segmentPointAfter = link.GetPoint(segment + 2);

                        // A vertical segment is moved sideways; any other segment is treated as
                        // horizontal and moved up or down.
                        if (Math.Abs(segmentStart.X - segmentEnd.X) < double.Epsilon)
                        {
                            float xBefore = Math.Abs(segmentStart.X - segmentPointBefore.X);
                            float xAfter = Math.Abs(segmentStart.X - segmentPointAfter.X);

                            float x;
                            if (xBefore < xAfter)
                            {
                                x = segmentPointBefore.X;
                            }
                            else
                            {
                                x = segmentPointAfter.X;
                            }

                            // Example: before (0,10), start (5,10), end (5,20), after (30,20):
                            // xBefore 5 is less than xAfter 25, so both points move to x=0 and the
                            // segment lines up with the point before it.
                            link.SetPoint(segment, new PointF(x, segmentStart.Y));
                            link.SetPoint(segment + 1, new PointF(x, segmentEnd.Y));
                        }
                        else
                        {
                            // On equal distances the point after is chosen, just as in the
                            // vertical case.
                            float yBefore = Math.Abs(segmentStart.Y - segmentPointBefore.Y);
                            float yAfter = Math.Abs(segmentStart.Y - segmentPointAfter.Y);

                            float y;
                            if (yBefore < yAfter)
                            {
                                y = segmentPointBefore.Y;
                            }
                            else
                            {
                                y = segmentPointAfter.Y;
                            }

                            link.SetPoint(segment, new PointF(segmentStart.X, y));
                            link.SetPoint(segment + 1, new PointF(segmentEnd.X, y));
                        }
                    }
                    //Workaround to redraw handles correctly
                    view.Selection.Clear();
                    view.Selection.Select(this);
                    link.AddSelectionHandles(view.Selection, this);
                }
            }
        }
        /// <summary>
        /// Layouts the connection.
        /// </summary>
        /// <param name="connectionPoints">The connection points.</param>
        internal void LayoutedConnection(PointF[] connectionPoints)
        {
            // Rebuilds the whole route from port edge points and the given layout points; without
            // a real stroke nothing happens.
            if (this.RealLink != null)
            {
                // The stroke is cleared so only the points added below make up the new route.
                this.RealLink.ClearPoints();
                this.RealLink.ClearPoints();

                // The route starts at the ToPort's edge point and ends at the FromPort's, so
                // connectionPoints must be ordered from the ToPort side.
                PointF startPoint = ConnectionInDiagramBasics.CalculatePortStartPoint((DiagramBasePort)this.ToPort);
                this.RealLink.AddPoint(startPoint);

                foreach (PointF point in connectionPoints)
                {
                    this.RealLink.AddPoint(new PointF(point.X, point.Y));
                }

                // Both ends are cast to DiagramBasePort, so a port of another type throws
                // InvalidCastException here.
                PointF endPoint = ConnectionInDiagramBasics.CalculatePortStartPoint((DiagramBasePort)this.FromPort);

                this.RealLink.AddPoint(endPoint);

            }
        }

        /// <summary>
        /// Returns the middle of the port edge named by its alignment; a null port gives (0,0).
        /// </summary>
        internal static PointF CalculatePortStartPoint(DiagramBasePort port)
        {
            // Any alignment without a case below also leaves the result at (0,0).
            PointF startPoint = new PointF(0, 0);

            if (port != null)
            {
                switch (port.Alignment)
                {
                    case PortAlignmentInDiagram.Bottom:
                        // Bottom: centre of the lower edge. Example: position (100,40), size 8×10
                        // gives (104,50).
                        startPoint = new PointF(port.Position.X + port.Size.Width / 2, port.Position.Y + port.Size.Height);
                        break;
                    case PortAlignmentInDiagram.Left:
                        // Left: centre of the left edge; the same port gives (100,45).
                        startPoint = new PointF(port.Position.X, port.Position.Y + port.Size.Height / 2);
                        break;
                    case PortAlignmentInDiagram.Right:
                        startPoint = new PointF(port.Position.X + port.Size.Width, port.Position.Y + port.Size.Height / 2);
                        break;
                    case PortAlignmentInDiagram.Top:
                        startPoint = new PointF(port.Position.X + port.Size.Width / 2, port.Position.Y);
                        break;
                    case PortAlignmentInDiagram.Undefined:
                        // An Undefined alignment is rejected, so callers must align ports before
                        // computing routes.
                        throw new ArgumentException("Undefined alignment.");
                }
            }

            return startPoint;
        }

        #endregion
        #region LayoutChildren
        /// <summary>Recalculates the size and positions of the children of this GoGroup and requests other GoObjects be updated.</summary>
        /// <remarks>
        /// <para>
        /// Do not simply use Location in this implementation.  Location is computed in the base class GoGroup.
        /// This method should take into account the Position and DesiredSize of this group.
        /// </para>
        /// </remarks>
        /// <param name="childchanged">child whose size or position has changed</param>
        public override void LayoutChildren(GoObject childchanged)
        {
            // Layout is skipped while the link is initialising, for example inside Init's
            // InitializeHelper block.
            if (!this.Initializing)
            {
                base.LayoutChildren(childchanged);
                // Notice ports are placed after the base layout so they use the final route
                // points.
                this.LayoutTextNoticePorts();
            }
        }
        #endregion
    }
}
