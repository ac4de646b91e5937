/*
 * Shows a software component prototype whose type is an atomic component type as a node in a
 * composition diagram, holding the prototype while the base class is built from the prototype's
 * type. CreateNew builds the node, runs Init, adds it to the document and only then runs
 * InitAfterImport. CreateDiagramElementChangedEventHandler subscribes the same deletion and
 * property-change handlers on both the prototype and Entity, plus list-change handlers for
 * assembly ports, internal behaviors and implementations, and
 * DeleteDiagramElementChangedEventHandler removes those subscriptions. The handlers then redraw
 * ports, refresh icons, keep the label in step with the prototype's short name, or take the node
 * out of the diagram.
 */
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    internal class AtomicSoftwareComponentInCompositionDiagram : AtomicSoftwareComponentInDiagramBasics, IPrototypeable, IUnresolvableReference
    {
        #region Member

        /// <summary>
        /// The prototype placing the component type in the composition; when null, event wiring is
        /// skipped and GetName returns string.Empty.
        /// </summary>
        private ISwComponentPrototype prototype;

        #endregion

        #region CreateNew

        /// <summary>
        /// Init runs before the node joins the document, and InitAfterImport only after Add, so the
        /// node is already in the document when InitAfterImport runs.
        /// </summary>
        internal static AtomicSoftwareComponentInCompositionDiagram CreateNew(ISwComponentPrototype entity, DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            AtomicSoftwareComponentInCompositionDiagram atomicSoftwareComponentInCompositionDiagram;

            atomicSoftwareComponentInCompositionDiagram =
                new AtomicSoftwareComponentInCompositionDiagram(entity, diagramBaseDocument, position);
            atomicSoftwareComponentInCompositionDiagram.Init();
            diagramBaseDocument.Add(atomicSoftwareComponentInCompositionDiagram);
            atomicSoftwareComponentInCompositionDiagram.InitAfterImport();

            return atomicSoftwareComponentInCompositionDiagram;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The type reference is cast to IAtomicSwComponentType, so a non-atomic type throws
        /// InvalidCastException here, while a null type value passes the cast as null.
        /// </summary>
        private AtomicSoftwareComponentInCompositionDiagram(ISwComponentPrototype entity, DiagramBaseDocument diagramBaseDocument, PointF position)
            : base((IAtomicSwComponentType)entity.TypeTref.Value, diagramBaseDocument, position)
        {
            this.prototype = entity;
        }

        /// <summary>
        /// Leaves prototype null until the Prototype setter assigns it.
        /// </summary>
        private AtomicSoftwareComponentInCompositionDiagram()
        {
        }

        #endregion

        # region Properties

        public ISwComponentPrototype Prototype
        {
            get
            {
                return this.prototype;
            }
            set
            {
                this.prototype = value;
            }
        }

        #endregion

        #region HandleEvent

        /// <summary>
        /// Context clicks are handed to the diagram view, which opens the context menu for this
        /// click.
        /// </summary>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            this.DiagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
            return false;
        }

        #endregion

        #region GetEntity

        /// <summary>
        /// Gets the entity that is mapped to given diagram element.
        /// </summary>
        /// <param name="element">The diagram element whose mapped entity is requested.</param>
        /// <returns>The mapped entity of a diagram element; null if no mapped entity exists.</returns>
        public override object GetEntity(object element)
        {
            // The mapping is the identity for prototypes: a prototype is returned as given, and
            // anything else, the component type included, yields null.
            if (element is ISwComponentPrototype)
            {
                return element;
            }
            return null;
        }

        /// <summary>
        /// Gets the short name of the prototype if exists, otherwise string.Empty.
        /// </summary>
        /// <returns>Short name of the prototype; string.Empty if prototype is null.</returns>
        public override string GetName()
        {
            if (this.prototype != null)
            {
                return this.prototype.ShortName.Value;
            }
            return string.Empty;
        }

        #endregion

        #region Events

        /// <summary>
        /// The prototype and Entity get the same handlers, so NotifyDeletedEventHandler tells them
        /// apart by the sender's type; with no prototype nothing is subscribed, not even on Entity.
        /// </summary>
        public override void CreateDiagramElementChangedEventHandler()
        {
            if (this.prototype != null)
            {
                this.DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(this.prototype, new EventHandler(this.NotifyDeletedEventHandler), new PropertyChangedEventHandler(this.PropertyChangedEventHandler));
                this.DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(this.Entity, new EventHandler(this.NotifyDeletedEventHandler), new PropertyChangedEventHandler(this.PropertyChangedEventHandler));

                ListChangedEventHelper.CreateSoftwareComponentListChangedEventHandler(this.prototype, new NotifyCollectionChangedEventHandler(this.AssemblyPorts_ListChanged));

                // Entity is passed with an as-cast, so a non-atomic entity reaches the helper as
                // null.
                ListChangedEventHelper.CreateSoftwareComponentListChangedEventHandler(this.Entity as IAtomicSwComponentType, new NotifyCollectionChangedEventHandler(this.InternalBehavior_ListChanged), new NotifyCollectionChangedEventHandler(this.Implementation_ListChanged));
            }
        }

        /// <summary>
        /// Builds delegates from the same methods and target as the create method; such delegates
        /// compare equal, so they match the handlers added there.
        /// </summary>
        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (this.prototype != null)
            {
                this.DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(this.prototype, new EventHandler(this.NotifyDeletedEventHandler), new PropertyChangedEventHandler(this.PropertyChangedEventHandler));
                this.DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(this.Entity, new EventHandler(this.NotifyDeletedEventHandler), new PropertyChangedEventHandler(this.PropertyChangedEventHandler));

                ListChangedEventHelper.DeleteSoftwareComponentListChangedEventHandler(this.prototype, new NotifyCollectionChangedEventHandler(this.AssemblyPorts_ListChanged));

                ListChangedEventHelper.DeleteSoftwareComponentListChangedEventHandler((IBaseElement)this.Entity, new NotifyCollectionChangedEventHandler(this.InternalBehavior_ListChanged), new NotifyCollectionChangedEventHandler(this.Implementation_ListChanged));
            }
        }

        protected void AssemblyPorts_ListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset means the whole list was cleared, so every drawn port is removed before the
            // diagram update; other actions only trigger the update.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.RemoveAllPortsFromDiagram();
            }
            this.DiagramBaseDocument.UpdateDiagram();
        }

        protected void InternalBehavior_ListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RefreshInternalBehaviorIcon();
            // Remove events and events without new items (such as Reset) only refresh the icon;
            // each newly added internal behavior also gets an implementation-list handler so its
            // implementation changes reach Implementation_ListChanged.
            if (e.Action != NotifyCollectionChangedAction.Remove && e.NewItems != null)
            {
              foreach (ISwcInternalBehavior internalBehavior in e.NewItems)
                {
                    ListChangedEventHelper.CreateImplementationChangedEventHandler(internalBehavior, 
                        new NotifyCollectionChangedEventHandler(this.Implementation_ListChanged));
                }
            }
        }
        
        protected void Implementation_ListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any action except Remove, including Reset, Replace and Move, turns the
            // implementation icon on; a removal leaves the icon as it is.
            if (e.Action != NotifyCollectionChangedAction.Remove)
            {              
                this.SetImplementationIcon(true);                
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Deletion of the prototype removes the node and re-inits port layout, returning before
        /// UpdateDiagram; deletion on Entity keeps the node only when the prototype survives with a
        /// type reference now resolving to null.
        /// </summary>
        private void NotifyDeletedEventHandler(object sender, EventArgs e)
        {

            if (sender is ISwComponentPrototype)
            {
                this.RemoveFromDiagram();
                this.InitPortLayoutUpdate();
                return;
            }

            else if (this.prototype != null && this.prototype.TypeTref.Value == null)
            {
                // The node stays in the diagram and switches between the resolved and unresolved
                // component design, matching IsUnresolved.
                this.SetResovedOrUnresolvedComponentDesign();
            }
            else
            {
                this.RemoveFromDiagram();
            }

            this.InitPortLayoutUpdate();
            this.DiagramBaseDocument.UpdateDiagram();
        }
        
        /// <summary>
        /// handles changed properties from SystemDesk
        /// </summary>
        /// <param name="sender">the sender of the event; usually the changed entity</param>
        /// <param name="e">contains information about the name of the changed property</param>
        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // All label and base-class updates run inside one system user transaction, closed when
            // the using block exits.
            using (torneTec.SystemDesk.Core.UserTransactionManager.CreateTransaction(UserTransactionType.System))
            {

                if (this.prototype != null)
                {
                    switch (e.PropertyName)
                    {
                        // Owner changes leave the node untouched.
                        case "Owner":
                            break;

                        case "ShortName":
                            // This handler also listens on Entity, so a ShortName change reported
                            // by Entity also resets the label to the prototype's short name, not
                            // the type's.
                            this.Label.Text = this.prototype.ShortName.Value;
                            break;

                        default:
                            base.PropertyChangedEventHandler(sender, e);
                            break;
                    }
                }
                else
                {
                    // With no prototype every property, ShortName included, is handled by the base
                    // class.
                    base.PropertyChangedEventHandler(sender, e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Computed on each read from ComponentElement, so it follows the current state without
        /// caching.
        /// </summary>
        public bool IsUnresolved
        {
            get { return this.ComponentElement == null; }
        }
    }
}
