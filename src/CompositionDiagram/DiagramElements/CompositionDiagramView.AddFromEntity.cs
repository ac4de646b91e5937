/*
 * Creates composition-diagram elements from existing model entities. Port prototypes become
 * delegation ports, component types and component prototypes become component shapes, and port
 * interfaces dropped on a port set that port's interface. AddDiagramElementFromExistingEntity
 * sorts an entity by kind, and the internal helpers pair each Check* call with its AddNew* call,
 * showing the check's message when it fails. Every method suspends diagram updates on Doc through
 * a SuspendUpdateDiagramHelper, so nested calls open nested helpers. Results are an
 * entity/diagram-object pair, or the default pair (null key and null value) when nothing was
 * created.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using Northwoods.Go;
using torneTec.SystemDesk.Entities.Enums;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;

using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
    /// <summary>
    /// The view of the composition diagram.
    /// </summary>
    internal partial class CompositionDiagramView : DiagramView
    {
        /// <summary>
        /// Adds a diagram element from an existing entity element.
        /// </summary>
        /// <param name="namedEntity">
        /// The anchestor referenced by the new diagram element.
        /// </param>
        /// <returns>
        /// An entity-diagram pair if creation was successful, otherwise
        /// an empty KeyValuePair
        /// </returns>
        internal KeyValuePair<IIdentifiable, object> AddDiagramElementFromExistingEntity(IIdentifiable namedEntity, IBaseElement parentEntity)
        {
            // The helper is disposed on every exit, including the early returns inside the
            // branches below.
            using (var updateDiagramHelper = new SuspendUpdateDiagramHelper(Doc, true))
            {
                // Nothing is added unless the view shows a composition type; otherwise control
                // falls through to the default pair.
                if (this.CompositionSwComponentType != null)
                {
                    // The port test comes first, so an entity that is a port prototype is never
                    // handled by the type or prototype branches.
                    IPortPrototype portPrototype = namedEntity as IPortPrototype;
                    if ((portPrototype != null))
                    {
                        // The port is created at PointF.Empty and moved afterwards, because its
                        // final place depends on the inner port it is connected to, found by
                        // scanning the composition's connectors.
                        KeyValuePair<IIdentifiable, object> delegetationPortResultPair = AddNewDelegationPort(portPrototype, PointF.Empty);
                        // If creation failed the pair is default and SetDelegationPortPosition
                        // does nothing.
                        SetDelegationPortPosition(portPrototype, delegetationPortResultPair);
                        return delegetationPortResultPair;
                    }

                    ISwComponentType componentType = namedEntity as ISwComponentType;
                    if ((componentType != null))
                    {
                        // Types are placed at the fixed default position; parentEntity is passed
                        // on but is read only in the port-interface branch of
                        // AddDiagramElementFromTypeElementInternal.
                        return AddDiagramElementFromTypeElementInternal(GraphicalConstants.DefaultSoftwareComponentPosition, componentType, parentEntity);
                    }

                    ISwComponentPrototype componentPrototype = namedEntity as ISwComponentPrototype;
                    if ((componentPrototype != null))
                    {
                        // The static type ISwComponentPrototype selects the prototype overload,
                        // not the port overload.
                        return AddDiagramElementFromPartElementInternal(GraphicalConstants.DefaultSoftwareComponentPosition, componentPrototype);
                    }
                }
            }

            // Reached when there is no composition type or the entity matches none of the three
            // kinds.
            return default(KeyValuePair<IIdentifiable, object>);
        }

        /// <summary>
        /// Adds a diagram element from an existing entity element part.
        /// </summary>
        /// <param name="position">
        /// The position of the new created element
        /// </param>
        /// <param name="entityPart">The entity element part.</param>
        /// <returns>
        /// An entity-diagram pair if creation was successful, otherwise
        /// an empty KeyValuePair
        /// </returns>
        private KeyValuePair<IIdentifiable, object> AddDiagramElementFromPartElementInternal(PointF position, ISwComponentPrototype entityPart)
        {
            using (var updateDiagramHelper = new SuspendUpdateDiagramHelper(Doc, true))
            {
                // The dispatch looks at the type the prototype refers to through TypeTref.Value,
                // not at the prototype itself.
                IAtomicSwComponentType atomicSwComponentType = entityPart.TypeTref.Value as IAtomicSwComponentType;
                if (atomicSwComponentType != null)
                {
                    // ElementCheckResult is used directly as a condition, so a true result means
                    // the add is allowed.
                    ElementCheckResult result = CheckAddNewAtomicSoftwareComponent(entityPart, position);
                    if (result)
                    {
                        return AddNewAtomicSoftwareComponent(entityPart, position);
                    }
                    // After a failed check the message is shown and execution goes on to the next
                    // type test instead of returning.
                    result.Message.Submit().Display();
                }

                ICompositionSwComponentType compositionSwComponentType = entityPart.TypeTref.Value as ICompositionSwComponentType;
                if (compositionSwComponentType != null)
                {
                    ElementCheckResult result = CheckAddNewComposition(entityPart, position);
                    if (result)
                    {
                        return AddNewComposition(entityPart, position);
                    }
                    result.Message.Submit().Display();
                }

                // A parameter component type is added as a calibration component.
                IParameterSwComponentType cs = entityPart.TypeTref.Value as IParameterSwComponentType;
                if (cs != null)
                {
                    ElementCheckResult result = CheckAddNewCalibrationComponent(entityPart, position);
                    if (result)
                    {
                        return AddNewCalibrationComponent(entityPart, position);
                    }
                    result.Message.Submit().Display();
                }

                // Unlike the three tests above, this cast is applied to entityPart itself rather
                // than to its referenced type.
                IPortPrototype port = entityPart as IPortPrototype;
                if (port != null)
                {
                    ElementCheckResult result = CheckAddNewDelegationPort(port, position);
                    if (result)
                    {
                        return AddNewDelegationPort(port, position);
                    }
                    result.Message.Submit().Display();
                }
            }

            // Returned when no branch created an element, including when every matching check
            // failed.
            return default(KeyValuePair<IIdentifiable, object>);
        }

        /// <summary>
        /// Adds a diagram element from an existing port prototype.
        /// </summary>
        /// <param name="position">
        /// The position of the new created element.
        /// </param>
        /// <param name="entityPart">The port prototype.</param>
        /// <returns>An entity-diagram pair if creation was successful, empty
        /// KeyValuePair otherwise.</returns>
        private KeyValuePair<IIdentifiable, object> AddDiagramElementFromPartElementInternal(PointF position, IPortPrototype entityPart)
        {
            // This overload is chosen at compile time when the argument's static type is
            // IPortPrototype.
            using (var updateDiagramHelper = new SuspendUpdateDiagramHelper(Doc, true))
            {
                // The cast repeats the parameter type, so it only filters out a null argument.
                IPortPrototype port = entityPart as IPortPrototype;
                if (port != null)
                {
                    ElementCheckResult result = CheckAddNewDelegationPort(port, position);
                    if (result)
                    {
                        return AddNewDelegationPort(port, position);
                    }
                    // On a failed check the message is displayed and the default pair is returned.
                    result.Message.Submit().Display();
                }
            }

            return default(KeyValuePair<IIdentifiable, object>);
        }

        /// <summary>
        /// Sets the position of the new Delegation Port
        /// </summary>
        /// <param name="port"></param>
        /// <param name="resultPair"></param>
        private void SetDelegationPortPosition(IPortPrototype port, KeyValuePair<IIdentifiable, object> resultPair)
        {
            // A default pair means the add failed, so there is nothing to move.
            if (!resultPair.Equals(default(KeyValuePair<IIdentifiable, object>)))
            {
                // Only delegation-port diagram elements are repositioned; any other value is left
                // alone.
                DelegationPortInCompositionDiagram delegationPort = resultPair.Value as DelegationPortInCompositionDiagram;
                if (delegationPort != null)
                {
                    DiagramBasePort innerPortOfDelegationPort = null;
                    if (this.CompositionSwComponentType != null)
                    {
                        // Searches the composition's connectors for the first delegation connector
                        // whose inner target port or outer port has the same SdId as port; the
                        // SdIds are compared in string form.
                        foreach (ISwConnector element in this.CompositionSwComponentType.Connectors)
                        {
                            IDelegationSwConnector delegationSwConnector = element as IDelegationSwConnector;
                            if (delegationSwConnector != null)
                            {
                                // For a provided-port instance reference, the inner port is read
                                // through TargetPPortRef.
                                if (delegationSwConnector.InnerPortIref.Value is IPPortInCompositionInstanceRef)
                                {
                                    IPPortPrototype targetPort = ((IPPortInCompositionInstanceRef)delegationSwConnector.InnerPortIref.Value).TargetPPortRef.Value;
                                    IPortPrototype outerPort = delegationSwConnector.OuterPortRef.Value as IPortPrototype;
                                    // The connector is skipped only when neither its inner target
                                    // nor its outer port matches the new port.
                                    if (!targetPort.SdId.ToString().Equals(port.SdId.ToString()) &&
                                        !outerPort.SdId.ToString().Equals(port.SdId.ToString()))
                                        continue;

                                    // Looks up the inner target port's diagram element by its SdId
                                    // string. The loop stops at the first matching connector even
                                    // if this lookup returns null.
                                    innerPortOfDelegationPort = Doc.GetDiagramElements<DiagramBasePort>(Doc, true, targetPort.SdId.ToString());
                                    break;
                                }
                                // The required-port case works the same way, reading the inner
                                // port through TargetRPortRef.
                                if (delegationSwConnector.InnerPortIref.Value is IRPortInCompositionInstanceRef)
                                {
                                    IRPortPrototype targetPort = ((IRPortInCompositionInstanceRef)delegationSwConnector.InnerPortIref.Value).TargetRPortRef.Value;
                                    IPortPrototype outerPort = delegationSwConnector.OuterPortRef.Value as IPortPrototype;
                                    if (!targetPort.SdId.ToString().Equals(port.SdId.ToString()) && !outerPort.SdId.ToString().Equals(port.SdId.ToString()))
                                        continue;

                                    innerPortOfDelegationPort = Doc.GetDiagramElements<DiagramBasePort>(Doc, true, targetPort.SdId.ToString());
                                    break;
                                }
                            }
                        }
                    }

                    // When no connector matched or the inner port is not on the diagram, the port
                    // keeps the position given at creation, which is PointF.Empty when called from
                    // AddDiagramElementFromExistingEntity.
                    if (innerPortOfDelegationPort != null)
                    {
                        PointF newPosition = GetDelegationPortPosition(innerPortOfDelegationPort);
                        delegationPort.SetPosition(newPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Gets Position for delegation port
        /// </summary>
        /// <param name="assemblyPortInDiagram"></param>
        /// <returns></returns>
        private PointF GetDelegationPortPosition(DiagramBasePort assemblyPortInDiagram)
        {
            // A null port yields PointF.Empty.
            if (assemblyPortInDiagram != null)
            {
                float x = assemblyPortInDiagram.Position.X;
                float y = assemblyPortInDiagram.Position.Y;

                // Moves 50 units outward from the inner port on the side given by its alignment;
                // Left and any alignment not listed move left. Example: an inner port at (200,
                // 100) aligned Right gives (250, 100), and aligned Top gives y = 50 with x shifted
                // by 30.
                switch (assemblyPortInDiagram.Alignment)
                {
                    case Enums.PortAlignmentInDiagram.Left:
                    default:
                        x -= 50;
                        break;
                    case Enums.PortAlignmentInDiagram.Right:
                        x += 50;
                        break;
                    case Enums.PortAlignmentInDiagram.Top:
                        y -= 50;
                        // For Top and Bottom alignment the x value is also shifted sideways by
                        // GetDelegationPortPositionX.
                        x = GetDelegationPortPositionX(assemblyPortInDiagram, x);
                        break;
                    case Enums.PortAlignmentInDiagram.Bottom:
                        y += 50;
                        x = GetDelegationPortPositionX(assemblyPortInDiagram, x);
                        break;
                }

                return new PointF(x, y);
            }
            return PointF.Empty;
        }

        /// <summary>
        /// Gets the X coordinate for the delegation port
        /// </summary>
        /// <param name="assemblyPortInDiagram"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        private float GetDelegationPortPositionX(DiagramBasePort assemblyPortInDiagram, float x)
        {
            // A provided port shifts x right by 30 and any other port kind shifts it left by 30; a
            // null PortInDiagram also shifts right. Example: x = 250 with a required port gives
            // 220.
            if (assemblyPortInDiagram.PortInDiagram != null)
            {
                if (assemblyPortInDiagram.PortInDiagram is IPPortPrototype)
                {
                    x += 30;
                }
                else
                {
                    x -= 30;
                }
            }
            else
            {
                x += 30;
            }
            return x;
        }

        /// <summary>
        /// Adds a diagram element from an existing type element.
        /// </summary>
        /// <param name="entityType">The entity element type.</param>
        /// <param name="docPoint">The mouse position in diagram.</param>
        /// <returns>
        /// An entity-diagram pair if creation was successful, otherwise
        /// an empty KeyValuePair
        /// </returns>
        private KeyValuePair<IIdentifiable, object> AddDiagramElementFromTypeElement(IIdentifiable entityType, PointF docPoint)
        {
            using (var updateDiagramHelper = new SuspendUpdateDiagramHelper(Doc, true))
            {
                // Finds the diagram object under the drop point, if any.
                GoObject gob = PickObject(true, true, docPoint, true);
                if (gob != null)
                {
                    //Check and Create Interface
                    var port = gob as DiagramBasePort;
                    if (port != null)
                    {
                        // An interface dropped on a port sets that port's interface. Because gob
                        // is then a port, the test below fails and the default pair is returned.
                        if (entityType is IPortInterface)
                        {
                            CreatePortInterfaceFromInterfaceType(docPoint, port, (IPortInterface)entityType);
                        }
                    }
                }

                // A new element is created only when the drop lands on empty space, a Boundary or
                // the GoGrid; dropping on any other object returns the default pair.
                if (gob == null || gob is Boundary || gob is GoGrid)
                {
                    // The parent is null, so an interface dropped on empty space creates nothing.
                    return AddDiagramElementFromTypeElementInternal(docPoint, entityType, null);
                }
            }

            return default(KeyValuePair<IIdentifiable, object>);
        }

        /// <summary>
        /// Based on selected interface type, the interface of the port is set
        /// </summary>
        /// <param name="docPoint"></param>
        /// <param name="port"></param>
        /// <param name="entityType"></param>
        private void CreatePortInterfaceFromInterfaceType(PointF docPoint, DiagramBasePort port, IPortInterface entityType)
        {
            //Setting of the port interface based on interface type
            if (entityType is ISenderReceiverInterface)
            {
                // The first four interface kinds form one else-if chain, so at most one of their
                // setters runs.
                this.SetNewSenderReceiverInterface((ISenderReceiverInterface)entityType, port);
            }
            else if (entityType is IClientServerInterface)
            {
                this.SetNewClientServerInterface((IClientServerInterface)entityType, port);
            }
            else if (entityType is IModeSwitchInterface)
            {
                this.SetNewModeSwitchSenderReceiverInterface((IModeSwitchInterface)entityType, port);
            }
            else if (entityType is IParameterInterface)
            {
                this.SetNewCalibrationSenderReceiverInterface((IParameterInterface)entityType, port);
            }
            // The trigger and NvData tests are separate ifs, so they run whatever the chain above
            // has done.
            if (entityType is ITriggerInterface)
            {
                this.SetNewTriggerInterface((ITriggerInterface)entityType, port);
            }
            if (entityType is INvDataInterface)
            {
                this.SetNewNvDataInterface((INvDataInterface)entityType, port);
            }
        }

        /// <summary>
        /// Adds a diagram element from an existing type element internal used function.
        /// </summary>
        /// <param name="position">
        /// The position of the new created element
        /// </param>
        /// <param name="entityType">The entity element type.</param>
        /// <param name="parentEntity">
        /// The parent entity containing the new named element. Used only for
        /// the port from interface case.
        /// </param>
        /// <returns>
        /// An entity-diagram pair if creation was successful, otherwise
        /// an empty KeyValuePair
        /// </returns>
        private KeyValuePair<IIdentifiable, object> AddDiagramElementFromTypeElementInternal(PointF position, IIdentifiable entityType, IBaseElement parentEntity)
        {
            using (var updateDiagramHelper = new SuspendUpdateDiagramHelper(Doc, true))
            {
                // Tests run in a fixed order: atomic, parameter, composition, then port interface.
                // After a failed check the message is shown and the next test is tried.
                IAtomicSwComponentType atomicSwComponentType = entityType as IAtomicSwComponentType;
                if (atomicSwComponentType != null)
                {
                    ElementCheckResult result = CheckAddNewAtomicSoftwareComponent(atomicSwComponentType, position);
                    if (result)
                    {
                        return AddNewAtomicSoftwareComponent(atomicSwComponentType, position);
                    }
                    result.Message.Submit().Display();
                }

                IParameterSwComponentType cs = entityType as IParameterSwComponentType;
                if (cs != null)
                {
                    ElementCheckResult result = CheckAddNewCalibrationComponent(cs, position);
                    if (result)
                    {
                        return AddNewCalibrationComponent(cs, position);
                    }
                    result.Message.Submit().Display();
                }

                ICompositionSwComponentType compositionSwComponentType = entityType as ICompositionSwComponentType;
                if (compositionSwComponentType != null)
                {
                    ElementCheckResult result = CheckAddNewComposition(compositionSwComponentType, position);
                    if (result)
                    {
                        return AddNewComposition(compositionSwComponentType, position);
                    }
                    result.Message.Submit().Display();
                }

                // No new diagram element is made for a port interface; it only sets the interface
                // of an existing port, and always returns the default pair.
                IPortInterface portInterface = entityType as IPortInterface;
                if (portInterface != null)
                {
                    if (parentEntity != null)
                    {
                        // The parent is matched by its SdId string among the assembly ports drawn
                        // in the diagram, so a parent without an assembly port on the diagram
                        // leaves everything unchanged.
                        string parentId = parentEntity.SdId.ToString();
                        AssemblyPortInCompositionDiagram parentAssemblyPortInDiagram
                            = Doc.GetDiagramElements<AssemblyPortInCompositionDiagram>(Doc, true, parentId);

                        if (parentAssemblyPortInDiagram != null)
                        {
                            ISenderReceiverInterface senderReceiverInterface = entityType as ISenderReceiverInterface;
                            IClientServerInterface clientServerInterface = entityType as IClientServerInterface;
                            IModeSwitchInterface modeSwitchInterface = entityType as IModeSwitchInterface;
                            IParameterInterface parameterInterface = entityType as IParameterInterface;
                            ITriggerInterface triggerInterface = entityType as ITriggerInterface;
                            INvDataInterface dataInterface = entityType as INvDataInterface;

                            // Here all six interface kinds form one exclusive chain, unlike
                            // CreatePortInterfaceFromInterfaceType, so only the first matching
                            // setter runs.
                            if (senderReceiverInterface != null)
                            {
                                this.SetNewSenderReceiverInterface(senderReceiverInterface, parentAssemblyPortInDiagram);
                            }
                            else if (clientServerInterface != null)
                            {
                                this.SetNewClientServerInterface(clientServerInterface, parentAssemblyPortInDiagram);
                            }
                            else if (modeSwitchInterface != null)
                            {
                                this.SetNewModeSwitchSenderReceiverInterface(modeSwitchInterface, parentAssemblyPortInDiagram);
                            }
                            else if (parameterInterface != null)
                            {
                                this.SetNewCalibrationSenderReceiverInterface(parameterInterface, parentAssemblyPortInDiagram);
                            }
                            else if (triggerInterface != null)
                            {
                                this.SetNewTriggerInterface(triggerInterface, parentAssemblyPortInDiagram);
                            }
                            else if (dataInterface != null)
                            {
                                this.SetNewNvDataInterface(dataInterface, parentAssemblyPortInDiagram);
                            }
                        }
                    }
                    // The default pair is returned even when an interface was set, so callers
                    // cannot tell from the result whether the port changed.
                    return default(KeyValuePair<IIdentifiable, object>);
                }
            }

            // Returned when the entity matched no kind or every matching check failed.
            return default(KeyValuePair<IIdentifiable, object>);
        }
    }
}
