using System;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram;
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


namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    /// <summary>
    /// Is used to describe the graphical View for an adapter software component
    /// within a composition diagram.
    /// </summary>
    internal class AdapterSoftwareComponentInCompositionDiagram : AdapterSoftwareComponentInDiagramBasics
    {
        #region Construction and Initialization

        /// <summary>
        /// Creates a new AdapterSoftwareComponentInCompositionDiagram and a decorated Figure for it.
        /// </summary>
        /// <param name="entity">The adapter software component value or adapter software component part.</param>
        /// <param name="diagramBaseDocument">The composition diagram.</param>
        /// <param name="position">The Graphical Position to initialize with.</param>
        internal static AdapterSoftwareComponentInCompositionDiagram CreateNew(IAdapterSoftwareComponentInDiagramBasics entity, DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            // initialize new AdapterSoftwareComponentInCompositionDiagram
            var result = new AdapterSoftwareComponentInCompositionDiagram(entity, diagramBaseDocument, position);
            // Init runs before the element joins the document, and InitAfterImport only after
            // diagramBaseDocument.Add, so the second step finds the element already in the
            // document; keep this order.
            result.Init();
            diagramBaseDocument.Add(result);
            result.InitAfterImport();

            return result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdapterSoftwareComponentInCompositionDiagram"/> class.
        /// Creates a new AdapterSoftwareComponentInCompositionDiagram instance.
        /// </summary>
        /// <param name="entity">The adapter software component value or adapter software component part.</param>
        /// <param name="baseDocument">The base document to initialize with.</param>
        /// <param name="position">The relative position of interface decoration.</param>
        private AdapterSoftwareComponentInCompositionDiagram(IAdapterSoftwareComponentInDiagramBasics entity, DiagramBaseDocument baseDocument, PointF position)
            : base(entity, baseDocument, position)
        {
            // nothing to do
        }

        private AdapterSoftwareComponentInCompositionDiagram()
        {
            // for serialization only
        }

        /// <summary>
        /// Creates the ContextMenu on the right mouse click.
        /// </summary>
        /// <param name="evt">Event Arguments</param>
        /// <param name="view">Diagram View</param>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            // The shared composition diagram menu is shown for this element, and its return value
            // is reported as whether the click was handled.
            return CompositionDiagramContextMenu.Show(evt, view);
        }

        /// <summary>
        /// Gets the entity wrapper.
        /// </summary>
        /// <param name="element">The element.</param>
        public override object GetEntityWrapper(object element)
        {
            // A value is tested before a part; any other element, including null, gives null.
            if (element is AdapterSoftwareComponentValue)
            {
                return (AdapterSoftwareComponentValueInDiagramWrapper)(AdapterSoftwareComponentValue)element;
            }
            else if (element is AdapterSoftwareComponentPart)
            {
                return (AdapterSoftwareComponentPartInDiagramWrapper)(AdapterSoftwareComponentPart)element;
            }
            return null;
        }

        /// <summary>
        /// Registers events to object model.
        /// </summary>
        /// <seealso cref="Northwoods.Go.GoView.ViewUnregistered"/> 
        public override void CreateDiagramElementChangedEventHandler()
        {
            // A non-null WrappedEntity must implement IBaseEntityWrapper, or this cast throws
            // InvalidCastException.
            if (WrappedEntity != null)
            {
                BaseElement baseElement = ((IBaseEntityWrapper)WrappedEntity).Entity;
                if (baseElement != null)
                {
                    DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(baseElement,
                                                              NotifyDeletedEventHandler, PropertyChangedEventHandler);
                    // Deletion must pass the same three handler methods, because an event
                    // subscription is only removed for the matching target and method.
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
            // Plain ListChangedEventArgs carry no EntityListChangedType and are ignored.
            var eventArgs = e as EntityListChangedEventArgs;
            if (eventArgs == null)
            {
                return;
            }

            // Only item-level changes redraw. Notifications about the list itself, and any enum
            // value not listed here, return without an update.
            switch (eventArgs.EntityListChangedType)
            {
                case EntityListChangedType.ListClearedEntities:
                case EntityListChangedType.AddedToList:
                case EntityListChangedType.ClearedList:
                case EntityListChangedType.RemovedFromList:
                    return;

                case EntityListChangedType.ItemAdded:
                case EntityListChangedType.ItemChanged:
                case EntityListChangedType.ItemDeleted:
                case EntityListChangedType.ItemMoved:
                case EntityListChangedType.ChildChanged:
                    break;

                default:
                    return;
            }

            // A single item change triggers a full UpdateDiagram of the document, not a refresh of
            // one port.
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
            // Removes the element from the diagram whichever entity raised the event.
            RemoveFromDiagram();
        }

        /// <summary>
        /// Is called when a property changed in model.
        /// </summary>
        /// <param name="sender">Model element.</param>
        /// <param name="e">Event arguments.</param>
        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            if (WrappedEntity == null)
            {
                return;
            }

            // When the entity is not a NamedEntity, every property change is dropped, including
            // those the base handler would otherwise process.
            var element = ((IBaseEntityWrapper)WrappedEntity).Entity as NamedEntity;
            if (element == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case "Name":
                    // The label follows the model name directly; the base handler is not called
                    // for Name.
                    Label.Text = element.Name;
                    break;

                case "Owner":
                    // In a CompositionDiagramDocument this can take the element off the diagram
                    // once its entity's owner chain no longer leads to the composition.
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
