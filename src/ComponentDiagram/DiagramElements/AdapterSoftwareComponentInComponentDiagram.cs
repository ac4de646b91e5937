using System;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Wrapper;
using Northwoods.Go;
using System.ComponentModel;
using System.Drawing;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;



namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
    /// <summary>
    /// Is used to describe the graphical View for an adapter software component
    /// within a component diagram.
    /// </summary>
    internal class AdapterSoftwareComponentInComponentDiagram : AdapterSoftwareComponentInDiagramBasics
    {
        #region Construction and Initialization

        /// <summary>
        /// Creates a new AdapterSoftwareComponentInComponentDiagram and a decorated Figure for it.
        /// </summary>
        /// <param name="entity">The adapter software component value or adapter software component type.</param>
        /// <param name="diagramBaseDocument">The component diagram.</param>
        /// <param name="position">The Graphical Position to initialize with.</param>
        internal static AdapterSoftwareComponentInComponentDiagram CreateNew(IAdapterSoftwareComponentInDiagramBasics entity, DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            // initialize new AdapterSoftwareComponentInComponentDiagram
            var result = new AdapterSoftwareComponentInComponentDiagram(entity, diagramBaseDocument, position);
            // Order matters. Init runs before the element is added to the document, and
            // InitAfterImport runs after it. InitAfterImport sets Deletable only once the element
            // sits in the diagram.
            result.Init();
            diagramBaseDocument.Add(result);
            result.InitAfterImport();

            // The element is already part of diagramBaseDocument when it is returned.
            return result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdapterSoftwareComponentInComponentDiagram"/> class.
        /// Creates a new AdapterSoftwareComponentInComponentDiagram instance.
        /// </summary>
        /// <param name="graphicalAdapter">The adapter software component value or adapter software component type.</param>
        /// <param name="baseDocument">The base document to initialize with.</param>
        /// <param name="position">The relative position of interface decoration.</param>
        private AdapterSoftwareComponentInComponentDiagram(IAdapterSoftwareComponentInDiagramBasics graphicalAdapter, DiagramBaseDocument baseDocument, PointF position)
            : base(graphicalAdapter, baseDocument, position)
        {
            // nothing to do
        }

        /// <summary>
        /// Used when the element is restored from diagram XML. InitAfterImport still applies the
        /// non-deletable flag to such instances.
        /// </summary>
        private AdapterSoftwareComponentInComponentDiagram()
        {
            // for serialization only
        }

        public override void InitAfterImport()
        {
            base.InitAfterImport();

            // Set after the base call so that base initialization cannot leave the adapter
            // deletable. This holds for both new and restored adapters.
            Deletable = false;
        }

        /// <summary>
        /// Creates the ContextMenu on the right mouse click.
        /// </summary>
        /// <param name="evt">Event Arguments</param>
        /// <param name="view">Diagram View</param>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            // The component diagram's own context menu is used instead of the view's generic
            // OpenContextMenu.
            return ComponentDiagramContextMenu.Show(evt, view);
        }

        /// <summary>
        /// Gets the entity wrapper.
        /// </summary>
        /// <param name="element">The element.</param>
        public override object GetEntityWrapper(object element)
        {
            // Values and types get different wrappers through their explicit conversions. Any
            // other element yields null, so callers must handle a missing wrapper.
            if (element is AdapterSoftwareComponentValue)
            {
                return (AdapterSoftwareComponentValueInDiagramWrapper)(AdapterSoftwareComponentValue)element;
            }
            else if (element is AdapterSoftwareComponentType)
            {
                return (AdapterSoftwareComponentTypeInDiagramWrapper)(AdapterSoftwareComponentType)element;
            }
            return null;
        }

        /// <summary>
        /// Registers events to object model.
        /// </summary>
        /// <seealso cref="Northwoods.Go.GoView.ViewUnregistered"/> 
        public override void CreateDiagramElementChangedEventHandler()
        {
            // Nothing is registered when the wrapper or its entity is missing. The delete handler
            // below applies the same checks, so register and unregister stay symmetric.
            if (WrappedEntity != null)
            {
                BaseElement baseElement = ((IBaseEntityWrapper)WrappedEntity).Entity;
                if (baseElement != null)
                {
                    DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(baseElement,
                                                              NotifyDeletedEventHandler, PropertyChangedEventHandler);
                    // The list-changed handler is attached to the same entity as the delete and
                    // property handlers. It must be removed with the same arguments in
                    // DeleteDiagramElementChangedEventHandler.
                    ListChangedEventHelper.CreateSoftwareComponentListChangedEventHandler(baseElement, AssemblyPorts_ListChanged);
                }
            }
        }

        /// <summary>
        /// Unregisters events from object model.
        /// </summary>
        /// <seealso cref="Northwoods.Go.GoView.ViewUnregistered"/>
        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (WrappedEntity != null)
            {
                BaseElement baseElement = ((IBaseEntityWrapper)WrappedEntity).Entity;
                if (baseElement != null)
                {
                    // The handlers must be the same instances that were registered. Otherwise the
                    // removal does not match them.
                    DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(baseElement,
                                                              NotifyDeletedEventHandler, PropertyChangedEventHandler);

                    ListChangedEventHelper.DeleteSoftwareComponentListChangedEventHandler(baseElement, AssemblyPorts_ListChanged);
                }
            }
        }

        /// <summary>
        /// Called when [interface list changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        protected void AssemblyPorts_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only EntityListChangedEventArgs carry the change kind. Plain ListChangedEventArgs
            // are ignored.
            var eventArgs = e as EntityListChangedEventArgs;
            if (eventArgs == null)
            {
                return;
            }

            switch (eventArgs.EntityListChangedType)
            {
                // List-level notifications such as clearing or adding a whole list do not redraw
                // the diagram.
                case EntityListChangedType.ListClearedEntities:
                case EntityListChangedType.AddedToList:
                case EntityListChangedType.ClearedList:
                case EntityListChangedType.RemovedFromList:
                    return;

                // Item-level changes fall through to the single diagram update at the end.
                case EntityListChangedType.ItemAdded:
                case EntityListChangedType.ItemChanged:
                case EntityListChangedType.ItemDeleted:
                case EntityListChangedType.ItemMoved:
                case EntityListChangedType.ChildChanged:
                    break;

                // Unknown change kinds are ignored rather than triggering an update.
                default:
                    return;
            }

            DiagramBaseDocument.UpdateDiagram();
        }

        #endregion

        #region Events

        /// <summary>
        /// Notifies when the element is deleted.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void NotifyDeletedEventHandler(object sender, EventArgs e)
        {
            // Model deletion removes only the graphical element. The entity is not touched here.
            RemoveFromDiagram();
        }

        /// <summary>
        /// Is called when a property changed in model.
        /// </summary>
        /// <param name="sender">Model element.</param>
        /// <param name="e">Event arguments.</param>
        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // No update is possible without a wrapped entity, or when the entity has no name.
            if (WrappedEntity == null)
            {
                return;
            }

            var element = ((IBaseEntityWrapper)WrappedEntity).Entity as NamedEntity;
            if (element == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case "Name":
                    // The label follows the model name directly. The base handler is not called
                    // for Name or Owner.
                    Label.Text = element.Name;
                    break;

                case "Owner":
                    // Delegated to the document, which decides how an owner change affects this
                    // element.
                    DiagramBaseDocument.CheckEntityOwner(this);
                    break;

                default:
                    base.PropertyChangedEventHandler(sender, e);
                    break;
            }
        }

        #endregion

    }
}
