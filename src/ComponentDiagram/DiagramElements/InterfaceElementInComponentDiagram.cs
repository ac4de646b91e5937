/*
 * Shows a port interface entity as a node in a component diagram and keeps that node in step with
 * the entity. CreateNew builds an instance and initialises it.
 * CreateDiagramElementChangedEventHandler and DeleteDiagramElementChangedEventHandler subscribe
 * and unsubscribe the same two handlers through the owning DiagramBaseDocument. While subscribed,
 * deleting the entity removes the node, and property changes are handled inside a user transaction
 * that either updates the label or passes the change to the base class.
 */
using System;
using System.ComponentModel;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
    internal class InterfaceElementInComponentDiagram : InterfaceElementInDiagramBasics
    {
        #region Constructor( DiagramBaseDocument baseDocument ): DiagramElement

        /// <summary>
        /// The constructor is private, so instances are built here, with Init run before
        /// InitAfterImport on each new element.
        /// </summary>
        internal static InterfaceElementInComponentDiagram CreateNew(
            IIdentifiable entity,
            DiagramBaseDocument baseDocument)
        {
            InterfaceElementInComponentDiagram result = new InterfaceElementInComponentDiagram(entity, baseDocument);
            result.Init();
            result.InitAfterImport();

            return result;
        }

        private InterfaceElementInComponentDiagram( IIdentifiable entity, DiagramBaseDocument baseDocument)
            : base(entity, baseDocument)
        {
            // no implementation
        }

        #endregion

        #region Constructor()

        /// <summary>
        /// Needed by serialization.
        /// </summary>
        private InterfaceElementInComponentDiagram()
        {
            // not needed but adds expressiveness to code
        }

        #endregion

        #region OnContextClick

        public override bool OnContextClick( GoInputEventArgs evt, GoView view )
        {
            // A right-click on this node opens the diagram view's context menu, not a menu of its
            // own.
            DiagramBaseDocument.DiagramView.OpenContextMenu( evt, view );
            return false;
        }

        #endregion

        #region GetEntity( object element ) : object

        public override object GetEntity(object element)
        {
            // The cast throws if element is not an IPortInterface; otherwise the view looks up the
            // matching diagram element for that interface.
            return ComponentDiagramView.GetInterfaceElementInDiagramBasics((IPortInterface)element);
        }

        #endregion

        #region CreateDiagramElementChangedEventHandler()

        public override void CreateDiagramElementChangedEventHandler()
        {
            // Without an entity there is nothing to watch, so no handlers are attached.
            if (Entity != null)
            {
                IBaseElement baseElement = Entity;
                DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(
                    baseElement,
                    NotifyDeletedEventHandler,
                    PropertyChangedEventHandler);
            }
        }

        #endregion

        #region DeleteDiagramElementChangedEventHandler()

        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (Entity != null)
            {
                IBaseElement baseElement = Entity;
                // The same handler methods are passed as in the create call, so the pair that was
                // attached is the pair removed.
                DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(
                    baseElement,
                    NotifyDeletedEventHandler,
                    PropertyChangedEventHandler);
            }
        }

        /// <summary>
        /// Event handler for the NotifyDeleted event.
        /// <para><b>For Internal use only.</b></para>
        /// </summary>
        /// <param name="sender">The object that invoked the event.</param>
        /// <param name="e">A System.EventArgs instance that contains the event data.</param>
        private void NotifyDeletedEventHandler( object sender, EventArgs e )
        {
            // Deleting the entity takes its node off the diagram.
            RemoveFromDiagram();
        }

        #endregion

        #region PropertyChangedEventHandler( object sender, PropertyChangedEventArgs e): void

        /// <summary>
        /// Event handler for the PropertyChanged event.
        /// <para><b>For Internal use only.</b></para>
        /// </summary>
        /// <param name="sender">The object that invoked the event.</param>
        /// <param name="e">A System.EventArgs instance that contains the event data.</param>
        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // The transaction is disposed by the using block once the change has been handled,
            // including when the entity is null.
            UserTransaction transaction = UserTransactionManager.CreateTransaction(UserTransactionType.SystemSyncCalledByServer);
            using (transaction)
            {
                if (Entity != null)
                {
                IReferrable referrable = Entity;
                switch (e.PropertyName)
                {
                    // An Owner change leaves the label as it is and is not passed to the base
                    // handler.
                    case "Owner":
                    break;
                    case "ShortName":
                    // The label follows the entity's short name, so renaming the interface to
                    // "SpeedIf" sets the label text to "SpeedIf".
                    Label.Text = referrable.ShortName.Value;
                    break;
                    default:
                    // Any other property name, including a null one, falls through to the base
                    // class handling.
                    base.PropertyChangedEventHandler(sender, e);
                    break;
                }
                }
            }
        }

        #endregion
    }
}
