/*
 * Extends the composition diagram view with ports, connectors and port interfaces. Each add
 * operation first runs its matching check, turns a failed result into an exception through
 * EvaluateResultForException, changes the model through the composition type's extension methods,
 * and then creates the graphical element in the diagram document. Most add methods return a
 * KeyValue pair of model element and diagram object, or the default pair with both parts null when
 * the view has no composition type. Interface setters forward to the port and may rename the new
 * interface, and the menu handlers wrap such calls in a user transaction on the current selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

using Northwoods.Go;
using KeyValue = System.Collections.Generic.KeyValuePair<torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object>;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    internal partial class CompositionDiagramView : DiagramView
    {
        /// <summary>
        /// Validates placing a delegation port at position. The generic placement check is merged
        /// with the model check only when both a composition type and a part exist; otherwise the
        /// placement check alone decides.
        /// </summary>
        internal ElementCheckResult CheckAddNewConnectedDelegationPort(ISwComponentPrototype softwareComponentPart, IPortPrototype port, PointF position)
        {
            ElementCheckResult elementCheckResult = CheckAddElement(position);
            if (CompositionSwComponentType != null && softwareComponentPart != null)
            {
                // Merged into the placement result with the type's &= operator, the same way every
                // check in this class accumulates its results.
                elementCheckResult &= torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.CheckAddConnectedDelegationPort(CompositionSwComponentType, softwareComponentPart, port);
            }
            return elementCheckResult;
        }

        /// <summary>
        /// Returns a component prototype only for an assembly port whose Component is set. The cast
        /// to IPrototypeable means that component must implement it, or an InvalidCastException
        /// follows. Delegation ports, and ports without a component, yield null, which callers pass
        /// on to the model calls unchanged.
        /// </summary>
        internal ISwComponentPrototype GetSoftwareComponentPart(DiagramBasePort port)
        {
            if (port is AssemblyPortInCompositionDiagram && port.Component != null)
            {
                ISwComponentPrototype prototype = ((IPrototypeable)port.Component).Prototype;
                if (prototype != null)
                {
                    return prototype;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a model delegation port connected to assemblyPort on the given part, plus its
        /// diagram node at position. The check runs first, so an invalid request throws before the
        /// model changes.
        /// </summary>
        private KeyValue AddNewConnectedDelegationPort(ISwComponentPrototype softwareComponentPart, IPortPrototype assemblyPort, PointF position, AssemblyPortInCompositionDiagram graphicalPort)
        {
            ElementCheckResult result = CheckAddNewConnectedDelegationPort(softwareComponentPart, assemblyPort, position);
            DiagramView.EvaluateResultForException(result);
            if (CompositionSwComponentType != null && softwareComponentPart != null)
            {
                // The model call returns the delegation connector rather than the port, so the new
                // port is read back from that connector.
                IDelegationSwConnector delegationSwConnector = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.AddConnectedDelegationPort(CompositionSwComponentType, softwareComponentPart, assemblyPort);
                // The outer port reference of the connector supplies the prototype for the new
                // diagram node.
                IPortPrototype portPrototype = (!(delegationSwConnector.InnerPortIref.Value is IPPortInCompositionInstanceRef)) ? ((IPortPrototype)delegationSwConnector.OuterPortRef.Value) : ((IPortPrototype)delegationSwConnector.OuterPortRef.Value);
                DelegationPortInCompositionDiagram delegationPortInCompositionDiagram = DelegationPortInCompositionDiagram.CreateNew(portPrototype, base.Doc, position);
                // Pairs the model port with its diagram node so callers can map one to the other.
                return new KeyValue(portPrototype, (object)delegationPortInCompositionDiagram);
            }
            // Without a composition type or a part nothing is created, and both Key and Value of
            // the returned pair are null.
            return default(KeyValue);
        }

        /// <summary>
        /// Convenience overload that creates the port first and then applies name through
        /// SetElementName, using the returned pair.
        /// </summary>
        internal KeyValue AddNewAssemblyPort(DiagramBaseNode componentInDiagram, PointF position, string name, PortDirection portdirection)
        {
            KeyValue result = AddNewAssemblyPort(componentInDiagram, position, portdirection);
            SetElementName(name, result);
            return result;
        }

        /// <summary>
        /// Adds a new port of the given direction to the component node in the model and draws it
        /// at position, after the check has passed.
        /// </summary>
        internal KeyValue AddNewAssemblyPort(DiagramBaseNode componentInDiagram, PointF position, PortDirection portdirection)
        {
            ElementCheckResult result = CheckAddNewAssemblyPort(componentInDiagram, position, portdirection);
            DiagramView.EvaluateResultForException(result);
            IPortPrototype portPrototype;
            AssemblyPortInCompositionDiagram assemblyPortInCompositionDiagram;
            // Model port and diagram node are created inside one InitializeHelper scope on the
            // document. UpdateDiagram runs only after that scope is disposed, so the refresh comes
            // after both exist.
            using (new InitializeHelper(base.Doc))
            {
                portPrototype = componentInDiagram.AddNewAssemblyPort(portdirection);
                assemblyPortInCompositionDiagram = AssemblyPortInCompositionDiagram.CreateNew(portPrototype, base.Doc, position, componentInDiagram);
            }
            base.Doc.UpdateDiagram();
            // The pair is returned only when a composition type is set; otherwise the caller
            // receives the default pair.
            if (CompositionSwComponentType != null)
            {
                return new KeyValue(portPrototype, (object)assemblyPortInCompositionDiagram);
            }
            return default(KeyValue);
        }

        /// <summary>
        /// Merges the placement check at position with the component node's own check on taking
        /// another port.
        /// </summary>
        internal ElementCheckResult CheckAddNewAssemblyPort(DiagramBaseNode componentInDiagram, PointF position, PortDirection portdirection)
        {
            ElementCheckResult elementCheckResult = CheckAddElement(position);
            elementCheckResult &= componentInDiagram.CheckAddNewAssemblyPort();
            return elementCheckResult;
        }

        /// <summary>
        /// Decides whether a connection may start from port. Only assembly ports reach the model
        /// check. For delegation or other ports, or when there is no composition type, the
        /// unmodified Empty result is converted to bool.
        /// </summary>
        internal override bool CheckAddNewConnection(DiagramBasePort port)
        {
            ElementCheckResult elementCheckResult = ElementCheckResult.Empty;
            if (CompositionSwComponentType != null)
            {
                // The type pattern binds assemblyPort, which is used for the part lookup, while
                // the port prototype is read through the base reference.
                switch (port)
                {
                    case AssemblyPortInCompositionDiagram assemblyPort:
                        IPortPrototype portInDiagram = port.PortInDiagram;
                        ISwComponentPrototype softwareComponentPart = GetSoftwareComponentPart(assemblyPort);
                        elementCheckResult &= torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.CheckAddNewConnection(CompositionSwComponentType, portInDiagram, softwareComponentPart);
                        break;
                }
            }
            return (bool)elementCheckResult;
        }

        /// <summary>
        /// Wraps an existing model connector in a diagram connection between two assembly port
        /// nodes. No check runs and the model is not changed here.
        /// </summary>
        internal KeyValue AddNewAssemblyConnection(IAssemblySwConnector connection, AssemblyPortInCompositionDiagram sourcePortInDiagram, AssemblyPortInCompositionDiagram targetPortInDiagram)
        {
            if (CompositionSwComponentType != null)
            {
                ConnectionInCompositionDiagram connectionInCompositionDiagram = ConnectionInCompositionDiagram.CreateNew(connection, sourcePortInDiagram, targetPortInDiagram, base.Doc);
                return new KeyValue(connection, (object)connectionInCompositionDiagram);
            }
            return default(KeyValue);
        }

        /// <summary>
        /// Creates a new assembly connector in the model between the two ports' prototypes, each
        /// paired with its owning part, and then draws it. Unlike the other overload, it returns
        /// nothing.
        /// </summary>
        internal void AddNewAssemblyConnection(AssemblyPortInCompositionDiagram fromPort, AssemblyPortInCompositionDiagram toPort)
        {
            ElementCheckResult result = CheckAddNewAssemblyConnection(fromPort, toPort);
            DiagramView.EvaluateResultForException(result);
            if (CompositionSwComponentType != null)
            {
                // From-port and its part come first, to-port and its part second, matching the
                // argument order of the model call.
                IPortPrototype port = fromPort.PortInDiagram;
                IPortPrototype port2 = toPort.PortInDiagram;
                ISwComponentPrototype softwareComponentPart = GetSoftwareComponentPart(fromPort);
                ISwComponentPrototype softwareComponentPart2 = GetSoftwareComponentPart(toPort);
                IAssemblySwConnector connection = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.AddNewAssemblyConnection(CompositionSwComponentType, port, port2, softwareComponentPart, softwareComponentPart2);
                ConnectionInCompositionDiagram.CreateNew(connection, fromPort, toPort, base.Doc);
            }
        }

        /// <summary>
        /// Mirrors the arguments of the add method above, so check and action agree. With no
        /// composition type it returns Empty without consulting the model.
        /// </summary>
        internal ElementCheckResult CheckAddNewAssemblyConnection(AssemblyPortInCompositionDiagram fromPort, AssemblyPortInCompositionDiagram toPort)
        {
            ElementCheckResult elementCheckResult = ElementCheckResult.Empty;
            if (CompositionSwComponentType != null)
            {
                IPortPrototype port = fromPort.PortInDiagram;
                IPortPrototype port2 = toPort.PortInDiagram;
                ISwComponentPrototype softwareComponentPart = GetSoftwareComponentPart(fromPort);
                ISwComponentPrototype softwareComponentPart2 = GetSoftwareComponentPart(toPort);
                elementCheckResult &= torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.CheckAddNewAssemblyConnection(CompositionSwComponentType, port, port2, softwareComponentPart, softwareComponentPart2);
            }
            return elementCheckResult;
        }

        /// <summary>
        /// Counterpart for an existing delegation connector: only the diagram connection between
        /// the assembly node and the delegation node is created, with no check and no model change.
        /// </summary>
        internal KeyValue AddNewDelegationConnection(IDelegationSwConnector connection, AssemblyPortInCompositionDiagram assemblyPortInDiagram, DelegationPortInCompositionDiagram delegationPortInDiagram)
        {
            if (CompositionSwComponentType != null)
            {
                ConnectionInCompositionDiagram connectionInCompositionDiagram = ConnectionInCompositionDiagram.CreateNew(connection, assemblyPortInDiagram, delegationPortInDiagram, base.Doc);
                return new KeyValue(connection, (object)connectionInCompositionDiagram);
            }
            return default(KeyValue);
        }

        /// <summary>
        /// Adds a delegation connector to the model after the check passes, then its diagram
        /// connection, and returns both as a pair.
        /// </summary>
        internal KeyValue AddNewDelegationConnection(AssemblyPortInCompositionDiagram assemblyPort, DelegationPortInCompositionDiagram delegationPort)
        {
            ElementCheckResult result = CheckAddNewDelegationConnection(assemblyPort, delegationPort);
            DiagramView.EvaluateResultForException(result);
            if (CompositionSwComponentType != null)
            {
                // The delegation port's prototype is passed first and the assembly port's second.
                // Only the assembly side supplies a part, since GetSoftwareComponentPart returns
                // null for delegation ports.
                IPortPrototype port = delegationPort.PortInDiagram;
                IPortPrototype port2 = assemblyPort.PortInDiagram;
                ISwComponentPrototype softwareComponentPart = GetSoftwareComponentPart(assemblyPort);
                IDelegationSwConnector connection = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.AddNewDelegationConnection(CompositionSwComponentType, port, port2, softwareComponentPart);
                ConnectionInCompositionDiagram connectionInCompositionDiagram = ConnectionInCompositionDiagram.CreateNew(connection, assemblyPort, delegationPort, base.Doc);
                return new KeyValue(connection, (object)connectionInCompositionDiagram);
            }
            return default(KeyValue);
        }

        /// <summary>
        /// Uses exactly the arguments of AddNewDelegationConnection so that the check and the
        /// action agree.
        /// </summary>
        internal ElementCheckResult CheckAddNewDelegationConnection(AssemblyPortInCompositionDiagram assemblyPort, DelegationPortInCompositionDiagram delegationPort)
        {
            ElementCheckResult elementCheckResult = ElementCheckResult.Empty;
            if (CompositionSwComponentType != null)
            {
                IPortPrototype port = delegationPort.PortInDiagram;
                IPortPrototype port2 = assemblyPort.PortInDiagram;
                ISwComponentPrototype softwareComponentPart = GetSoftwareComponentPart(assemblyPort);
                elementCheckResult &= torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentTypeExtension.CheckAddNewDelegationConnection(CompositionSwComponentType, port, port2, softwareComponentPart);
            }
            return elementCheckResult;
        }

        /// <summary>
        /// Detaches the context menu before base disposal. The menu object's event registrations
        /// are removed first, then each menu item is passed to RemoveEventIterator.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (contextMenuStrip != null)
            {
                compositionDiagramContextMenu.UnregisterEvents(contextMenuStrip);
                // Walking from the last index down to zero keeps the remaining indices valid if
                // the call removes an item from Items.
                for (int num = contextMenuStrip.Items.Count - 1; num >= 0; num--)
                {
                    RemoveEventIterator(contextMenuStrip.Items[num]);
                }
            }
            base.Dispose(disposing);
        }

        #region New Interface
        /// <summary>
        /// A null port is ignored; otherwise the port creates a fresh sender-receiver interface for
        /// itself.
        /// </summary>
        internal void SetNewSenderReceiverInterface(DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewSenderReceiverInterface();
            }
        }

        /// <summary>
        /// Overload that hands an existing interface to the port instead of creating one; a null
        /// port is again ignored.
        /// </summary>
        internal void SetNewSenderReceiverInterface(ISenderReceiverInterface senderReceiverType, DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewSenderReceiverInterface(senderReceiverType);
            }
        }

        /// <summary>
        /// Calls the port's SetNewTriggerServerInterface; null ports are skipped.
        /// </summary>
        internal void SetNewTriggerInterface(DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewTriggerServerInterface();
            }
        }

        internal void SetNewTriggerInterface(ITriggerInterface triggerType, DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewTriggerServerInterface(triggerType);
            }
        }

        internal void SetNewNvDataInterface(DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewNvDataInterface();
            }
        }

        /// <summary>
        /// Unlike the other typed overloads, this one passes an extra false argument through to the
        /// port.
        /// </summary>
        internal void SetNewNvDataInterface(INvDataInterface dataType, DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewNvDataInterface(dataType, false);
            }
        }

        /// <summary>
        /// Creates the interface through the port and renames it only when ShortName.CheckSet
        /// accepts name. A rejected name leaves the interface with whatever name the port gave it,
        /// without an error, and a null result from the port skips renaming.
        /// </summary>
        internal void SetNewSenderReceiverInterface(DiagramBasePort port, string name)
        {
            if (port == null)
            {
                return;
            }
            IPortInterface portInterface = port.SetNewSenderReceiverInterface();
            if (portInterface != null && (bool)portInterface.ShortName.CheckSet(name))
            {
                portInterface.ShortName.Set(name);
            }
        }

        /// <summary>
        /// Same create-then-rename pattern, applied to the trigger interface.
        /// </summary>
        internal void SetNewTriggerInterface(DiagramBasePort port, string name)
        {
            if (port == null)
            {
                return;
            }
            IPortInterface portInterface = port.SetNewTriggerServerInterface();
            if (portInterface != null && (bool)portInterface.ShortName.CheckSet(name))
            {
                portInterface.ShortName.Set(name);
            }
        }

        /// <summary>
        /// Same create-then-rename pattern, applied to the NvData interface.
        /// </summary>
        internal void SetNewNvDataInterface(DiagramBasePort port, string name)
        {
            if (port == null)
            {
                return;
            }
            IPortInterface portInterface = port.SetNewNvDataInterface();
            if (portInterface != null && (bool)portInterface.ShortName.CheckSet(name))
            {
                portInterface.ShortName.Set(name);
            }
        }

        /// <summary>
        /// Same create-then-rename pattern, applied to the mode switch interface.
        /// </summary>
        internal void SetNewModeSwitchSenderReceiverInterface(DiagramBasePort port, string name)
        {
            if (port == null)
            {
                return;
            }
            IPortInterface portInterface = port.SetNewModeSwitchSenderReceiverInterface();
            if (portInterface != null && (bool)portInterface.ShortName.CheckSet(name))
            {
                portInterface.ShortName.Set(name);
            }
        }

        internal void SetNewModeSwitchSenderReceiverInterface(DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewModeSwitchSenderReceiverInterface();
            }
        }

        internal void SetNewModeSwitchSenderReceiverInterface(IModeSwitchInterface modeSwitchType, DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewModeSwitchSenderReceiverInterface(modeSwitchType);
            }
        }

        internal void SetNewCalibrationSenderReceiverInterface(DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewCalibrationSenderReceiverInterface();
            }
        }

        /// <summary>
        /// Same create-then-rename pattern, applied to the calibration interface.
        /// </summary>
        internal void SetNewCalibrationSenderReceiverInterface(DiagramBasePort port, string name)
        {
            if (port == null)
            {
                return;
            }
            IPortInterface portInterface = port.SetNewCalibrationSenderReceiverInterface();
            if (portInterface != null && (bool)portInterface.ShortName.CheckSet(name))
            {
                portInterface.ShortName.Set(name);
            }
        }

        internal void SetNewCalibrationSenderReceiverInterface(IParameterInterface calibrationType, DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewCalibrationSenderReceiverInterface(calibrationType);
            }
        }

        /// <summary>
        /// Same create-then-rename pattern, applied to the client-server interface.
        /// </summary>
        internal void SetNewClientServerInterface(DiagramBasePort port, string name)
        {
            if (port == null)
            {
                return;
            }
            IPortInterface portInterface = port.SetNewClientServerInterface();
            if (portInterface != null && (bool)portInterface.ShortName.CheckSet(name))
            {
                portInterface.ShortName.Set(name);
            }
        }

        internal void SetNewClientServerInterface(DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewClientServerInterface();
            }
        }

        internal void SetNewClientServerInterface(IClientServerInterface clientServerType, DiagramBasePort port)
        {
            if (port != null)
            {
                port.SetNewClientServerInterface(clientServerType);
            }
        }

        /// <summary>
        /// Menu handler that opens a user transaction for the whole action and acts only when
        /// something is selected. The using block disposes the transaction even if the action
        /// throws.
        /// </summary>
        internal void SetNewDataElement_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Default_None))
            {
                if (!base.Selection.IsEmpty)
                {
                    // The selected port goes to SetNewDataElement, which casts it to an assembly
                    // port.
                    this.SetNewDataElement(GetSelectedDiagramBasePort());
                }
            }
        }

        /// <summary>
        /// Same transaction and selection pattern, adding an operation.
        /// </summary>
        internal void SetNewOperation_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Default_None))
            {
                if (!base.Selection.IsEmpty)
                {
                    this.SetNewOperation(this.GetSelectedDiagramBasePort());
                }
            }
        }

        /// <summary>
        /// Same transaction and selection pattern, adding a parameter element.
        /// </summary>
        internal void SetNewParameterElement_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Default_None))
            {
                if (!base.Selection.IsEmpty)
                {
                    this.SetNewParameterElement(this.GetSelectedDiagramBasePort());
                }
            }
        }

        /// <summary>
        /// Same transaction and selection pattern, adding a trigger.
        /// </summary>
        internal void SetNewTrigger_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Default_None))
            {
                if (!base.Selection.IsEmpty)
                {
                    this.SetNewTrigger(this.GetSelectedDiagramBasePort());
                }
            }
        }

        /// <summary>
        /// Same transaction and selection pattern, adding NvData.
        /// </summary>
        internal void SetNewNvData_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Default_None))
            {
                if (!base.Selection.IsEmpty)
                {
                    this.SetNewNvData(this.GetSelectedDiagramBasePort());
                }
            }
        }

        /// <summary>
        /// Same transaction and selection pattern, adding a mode switch group.
        /// </summary>
        internal void SetNewModeSwitchGroup_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Default_None))
            {
                if (!base.Selection.IsEmpty)
                {
                    this.SetNewModeSwitchGroup(this.GetSelectedDiagramBasePort());
                }
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for any non-null port that is not an
        /// assembly port; a null port passes the cast and is skipped. The element is added only
        /// after the port's own check allows it.
        /// </summary>
        internal void SetNewDataElement(DiagramBasePort port)
        {
            AssemblyPortInCompositionDiagram assemblyPortInCompositionDiagram = (AssemblyPortInCompositionDiagram)port;
            if (assemblyPortInCompositionDiagram != null && assemblyPortInCompositionDiagram.CheckAddNewDataElement())
            {
                assemblyPortInCompositionDiagram.AddNewDataElement();
            }
        }

        /// <summary>
        /// Parameterless variant that reads the port from the current selection. Unlike the menu
        /// handlers, it opens no transaction and does not test for an empty selection.
        /// </summary>
        internal void SetNewOperation()
        {
            this.SetNewOperation(GetSelectedDiagramBasePort());
        }
        #endregion
    }
}
