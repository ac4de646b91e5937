using System;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using Northwoods.Go;
using EntityInBasics = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwConnector;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    /// <summary>
    /// class ConnectionInCompositionDiagram
    /// </summary>
    internal class ConnectionInCompositionDiagram : ConnectionInDiagramBasics
    {
        #region Functions

        /// <summary>
        ///     Creates a new instance of the <see cref="ConnectionInCompositionDiagram" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="port1">The port1.</param>
        /// <param name="port2">The port2.</param>
        /// <returns>A new instance of the <see cref="ConnectionInCompositionDiagram" /> class.</returns>
        internal static ConnectionInCompositionDiagram CreateNew(EntityInBasics entity, DiagramBasePort port1, DiagramBasePort port2, DiagramBaseDocument diagramBaseDocument)
        {
            // When a document is given, an existing connection for the same entity is returned
            // as-is, and the port arguments are then ignored. entity must be non-null here because
            // its SdId is read.
            if (diagramBaseDocument != null)
            {
                // Matching compares the legacy entity id with the entity's SdId as a string. If
                // several connections match, FirstOrDefault takes the first.
                var element = diagramBaseDocument.GetDiagramConnections().Where(item => item.GetLegacyEnitityId().Equals(entity.SdId.ToString())).FirstOrDefault();

                // A match of another connection type is not reused; a new connection is created
                // for it instead.
                var connection = element as ConnectionInCompositionDiagram;

                if (connection != null)
                {
                    return connection; ;
                }
            }

            // Init runs before the link joins the document, and InitAfterImport runs after it.
            // Without a document the link is never added but still gets InitAfterImport.
            var link = new ConnectionInCompositionDiagram(entity, port1, port2, diagramBaseDocument);

            link.Init();

            if (diagramBaseDocument != null)
            {
                // add the new object at the end of the main layer
                diagramBaseDocument.Add(link);
            }

            link.InitAfterImport();

            return link;
        }

        /// <summary>
        /// Private constructor. Initializes a new instance of the <see cref="ConnectionInCompositionDiagram"/> class.
        /// </summary>
        /// <param name="connection">The entity.</param>
        /// <param name="port1">The port1.</param>
        /// <param name="port2">The port2.</param>
        /// <param name="baseDocument">The base document.</param>
        private ConnectionInCompositionDiagram(EntityInBasics entity, DiagramBasePort port1, DiagramBasePort port2, DiagramBaseDocument baseDocument)
            : base(entity, port1, port2, baseDocument)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionInCompositionDiagram"/> class.
        /// </summary>
        private ConnectionInCompositionDiagram()
            : base()
        {

        }

        #endregion

        #region Inherited

        /// <summary>
        /// The context mouse click implementation.
        /// </summary>
        /// <param name="evt">
        /// The <see cref="GoInputEventArgs"/> instance containing the event data.
        /// </param>
        /// <param name="view">The view.</param>
        /// <returns>
        /// <c>true</c> if the function succeeded, else <c>false</c>.
        /// </returns>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            // diagramBaseDocument is read without a null check, so a context click needs a
            // connection that belongs to a document.
            diagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
            return false;
        }

        /// <summary>
        /// The mouse double klick implementation.
        /// </summary>
        /// <param name="evt">
        /// The <see cref="GoInputEventArgs"/> instance containing the event data.
        /// </param>
        /// <param name="view">The view.</param>
        /// <returns>
        /// <c>true</c> if the function succeeded, else <c>false</c>.
        /// </returns>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            // The default action runs only for a plain double click (no Ctrl or Shift) in a
            // CompositionDiagramView on an assembly connector. Every other case does nothing but
            // still returns true.
            if (!evt.Control && !evt.Shift && view != null && view is CompositionDiagramView &&
                PortConnection is IAssemblySwConnector)
            {
                ((CompositionDiagramView)view).MakeDefaultAction();
            }
            return true;
        }

        #endregion

        #region Override functions of base class

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The entity.</returns>
        public override object GetEntity(object element)
        {
            // Only ISwConnector entities are accepted; any other object, including null, yields
            // null.
            if (element is EntityInBasics)
            {
                return element;
            }
            return null;
        }

        /// <summary>
        /// Creates the diagram element changed event handler.
        /// </summary>
        public override void CreateDiagramElementChangedEventHandler()
        {
            if (this.Entity != null)
            {
                // Fresh delegates are built on every call. Delete can still unsubscribe them
                // because C# delegates with the same target and method compare equal.
                this.diagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(this.Entity, new EventHandler(this.NotifyDeletedEventHandler), new PropertyChangedEventHandler(this.PropertyChangedEventHandler));
            }
        }

        /// <summary>
        /// Deletes the diagram element changed event handler.
        /// </summary>
        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (this.Entity != null)
            {
                this.diagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(this.Entity, new EventHandler(this.NotifyDeletedEventHandler), new PropertyChangedEventHandler(this.PropertyChangedEventHandler));
            }
        }

        private void NotifyDeletedEventHandler(object sender, EventArgs e)
        {
            // A deleted entity takes its connection out of the diagram.
            this.RemoveFromDiagram();
        }

        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // The base handling and the layout refresh share one Update transaction. The
            // transaction is opened even when Entity is null.
            using (UserTransaction transaction = UserTransactionManager.CreateTransaction(UserTransactionType.Update))
            {
                if (this.Entity != null)
                {
                    base.PropertyChangedEventHandler(sender, e);
                    var doc = diagramBaseDocument.DiagramView.Doc as CompositionDiagramDocument;
                    if (doc != null)
                    {
                        // Port connection layout is refreshed only when the view's document is a
                        // CompositionDiagramDocument.
                        doc.UpdatePortConnetionLayoutInformation();
                    }
                }
            }
        }

        #endregion
    }
}
