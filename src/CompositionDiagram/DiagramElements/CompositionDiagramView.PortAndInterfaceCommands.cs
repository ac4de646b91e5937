/*
 * Event handlers for the composition diagram's GUI commands act on the current selection: they
 * give ports new interfaces, remove, rename, move or hide ports and connections, edit connection
 * segments and create delegation ports. Nearly every handler wraps its work in a using block
 * around a user transaction, so all changes made while walking the selection fall under one
 * transaction that ends when the block is left. A second group adds atomic software component
 * prototypes to the shown composition and creates a diagram node for each. These return the model
 * element and its node together as a key/value pair. Each add runs its check method first and
 * passes the result to EvaluateResultForException before anything changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;

using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements {
    internal partial class CompositionDiagramView : DiagramManager.DiagramElements.DiagramView {

        #region Public methods

        /// <summary>
        /// Each selected item is cast to DiagramBasePort with "as", so any item that is not a port
        /// reaches SetNewModeSwitchSenderReceiverInterface as null. The foreach itself casts every
        /// element to GoObject.
        /// </summary>
        internal void AddModeSwitchSenderInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        SetNewModeSwitchSenderReceiverInterface(o as DiagramBasePort);
                    }
                }
            }
        }

        /// <summary>
        /// Gives every selected port a new trigger interface inside one Execute transaction; items
        /// that are not ports are passed on as null, as in the handler above.
        /// </summary>
        internal void AddTriggerInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        this.SetNewTriggerInterface(o as DiagramBasePort);
                    }
                }
            }
        }

        /// <summary>
        /// Gives every selected port a new NV data interface. The port cast and the single
        /// transaction around the loop work as in the mode switch handler.
        /// </summary>
        internal void AddNvDataInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        SetNewNvDataInterface(o as DiagramBasePort);
                    }
                }
            }
        }

        /// <summary>
        /// Calls SetNewModeSwitchSenderReceiverInterface, the same method as the mode switch sender
        /// handler, so both commands lead to the same call for each selected item.
        /// </summary>
        internal void AddModeSwitchReceiverInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        SetNewModeSwitchSenderReceiverInterface(o as DiagramBasePort);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each selected port a new calibration sender/receiver interface inside one Execute
        /// transaction; items that are not ports are passed as null.
        /// </summary>
        internal void AddCalibrationSenderInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        SetNewCalibrationSenderReceiverInterface(o as DiagramBasePort);
                    }
                }
            }
        }

        /// <summary>
        /// Calls SetNewCalibrationSenderReceiverInterface, the same method as the calibration
        /// sender handler above.
        /// </summary>
        internal void AddCalibrationReceiverInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        SetNewCalibrationSenderReceiverInterface(o as DiagramBasePort);
                    }
                }
            }
        }

        
        /// <summary>
        /// Removes the whole selection through RemoveSelection inside one Execute transaction, so
        /// every removal falls under that transaction.
        /// </summary>
        internal void EditRemoveGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                RemoveSelection();
            }
        }

        /// <summary>
        /// Opens an Edit transaction and then hands over to the rename handler, which opens a
        /// second Edit transaction of its own, so the rename runs with two nested transactions
        /// open.
        /// </summary>
        internal void EditEditGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Edit)) {
                EditRenameGuiCommand_PrimaryEventHandler(sender, e);
            }
        }

        /// <summary>
        /// Starts in-place text editing on the primary selection only. The type checks run in order
        /// and the first one that matches decides which text part is edited. A primary item that
        /// matches none of the types is left alone.
        /// </summary>
        internal void EditRenameGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Edit)) {
                if (Selection != null && Selection.Primary != null) {
                    
                    // Nodes and ports edit their Label. The null check skips elements that have no
                    // label, so DoBeginEdit is never called on null.
                    if (Selection.Primary is DiagramBasics.DiagramElements.DiagramBaseNode) {
                        if (((DiagramBasics.DiagramElements.DiagramBaseNode)Selection.Primary).Label != null) {
                            ((DiagramBasics.DiagramElements.DiagramBaseNode)Selection.Primary).Label.DoBeginEdit(this);
                        }
                    } else if (Selection.Primary is DiagramBasics.DiagramElements.DiagramBasePort) {
                        if (((DiagramBasics.DiagramElements.DiagramBasePort)Selection.Primary).Label != null) {
                            ((DiagramBasics.DiagramElements.DiagramBasePort)Selection.Primary).Label.DoBeginEdit(this);
                        }
                    } else if (Selection.Primary is DiagramBasics.Diagram.NoticeTextNode) {
                        // Notice and free text nodes edit their TextNodeText part and not a Label.
                        if (((DiagramBasics.Diagram.NoticeTextNode)Selection.Primary).TextNodeText != null) {
                            ((DiagramBasics.Diagram.NoticeTextNode)Selection.Primary).TextNodeText.DoBeginEdit(this);
                        }
                    } else if (Selection.Primary is DiagramBasics.Diagram.FreeTextNode) {
                        if (((DiagramBasics.Diagram.FreeTextNode)Selection.Primary).TextNodeText != null) {
                            ((DiagramBasics.Diagram.FreeTextNode)Selection.Primary).TextNodeText.DoBeginEdit(this);
                        }
                    } else if (Selection.Primary is DiagramBasics.Diagram.Boundary) {
                        // A boundary edits its Caption, again only when the caption exists.
                        if (((DiagramBasics.Diagram.Boundary)Selection.Primary).Caption != null) {
                            ((DiagramBasics.Diagram.Boundary)Selection.Primary).Caption.DoBeginEdit(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the whole selection. Each assembly port moves itself through Move(this). For a
        /// delegation port, a DiagramPortMovingTool is set as the view's active Tool instead, and
        /// any other item is skipped.
        /// </summary>
        internal void MovePortGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (object o in Selection) {
                        AssemblyPortInCompositionDiagram assemblyPortInDiagram = o as AssemblyPortInCompositionDiagram;
                        if (assemblyPortInDiagram != null) {
                            assemblyPortInDiagram.Move(this);
                        } else {
                            DelegationPortInCompositionDiagram delegationPortInDiagram = o as DelegationPortInCompositionDiagram;
                            if (delegationPortInDiagram != null) {
                                // Tool is a single property, so when several delegation ports are
                                // selected each new tool replaces the one before, and only the
                                // last port's tool stays active.
                                this.Tool = new DiagramBasics.DiagramTools.DiagramPortMovingTool(this, delegationPortInDiagram);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides only assembly ports by setting Visible to false. Every other selected item,
        /// delegation ports included, is left as it is.
        /// </summary>
        internal void HideAssemblyPortGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (object o in Selection) {
                        AssemblyPortInCompositionDiagram assemblyPortInDiagram = o as AssemblyPortInCompositionDiagram;
                        if (assemblyPortInDiagram != null) {
                            assemblyPortInDiagram.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls Hide on each selected composition connection and skips any other kind of item.
        /// </summary>
        internal void HideConnectionGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (!Selection.IsEmpty) {
                    foreach (GoObject o in Selection) {
                        ConnectionInCompositionDiagram connectionInDiagram = o as ConnectionInCompositionDiagram;
                        if (connectionInDiagram != null) {
                            connectionInDiagram.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the selection is not empty, every selected item is a composition
        /// connection, and each connection's own CheckRemoveSegment(this) agrees. It returns false
        /// at the first item that fails. For example, two connections that both pass give true, but
        /// one connection plus a port gives false as soon as the port is reached.
        /// </summary>
        internal bool CheckRemoveSegment() {
            if (Selection.IsEmpty) {
                return false;
            }
            foreach (GoObject o in Selection) {
                ConnectionInCompositionDiagram connectionInDiagram = o as ConnectionInCompositionDiagram;
                if (connectionInDiagram != null) {
                    if (!connectionInDiagram.CheckRemoveSegment(this)) {
                        return false;
                    }
                } else {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Acts only on Selection.First, so any further selected connections are ignored here even
        /// though CheckRemoveSegment tests all of them. Nothing happens if the first item is not a
        /// connection.
        /// </summary>
        internal void RemoveInternalConnectionSegmentGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (Selection != null && !Selection.IsEmpty) {
                    ConnectionInCompositionDiagram o = Selection.First as ConnectionInCompositionDiagram;
                    if (o != null) {
                        o.RemoveSegment(this);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a point into the first selected item, and only when that item is a composition
        /// connection; the rest of the selection is ignored.
        /// </summary>
        internal void InsertInternalConnectionPointGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (Selection != null && !Selection.IsEmpty) {
                    ConnectionInCompositionDiagram o = Selection.First as ConnectionInCompositionDiagram;
                    if (o != null) {
                        o.InsertPoint(this);
                    }
                }
            }
        }

        /// <summary>
        /// Uses only the primary selection. That item must be an assembly port that has a port
        /// prototype in PortInDiagram.
        /// </summary>
        internal void CreateDelegationPortGuiCommand_PrimaryEventHandler(object sender, EventArgs e) {
            using (UserTransactionManager.CreateTransaction(Core.Enumerations.UserTransactionType.Execute)) {
                if (Selection != null  &&!Selection.IsEmpty) {
                    AssemblyPortInCompositionDiagram connectedAssemblyPortInDiagram = Selection.Primary as AssemblyPortInCompositionDiagram;
                    if (connectedAssemblyPortInDiagram != null && connectedAssemblyPortInDiagram.PortInDiagram != null) {
                        // Computes the new delegation port's position and finds the part that owns
                        // the assembly port. These values go to the check and then, unchanged, to
                        // the add.
                        PointF newDelegationPortPosition = this.GetDelegationPortPosition(connectedAssemblyPortInDiagram);
                        Entities.AUTOSAR403.SWComponentTemplate.Components.IPortPrototype portPrototype = connectedAssemblyPortInDiagram.PortInDiagram;
                        Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype softwareComponentPart = this.GetSoftwareComponentPart(connectedAssemblyPortInDiagram);
                        // The add runs only when the check agrees. When it does not, the command
                        // ends without changing anything and without any message from this method.
                        if (CheckAddNewConnectedDelegationPort(softwareComponentPart, portPrototype, newDelegationPortPosition)) {
                            this.AddNewConnectedDelegationPort(softwareComponentPart, portPrototype, newDelegationPortPosition, connectedAssemblyPortInDiagram);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Creates the component at GraphicalConstants.DefaultSoftwareComponentPosition, then
        /// applies the given name through SetElementName. It returns the same pair it got from the
        /// position-based overload. When no composition is shown, that pair is the default one,
        /// with a null Key and a null Value.
        /// </summary>
        internal KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object> AddNewAtomicSoftwareComponent(string name, Components.DiagramManager.Enums.AtomicSwComponentTypes componentType) {
            KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object> newElementInfo = AddNewAtomicSoftwareComponent(Entities.Enums.GraphicalConstants.DefaultSoftwareComponentPosition, componentType);
            SetElementName(name, newElementInfo);
            return newElementInfo;
        }

        /// <summary>
        /// Runs CheckAddNewAtomicSoftwareComponent and hands the result to
        /// EvaluateResultForException before the composition is touched. It then creates a
        /// prototype of the requested kind and a diagram node for it at the given position.
        /// </summary>
        private KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object> AddNewAtomicSoftwareComponent(PointF position, Components.DiagramManager.Enums.AtomicSwComponentTypes componentType) {
            Entities.EntityFoundation.Core.ElementCheckResult checkResult = this.CheckAddNewAtomicSoftwareComponent(position);
            EvaluateResultForException(checkResult);

            if (CompositionSwComponentType != null) {
                Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype newSoftwareComponent = null;

                // Picks the AddNew... method for the requested component kind. The default branch
                // creates a service component, so ServiceSwComponentType and any value not listed
                // above both end up there.
                switch (componentType) {
                    case Components.DiagramManager.Enums.AtomicSwComponentTypes.ApplicationSwComponentType:
                        newSoftwareComponent = CompositionSwComponentType.AddNewApplicationSwComponentType();
                        break;
                    case Components.DiagramManager.Enums.AtomicSwComponentTypes.ComplexDeviceDriverSwComponentType:
                        newSoftwareComponent = CompositionSwComponentType.AddNewComplexDeviceDriverSwComponentType();
                        break;
                    case Components.DiagramManager.Enums.AtomicSwComponentTypes.EcuAbstractionSwComponentType:
                        newSoftwareComponent = CompositionSwComponentType.AddNewEcuAbstractionSwComponentType();
                        break;
                    case Components.DiagramManager.Enums.AtomicSwComponentTypes.NvBlockSwComponentType:
                        newSoftwareComponent = CompositionSwComponentType.AddNewNvBlockSwComponentType();
                        break;
                    case Components.DiagramManager.Enums.AtomicSwComponentTypes.SensorActuatorSwComponentType:
                        newSoftwareComponent = CompositionSwComponentType.AddNewSensorActuatorSwComponentType();
                        break;
                    case Components.DiagramManager.Enums.AtomicSwComponentTypes.ServiceProxySwComponentType:
                        newSoftwareComponent = CompositionSwComponentType.AddNewServiceProxySwComponentType();
                        break;
                    default:
                        newSoftwareComponent = CompositionSwComponentType.AddNewServiceSwComponentType();
                        break;
                }

                // Builds the diagram node for the new prototype in this view's document (Doc),
                // placed at the given position.
                AtomicSoftwareComponentInCompositionDiagram softwareComponentInDiagram = AtomicSoftwareComponentInCompositionDiagram.CreateNew(newSoftwareComponent, this.Doc, position);

                // The Key is the model prototype and the Value is its diagram node. Callers such
                // as the named overload above rely on this pair.
                return new KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object>(newSoftwareComponent, softwareComponentInDiagram);
            } else {
                // The check and its evaluation have already run at this point. Without a
                // composition, only an empty pair is returned and no node is created.
                return new KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object>();
            }
        }

       


        /// <summary>
        /// Combines the view's own CheckAddElement result for the position with the composition's
        /// Components.CheckAddNew result, using the &amp;= operator of ElementCheckResult. When no
        /// composition is shown, only the position check counts.
        /// </summary>
        internal Entities.EntityFoundation.Core.ElementCheckResult CheckAddNewAtomicSoftwareComponent(PointF position) {
            Entities.EntityFoundation.Core.ElementCheckResult result = this.CheckAddElement(position);
            if (CompositionSwComponentType != null) {
                result &= CompositionSwComponentType.Components.CheckAddNew();
            }

            return result;
        }


        #endregion // Public methods

        #region Private methods

        /// <summary>
        /// Adds an existing atomic component type to the composition rather than a new one. It
        /// first runs the two-argument check overload and evaluates its result, then creates a node
        /// for the new prototype at the given position.
        /// </summary>
        private KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object> AddNewAtomicSoftwareComponent(Entities.AUTOSAR403.SWComponentTemplate.Components.IAtomicSwComponentType softwareComponentType, PointF position) {
            Entities.EntityFoundation.Core.ElementCheckResult checkResult = this.CheckAddNewAtomicSoftwareComponent(softwareComponentType, position);
            EvaluateResultForException(checkResult);

            if (CompositionSwComponentType != null) {
                Entities.AUTOSAR403.SWComponentTemplate.Composition.ISwComponentPrototype newSoftwareComponent = null;

                // The interface tests run in this order and the first one that matches chooses
                // which Add... method receives the type.
                if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.IApplicationSwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddApplicationSwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.IApplicationSwComponentType);
                } else if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.IComplexDeviceDriverSwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddComplexDeviceDriverSwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.IComplexDeviceDriverSwComponentType);
                } else if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.IEcuAbstractionSwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddEcuAbstractionSwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.IEcuAbstractionSwComponentType);
                } else if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.ISensorActuatorSwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddSensorActuatorSwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.ISensorActuatorSwComponentType);
                } else if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.IServiceSwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddServiceSwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.IServiceSwComponentType);
                } else if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.IServiceProxySwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddServiceProxySwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.IServiceProxySwComponentType);
                } else if (softwareComponentType is Entities.AUTOSAR403.SWComponentTemplate.Components.INvBlockSwComponentType) {
                    newSoftwareComponent = CompositionSwComponentType.AddNvBlockSwComponentType(softwareComponentType as Entities.AUTOSAR403.SWComponentTemplate.Components.INvBlockSwComponentType);
                }

                // The node is created for whatever prototype the chain above produced, in this
                // view's document at the given position.
                AtomicSoftwareComponentInCompositionDiagram softwareComponentInDiagram = AtomicSoftwareComponentInCompositionDiagram.CreateNew(newSoftwareComponent, this.Doc, position);

                return new KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object>(newSoftwareComponent, softwareComponentInDiagram);
            } else {
                // As in the other overload, a missing composition yields a default pair whose Key
                // and Value are both null.
                return new KeyValuePair<Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses.IIdentifiable, object>();

            }
        }
        #endregion

    }
}
