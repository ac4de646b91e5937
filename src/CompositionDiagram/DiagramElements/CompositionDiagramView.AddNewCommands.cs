/*
 * Implements the composition diagram's menu and toolbar commands: turning a selected atomic
 * component prototype into a composition, showing port connections or ports, adding atomic
 * components of each kind, compositions, calibration components and ports, and setting interfaces
 * on selected ports. Every handler first opens a write user transaction and disposes it in a
 * finally block, so all model and diagram changes happen inside that transaction's scope, even on
 * early return or exception. Handlers decide what to do from the view's current Selection and from
 * LastInput.DocPoint, the document point of the last input. The Add helpers return a KeyValuePair
 * of model element and diagram object, and the default pair (null key and value) is the shared
 * signal that nothing was created. AddConvertedElement is a separate placement helper that lays
 * out converted elements from saved positions or stacks them downward.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{

    internal partial class CompositionDiagramView : DiagramView
    {
        /// <summary>
        /// Places one element in the given view: if the positions map holds an object under the
        /// element's short name, the element is drawn at that object's Position; otherwise it goes
        /// at the running position. Only the second case advances the position, which is passed by
        /// ref so the caller's cursor moves with it. Consecutive elements without saved positions
        /// are stacked in a column, while matched elements keep their earlier location and leave
        /// the cursor untouched.
        /// </summary>
        private void AddConvertedElement(CompositionDiagramView view, IIdentifiable element, Dictionary<string, GoObject> positions, ref PointF position)
        {
            KeyValuePair<IIdentifiable, object> newDiagramElement;
            // The null test comes first so ShortName is never read on a null element; a null
            // element falls through to the else branch with the running position.
            if (element != null && positions.ContainsKey(element.ShortName.Value))
            {
                // The map's key is the short name string, so two elements with the same short name
                // resolve to the same saved position.
                newDiagramElement = view.AddDiagramElement(element, positions[element.ShortName.Value].Position);
            }
            else
            {
                newDiagramElement = view.AddDiagramElement(element, position);
                // A default KeyValuePair means AddDiagramElement created nothing, so the cursor is
                // not advanced for a failed add.
                if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                {
                    GoObject newDiagramElemetWithEntity = newDiagramElement.Value as GoObject;
                    if (newDiagramElemetWithEntity != null)
                    {
                        // Moves the cursor down by the new object's height plus a 20 unit gap.
                        // Example: at (10, 10), adding an object 50 high gives a next position of
                        // (10, 80), so the next element starts 20 units below this one.
                        position = new PointF(position.X, position.Y + newDiagramElemetWithEntity.Height + 20);
                    }
                }
            }


            // Runs for both branches, so elements placed at saved positions also get the minimum
            // width.
            if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
            {
                DiagramBaseNode newDiagramElementNode = newDiagramElement.Value as DiagramBaseNode;
                if (newDiagramElementNode != null)
                {
                    // Only DiagramBaseNode objects get this adjustment; other diagram objects are
                    // left as AddDiagramElement made them.
                    newDiagramElementNode.SetMinimumComponentWidth();
                }
            }
        }

        # region Primary EventHandler

        /// <summary>
        /// Handles the Primary event of the ConvertAtomicComponentToCompositionGuiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void ConvertAtomicComponentToCompositionGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            // The transaction is opened before any checks, so even a command that ends up doing
            // nothing still creates and disposes one.
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Conversion needs the conversion check to pass, exactly one selected object, and
                // a composition type that owns the prototype. The null and empty tests come before
                // Count, so an empty selection never reaches the single-object branch.
                if (this.CheckConvertAtomicComponentToComposition() && this.Selection != null && !this.Selection.IsEmpty && this.Selection.Count == 1 && this.CompositionSwComponentType != null)
                {
                    GoObject selectedObject = this.Selection.Primary;
                    if (selectedObject is IDiagramElementWithEntity)
                    {
                        // Only diagram objects carrying a model entity can be converted; anything
                        // else selected leaves the command without effect.
                        IBaseElement entity = ((IDiagramElementWithEntity)selectedObject).Entity;
                        ISwComponentPrototype atomicSwComponentPortPrototype = entity as ISwComponentPrototype;
                        if (atomicSwComponentPortPrototype != null)
                        {
                            // The model change is made by the owning composition type; the result
                            // is the prototype that the new diagram node will represent.
                            ISwComponentPrototype compositionSwComponentPortPrototype = this.CompositionSwComponentType.ConvertAtomicSoftwareComponentPartToComposition(atomicSwComponentPortPrototype);
                            // The new composition node is placed at the Position of the node being
                            // replaced.
                            KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewComposition(compositionSwComponentPortPrototype, selectedObject.Position);
                            if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                            {
                                CompositionInCompositionDiagram newDiagramElemetWithEntity = newDiagramElement.Value as CompositionInCompositionDiagram;
                                if (newDiagramElemetWithEntity != null)
                                {
                                    // Copying the size makes the composition node fill the same
                                    // box as the atomic node it replaces. If the new object is not
                                    // a CompositionInCompositionDiagram, it keeps the size
                                    // AddNewComposition gave it.
                                    newDiagramElemetWithEntity.Size = selectedObject.Size;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Disposing in finally ends the transaction whatever path the try block took.
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the ShowPortConnections control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void ShowPortConnections_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Three cases: empty selection shows all connections in the view, a single port
                // shows that port's connections, and any other selection does nothing.
                if (this.Selection != null)
                {
                    if (this.Selection.IsEmpty)
                    {
                        // The view itself is passed as the owner of the connections to show.
                        this.ShowPortConnections(this);
                        // Clears the selection after the view-wide connections are shown.
                        this.SelectElement(null);
                    }
                    else if (this.Selection.Count == 1)
                    {
                        // Assembly ports are tried first; only if the single selected object is
                        // not one is it tested as a delegation port.
                        AssemblyPortInCompositionDiagram assemblyPortInCompositionDiagram = this.Selection.First as AssemblyPortInCompositionDiagram;
                        if (assemblyPortInCompositionDiagram != null)
                        {
                            assemblyPortInCompositionDiagram.ShowConnections(this);
                            // Reselects the port after its connections are shown, so it stays the
                            // selected object.
                            this.SelectElement(assemblyPortInCompositionDiagram);
                        }
                        else
                        {
                            DelegationPortInCompositionDiagram delegationPortInCompositionDiagram = this.Selection.First as DelegationPortInCompositionDiagram;
                            if (delegationPortInCompositionDiagram != null)
                            {
                                // Same as the assembly port case, but for a delegation port.
                                delegationPortInCompositionDiagram.ShowConnections(this);
                                this.SelectElement(delegationPortInCompositionDiagram);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewApplicationSwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewApplicationSwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // A new component may only be placed on empty canvas or on the diagram's Boundary;
                // any other selection, or more than one object, makes the command do nothing.
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    // Without a last input there is no point to place the component at, so nothing
                    // is created.
                    if (this.LastInput != null)
                    {
                        // The AtomicSwComponentTypes value chooses which kind of atomic component
                        // is created at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.ApplicationSwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            // The minimum width is applied only when an element was actually
                            // created, so a default result is never passed on.
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewComplexDeviceDriverSwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewComplexDeviceDriverSwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Same rule as the other add handlers: empty selection or a single Boundary.
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Creates a complex device driver component at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.ComplexDeviceDriverSwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewEcuAbstractionSwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewEcuAbstractionSwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Same placement rule as the other add handlers.
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Creates an ECU abstraction component at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.EcuAbstractionSwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewSensorActuatorSwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewSensorActuatorSwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Same placement rule as the other add handlers.
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Creates a sensor/actuator component at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.SensorActuatorSwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewServiceSwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewServiceSwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Creates a service component at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.ServiceSwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewServiceProxySwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewServiceProxySwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Creates a service proxy component at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.ServiceProxySwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewNvBlockSwComponentType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewNvBlockSwComponentType_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Creates an NvBlock component at the last input point.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewAtomicSoftwareComponent(this.LastInput.DocPoint, AtomicSwComponentTypes.NvBlockSwComponentType);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewComposition control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewComposition_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Uses the AddNewComposition overload that takes only a point, unlike the
                        // conversion handler, which also passes an existing prototype.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewComposition(this.LastInput.DocPoint);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewCalibrationComponent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewCalibrationComponent_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (this.Selection.IsEmpty || (this.Selection.Count == 1 && this.Selection.First is Boundary))
                {
                    if (this.LastInput != null)
                    {
                        // Calibration components have their own creation helper, not
                        // AddNewAtomicSoftwareComponent.
                        KeyValuePair<IIdentifiable, object> newDiagramElement = this.AddNewCalibrationComponent(this.LastInput.DocPoint);
                        if (!newDiagramElement.Equals(new KeyValuePair<IIdentifiable, object>()))
                        {
                            this.SetMinimumComponentWidth(newDiagramElement);
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewProvidedPort control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewProvidedPort_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Ports are added for at most one selected object; a multi-selection returns at
                // once, and the finally block still disposes the transaction.
                if (this.Selection.Count > 1)
                {
                    return;
                }
                if (!this.Selection.IsEmpty)
                {
                    // When a node is selected the new port is an assembly port on that node,
                    // placed at the last input point.
                    DiagramBaseNode selectedNode = this.Selection.First as DiagramBaseNode;
                    if (selectedNode != null)
                    {
                        this.AddNewAssemblyPort(selectedNode, this.LastInput.DocPoint, PortDirection.Provided);
                        // Returning here keeps the delegation port branch below from also running
                        // for the same command.
                        return;
                    }
                }
                // On empty canvas, the grid or the Boundary the port becomes a delegation port of
                // the composition instead. A single selected object that is neither a node nor one
                // of these, such as a port, leads to no port at all.
                if (this.Selection.IsEmpty || this.Selection.First is GoGrid || this.Selection.First is Boundary)
                {
                    if (this.LastInput != null)
                    {
                        //set delegation port
                        this.AddNewDelegationPort(this.LastInput.DocPoint, PortDirection.Provided);
                        return;
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddMultiplePorts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddMultiplePorts_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (this.Selection.Count > 1)
                {
                    return;
                }

                // The dialog's port options are enabled from the selection before it is shown: a
                // node enables provided ports and, unless it is a calibration component, required
                // ports; the canvas, grid or Boundary enables both.
                MultiplePortCreationDialog multiplePortCreationDialog = new MultiplePortCreationDialog();
                if (!this.Selection.IsEmpty && this.Selection.First is DiagramBaseNode)
                {
                    DiagramBaseNode selectedNode = this.Selection.First as DiagramBaseNode;
                    if (selectedNode != null)
                    {
                        multiplePortCreationDialog.EnableProvidedPortOption = true;
                        // Calibration components get only the provided port option, so the dialog
                        // cannot request required ports for them.
                        multiplePortCreationDialog.EnableRequiredPortOption = !(selectedNode is CalibrationComponentInCompositionDiagram);
                    }
                }
                else if (this.Selection.IsEmpty || this.Selection.First is GoGrid || this.Selection.First is Boundary)
                {
                    if (this.LastInput != null)
                    {
                        multiplePortCreationDialog.EnableProvidedPortOption = true;
                        multiplePortCreationDialog.EnableRequiredPortOption = true;
                    }
                }

                // Nothing is created unless the dialog returns OK; the counts it reports drive the
                // two loops below.
                if (multiplePortCreationDialog.ShowDialog() == DialogResult.OK)
                {
                    // Running cursor for delegation ports; it starts at the last input point and
                    // is shared by both loops.
                    PointF selectedNodePosition = this.LastInput.DocPoint;
                    for (int index = 0; index < multiplePortCreationDialog.NumberOfProvidedPorts; index++)
                    {
                        // The selection is checked again in each iteration, repeating the test
                        // made before the dialog was shown.
                        if (!this.Selection.IsEmpty && this.Selection.First is DiagramBaseNode)
                        {
                            DiagramBaseNode selectedNode = this.Selection.First as DiagramBaseNode;
                            if (selectedNode != null)
                            {
                                // A free single-port position is requested on each iteration,
                                // after the previous port was added, rather than reusing one
                                // point.
                                this.AddNewAssemblyPort(selectedNode, selectedNode.GetFreePortPosition(PortClassEnumInDiagram.SinglePort), PortDirection.Provided);
                            }
                        }
                        else if (this.Selection.IsEmpty || this.Selection.First is GoGrid || this.Selection.First is Boundary)
                        {
                            if (this.LastInput != null)
                            {
                                this.AddNewDelegationPort(selectedNodePosition, PortDirection.Provided);
                                // Delegation ports are stacked 15 units apart. Example: three
                                // provided ports from (100, 50) land at Y 50, 65 and 80, and the
                                // cursor ends at 95.
                                selectedNodePosition.Y = selectedNodePosition.Y + 15;
                            }
                        }
                    }
                    // The required port loop continues from where the provided loop left the
                    // cursor, so in the example above the first required delegation port lands at
                    // Y 95.
                    for (int index = 0; index < multiplePortCreationDialog.NumberOfRequiredPorts; index++)
                    {
                        if (!this.Selection.IsEmpty && this.Selection.First is DiagramBaseNode)
                        {
                            DiagramBaseNode selectedNode = this.Selection.First as DiagramBaseNode;
                            if (selectedNode != null)
                            {
                                this.AddNewAssemblyPort(selectedNode, selectedNode.GetFreePortPosition(PortClassEnumInDiagram.SinglePort), PortDirection.Required);
                            }
                        }
                        else if (this.Selection.IsEmpty || this.Selection.First is GoGrid || this.Selection.First is Boundary)
                        {
                            if (this.LastInput != null)
                            {
                                this.AddNewDelegationPort(selectedNodePosition, PortDirection.Required);
                                // Same 15 unit step as the provided loop, keeping one continuous
                                // column of delegation ports.
                                selectedNodePosition.Y = selectedNodePosition.Y + 15;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddNewRequiredPort control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddNewRequiredPort_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Mirrors the provided port handler with PortDirection.Required: multi-selection
                // returns at once.
                if (this.Selection.Count > 1)
                {
                    return;
                }
                if (!this.Selection.IsEmpty)
                {
                    DiagramBaseNode selectedNode = this.Selection.First as DiagramBaseNode;
                    if (selectedNode != null)
                    {
                        // A selected node gets a required assembly port at the last input point.
                        this.AddNewAssemblyPort(selectedNode, this.LastInput.DocPoint, PortDirection.Required);
                        return;
                    }
                }

                // Otherwise empty canvas, grid or Boundary gets a required delegation port; other
                // single selections produce nothing.
                if (this.Selection.IsEmpty || this.Selection.First is GoGrid || this.Selection.First is Boundary)
                {
                    if (this.LastInput != null)
                    {
                        //set delegation port
                        this.AddNewDelegationPort(this.LastInput.DocPoint, PortDirection.Required);
                        return;
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the ShowPorts control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void ShowPorts_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Acts only when exactly one object is selected and that object is a diagram node.
                if (this.Selection != null && !this.Selection.IsEmpty && this.Selection.Count == 1)
                {
                    DiagramBaseNode selectedNode = this.Selection.First as DiagramBaseNode;
                    if (selectedNode != null)
                    {
                        // The node shows its assembly ports in this view, and it is then selected
                        // again.
                        selectedNode.ShowAssemblyPorts(this);
                        this.SelectElement(selectedNode);
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddReceiverInterfaceGuiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddReceiverInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Each selected object is cast to DiagramBasePort; objects that are not ports are
                // passed on as null, so how they are treated is up to
                // SetNewSenderReceiverInterface.
                if (!this.Selection.IsEmpty)
                {
                    foreach (GoObject selectedObject in this.Selection)
                    {
                        // Receiver and sender commands call the same method and pass no direction,
                        // so both commands act the same way on a given port.
                        this.SetNewSenderReceiverInterface(selectedObject as DiagramBasePort);
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddSenderInterfaceGuiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddSenderInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (!this.Selection.IsEmpty)
                {
                    foreach (GoObject selectedObject in this.Selection)
                    {
                        // Same call as the receiver command above.
                        this.SetNewSenderReceiverInterface(selectedObject as DiagramBasePort);
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the Primary event of the AddClientInterfaceGuiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddClientInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                // Client and server commands share SetNewClientServerInterface the same way the
                // sender and receiver commands share theirs.
                if (!this.Selection.IsEmpty)
                {
                    foreach (GoObject selectedObject in this.Selection)
                    {
                        // Non-port objects reach this method as null, just as in the
                        // sender/receiver handlers.
                        this.SetNewClientServerInterface(selectedObject as DiagramBasePort);
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    userTransaction.Dispose();
                }
            }
        }


        /// <summary>
        /// Handles the Primary event of the AddServerInterfaceGuiCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        internal void AddServerInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            UserTransaction userTransaction = UserTransactionManager.CreateTransaction(UserTransactionType.Write);
            try
            {
                if (!this.Selection.IsEmpty)
                {
                    foreach (GoObject selectedObject in this.Selection)
                    {
                        // Same call as the client command above.
                        this.SetNewClientServerInterface(selectedObject as DiagramBasePort);
                    }
                }
            }
            finally
            {
                if (userTransaction != null)
                {
                    // Like every handler here, the transaction is disposed whether or not the
                    // selection held any ports.
                    userTransaction.Dispose();
                }
            }
        }

        # endregion
    }


}
