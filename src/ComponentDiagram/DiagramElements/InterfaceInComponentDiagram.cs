/*
 * Shows a port interface as a box beside a port in the component diagram and fills it with one
 * child node for each data element, operation, mode group, parameter, trigger or NV data item of
 * the interface. CreateNew returns the box already shown for the same port and interface pair, or
 * else builds a new one, drops the port's previous interface box, adds the new box to the document
 * and runs InitAfterImport, which rebuilds the children. Handlers registered on the entity keep
 * the box in step with the model: deleting the entity removes the box, list changes update the
 * whole diagram, and property changes update the label or the children. Bounds changes re-layout
 * the attached notice and connection ports.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
    /// <summary>
    /// The graphical element (box) representing a interface in the SAR diagram.
    /// </summary>
    internal class InterfaceInComponentDiagram : InterfaceInDiagramBasics
    {
        #region Create new

        /// <summary>
        /// Creates a new interface in the SAR diagram.
        /// Is needed to create a new interface from the model tree.
        /// </summary>
        /// <param name="entity">The interface which should be graphically represented.</param>
        /// <param name="diagramBaseDocument"></param>
        /// <param name="port"></param>
        /// <returns>Returns a new interface box of the SAR diagram.</returns>
        internal static InterfaceInComponentDiagram CreateNew(IPortInterface entity, DiagramBaseDocument diagramBaseDocument, DiagramBasePort port)
        {
            // A missing document or entity gives null instead of a box, so callers must handle a
            // null result.
            if (diagramBaseDocument == null || entity == null)
            {
                return null;
            }

            // Search for an existing interface in diagram.
            InterfaceInComponentDiagram interfaceInDiagram = diagramBaseDocument.GetDiagramElements<InterfaceInComponentDiagram>(diagramBaseDocument, false, InterfaceInDiagramBasics.CombineGUIDs(port.PortInDiagram.SdId, entity.SdId).ToString());
            // The lookup key combines the port's diagram id with the interface id. The same
            // interface on two ports therefore gets two boxes, while a second call for the same
            // pair returns the box found here without changing anything.
            if (interfaceInDiagram != null)
            {
                return interfaceInDiagram;
            }

            // If the interface is not available in the diagram yet, create a new one.
            InterfaceInComponentDiagram newInterface = new InterfaceInComponentDiagram(entity, diagramBaseDocument, port);
            // The port's current interface box is removed before the new one is added, so the new
            // box takes its place.
            port.RemovePortInterfaceFromDiagram();

            // Init runs before Add, and InitAfterImport runs after it, so the child nodes are
            // built while the box is already part of the document.
            newInterface.Init();

            diagramBaseDocument.Add(newInterface);
            newInterface.InitAfterImport();
            return newInterface;
        }

        #endregion Create new

        #region Constructors

        /// <summary>
        /// Constructor for initial creation of an interface in the SAR diagram.
        /// </summary>
        /// <param name="graphicalInterface">The interface entity.</param>
        /// <param name="baseDocument"></param>
        /// <param name="port"></param>
        private InterfaceInComponentDiagram(IPortInterface graphicalInterface, DiagramBaseDocument baseDocument, DiagramBasePort port)
            : base(graphicalInterface, baseDocument, port)
        {
        }

        /// <summary>
        /// The constructor called by the deserialization process.
        /// </summary>
        private InterfaceInComponentDiagram()
        {
        }

        #endregion Constructors

        #region Properties

        /// <inheritdoc />
        public override void InitAfterImport()
        {
            // The base setup runs first; the children are then rebuilt from the entity, and the
            // box is marked non-deletable so it cannot be deleted on its own.
            base.InitAfterImport();
            //Add InterfaceElement to diagram
            InitInterfaceElementList();
            Deletable = false;
        }

        /// <inheritdoc />
        public override void InitInterfaceElementList()
        {
            // The rebuild does nothing while Initializing is set or before the list exists.
            if (Initializing || interfaceElementList == null)
            {
                return;
            }
            // Change events are suspended while children are removed and recreated, so the
            // document does not report each child separately.
            using (new SuspendChangedEventHelper(DiagramBaseDocument, this))
            {
                // Old child nodes are removed and the list is cleared first; without this, each
                // rebuild would add duplicate children.
                foreach (var o in interfaceElementList)
                {
                    o.Remove();
                }
                interfaceElementList.Clear();
                // The checks are separate ifs, not else-ifs, so an interface that matches several
                // of these types gets children for each one, in this order.
                if (InterfaceInDiagram is ISenderReceiverInterface)
                {
                    foreach (var variableDataPrototype in ((ISenderReceiverInterface)InterfaceInDiagram).DataElements)
                    {
                        var element = InterfaceElementInComponentDiagram.CreateNew(variableDataPrototype, diagramBaseDocument);
                        AddInterfaceElement(element);
                    }
                }
                if (InterfaceInDiagram is IClientServerInterface)
                {
                    foreach (var clientServerOperation in ((IClientServerInterface)InterfaceInDiagram).Operations)
                    {
                        var element = InterfaceElementInComponentDiagram.CreateNew(clientServerOperation, diagramBaseDocument);
                        AddInterfaceElement(element);
                    }
                }
                // A mode switch interface adds a single child, and only when its mode group
                // reference resolves to a value.
                if (InterfaceInDiagram is IModeSwitchInterface && ((IModeSwitchInterface)InterfaceInDiagram).ModeGroup.Value != null)
                {
                    var element = InterfaceElementInComponentDiagram.CreateNew(((IModeSwitchInterface)InterfaceInDiagram).ModeGroup.Value, diagramBaseDocument);
                    AddInterfaceElement(element);
                }
                if (InterfaceInDiagram is IParameterInterface)
                {
                    foreach (var parameterDataPrototype in ((IParameterInterface)InterfaceInDiagram).Parameters)
                    {
                        var element = InterfaceElementInComponentDiagram.CreateNew(parameterDataPrototype, diagramBaseDocument);
                        AddInterfaceElement(element);
                    }
                }
                if (InterfaceInDiagram is ITriggerInterface)
                {
                    foreach (var trigger in ((ITriggerInterface)InterfaceInDiagram).Triggers)
                    {
                        var element = InterfaceElementInComponentDiagram.CreateNew(trigger, diagramBaseDocument);
                        AddInterfaceElement(element);
                    }
                }
                if (InterfaceInDiagram is INvDataInterface)
                {
                    foreach (var variableDataPrototype in ((INvDataInterface)InterfaceInDiagram).NvDatas)
                    {
                        var element = InterfaceElementInComponentDiagram.CreateNew(variableDataPrototype, diagramBaseDocument);
                        AddInterfaceElement(element);
                    }
                }
            }
        }

        /// <inheritdoc />
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            // The document view's context menu handles every right-click on this box.
            DiagramBaseDocument.DiagramView.OpenContextMenu(evt, view);
            return false;
        }

        /// <inheritdoc />
        public override object GetEntity(object element)
        {
            // The argument is treated as a port interface and resolved through the view. Anything
            // that is not an IPortInterface is passed on as null.
            return ComponentDiagramView.GetInterfaceInDiagramBasics(element as IPortInterface);
        }

        /// <inheritdoc />
        public override void CreateDiagramElementChangedEventHandler()
        {
            // Three handlers are registered on the entity. DeleteDiagramElementChangedEventHandler
            // must remove the same delegates, so these method groups have to stay the same in both
            // places.
            if (Entity != null)
            {
                IBaseElement baseElement = Entity;
                DiagramBaseDocument.CreateNotifyDeletedAndPropertyChangedEvents(baseElement, NotifyDeletedEventHandler, PropertyChangedEventHandler);
                ListChangedEventHelper.CreateInterfaceListChangedEventHandler(baseElement, InterfaceElements_ListChanged);
            }
        }

        /// <inheritdoc />
        public override void DeleteDiagramElementChangedEventHandler()
        {
            if (Entity != null)
            {
                IBaseElement baseElement = Entity;
                DiagramBaseDocument.DeleteNotifyDeletedAndPropertyChangedEvents(baseElement, NotifyDeletedEventHandler, PropertyChangedEventHandler);
                ListChangedEventHelper.DeleteInterfaceListChangedEventHandler(baseElement, InterfaceElements_ListChanged);
            }
        }

        /// <summary>
        /// The notifier which performs the updates if the interfaces of an interface has changed.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance.</param>
        protected void InterfaceElements_ListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change to the interface's element lists updates the whole diagram, not just this
            // box.
            diagramBaseDocument.UpdateDiagram();
        }

        private void NotifyDeletedEventHandler(object sender, EventArgs e)
        {
            // When the model entity is deleted, the box leaves the diagram.
            RemoveFromDiagram();
        }

        #endregion Properties

        #region Layouting the interface

        /// <inheritdoc />
        protected override void OnBoundsChanged(System.Drawing.RectangleF old)
        {
            // The base call runs first so the new bounds are in place before the attached ports
            // are placed against them.
            base.OnBoundsChanged(old);
            LayoutTextNoticePorts();
            LayoutInterfaceConnectionPort();
        }

        #endregion Layouting the interface

        #region Event for changed entities

        /// <inheritdoc />
        protected override void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e)
        {
            // The whole reaction to one property change happens inside a single data transaction.
            using (var trans = UserTransactionManager.CreateTransaction(UserTransactionType.DataTransaction))
            {
                if (Entity != null)
                {
                    var entity = Entity;
                    switch (e.PropertyName)
                    {
                        // Owner changes stop here and are not passed to the base handler.
                        case "Owner":
                            break;
                        case "ShortName":
                            // Update the name
                            Label.Text = entity.ShortName.Value;
                            break;
                        case "ModeGroup":
                            //update the interface element of the interface.
                            UpdateDiagramElement();
                            break;
                        default:
                            base.PropertyChangedEventHandler(sender, e);
                            break;
                    }
                }
            }
        }
        #endregion Event for changed entities
    }
}
