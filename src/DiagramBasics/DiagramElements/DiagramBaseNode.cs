/*
 * Shared behavior for a diagram node that draws a software component type or prototype on a
 * GoDiagram document, with a figure shape, a name label, a category text, a reference icon, a
 * ports-invisible icon, assembly ports and attached notice texts. After construction or XML
 * import, InitDocumentReference and InitEntityReference bind the node to its document and entity.
 * InitAfterImport then builds the child objects, lays them out and subscribes to entity changes.
 * UpdateDiagramElement recomputes the positions of icons, notice ports, label and ports, and it
 * runs again whenever the node's bounds change outside initialization. Port helpers stack new
 * ports down the left or right edge and grow the figure when it runs out of room, and the removal
 * paths detach the change handler before removing children and the node itself.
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
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using Northwoods.Go.Xml;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// This class is the DiagramManager specialization for a node in diagram (like a component type or component prototype).
    /// </summary>
    internal abstract class DiagramBaseNode : GoNode, IDiagramElementWithEntity, IDiagramElementWithNotices
    {
        #region Abstract methods

        /// <summary>
        /// Supplies the text shown in the category object under the name label; InitAfterImport
        /// reads it once when the category is created.
        /// </summary>
        protected abstract string GetCategoryText();
        /// <summary>
        /// Maps an object found by id or name in the document to the entity this node shows;
        /// InitEntityReference casts the result to a prototype for IPrototypeable nodes and to a
        /// component type otherwise.
        /// </summary>
        public abstract object GetEntity(object element);
        /// <summary>
        /// Gives the text for the name label, read by InitAfterImport when the label is created.
        /// </summary>
        public abstract string GetName();
        /// <summary>
        /// Subscribes the node to change notifications of its entity; InitAfterImport calls it as
        /// its last step on both the resolved and the unresolved paths.
        /// </summary>
        public abstract void CreateDiagramElementChangedEventHandler();
        /// <summary>
        /// Unsubscribes from entity change notifications; Remove, RemoveFromDiagram,
        /// DeleteEntitiesFromProject and the type-reference rebuild call it before they tear the
        /// node down.
        /// </summary>
        public abstract void DeleteDiagramElementChangedEventHandler();

        #endregion

        #region Fields

        /// <summary>
        /// Leaves the component, document and initial position unset, so InitDocumentReference and
        /// InitEntityReference must fill them before InitAfterImport uses them.
        /// </summary>
        protected DiagramBaseNode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DiagramBaseNode class.
        /// </summary>
        /// <param name="component">The component which is connected to this diagram element</param>
        /// <param name="baseDocument">The document in which this element is drawn</param>
        /// <param name="position">Specified the diagram position</param>
        protected DiagramBaseNode(ISwComponentType component, DiagramBaseDocument baseDocument, PointF position)
        {
            // May be null; InitEntityReference only looks up an entity when this is still null, so
            // a component passed here is never replaced by a lookup.
            graphicalComponent = component;
            diagramBaseDocument = baseDocument;
            // Stored in a readonly field and used only by Init as the top-left corner of the
            // figure's default bounds.
            initialPosition = position;
        }

        /// <summary>
        /// A list of additional notice elements for this diagram element.
        /// </summary>
        public List<TextNoticePort> TextNoticePorts
        {
            get
            {
                // Created on first access, so callers never see a null list, even on nodes built
                // through the parameterless constructor.
                if (textNoticePorts == null)
                {
                    textNoticePorts = new List<TextNoticePort>();
                }

                return textNoticePorts;
            }
        }

        /// <summary>
        /// Applied to the label's Visible flag only inside LayoutLabelAndCategory, so changing
        /// ShowLabel has no visible effect until the next layout pass.
        /// </summary>
        private bool showLabel = true;

        /// <summary>
        /// Applied to the category's Visible flag at the same point as showLabel.
        /// </summary>
        private bool showCategory = true;

        #region Methods

        /// <summary>
        /// Creates a new text notice port and adds it to this diagram node.
        /// </summary>
        /// <returns>The new text notice port.</returns>
        public TextNoticePort AddTextNoticePort()
        {
            // The port starts at the node's own position; LayoutTextNoticePorts later moves it to
            // the edge of the figure that faces its notice text node.
            var textNoticePort = TextNoticePort.CreateNew(DiagramBaseDocument);
            textNoticePort.Position = this.Position;
            // Added to the list that LayoutTextNoticePorts and RemoveChildsFromDiagram walk, so
            // the port is laid out and removed together with this node.
            TextNoticePorts.Add(textNoticePort);
            return textNoticePort;
        }

        /// <summary>
        /// The layout information is updated if the component size and position was changed.
        /// </summary>
        public void UpdateDiagramElement()
        {
			// Update layout informations for specialized inner icons
            LayoutIcons();

			// Update layout informations for all attached notice texts
            LayoutTextNoticePorts();

			// Update layout informations for the component name and the category object.
            LayoutLabelAndCategory();

			// Update layout information for all attached links
			foreach(AssemblyPortInDiagramBasics port in Ports.Where(item => item is AssemblyPortInDiagramBasics))
			{
				// Only ports of type AssemblyPortInDiagramBasics are refreshed here; other ports
				// in Ports keep their positions.
				port.UpdateDiagramElement();
			}
        }

        /// <summary>
        /// Needed before InitEntityReference, InitAfterImport and Add run against the document,
        /// because all of them read DiagramBaseDocument.
        /// </summary>
        public void InitDocumentReference(DiagramBaseDocument baseDocument)
        {
            diagramBaseDocument = baseDocument;
        }

        /// <summary>
        /// Resolves the entity by the stored entityId first and falls back to entityName when the
        /// id is empty or finds nothing. It returns true when a component type is now attached. A
        /// node that already has a component skips the lookup and returns true at once.
        /// </summary>
        public bool InitEntityReference(object owner)
        {
            if (graphicalComponent == null)
            {
                object data = null;
                if (!string.IsNullOrEmpty(entityId))
                {
                    data = DiagramBaseDocument.GetEntityById(entityId, owner);
                }
                if (data == null && !String.IsNullOrEmpty(entityName))
                {
                    data = DiagramBaseDocument.GetEntityByName(owner, entityName);
                }
                if (data != null)
                {
                    // Prototype nodes keep both objects: the prototype found in the document and
                    // the component type it references through TypeTref, which becomes the
                    // graphical component.
                    if (this is IPrototypeable)
                    {
                        graphicalComponent = ((ISwComponentPrototype)GetEntity(data)).TypeTref.Value;
                        ((IPrototypeable)this).Prototype = (ISwComponentPrototype)GetEntity(data);
                    }
                    else
                    {
                        graphicalComponent = GetEntity(data) as ISwComponentType;
                    }
                }
            }
            // False means neither the id nor the name led to a component type; this also holds
            // when a prototype was found but its TypeTref has no value.
            return graphicalComponent != null;
        }

        /// <summary>
        /// Builds the visual children after the node's data has been loaded. Icons come first
        /// because the label and category layout reads the figure, and ports are initialized last
        /// because they need the resolved Entity. Each Add goes through the override below, so once
        /// a document is set, duplicate entity ids are rejected and the document is refreshed after
        /// every accepted child.
        /// </summary>
        public virtual void InitAfterImport()
        {
            // Turns off automatic rescaling and makes the figure drag the whole node without being
            // selectable itself, so clicks on the figure act on the node.
            AutoRescales = false;
            Figure.DragsNode = true;
            Figure.Selectable = false;
            Figure.Shadowed = true;

			// Nodes that can hold an unresolved reference only get the two icons while their
			// reference is resolved; an unresolved node has its reference icon removed instead.
			if (this is IUnresolvableReference)
			{
				if(!((IUnresolvableReference)this).IsUnresolved)
				{
					referenceIcon = ReferenceIcon.CreateNew();
					referenceIcon.SetIconVisibleState(graphicalComponent, this is IPrototypeable);
					// GetReferenceIconPosition reads referenceIcon.Height, so the icon must be
					// created before its position is computed.
					referenceIcon.Position = GetReferenceIconPosition();

					portsInvisibleIcon = PortsInvisibleIcon.CreateNew();
					portsInvisibleIcon.Position = GetPortsInvisibleIconPosition();

					Add(referenceIcon);
					Add(portsInvisibleIcon);
				}
				else
				{
					RemoveReferenceIcons();
				}
			}
			else
			{
				referenceIcon = ReferenceIcon.CreateNew();
				referenceIcon.SetIconVisibleState(graphicalComponent, this is IPrototypeable);
				referenceIcon.Position = GetReferenceIconPosition();

				portsInvisibleIcon = PortsInvisibleIcon.CreateNew();
				portsInvisibleIcon.Position = GetPortsInvisibleIconPosition();

				Add(referenceIcon);
				Add(portsInvisibleIcon);
			}
			
			//Create the component name and the category object.
			label = NodeText.CreateNew(this);
			label.Text = GetName();
			category = CategoryText.CreateNew();
			category.Text = GetCategoryText();
			LayoutLabelAndCategory();
            
			Add(category);
			Add(label);

			if (this is IUnresolvableReference)
			{
				if (!((IUnresolvableReference)this).IsUnresolved)
				{
					// Ports are initialized from the document with the entity as context; only
					// after that can the ports-invisible icon reflect their visibility and the
					// full layout run.
					DiagramBaseDocument.InitElementsAfterImport(DiagramBaseDocument.GetDiagramElements<DiagramBasePort>(this), Entity);
					ShowOrHidePortsInvisibleIcon();
					UpdateDiagramElement();
				}
				else
				{
					// An unresolved node keeps its label and category but gets the unresolved
					// brush and no port initialization or layout pass.
					figure.Brush = CommonDiagramConstants.UnresolvedComponentBrush;
				}
				// The change handler is subscribed even for an unresolved node, so a later
				// TypeTref change can rebuild it through PropertyChangedEventHandler.
				CreateDiagramElementChangedEventHandler();
			}
			else
			{
				DiagramBaseDocument.InitElementsAfterImport(DiagramBaseDocument.GetDiagramElements<DiagramBasePort>(this), Entity);
				ShowOrHidePortsInvisibleIcon();
				UpdateDiagramElement();
				CreateDiagramElementChangedEventHandler();
			}

		}

	    /// <summary>
	    /// Returns the stored id as loaded or last cached, without refreshing it from the entity as
	    /// the EntityId getter does.
	    /// </summary>
	    public string GetLegacyEnitityId()
	    {
		    return entityId;
	    }

		/// <summary>
		/// Removes only the reference icon; the ports-invisible icon stays as a child.
		/// </summary>
		public virtual void RemoveReferenceIcons()
		{
			if (referenceIcon != null)
			{
				referenceIcon.Remove();
			}
		}

        /// <summary>
        /// Creates the figure inside an InitializeHelper scope, so while Initializing is true the
        /// bounds change from adding the figure does not trigger UpdateDiagramElement in
        /// OnBoundsChanged.
        /// </summary>
        protected virtual void Init()
        {
            using (new InitializeHelper(this))
            {
                labelAlignment = LabelAlignmentInDiagram.Center;
            	// Calibration components get a rounded figure filled with their own default color;
            	// every other node gets the plain component figure with no brush set here.
            	if (this is CalibrationComponentInDiagramBasics)
					{
						figure = ComponentFigureRounded.CreateNew();
						figure.Brush = new SolidBrush(CommonDiagramConstants.DefaultCalibrationComponentColor);
					}
					else
					{
						figure = ComponentFigure.CreateNew();
					}
                // Every figure starts at the constructor's position with the shared default
                // component size; ports may later grow it through GetFreePortPosition and
                // SetMinimumComponentWidth.
                figure.Bounds = new RectangleF(initialPosition, CommonDiagramConstants.DefaultSoftwareComponentFigureSize);
                Add(figure);
            }
        }

        /// <summary>
        /// Registers the XML binding for node type T together with the bindings of both figure
        /// shapes, since a node can contain either one.
        /// </summary>
        internal static void InitBindingTransformer<T>(GoXmlReaderWriterBase rw)
        {
            // Passing true lets Activator use a non-public parameterless constructor, so T can be
            // a node type whose only parameterless constructor is protected.
            var transformerObject = (T) Activator.CreateInstance(typeof (T), true);
            // These property names are handed to the transformer together with the prototype
            // instance.
            var excludedProperties = new List<string>
                                         {
                                             "EntityId",
                                             "EntityName",
                                             "Figure",
                                             "LabelAlignment",
                                             "Visible",
                                             "ShowCategory",
                                             "ShowLabel"
                                         };
            // The prototype instance, the name list and the reader/writer are combined into the
            // binding for T.
            DiagramXmlBindingTransformerBasics.CreateNew(transformerObject, excludedProperties, rw);
            ComponentFigure.InitBindingTransformer(rw);
			ComponentFigureRounded.InitBindingTransformer(rw);
        }

        /// <summary>
        /// Returns false for a node that is not Deletable. Otherwise the entity's own CheckDelete
        /// decides, using the prototype for nodes that implement IUnresolvableReference and the
        /// component type for all others.
        /// </summary>
        public bool CheckDeleteEntitiesFromProject()
        {
            if (!Deletable)
            {
                return false;
            }

            // Handle with prototypeable
			if (this is IUnresolvableReference)
			{
				// The prototype, not its referenced type, is the object checked here, because the
				// type may be shared by other prototypes.
				return ((IPrototypeable)this).Prototype.CheckDelete();
			}

			// Entity is the component type; this path is taken by nodes that do not implement
			// IUnresolvableReference.
			return Entity.CheckDelete();
        }

        /// <summary>
        /// Deletes the model entity behind the node; the diagram objects are not removed here. The
        /// same Deletable and CheckDelete conditions as CheckDeleteEntitiesFromProject must hold,
        /// otherwise nothing happens.
        /// </summary>
        public void DeleteEntitiesFromProject()
        {
            if (Deletable && CheckDeleteEntitiesFromProject())
            {
                //Remove PropertyChanged EventHandler
                DeleteDiagramElementChangedEventHandler();
				// Handle with prototypeable
				if (this is IUnresolvableReference)
				{
		            ((IPrototypeable)this).Prototype.Delete();
				}
				else
				{
		            // The change handler is detached before this call, so the deletion's change
		            // notifications are no longer handled by this node.
		            Entity.Delete();
				}
            }
        }

        /// <summary>
        /// Rejects a child that carries an entity when any element the document reports for this
        /// node already has the same non-null EntityId. Children without an entity are always
        /// accepted.
        /// </summary>
        private bool CheckAdd(GoObject element)
        {
            var elementWithEntity = element as IDiagramElementWithEntity;
            if (elementWithEntity != null)
            {
                IEnumerable<IDiagramElementWithEntity> mElements = DiagramBaseDocument.GetDiagramElements<IDiagramElementWithEntity>(this);
                if (mElements.Any(item => item.EntityId != null && item.EntityId.Equals(elementWithEntity.EntityId)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Without a document, during construction and import, children are added unconditionally.
        /// With a document, duplicates by entity id are dropped silently and the document is
        /// refreshed after each accepted child.
        /// </summary>
        public override void Add(GoObject element)
        {
            if (DiagramBaseDocument != null)
            {
                if (CheckAdd(element))
                {
                    base.Add(element);
                    DiagramBaseDocument.UpdateDiagram();
                }
            }
            else
            {
                base.Add(element);
            }
        }

        /// <summary>
        /// Children bound to an entity are unsubscribed from entity changes before removal, so a
        /// removed child no longer reacts to model updates.
        /// </summary>
        public override bool Remove(GoObject obj)
        {
            var mElementWithEntity = obj as IDiagramElementWithEntity;
            if (mElementWithEntity != null)
            {
                mElementWithEntity.DeleteDiagramElementChangedEventHandler();
            }

            return base.Remove(obj);
        }

        /// <summary>
        /// Detaches the handler first, then removes ports and notice ports, then the node itself,
        /// so no child outlives the node in the diagram.
        /// </summary>
        public void RemoveFromDiagram()
        {
            DeleteDiagramElementChangedEventHandler();
            RemoveChildsFromDiagram();
            Remove();
        }


        /// <summary>
        /// Removes all ports from the diagram.
        /// </summary>
        protected void RemoveAllPortsFromDiagram()
        {
            // Wrapping the loop in InitializeHelper keeps layout from running after each single
            // port removal.
            using (new InitializeHelper(this))
            {
                // ToArray copies the collection first, because each RemoveFromDiagram changes
                // Ports while the loop walks it.
                foreach (DiagramBasePort port in Ports.ToArray())
                {
                    port.RemoveFromDiagram();
                }
            }
        }

        /// <summary>
        /// Removes all child objects in the diagram.
        /// </summary>
        public void RemoveChildsFromDiagram()
        {
            // Only DiagramBasePort instances are removed; other IGoPort objects are left in place.
            // The array copy avoids changing Ports during enumeration.
            foreach (IGoPort item in Ports.ToArray())
            {
                DiagramBasePort port = item as DiagramBasePort;
                if (port != null)
                {
                    port.RemoveFromDiagram();
                }
            }
            foreach (TextNoticePort item in TextNoticePorts.ToArray())
            {
                item.RemoveFromDiagram();
            }
            // The list is cleared after each notice port has removed itself, so a later layout
            // pass has nothing stale to place.
            TextNoticePorts.Clear();
        }

        /// <summary>
        /// The base handler runs first, so the figure already has its new bounds when the layout
        /// reads them. Layout is skipped while Initializing is true.
        /// </summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);
            // Update the layout every time the size was changed
            if (!Initializing)
            {
                UpdateDiagramElement();
            }
           
        }

        /// <summary>
        /// Places the ports-invisible icon one icon width plus 6 units right of the figure's left
        /// edge and 3 units below its top, next to a top-left icon slot.
        /// </summary>
        private PointF GetPortsInvisibleIconPosition()
        {
            float iconX = Figure.Left + DiagramBasicsConstants.IconSize.Width + 6;
            float iconY = Figure.Top + 3;
            return new PointF(iconX, iconY);
        }

        /// <summary>
        /// Puts the reference icon in the bottom-left corner with a 3-unit inset, for example at y
        /// = 197 for an icon 10 high in a figure whose bottom is at 210.
        /// </summary>
        private PointF GetReferenceIconPosition()
        {
            float iconX = Figure.Left + 3;
            float iconY = Figure.Bottom - (3 + referenceIcon.Height);
            return new PointF(iconX, iconY);
        }

        /// <summary>
        /// Both icons are optional, because unresolved nodes and nodes before InitAfterImport lack
        /// them, so each one is moved only when it exists.
        /// </summary>
        protected virtual void LayoutIcons()
        {
            if (portsInvisibleIcon != null)
            {
                portsInvisibleIcon.Position = GetPortsInvisibleIconPosition();
            }
            if (referenceIcon != null)
            {
                referenceIcon.Position = GetReferenceIconPosition();
            }
        }

	    internal PortsInvisibleIcon PortsInvisibleIcon
	    {
		    get
		    {
			    return portsInvisibleIcon;
		    }
	    }

        /// <summary>
        /// Moves each notice port to the midpoint of the figure edge that faces its notice text
        /// node. The side is taken from the text node's position relative to the node Center, and
        /// the left edge is used when no side matches. Entries with no text node, or a node with no
        /// figure yet, are skipped.
        /// </summary>
        public void LayoutTextNoticePorts()
        {
            foreach (TextNoticePort port in TextNoticePorts)
            {
                if (port != null && port.NoticeTextNode != null && Figure != null)
                {
                    switch (TextNoticePort.GetDependentPosition(port.NoticeTextNode.Position, Center))
                    {
                        case PortAlignmentInDiagram.Left:
                            // For example, a figure at left 100, top 50 and height 80 puts a
                            // left-side port at (100, 90).
                            port.Position = new PointF(Figure.Left, Figure.Top + (Figure.Height/2));
                            break;
                        case PortAlignmentInDiagram.Right:
                            port.Position = new PointF(Figure.Right, Figure.Top + (Figure.Height/2));
                            break;
                        case PortAlignmentInDiagram.Top:
                            port.Position = new PointF(Figure.Left + (Figure.Width/2), Figure.Top);
                            break;
                        case PortAlignmentInDiagram.Bottom:
                            port.Position = new PointF(Figure.Left + (Figure.Width/2), Figure.Bottom);
                            break;
                        default:
                            port.Position = new PointF(Figure.Left, Figure.Top + (Figure.Height/2));
                            break;
                    }
                    // The text node is told the port's new position, so its connecting line can
                    // follow the port.
                    port.NoticeTextNode.SetPortPosition(port);
                }
            }
        }

        /// <summary>
        /// Runs when the prototype's type reference changes. With the reference cleared, it strips
        /// ports and label and rebuilds this node in place with no component. With a new type set,
        /// it replaces this node by a new diagram element for the prototype at the same position.
        /// The node must implement IPrototypeable, and in the second case the document's view must
        /// be a CompositionDiagramView.
        /// </summary>
        protected void SetResovedOrUnresolvedComponentDesign()
        {
            if (((IPrototypeable)this).Prototype.TypeTref.Value == null)
            {
                foreach (IGoPort port in Ports.ToArray())
                {
                    ((DiagramBasePort) port).RemoveFromDiagram();
                }
                // This assigns null, because this branch is reached only when TypeTref.Value is
                // null.
                graphicalComponent = ((IPrototypeable)this).Prototype.TypeTref.Value;
				DeleteDiagramElementChangedEventHandler();
                // Label and category are removed because InitAfterImport creates fresh ones;
                // without this the node would carry two of each.
                label.Remove();
                category.Remove();
                InitAfterImport();
                UpdateDiagramElement();
            }
            else
            {
                // The position is read before Remove, so the replacement element appears where
                // this node stood.
                var position = Position;
                Remove();
                // The new element is built for the prototype and its current type, with new ports,
                // label and icons.
                object aElement = ((CompositionDiagramView)DiagramBaseDocument.DiagramView).AddDiagramElement(((IPrototypeable)this).Prototype, position).Value;
                if(aElement is DiagramBaseNode)
                    ((DiagramBaseNode)aElement).SetMinimumComponentWidth();
            }
        }


        /// <summary>
        /// Handles this.PropertyChanged for update the view.
        /// </summary>
        protected virtual void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // All reactions to the property change run in one user transaction, so a node rebuild
            // is grouped as a single step.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Undefined))
            {
                switch (e.PropertyName)
                {
                    // Only a change of the prototype's type reference is handled; other property
                    // names do nothing beyond opening and closing the transaction.
                    case "TypeTref":
                        {
                            SetResovedOrUnresolvedComponentDesign();
                            break;
                        }
                }
            }
        }

        #endregion

        /// <summary>
        /// A double click without Control or Shift runs the view's default action when the view is
        /// a DiagramBaseView. The method always returns true, so GoDiagram's default double-click
        /// handling never runs for this node.
        /// </summary>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            if ((!evt.Control) && (!evt.Shift))
            {
                if ((view != null) && (view is DiagramBaseView))
                {
                    ((DiagramBaseView) view).MakeDefaultAction();
                }
            }
            return true;    // don't do default behavior
        }

        #endregion

        #region FIELDS

        /// <summary>
        /// The component type drawn by this node. It is null until InitEntityReference resolves it,
        /// and it is set to null again when a prototype's type reference is cleared.
        /// </summary>
        private ISwComponentType graphicalComponent;
        private DiagramBaseDocument diagramBaseDocument;
        /// <summary>
        /// Used only by Init for the figure's starting bounds.
        /// </summary>
        private readonly PointF initialPosition;
        private GoShape figure;
        private ReferenceIcon referenceIcon;
        private NodeText label;
        private CategoryText category;
        private PortsInvisibleIcon portsInvisibleIcon;
        private LabelAlignmentInDiagram labelAlignment;
        /// <summary>
        /// Starts empty and holds the id read from stored data until an entity is attached; the
        /// EntityId getter overwrites it with the entity's id.
        /// </summary>
        private string entityId = string.Empty;
        /// <summary>
        /// Fallback name used by InitEntityReference when no entity is found by id; the EntityName
        /// getter refreshes it from the prototype or the component.
        /// </summary>
        private string entityName = string.Empty;
        private List<TextNoticePort> textNoticePorts = null;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Selecting the node shows its selection around the figure rather than around the whole
        /// group of label, icons and ports.
        /// </summary>
        public override GoObject SelectionObject
        {
            get { return figure; }
        }

        internal GoShape Figure
        {
            get { return figure; }
            set { figure = value; }
        }

        internal ISwComponentType ComponentElement
        {
            get { return graphicalComponent; }
        }

        /// <summary>
        /// Always the component type, even for prototype nodes; the prototype itself is reached
        /// through IPrototypeable.Prototype.
        /// </summary>
        public IIdentifiable Entity
        {
            get
            {
                return graphicalComponent;
            }
        }

        /// <summary>
        /// For a prototype node that has its prototype, this returns the prototype's id without
        /// caching it, so entityId can keep an older value. Otherwise it caches the component's id
        /// in entityId, and with no entity it returns the stored value.
        /// </summary>
        public string EntityId
        {
            get
            {
                //Update attribute entityId
                if (this is IPrototypeable)
                {
                    if (((IPrototypeable)this).Prototype != null)
                    {
                        return ((IPrototypeable)this).Prototype.SdId.ToString();
                    }
                    
                    if (Entity != null)
                    {
                        entityId = Entity.SdId.ToString();
                    }
                    return entityId;

                }
                if (Entity != null)
                {
                    entityId = Entity.SdId.ToString();
                }
                return entityId;
            }
            // Setting the id only matters before an entity is attached, because the getter
            // replaces it as soon as Entity is not null.
            set { entityId = value; }
        }

        /// <summary>
        /// Follows the same source order as EntityId, prototype first and then component, but it
        /// caches the name in every case and falls back to the stored name.
        /// </summary>
        internal string EntityName
        {
            get
            {
                if (this is IPrototypeable)
                {
                    var mFirst = this as IPrototypeable;
                    if (mFirst != null && mFirst.Prototype != null)
                    {
                        entityName = mFirst.Prototype.ShortName.Value;
                    }


                }
                else if (Entity != null)
                {
                    entityName = Entity.ShortName.Value;
                }
                return entityName;
            }
            set { entityName = value; }
        }

        internal CategoryText Category
        {
            get { return category; }
            set { category = value; }
        }

        internal NodeText Label
        {
            get { return label; }
        }

        /// <summary>
        /// Alias for Label with a setter, so the label can be replaced; NodeText in the property
        /// type refers to the label's class.
        /// </summary>
        internal NodeText NodeText
        {
            get { return Label; }
            set { label = value; }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Adds a provided or a required port prototype to the component type when the matching
        /// check on its port collection succeeds. It returns null for any other direction or when
        /// the check fails, and it needs a resolved component.
        /// </summary>
        internal IPortPrototype AddNewAssemblyPort(PortDirection direction)
        {
            IPortPrototype newPort = null;
            if (direction == PortDirection.Provided)
            {
                if (graphicalComponent.Ports.CheckAddNewPPortPrototype())
                {
                    newPort = graphicalComponent.Ports.AddNewPPortPrototype();
                }
            }
            else if (direction == PortDirection.Required)
            {
                if (graphicalComponent.Ports.CheckAddNewRPortPrototype())
                {
                    newPort = graphicalComponent.Ports.AddNewRPortPrototype();
                }

            }
            return newPort;
        }

        /// <summary>
        /// Checks only the provided-port case of the component's port collection.
        /// </summary>
        internal ElementCheckResult CheckAddNewAssemblyPort()
        {
            return graphicalComponent.Ports.CheckAddNewPPortPrototype();
        }

        /// <summary>
        /// Force adding new notice text node
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal object AddNewNoticeTextNode(string name)
        {
            // The new notice text is placed 50 units right and 50 units below the node's position,
            // for example at (150, 130) for a node at (100, 80).
            System.Drawing.PointF mPos = Position;
            var pos = new PointF(mPos.X + 50, Position.Y + 50);
            return AddNewNoticeTextNode(pos, name);
        }

        internal void AddNewNoticeTextNode(PointF position)
        {
            AddNewNoticeTextNode(position, null);
        }

        /// <summary>
        /// Check and add new notice text node
        /// </summary>
        /// <param name="position">Notice text node position</param>
        /// <param name="name">The notice text</param>
        /// <returns>New notice text node object</returns>
        internal object AddNewNoticeTextNode(PointF position, string name)
        {
            if (CheckAddNewNoticeTextNode(position))
            {
                NoticeTextNode textNode = NoticeTextNode.CreateNew(DiagramBaseDocument, this, position);
                if (textNode != null)
                {
                    if (!String.IsNullOrEmpty(name))
                    {
                        textNode.Label.Text = name;
                    }
                    return textNode;
                }
                return null;
                
            }
            return null;
        }

        /// <summary>
        /// Returns true for every position, so AddNewNoticeTextNode's result depends only on
        /// NoticeTextNode.CreateNew.
        /// </summary>
        private bool CheckAddNewNoticeTextNode(PointF position)
        {
            return true;
        }

        /// <summary>
        /// Opens a modal dialog listing the ports the document reports for this node; the using
        /// block disposes the dialog when it closes.
        /// </summary>
        internal void ShowAssemblyPorts(DiagramBaseView baseView)
        {
            using (VisibleDialog dialog = new VisibleDialog(baseView))
            {
                dialog.Text = DiagramBasicsResources.ShowAssemblyPortsDialog;
                List<DiagramBasePort> diagramBasePorts = DiagramBaseDocument.GetDiagramElements<DiagramBasePort>(this).ToList();
                dialog.SetAssemblyPorts(diagramBasePorts);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true as soon as one selected object is a child of this node, and false for a
        /// null or empty selection.
        /// </summary>
        internal bool IsChildAlsoSelected(GoCollection selection)
        {
			bool result = false;
			if (selection != null)
			{
				foreach (GoObject item in selection)
				{
					result = item.IsChildOf(this);

					if (result)
					{
						break;
					}
				}
			}

	        return result;
        }

        /// <summary>
        /// Specifies the label alignment.
        /// </summary>
        internal LabelAlignmentInDiagram LabelAlignment
        {
            get { return labelAlignment; }
            // Setting the alignment lays out the label and category again at once, unlike
            // ShowLabel and ShowCategory, which wait for the next layout pass.
            set
            {
                labelAlignment = value;
                LayoutLabelAndCategory();
            }
        }

        /// <summary>
        /// Gets the diagram document in which the node was drawn.
        /// </summary>
        protected DiagramBaseDocument DiagramBaseDocument
        {
            get { return diagramBaseDocument; }
        }

        public bool ShowLabel
        {
            get { return showLabel; }
            set { showLabel = value; }
        }

        public bool ShowCategory
        {
            get { return showCategory; }
            set { showCategory = value; }
        }

        /// <summary>
        /// Positions the label and the category inside the figure by labelAlignment, always keeping
        /// the category directly below the label with a 2-unit gap. It does nothing until the
        /// figure, label and category all exist.
        /// </summary>
        protected void LayoutLabelAndCategory()
        {
            if (figure != null && label != null && category != null)
            {
                // Horizontal centering: a figure at left 0 and width 200 with a label 60 wide
                // gives componentCenterX = 0 + 100 - 30 = 70.
                float componentCenterX = Figure.Left + Figure.Width / 2 - label.Width / 2;
                float componentCenterY = Figure.Top + Figure.Height / 2 - label.Height / 2;
                float categoryCenterX = Figure.Left + Figure.Width / 2 - category.Width / 2;

                // The category's vertical offset from the label's top; a label 14 high puts the
                // category 16 units below it.
                float categoryOffset = 2 + label.Height;

                switch (labelAlignment)
                {
                    case LabelAlignmentInDiagram.Top:
                    {
                        float top = Figure.Top + 3;
                        label.Position = new PointF(componentCenterX, top);
                        category.Position = new PointF(categoryCenterX, top + categoryOffset);
                        label.Alignment = MiddleTop;
                        break;
                    }
                    case LabelAlignmentInDiagram.Bottom:
                    {
                        // The label's top is chosen so that the label, a 2-unit gap, the category
                        // and a 3-unit margin exactly fill the space up to the figure bottom.
                        float top = Figure.Bottom - 3 - category.Height - 2 - label.Height;
                        label.Position = new PointF(componentCenterX, top);
                        category.Position = new PointF(categoryCenterX, top + categoryOffset);
                        label.Alignment = MiddleBottom;
                        break;
                    }
                    case LabelAlignmentInDiagram.Left:
                    {
                        label.Position = new PointF(Figure.Left + 3, componentCenterY);
                        category.Position = new PointF(Figure.Left + 3, componentCenterY + categoryOffset);
                        label.Alignment = TopLeft;
                        break;
                    }
                    case LabelAlignmentInDiagram.Right:
                    {
                        // Right alignment keeps a 3-unit margin from the figure's right edge,
                        // measured separately for the label and the category.
                        label.Position = new PointF(Figure.Right - label.Width - 3, componentCenterY);
                        category.Position = new PointF(Figure.Right - category.Width - 3, componentCenterY + categoryOffset);
                        label.Alignment = TopRight;
                        break;
                    }
                    // Center and any other value put the label at the figure's middle with the
                    // category below it.
                    default:
                    {
                        label.Position = new PointF(componentCenterX, componentCenterY);
                        category.Position = new PointF(categoryCenterX, componentCenterY + categoryOffset);
                        label.Alignment = MiddleTop;
                        break;
                    }
                }
                // Visibility is applied after placement, so hidden texts keep valid positions for
                // when they are shown again.
                label.Visible = showLabel;
                category.Visible = showCategory;
            }
        }


        /// <summary>
        /// Returns true when at least one of this node's ports in the document is not visible, and
        /// false when all are visible or no document is set. The ports-invisible icon is shown
        /// exactly when this returns true.
        /// </summary>
        private bool GetPortsVisibleState()
        {
            if (DiagramBaseDocument != null)
            {
                foreach (var item in DiagramBaseDocument.GetDiagramElements<DiagramBasePort>(this))
                {
                    if (!item.Visible)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Needs to be called after port visibility changes; nodes without the icon, such as
        /// unresolved ones, are skipped.
        /// </summary>
        internal void ShowOrHidePortsInvisibleIcon()
        {
            if (portsInvisibleIcon != null)
            {
                portsInvisibleIcon.Visible = GetPortsVisibleState();
            }
        }


        /// <summary>
        /// Set a minimum component with if a new port is added or a port label changes.
        /// </summary>
        internal void SetMinimumComponentWidth()
        {
            float maximumLeftLabelWidth = 0.0f;
            float maximumRigthLabelWidth = 0.0f;
            float leftPortX = float.MaxValue;

            foreach (IGoPort item in Ports)
            {
                DiagramBasePort port = item as DiagramBasePort;
                if (port != null)
                {
                    // GetRealBounds gives the label's measured extent; only left- and
                    // right-aligned ports count toward the width.
                    float actualLabelWidth = port.Label.GetRealBounds().Width;
                    switch (port.Alignment)
                    {
                        case PortAlignmentInDiagram.Left:

                            maximumLeftLabelWidth = System.Math.Max(maximumLeftLabelWidth, actualLabelWidth);
                            if (port.PortInterface != null)
                            {
                                leftPortX = System.Math.Min(leftPortX, port.PortInterface.Position.X);
                            }
                            break;
                        case PortAlignmentInDiagram.Right:

                            maximumRigthLabelWidth = System.Math.Max(maximumRigthLabelWidth, actualLabelWidth);
                            break;
                    }
                }
            }

            float actualWidth = Figure.Size.Width;
            // For example, left labels up to 40, a name 60 wide, a category 50 wide and right
            // labels up to 30 give 40 + 60 + 30 + 110 = 240.
            float adaptedWidth = maximumLeftLabelWidth + System.Math.Max(Label.Bounds.Width, category.Bounds.Width) +
                                 maximumRigthLabelWidth + 110;
            adaptedWidth = System.Math.Max(225, adaptedWidth);
            // With the 240 from above and a current width of 225, the figure grows to 240 and each
            // right port interface moves 15 units right to stay on the right edge.
            if (adaptedWidth > actualWidth)
            {
                Figure.Size = new SizeF(adaptedWidth, Figure.Size.Height);
                foreach (IGoPort item in Ports)
                {
                    DiagramBasePort port = item as DiagramBasePort;
                    if (port != null && port.PortInterface != null)
                    {
                        if (port.Alignment == PortAlignmentInDiagram.Right)
                        {
                            port.PortInterface.Position = new PointF(port.PortInterface.Position.X + adaptedWidth - actualWidth, port.PortInterface.Position.Y);
                        }
                    }
                }
            }

            // Update layout of left ports
            foreach (IGoPort item in Ports)
            {
                DiagramBasePort port = item as DiagramBasePort;
                if (port != null && port.PortInterface != null)
                {
                    // Only left ports with an interface are moved, and those same ports set
                    // leftPortX in the first loop.
                    if (port.Alignment == PortAlignmentInDiagram.Left)
                    {
                        port.PortInterface.Position = new PointF(leftPortX, port.PortInterface.Position.Y);
                    }
                }
            }

            // Update all port positions
            UpdateDiagramElement();
        }

        /// <summary>
        /// Gets the Initial Component size in relation of the port quantity
        /// </summary>
        /// <param name="portCount">Port count</param>
        /// <returns></returns>
        internal SizeF GetInitialComponentSize(int portCount)
        {
            // Starts with 30 units and adds 20 units for every two ports plus one more row, using
            // integer division. Five ports give 30 + (2 + 1) * 20 = 90. The result never drops
            // below the current Height, and the width stays unchanged.
            float height = 30; //  notch size + space size (30)
            // 15 Portsize + 5 Port spacing
            height += (portCount / 2 + 1) * 20;
            height = System.Math.Max(height, Height);
            return new SizeF(Width, height);
        }

        /// <summary>
        /// Finds the next free slot on a side by taking the lowest port Top already there and
        /// adding 20. An empty side, marked by the value -1 remaining, gives the start y. For an
        /// undefined side it uses the left side when that is empty, then the right when that is
        /// empty, then the side whose lowest port is higher, with ties going left.
        /// </summary>
        private PointF GetFreePortPosition(PortAlignmentInDiagram alignment, float xLeft, float xRight, float y)
        {
            float maximumLeftY = -1, maximumRightY = -1;
            foreach (IGoPort item in Ports)
            {
                DiagramBasePort port = item as DiagramBasePort;
                if (port != null)
                {
                    switch (port.Alignment)
                    {
                        case PortAlignmentInDiagram.Left:
                            maximumLeftY = System.Math.Max(maximumLeftY, port.Top);
                            break;
                        case PortAlignmentInDiagram.Right:
                            maximumRightY = System.Math.Max(maximumRightY, port.Top);
                            break;
                    }
                }
            }
            switch (alignment)
            {
                case PortAlignmentInDiagram.Left:
                    // For example, left ports with tops 15 and 35 give maximumLeftY = 35 and a new
                    // slot at y = 55.
                    return System.Math.Abs(maximumLeftY - (-1)) < double.Epsilon
                               ? new PointF(xLeft, y)
                               : new PointF(xLeft, maximumLeftY + 20);
                case PortAlignmentInDiagram.Right:
                    return System.Math.Abs(maximumRightY - (-1)) < double.Epsilon
                               ? new PointF(xRight, y)
                               : new PointF(xRight, maximumRightY + 20);
                default:
                    if (System.Math.Abs(maximumLeftY - (-1)) < double.Epsilon &&
                        System.Math.Abs(maximumRightY - (-1)) < double.Epsilon)
                    {
                        return new PointF(xLeft, y);
                    }
                    if (System.Math.Abs(maximumLeftY - (-1)) < double.Epsilon)
                    {
                        return new PointF(xLeft, y);
                    }
                    if (System.Math.Abs(maximumRightY - (-1)) < double.Epsilon)
                    {
                        return new PointF(xRight, y);
                    }

                    if (maximumLeftY <= maximumRightY)
                    {
                        return new PointF(xLeft, maximumLeftY + 20);
                    }
                    else
                    {
                        return new PointF(xRight, maximumRightY + 20);
                    }
            }
        }

        /// <summary>
        /// Only composition diagram documents have port connection layout to refresh; in other
        /// documents this does nothing.
        /// </summary>
        internal void InitPortLayoutUpdate()
        {
            var compositionDocument = diagramBaseDocument as CompositionDiagramDocument;
            if (compositionDocument != null)
            {
                compositionDocument.UpdatePortConnetionLayoutInformation();
            }
        }

        /// <summary>
        /// Chooses the side from the port class: client and receiver kinds go left, sender and
        /// server kinds go right, and any other class takes the first free slot on either side. If
        /// the slot lies below the usable area, the figure is made taller before the point is
        /// returned.
        /// </summary>
        internal PointF GetFreePortPosition(PortClassEnumInDiagram portClass)
        {
            SizeF size = Figure.Size;
            float componentWidth = size.Width;
            float componentHeight = Figure.Size.Height;
            float left = Figure.Left;
            float right = left + componentWidth;
            float top = Figure.Top;
            float bottom = top + componentHeight;

            // Maximum Y is the y position + component height - notch size
            float maxY = bottom - 15 - 10;

            // Setting up x-coord of left and right port
            var xLeft = left - 5; // = PortWidth / 2 + 2.5 // Port width is 10
            var xRight = right - 5; // = PortWidth / 2 + 2.5 // Port width is 10

            // The first port slot sits 15 units below the figure top.
            var y = top + 15; // Port height is 10 + PortSpacing (5) = 15
            // Choose alignment and check free point
            switch (portClass)
            {
                case PortClassEnumInDiagram.Client:
                case PortClassEnumInDiagram.Receiver:
                case PortClassEnumInDiagram.CalibrationReceiver:
                case PortClassEnumInDiagram.ModeSwitchReceiver:
                case PortClassEnumInDiagram.TriggerReceiver:
                case PortClassEnumInDiagram.NvdataReceiver:
                    {
                        var point = GetFreePortPosition(PortAlignmentInDiagram.Left, xLeft, xRight, y);
                        // With top 0 and height 100, a slot at y = 90 exceeds maxY = 75, so the
                        // height becomes 90 + 15 + 10 - 0 = 115, which again leaves 25 units below
                        // the new port.
                        if (point.Y > maxY)
                        {
                            // Chance the Y position
                            var diff = point.Y + 15 + 10 - top;
                            // Chance the component height
                            Figure.Size = new SizeF(Figure.Width, diff);
                        }
                        return point;
                    }
                case PortClassEnumInDiagram.Sender:
                case PortClassEnumInDiagram.CalibrationSender:
                case PortClassEnumInDiagram.ModeSwitchSender:
                case PortClassEnumInDiagram.Server:
                case PortClassEnumInDiagram.TriggerSender:
                case PortClassEnumInDiagram.NvdataSender:
                    {
                        var point = GetFreePortPosition(PortAlignmentInDiagram.Right, xLeft, xRight, y);
                        if (point.Y > maxY)
                        {
                            // Change the Y position
                            var diff = point.Y + 15 + 10 - top;
                            // Change the component height
                            Figure.Size = new SizeF(Figure.Width, diff);
                        }
                        return point;
                    }
                default:
                    // The undefined alignment makes the helper pick the left or right side by the
                    // rules described on GetFreePortPosition(alignment, ...).
                    var point1 = GetFreePortPosition(PortAlignmentInDiagram.Undefined, xLeft, xRight, y);
                    if (point1.Y > maxY)
                    {
                        // Change the Y position
                        var diff = point1.Y + 15 + 10 - top;
                        // Change the component height
                        Figure.Size = new SizeF(Figure.Width, diff);
                    }
                    return point1;
            }
        }

        #endregion Methods
    }
}
