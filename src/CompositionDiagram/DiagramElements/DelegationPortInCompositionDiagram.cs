/*
 * Keeps a delegation port drawn on a composition diagram in step with its port prototype in the
 * model. CreateNew is the only way in: it constructs the element, runs Init, adds the element to
 * the document and then runs InitAfterImport, in that order.
 * CreateDiagramElementChangedEventHandler subscribes to the port's deletion and property
 * notifications. It also subscribes to PropertyChanged of the IsService property on the port's
 * provided or required interface, and DeleteDiagramElementChangedEventHandler removes both
 * subscriptions again. The releaseBoundInterface field records which interface object is currently
 * subscribed, so that when the interface reference changes, the old one is detached before the new
 * one is bound.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Northwoods.Go;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    internal class DelegationPortInCompositionDiagram : DelegationPortInDiagramBasics
    {
        /// <summary>
        /// InitAfterImport runs only after Add, so it runs on an element that already belongs to
        /// diagramBaseDocument; Init runs before the element is added.
        /// </summary>
        internal static DelegationPortInCompositionDiagram CreateNew(IPortPrototype entity, DiagramBaseDocument diagramBaseDocument, PointF position)
        {
            var createNew = new DelegationPortInCompositionDiagram(entity, diagramBaseDocument, position);
            createNew.Init();

            diagramBaseDocument.Add(createNew);
            createNew.InitAfterImport();
            return createNew;
        }

        /// <summary>
        /// Passes null for the component node, so this port is not attached to any node element on
        /// the diagram.
        /// </summary>
        private DelegationPortInCompositionDiagram(IPortPrototype delegationPort, DiagramBaseDocument diagramBaseDocument, PointF position)
            : base(delegationPort, diagramBaseDocument, position, null)
        {
        }

        private DelegationPortInCompositionDiagram()
        {
        }

        /// <summary>
        /// Wird bei einem Rechtsklick auf das Element ausgeführt.
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="view"></param>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            // Opens the view's shared context menu and returns false whatever the menu does.
            DiagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
            return false;
        }

        /// <summary>
        /// Zeigt einen Tooltip auf dem Element an
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override string GetToolTip(GoView view)
        {
            // The tooltip text comes from the same static builder that assembly ports use.
            return AssemblyPortInCompositionDiagram.GetToolTip(this);
        }

        public override object GetEntity(object element)
        {
            // Any element that is not an IPortPrototype yields null rather than an exception.
            return element as IPortPrototype;
        }

        public override void CreateDiagramElementChangedEventHandler()
        {
            // With no entity nothing is subscribed; the delete method below applies the same
            // check, so subscribe and unsubscribe stay paired.
            if (Entity != null)
            {
                DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(Entity,
                                                     NotifyDeletedEventHandler,
                                                     PropertyChangedEventHandler);
                // Also listens to the interface's IsService, so changes to the interface reach
                // this element and not only changes to the port.
                BindInterfaceEvents();
            }
        }

        /// <summary>
        /// Löschen der Ressourcen des GoObjekts und der GoObjekts.
        /// </summary>
        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (Entity != null)
            {
                DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(Entity,
                                                     NotifyDeletedEventHandler,
                                                     PropertyChangedEventHandler);
                // Detaches the remembered interface first, then the interface the port references
                // now, which can differ if the reference changed without a rebind.
                UnbindInterfaceEvents();
            }
        }

        /// <summary>
        /// Unsubscribe action for the interface that BindInterfaceEvents last subscribed to; null
        /// while nothing is bound. The interface object is captured in the action, so it can still
        /// be detached after the port's reference has moved to another interface.
        /// </summary>
        private Action releaseBoundInterface;

        private void ReleaseBoundInterface()
        {
            if (releaseBoundInterface != null)
            {
                releaseBoundInterface();
                // Cleared so that a second call does not try to unsubscribe again.
                releaseBoundInterface = null;
            }
        }

        private void BindInterfaceEvents()
        {
            // Releases any earlier binding first, so an interface that is no longer referenced
            // stops calling into this element.
            ReleaseBoundInterface();
            // Only provided and required ports get an interface binding; for any other port kind
            // the method only releases the earlier binding.
            if (Entity is IPPortPrototype)
            {
                var ppPortPrototype = (IPPortPrototype)Entity;
                if (ppPortPrototype.ProvidedInterfaceTref.Value != null)
                {
                    // Removing the handlers before adding them keeps exactly one registration when
                    // the method runs again for the same interface; otherwise every rebind would
                    // add another copy and each change would call the handlers repeatedly.
                    ppPortPrototype.ProvidedInterfaceTref.Value.IsService.PropertyChanged -=
                        PropertyChangedEventHandler;
                    ppPortPrototype.ProvidedInterfaceTref.Value.IsService.PropertyChanged -=
                        NotifyDeletedEventHandler;

                    ppPortPrototype.ProvidedInterfaceTref.Value.IsService.PropertyChanged +=
                        PropertyChangedEventHandler;
                    ppPortPrototype.ProvidedInterfaceTref.Value.IsService.PropertyChanged +=
                        NotifyDeletedEventHandler;
                    // Held in a local so the release action targets this object, not whatever the
                    // reference resolves to later.
                    var boundInterface = ppPortPrototype.ProvidedInterfaceTref.Value;
                    releaseBoundInterface = () =>
                    {
                        boundInterface.IsService.PropertyChanged -= PropertyChangedEventHandler;
                        boundInterface.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                    };
                }
            }
            else if (Entity is IRPortPrototype)
            {
                var rpPortPrototype = (IRPortPrototype)Entity;
                if (rpPortPrototype.RequiredInterfaceTref.Value != null)
                {
                    // Same remove-then-add pattern as the provided branch, applied to the required
                    // interface.
                    rpPortPrototype.RequiredInterfaceTref.Value.IsService.PropertyChanged -=
                        PropertyChangedEventHandler;
                    rpPortPrototype.RequiredInterfaceTref.Value.IsService.PropertyChanged -=
                        NotifyDeletedEventHandler;

                    rpPortPrototype.RequiredInterfaceTref.Value.IsService.PropertyChanged +=
                        PropertyChangedEventHandler;
                    rpPortPrototype.RequiredInterfaceTref.Value.IsService.PropertyChanged +=
                        NotifyDeletedEventHandler;
                    var boundInterface = rpPortPrototype.RequiredInterfaceTref.Value;
                    releaseBoundInterface = () =>
                    {
                        boundInterface.IsService.PropertyChanged -= PropertyChangedEventHandler;
                        boundInterface.IsService.PropertyChanged -= NotifyDeletedEventHandler;
                    };
                }
            }
        }

        private void UnbindInterfaceEvents()
        {
            ReleaseBoundInterface();
            if (Entity is IPPortPrototype)
            {
                var ppPortPrototype = (IPPortPrototype)Entity;
                // A null reference leaves nothing to detach beyond what ReleaseBoundInterface
                // already handled.
                if (ppPortPrototype.ProvidedInterfaceTref.Value != null)
                {
                    ppPortPrototype.ProvidedInterfaceTref.Value.IsService.PropertyChanged -=
                        PropertyChangedEventHandler;
                    ppPortPrototype.ProvidedInterfaceTref.Value.IsService.PropertyChanged -=
                        NotifyDeletedEventHandler;
                }
            }
            else if (Entity is IRPortPrototype)
            {
                var rpPortPrototype = (IRPortPrototype)Entity;
                if (rpPortPrototype.RequiredInterfaceTref.Value != null)
                {
                    rpPortPrototype.RequiredInterfaceTref.Value.IsService.PropertyChanged -=
                        PropertyChangedEventHandler;
                    rpPortPrototype.RequiredInterfaceTref.Value.IsService.PropertyChanged -=
                        NotifyDeletedEventHandler;
                }
            }
        }

        /// <summary>
        /// Reached both by the entity's deletion notification and by any PropertyChanged raised by
        /// the bound interface's IsService; either way the element is removed and the diagram is
        /// refreshed.
        /// </summary>
        private void NotifyDeletedEventHandler(object sender, EventArgs e)
        {
            RemoveFromDiagram();
            DiagramBaseDocument.UpdateDiagram();
        }

        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // The using block disposes the transaction when the handler ends, including when a
            // case throws.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.AtomicNotUndoable))
            {
                if (Entity != null)
                {
                    switch (e.PropertyName)
                    {
                        // Owner changes are ignored and, unlike unhandled names, are not passed on
                        // to the base handler.
                        case "Owner":
                            break;
                        case "ShortName":
                            // The cast throws InvalidCastException if the entity is not
                            // IReferrable; the label is set straight from the short name.
                            Label.Text = ((IReferrable)Entity).ShortName.Value;
                            break;
                        case "ProvidedInterfaceTref":
                        case "RequiredInterfaceTref":
                            // Recomputed on every change to the interface reference, before
                            // rebinding.
                            hasUnresolvedInterface = !InterfaceTrefResolveable();

                            // Example: the reference is changed to a new interface, so the new
                            // interface is bound and the old one is released inside
                            // BindInterfaceEvents. If the reference is cleared, the remembered
                            // subscription is dropped instead.
                            if (GetInterface() != null)
                            {
                                BindInterfaceEvents();
                            }
                            else
                            {
                                UnbindInterfaceEvents();
                            }
                            // After rebinding, the base handler still receives the change.
                            base.PropertyChangedEventHandler(sender, e);
                            break;
                        default:
                            base.PropertyChangedEventHandler(sender, e);
                            break;
                    }
                }
            }
        }

        internal override Brush GetBrush(Color value)
        {
            // Falls die Initialisierung noch nicht abgeschlossen ist wird die Brush des Composition-Typen zurückgegeben.
            if (Initializing) return brushBlack;

            // The cast throws if the entity is not an IBaseElement; its Owner decides which rule
            // applies below.
            IBaseElement componentType = ((IBaseElement)Entity).Owner;
            if (componentType is ICompositionSwComponentType)
            {
                // "if you want to delegate an outer port of something inside the composition, you have to delegate a port to the composition display – 
                // just think about the corresponding entity model: connector is nested within composition"

                // Es muss hier gecheckt werden ob der Port noch mit einem anderen Port verbunden ist.
                if (IsConnected())
                {
                    return brushConnected;
                }
            }

            // Ports whose owner is not a composition type, and unconnected composition ports, fall
            // back to the base brush for the given color.
            return base.GetBrush(value);
        }
    }
}
