/*
 * Implements a component-diagram port that wraps a port prototype entity, attaches a drawn
 * interface node to itself when an interface can be found for the port, and keeps that node and
 * its own label in step with the model. CreateNew fixes the setup order: construction, Init,
 * adding to the owning component node, InitAfterImport, then interface creation. Event
 * registration subscribes to the entity's deleted and property-changed notifications and also to
 * the IsService property of whichever interface the provided or required port references. That
 * interface is remembered in boundInterface so its handlers can be removed after the reference
 * changes. Property changes are handled inside an independently undoable user transaction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using Diag = torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramBasicsResources;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
    class AssemblyPortInComponentDiagram : AssemblyPortInDiagramBasics
    {
        /// <summary>
        /// The port is added to the component node before InitAfterImport and
        /// CreateInterfaceInDiagram run, so those later steps work on a port that is already inside
        /// its component.
        /// </summary>
        internal static AssemblyPortInComponentDiagram CreateNew(IPortPrototype entity, DiagramBaseDocument diagramBaseDocument, PointF position, DiagramBaseNode component)
        {
            AssemblyPortInComponentDiagram instance = 
                new AssemblyPortInComponentDiagram(entity, diagramBaseDocument, position, component);
            instance.Init();
            component.Add(instance);
            instance.InitAfterImport();
            instance.CreateInterfaceInDiagram();
            return instance;
        }
        private AssemblyPortInComponentDiagram(IPortPrototype graphicalAssemblyPort, DiagramBaseDocument diagramBaseDocument,
            PointF position, DiagramBaseNode component)
            : base(graphicalAssemblyPort, diagramBaseDocument, position, component)
        {
        }
        private AssemblyPortInComponentDiagram()
        {
        }

        public override void UpdateDiagramElement()
        {
            base.UpdateDiagramElement();
            // After the base refresh, an interface node is created only if none exists yet; an
            // existing one is kept as it is.
            this.CreateInterfaceInDiagram();
        }

        /// <summary>
        /// Does nothing when an interface node already exists or when the lookup finds no interface
        /// for the port, so repeated calls create at most one node.
        /// </summary>
        internal void CreateInterfaceInDiagram()
        {
            if (PortInterface == null)
            {
                IPortInterface iface = ComponentDiagramView.GetInterfaceInDiagramBasics(PortInDiagram);
                if (iface != null)
                {
                    PortInterface = InterfaceInComponentDiagram.CreateNew(iface, DiagramBaseDocument, this);
                }
            }
        }

        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            DiagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
            return false;
        }

        /// <summary>
        /// Returns the argument itself only when it is a port prototype, otherwise null; no lookup
        /// is done.
        /// </summary>
        public override object GetEntity(object element)
        {
            if (element is IPortPrototype)
            {
                return element;
            }
            return null;
        }

        public override void CreateDiagramElementChangedEventHandler()
        {
            if (Entity != null)
            {
                IBaseElement baseElem = Entity;
                DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(baseElem,
                    NotifyDeletedEventHandler, PropertyChangedEventHandler);
                // Besides the entity's own notifications, the handlers are also attached to the
                // referenced interface's IsService changes.
                BindInterfaceEvents();
            }
        }

        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (Entity != null)
            {
                IBaseElement baseElem = Entity;
                DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(baseElem,
                    NotifyDeletedEventHandler, PropertyChangedEventHandler);
                // Mirrors the creation path, so both the entity and the interface subscriptions
                // are removed.
                UnbindInterfaceEvents();
            }
        }

        /// <summary>
        /// Interface whose IsService event currently carries this port's handlers; null when none
        /// is bound.
        /// </summary>
        private IPortInterface boundInterface;

        /// <summary>
        /// Unsubscribes from the remembered interface rather than the one currently referenced, so
        /// handlers come off even after the port has been pointed at another interface.
        /// </summary>
        private void ReleaseBoundInterface()
        {
            if (boundInterface != null)
            {
                boundInterface.IsService.PropertyChanged -= PropertyChangedEventHandler;
                // NotifyDeletedEventHandler takes a plain EventArgs, so it can be attached to a
                // PropertyChanged event.
                boundInterface.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                boundInterface = null;
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so it stays attached at most once even when
        /// binding is repeated for the same interface.
        /// </summary>
        private void BindInterfaceEvents()
        {
            ReleaseBoundInterface();
            // A port that is neither a provided nor a required port binds nothing and leaves
            // boundInterface null.
            if (Entity is IPPortPrototype)
            {
                IPPortPrototype prov = (IPPortPrototype)Entity;
                if (prov.ProvidedInterfaceTref.Value != null)
                {
                    prov.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
                    prov.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                    prov.ProvidedInterfaceTref.Value.IsService.PropertyChanged += PropertyChangedEventHandler;
                    prov.ProvidedInterfaceTref.Value.IsService.PropertyChanged += NotifyDeletedEventHandler;
                    boundInterface = prov.ProvidedInterfaceTref.Value;
                }
            }
            else if (Entity is IRPortPrototype)
            {
                IRPortPrototype req = (IRPortPrototype)Entity;
                if (req.RequiredInterfaceTref.Value != null)
                {
                    req.RequiredInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
                    req.RequiredInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                    req.RequiredInterfaceTref.Value.IsService.PropertyChanged += PropertyChangedEventHandler;
                    req.RequiredInterfaceTref.Value.IsService.PropertyChanged += NotifyDeletedEventHandler;
                    boundInterface = req.RequiredInterfaceTref.Value;
                }
            }
        }

        private void UnbindInterfaceEvents()
        {
            // Handlers are removed from both the remembered interface and the one the port
            // references now.
            ReleaseBoundInterface();
            if (Entity is IPPortPrototype)
            {
                IPPortPrototype prov = (IPPortPrototype)Entity;
                if (prov.ProvidedInterfaceTref.Value != null)
                {
                    prov.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
                    prov.ProvidedInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                }
            }
            else if (Entity is IRPortPrototype)
            {
                IRPortPrototype req = (IRPortPrototype)Entity;
                if (req.RequiredInterfaceTref.Value != null)
                {
                    req.RequiredInterfaceTref.Value.IsService.PropertyChanged -= PropertyChangedEventHandler;
                    req.RequiredInterfaceTref.Value.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                }
            }
        }

        /// <summary>
        /// Any notification routed here removes this port from the diagram.
        /// </summary>
        private void NotifyDeletedEventHandler(object sender, EventArgs e)
        {
            RemoveFromDiagram();
        }

        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            using (UserTransaction transaction = UserTransactionManager.CreateTransaction(UserTransactionType.IndependentUndoable))
            {
                if (Entity != null)
                {
                    IIdentifiable iEntity = Entity;
                    switch (e.PropertyName)
                    {
                        // For an interface reference change, the unresolved flag is recomputed. If
                        // an interface is still found, handlers are rebound to it; otherwise the
                        // interface node is removed and the handlers dropped. Both paths then
                        // reach the base handler.
                        case "ProvidedInterfaceTref":
                        case "RequiredInterfaceTref":
                            hasUnresolvedInterface = !InterfaceTrefResolveable();
                            if (GetInterface() != null)
                            {
                                BindInterfaceEvents();
                                break;
                            }
                            InterfaceInDiagramBasics iface = PortInterface;
                            if (iface != null)
                            {
                                iface.RemoveFromDiagram();
                            }
                            UnbindInterfaceEvents();
                            break;
                        // A name change only updates the label and returns without calling the
                        // base handler.
                        case "ShortName":
                            Label.Text = iEntity.ShortName.Value;
                            return;
                        // An owner change is passed to the document's owner check and also skips
                        // the base handler.
                        case "Owner":
                            DiagramBaseDocument.CheckEntityOwner(this);
                            return;
                        default:
                            break;
                    }
                    base.PropertyChangedEventHandler(sender, e);
                }
            }
        }
    }
}
