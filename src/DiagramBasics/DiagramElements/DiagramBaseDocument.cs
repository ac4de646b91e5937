/*
 * Serves as the shared GoDiagram document for the diagram kinds. It saves its contents as XML on
 * the graphical diagram entity and rebuilds them from that XML. Reading clears the document,
 * consumes the stored XML, and then initializes the imported elements in three passes (plain
 * elements, then connections, then notice texts). Any element whose entity cannot be resolved is
 * removed. Add keeps at most one top-level element per entity id, and both Add and Remove call
 * UpdateDiagram afterwards. Two flags let callers run bulk changes quietly: one is exposed to
 * subclasses through SuspendUpdateDiagram, and the other makes OnChanged drop change events. Grid,
 * scale and name settings are exposed as properties that the XML binding transformer persists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.AccessControl;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using Northwoods.Go.Xml;
using System.Xml;

using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using IGraphicalDiagram = torneTec.SystemDesk.Entities.Diagrams.IGraphicalDiagram;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// The (base) document for the SAD and SAR diagram.
    /// </summary>
    public abstract class DiagramBaseDocument : GoDocument
    {
        #region Variables

        /// <summary>
        /// The Entity for the diagram
        /// </summary>
        protected readonly IGraphicalDiagram graphicalDiagram;
        /// <summary>
        /// The View of the Diagram
        /// </summary>
        private readonly DiagramBaseView diagramView;
        /// <summary>
        /// Layer for the boundary.
        /// </summary>
        private GoLayer boundaryLayer;
        /// <summary>
        /// This class only stores the flag; it never reads it itself, so subclasses decide how
        /// UpdateDiagram honours it.
        /// </summary>
        private bool suspendUpdateDiagram;
        /// <summary>
        /// While this is true, OnChanged discards every change event, both for the GoDocument base
        /// and for the view.
        /// </summary>
        private bool suspendChangedEvent;

        /// <summary>
        /// These fields are only written by the setters of SDVersion, SDBuild and DiagramName. The
        /// getters ignore them and return the live application version, build and diagram entity
        /// name.
        /// </summary>
        private string sdVersion = string.Empty;
        private string sdBuild = string.Empty;
        private string diagramName = string.Empty;
        #endregion Variables

        #region Write and read diagram

        /// <summary>
        /// The subclass supplies this writer. One instance is reused for every write, so its state
        /// is reset after each use.
        /// </summary>
        protected abstract GoXmlWriter DiagramXmlWriter { get; }

        protected abstract GoXmlReader DiagramXmlReader { get; }

        /// <summary>
        /// The XML is generated with change events suspended and stored on the diagram entity, and
        /// the view is then marked as opened. Any exception is swallowed. If Generate throws, the
        /// previously stored XML stays and the view status is not set.
        /// </summary>
        internal void WriteDiagramXml()
        {
            try
            {
                using (new SuspendChangedEventHelper(this, null))
                {
                    // The writer walks the objects of this document; Objects is set back to null
                    // afterwards so the writer does not keep a reference to it.
                    this.DiagramXmlWriter.Objects = this;
                    this.GraphicalDiagram.DiagramXmlDocument.Set(this.DiagramXmlWriter.Generate());
                    // Clearing the shared-object bookkeeping makes the next write start with
                    // nothing left over from this one.
                    this.DiagramXmlWriter.ClearAllShareds();
                    this.DiagramXmlWriter.Objects = null;

                    this.DiagramView.DiagramStatusOpened();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Subclasses implement the entity lookups, owner checks, diagram update and change
        /// subscriptions for their kind of diagram; the elements call these members.
        /// </summary>
        internal abstract void CheckEntityOwner(IDiagramElementWithEntity element);
        internal abstract object GetEntityById(string id, Object owner);
        internal abstract object GetEntityByName(Object owner, String name);
        internal abstract void UpdateDiagram();
        protected abstract object InitEntityReferenceOwner { get; }
        public abstract bool OnContextClickInternal(GoInputEventArgs evt, GoView view);
        internal abstract void CreateNotifyDeletedAndPropertyChangedEvents(object element, EventHandler notifyDeletedEventHandler, PropertyChangedEventHandler propertyChangedEventHandler);
        internal abstract void DeleteNotifyDeletedAndPropertyChangedEvents(object element, EventHandler notifyDeletedEventHandler, PropertyChangedEventHandler propertyChangedEventHandler);

        /// <summary>
        /// The document is cleared first, so reading replaces the current contents instead of
        /// merging with them.
        /// </summary>
        private bool ReadDiagramXmlInternal()
        {
            try
            {
                this.ClearDiagram();

                XmlDocument d = this.GraphicalDiagram.DiagramXmlDocument.Value;
                // With no stored XML, the diagram stays empty, and the method still returns true
                // after initializing the empty element set.
                if (d != null)
                {
                    // The reader fills this document and then has its shared and delayed
                    // references cleared, so nothing carries over into the next read.
                    this.DiagramXmlReader.RootObject = this;
                    this.DiagramXmlReader.Consume(d);
                    this.DiagramXmlReader.ClearAllShareds();
                    this.DiagramXmlReader.ClearAllDelayeds();
                    this.DiagramXmlReader.RootObject = null;
                }
                // The search is recursive, so nested elements also get their document and entity
                // references.
                this.InitElementsAfterImport(GetDiagramElements<IDiagramElement>(this, true), InitEntityReferenceOwner);
                return true;
            }
            catch (Exception)
            {
                // On failure, an error message showing the stored XML text is displayed, the
                // diagram is cleared again, and false is returned.
                new DiagramBasicsConsumeXmlErrorMessage(this.GraphicalDiagram.DiagramXmlDocument.Value.InnerXml).Submit().Display();
                this.ClearDiagram();
                return false;
            }
        }

        internal bool ReadDiagramXml()
        {
            // Both helper scopes close even when the read fails, and they close in reverse order.
            using (new SuspendUpdateDiagramHelper(this, false))
            using (new InitializeHelper(this))
            {
                return ReadDiagramXmlInternal();
            }
        }
        protected void UpdateDiagramElements()
        {
            // Every element at any nesting depth is asked to refresh itself from its entity.
            foreach (var el in this.GetDiagramElements<IDiagramElement>(this, true))
            {
                el.UpdateDiagramElement();
            }
        }

        /// <summary>
        /// Gets the diagram elements.
        /// </summary>
        /// <typeparam name="T">The type of the element needed.</typeparam>
        /// <param name="element">The GoCollection to search.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <returns></returns>
        internal IEnumerable<T> GetDiagramElements<T>(IGoCollection element, bool recursive) where T : class
        {
            // The result is copied into a list, so it is a snapshot. Objects can be added or
            // removed while a caller loops over it.
            return this.GetDiagramElementsDo<T>(element, recursive).ToList();
        }

        private IEnumerable<T> GetDiagramElementsDo<T>(IGoCollection element, bool recursive) where T : class
        {
            // The walk is depth-first. An object that matches T and is also a collection is
            // yielded first, followed by its matching descendants.
            foreach (var obj in element)
            {
                if (obj is T)
                {
                    yield return obj as T;
                }
                if (recursive && obj is IGoCollection)
                {
                    foreach (var cln in this.GetDiagramElementsDo<T>(obj as IGoCollection, recursive))
                    {
                        yield return cln;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the diagram elements.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element">The element.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <param name="entityId">The entity id.</param>
        /// <returns></returns>
        internal T GetDiagramElements<T>(IGoCollection element, bool recursive, string entityId) where T : class
        {
            // The first element whose non-empty EntityId equals the given id is returned, or null
            // if there is none. Elements without an entity id never match, so an empty id finds
            // nothing.
            return this.GetDiagramElements<T>(element, recursive).Where(item => item is IDiagramElement && !string.IsNullOrEmpty((item as IDiagramElement).EntityId) && (item as IDiagramElement).EntityId.Equals(entityId)).FirstOrDefault();
        }

        internal IEnumerable<ConnectionInDiagramBasics> GetDiagramConnections()
        {
            return this.GetDiagramElements<ConnectionInDiagramBasics>(this, false);
        }

        internal String DiagramName
        {
            // The getter returns the diagram entity's current name, not a value given to the
            // setter.
            get { return this.diagramView.GraphicalDiagram.Name.Value; }
            set { this.diagramName = value; }
        }
        internal String Author
        {
            get { return this.diagramView.Doc.Author; }
        }
        internal String SDVersion
        {
            get { return EnvironmentManager.ApplicationVersionNumber; }
            set { this.sdVersion = value; }
        }
        internal String SDBuild
        {
            get { return EnvironmentManager.ApplicationBuildVersion; }
            set { this.sdBuild = value; }
        }
        internal Boolean SnapToGrid
        {
            get { return this.diagramView.SnapToGrid; }
            set { this.diagramView.SnapToGrid = value; }
        }
        internal Boolean ShowGrid
        {
            get { return this.diagramView.Grid; }
            set { this.diagramView.Grid = value; }
        }
        internal Single DocScale
        {
            get { return this.diagramView.DocScale; }
            set { this.diagramView.DocScale = value; }
        }
        internal SizeF GridCellSize
        {
            get { return this.diagramView.GridCellSize; }
            set { this.diagramView.GridCellSize = value; }
        }

        protected static void InitBindingTransformer<T>(GoXmlReaderWriterBase rw)
        {
            // T is created through its constructor even if that constructor is not public (the
            // true argument allows this).
            var s = ((T)Activator.CreateInstance(typeof(T), true));
            // These names must match the properties of this class; they are the settings that go
            // through the XML binding transformer.
            var a = new List<string> { "DiagramName", "SDVersion", "SDBuild", "DocScale", "GridCellSize", "SnapToGrid", "ShowGrid" };

            // A type with these properties is passed to the transformer together with the reader
            // or writer it serves.
            DiagramXmlBindingTransformerBasics.CreateNew(s, a, rw);
        }
        #endregion Write and read diagram

        #region Constructors for new document

        internal DiagramBaseDocument(IGraphicalDiagram graphicalDiagram, DiagramBaseView diagramView)
        {
            this.graphicalDiagram = graphicalDiagram;
            this.diagramView = diagramView;
        }

        /// <summary>
        /// Needed for XMLReader.
        /// </summary>
        protected DiagramBaseDocument()
        {
        }

        #region Init

        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected void Init()
        {
            // Each new layer is inserted before the one given, so the painting order is boundary,
            // then links, then the default layer. Boundaries therefore lie under connections, and
            // connections under nodes.
            this.LinksLayer = Layers.CreateNewLayerBefore(Layers.Default);
            this.boundaryLayer = Layers.CreateNewLayerBefore(this.LinksLayer);

            // Part ids are kept for the objects, and a freshly set-up document does not count as
            // modified.
            MaintainsPartID = true;
            IsModified = false;
        }

        #endregion Init

        #endregion Constructors for new document

        #region Boundary

        /// <summary>
        /// Gets the boundary layer.
        /// </summary>
        /// <value>
        /// The boundary layer.
        /// </value>
        internal GoLayer BoundaryLayer
        {
            get { return this.boundaryLayer; }
        }

        #endregion Boundary

        private void ClearDiagram()
        {
            // Clear empties the document; any object still enumerated afterwards goes through the
            // Remove override, which also removes its handlers.
            this.Clear();
            foreach (var item in this)
            {
                item.Remove();
            }
        }

        #region Add/Remove diagram objects

        /// <summary>
        /// Check to insert an element to the diagram. The diagram must not alreay contain an element with the same Entity Id.
        /// If the element does not contain an entitiy Id or the diagram does not contain an element with the same Entity Id, true is returned; otherwise false.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        internal bool CheckAdd(GoObject element)
        {
            // Only elements that carry a non-empty entity id are checked, and only against
            // top-level elements. For example, a new box with id A is refused if a top-level
            // element with id A already exists.
            if (element as IDiagramElementWithEntity is IDiagramElementWithEntity newElement && !string.IsNullOrEmpty(newElement.EntityId))
            {
                var elementWithEntity = this.GetDiagramElements<IDiagramElementWithEntity>(this, false);
                if (elementWithEntity.Any(item => newElement.EntityId.Equals(item.EntityId)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two boxes are not allowed to have the same entity!
        /// </summary>
        /// <param name="element"></param>
        public override void Add(GoObject element)
        {
            // A refused element is dropped without notice, and UpdateDiagram runs only after an
            // element is actually added.
            if (CheckAdd(element))
            {
                base.Add(element);
                UpdateDiagram();
            }
        }
        /// <inheritdoc />
        public override bool Remove(GoObject obj)
        {
            // The entity handlers are removed first so that later model changes no longer reach
            // the removed element. The element then takes itself out of the diagram before the
            // base removal.
            IDiagramElementWithEntity removeObj = obj as IDiagramElementWithEntity;
            if (removeObj is IDiagramElementWithEntity)
            {
                removeObj.DeleteDiagramElementChangedEventHandler();
            }
            IDiagramElement removeElement = obj as IDiagramElement;
            if (removeElement is IDiagramElement)
            {
                removeElement.RemoveFromDiagram();
            }

            var a = base.Remove(obj);
            // UpdateDiagram runs whether or not the base removal succeeded.
            UpdateDiagram();
            return a;
        }

        #region Init References for Diagram elements

        /// <summary>
        /// Initializes the elements (initialize references to entities and document)
        /// </summary>
        /// <param name="elements">All elements.</param>
        /// <param name="ownerEntity">Owner entity for entity references.</param>
        internal void InitElementsAfterImport(IEnumerable<IDiagramElement> elements, object ownerEntity)
        {
            //Init elements
            //elements that are not a connection nor a noitceText will be initialized first
            foreach (var element in elements)
            {
                // Three passes over the same snapshot run in a fixed order. Plain elements come
                // first, connections second, and notice texts last, so each later group finds the
                // earlier ones already linked to the document and their entities.
                if (!(element is ConnectionInDiagramBasics) && !(element is NoticeTextNode))
                {
                    this.InitElementAfterImport(element, ownerEntity);
                }
            }
            //connections will be initialized second
            foreach (var element in elements)
            {
                if (element is ConnectionInDiagramBasics)
                {
                    this.InitElementAfterImport(element, ownerEntity);
                }
            }
            //noticeTexts will be initialized last
            foreach (var element in elements)
            {
                if (element is NoticeTextNode)
                {
                    this.InitElementAfterImport(element, ownerEntity);
                }
            }

        }

        /// <summary>
        /// initializes an element (initialize references to entities and document)
        /// </summary>
        /// <param name="diagramElement">The diagram element.</param>
        /// <param name="ownerEntity">Owner entity for entity references.</param>
        private void InitElementAfterImport(IDiagramElement diagramElement, object ownerEntity)
        {
            IDiagramElementWithEntity elementWithEntity = diagramElement as IDiagramElementWithEntity;
            if (diagramElement != null)
            {
                // The document reference is set before the entity is resolved, because resolving
                // may need the document.
                diagramElement.InitDocumentReference(this);
            }

            if (elementWithEntity != null)
            {
                // The owner entity is passed to each element to resolve its entity reference.
                elementWithEntity.InitEntityReference(ownerEntity);
                if (elementWithEntity is IUnresolvableReference)
                {
                    // An element that can hold an unresolvable reference is kept with a null
                    // entity as long as it has a prototype. Other elements are removed as soon as
                    // their entity is null. A removed element skips InitAfterImport.
                    if (elementWithEntity.Entity == null && (elementWithEntity as IPrototypeable).Prototype == null)
                    {
                        elementWithEntity.RemoveFromDiagram();
                        return;
                    }
                }
                else
                {
                    if (elementWithEntity.Entity == null)
                    {
                        elementWithEntity.RemoveFromDiagram();
                        return;
                    }
                }
            }
            if (diagramElement != null)
            {
                diagramElement.InitAfterImport();
            }
        }

        /// <summary>
        /// Mark an element for update in painting when the Entity of the element has been changed in the Model.
        /// </summary>
        /// <param name="element">Diagram object</param>
        internal void InvalidateView(GoObject element)
        {
            // Repaint is requested only while the view reports the diagram as changed; in any
            // other state the call does nothing.
            if (element != null && DiagramView != null && DiagramView.DiagramStatus == DiagramBaseView.DiagramStatusEnum.Changed)
            {
                element.InvalidateViews();
            }
        }

        #endregion Init References for Diagram elements
        #endregion Add/Remove diagram objects

        /// <summary>
        /// Gets the <see cref="GraphicalDiagram"/>
        /// </summary>
        /// <value>
        /// The <see cref="GraphicalDiagram"/>.
        /// </value>
        internal IGraphicalDiagram GraphicalDiagram
        {
            get { return this.graphicalDiagram; }
        }

        /// <summary>
        /// Gets the <see cref="DiagramView"/>
        /// </summary>
        /// <value>
        /// The <see cref="DiagramView"/>.
        /// </value>
        internal DiagramBaseView DiagramView
        {
            get { return this.diagramView; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [suspend update diagram].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [suspend update diagram]; otherwise, <c>false</c>.
        /// </value>
        protected internal bool SuspendUpdateDiagram
        {
            get { return this.suspendUpdateDiagram; }
            internal set { this.suspendUpdateDiagram = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GoDocument"/> is suspended for changed events
        /// </summary>
        /// <value>
        ///   <c>true</c> if this <see cref="GoDocument"/> is suspended; otherwise, <c>false</c>.
        /// </value>
        protected internal bool SuspendChangedEvent
        {
            get { return this.suspendChangedEvent; }
            internal set { this.suspendChangedEvent = value; }
        }

        /// <inheritdoc />
        protected override void OnChanged(GoChangedEventArgs evt)
        {
            if (!SuspendChangedEvent)
            {
                base.OnChanged(evt);
                if (this.diagramView != null)
                {
                    this.diagramView.OnChanged(evt);
                }
            }
        }

        /// <inheritdoc />
        public override IGoCollection PickObjects(System.Drawing.PointF p, bool selectableOnly, IGoCollection collection, int max)
        {
            // A new collection is created when none is given, and objects are added to it until it
            // holds max items.
            if (collection == null)
            {
                collection = new GoCollection();
            }

            // If the collection already holds max or more items, it is returned unchanged.
            if (collection.Count < max)
            {
                // Backwards enumerates from the front-most object to the one at the back, so hits
                // are collected top first. With max 1, only the topmost object under the point is
                // returned.
                GoLayerCollectionObjectEnumerator en = this.Backwards;

                foreach (var o in en)
                {
                    if (o != null)
                    {
                        // When selectableOnly is set, objects that cannot be selected are skipped
                        // even if they contain the point.
                        if ((!selectableOnly || o.CanSelect()) && o.ContainsPoint(p))
                        {
                            collection.Add(o);
                            if (collection.Count >= max)
                            {
                                return collection;
                            }
                        }
                    }
                }
            }
            return collection;
        }
    }
}
