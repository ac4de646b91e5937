/*
 * Part of the composition diagram model that turns a link drawn between two diagram elements into
 * a domain-model connector plus its connector view model. It also records node insertions as
 * project changes, defines the diagram's editable graphical properties and hands diagram elements
 * to validation. InsertLink first checks the link with CheckValidLink and puts the port-bearing
 * end first. It then tries, in order: component to component (assembly), delegation port to
 * delegation port (pass-through), component and delegation port (delegation), and finally links to
 * free-text notices or temporary port interfaces. CanValidate and the parameterless Validate look
 * at the same kinds of nodes and links.
 */
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.ViewModels;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainModel.Diagram;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Collections.Specialized;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using PortInterface = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram
{
    /// <summary>
    /// A model for a composition diagram
    /// </summary>
    /// <seealso cref="AbstractDiagramModel" />
    /// <seealso cref="ISwComponentPrototypeAddable" />
    /// <seealso cref="ICleanup" />
    /// <seealso cref="IPortPrototypeAddable" />
    /// <seealso cref="IDiagramNoteAddable" />
    /// <seealso cref="IDiagramTextAddable" />
    /// <seealso cref="IHelpdeskEntryPoint" />
    /// <seealso cref="IPropertyDialogEntryPoint" />
    /// <seealso cref="torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors.IGraphicalPropertyEditable" />
    /// <seealso cref="IFreeTextNoticeAddable" />
    /// <seealso cref="IBoundaryAddable" />
    /// <seealso cref="IPastable" />
    internal partial class CompositionDiagramModel : AbstractDiagramModel, ISwComponentPrototypeAddable, ICleanup, IPortPrototypeAddable, IDiagramNoteAddable,
        IDiagramTextAddable, IHelpdeskEntryPoint, IPropertyDialogEntryPoint, torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors.IGraphicalPropertyEditable,
        IFreeTextNoticeAddable, IBoundaryAddable, IPastable
    {
        #region Internal Methods

        /// <summary>
        /// Inserts a new Link
        /// </summary>
        /// <param name="fromdata">From data.</param>
        /// <param name="fromparam">From param.</param>
        /// <param name="todata">To data.</param>
        /// <param name="toparam">To param.</param>
        /// <returns>
        /// the new created link object
        /// </returns>
        protected override DiagramElementConnectorViewModel InsertLink(DiagramBaseNodeViewModel fromdata, string fromparam, DiagramBaseNodeViewModel todata, string toparam)
        {
            #region Optimization
            // Check if this is a link from textnote to component
            // This is not allowed
            if (CheckValidLink(fromdata, fromparam, todata, toparam) == false)
            {
                // A rejected link ends here before any transaction is opened, so nothing is
                // created or recorded for undo.
                return null;
            }
            #endregion Optimization

            #region Initializing
            // If there was a connection between the Port and the free area of the component, check if they are a port and a component prototype
            // If they are the Port and component prototype ViewModel, we can try to create a new ConnectorViewModel
            // If we have links of DelegationPorts get the corresponding viewmodels as well
            if (fromparam == null)
            {
                // Swaps the ends when the start has no port parameter, so that a named port, if
                // there is one, is always on the from side. Example: a drag from the free area of
                // component A (fromparam null) to port "P1" on component B gives fromdata B,
                // fromparam "P1", todata A and toparam null. If both parameters are null, the ends
                // are still swapped and fromparam stays null.
                var swaux = fromdata;
                fromdata = todata;
                todata = swaux;
                fromparam = toparam;
                toparam = null;
            }
            // Each end is cast to both view model kinds. At most one cast per end succeeds, so the
            // pairs of non-null results below choose the kind of connector.
            SwComponentPrototypeViewModel fromcomp = fromdata as SwComponentPrototypeViewModel;
            SwComponentPrototypeViewModel tocomp = todata as SwComponentPrototypeViewModel;
            DelegationPortPrototypeViewModel fromport = fromdata as DelegationPortPrototypeViewModel;
            DelegationPortPrototypeViewModel toport = todata as DelegationPortPrototypeViewModel;
            #endregion Initializing

            #region SwComponentPrototypeViewModel To SwComponentPrototypeViewModel

            // Create a connection from SwComponentPrototypeViewModel to SwComponentPrototypeViewModel
            if (fromcomp != null && tocomp != null)
            {
                // Two nested scopes: a data transaction named for the diagram and a graphical
                // undo/redo transaction on the composition diagram. The early returns inside leave
                // both through their using blocks.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorTransaction, GetDiagram()), UserTransactionType.Data, false, false))
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, "InsertLink"))
                {
                    // A null parameter or an unknown port name yields a null port model, and that
                    // null decides which of the three branches below runs. A case where only the
                    // target port is found matches none of them and ends at the final null return.
                    AssemblyPortPrototypeViewModel fromportmodel = fromcomp.FindPortPrototypeViewModel(fromparam);
                    AssemblyPortPrototypeViewModel toportmodel = tocomp.FindPortPrototypeViewModel(toparam);

                    //If the origen is a AssemblyPortPrototypeViewModel and the destination is a SwComponentPrototypeViewModel
                    //automatically create an explicit port prototype at the destination component with the same signature
                    if (fromportmodel != null && toportmodel == null)
                    {

                        // The new port is added to the component type behind the target prototype,
                        // so a prototype without a type cannot take one.
                        if (tocomp.GetSwComponentTypeFromPrototype() == null)
                        {
                            return null;
                        }

                        // An existing port is only connected, but this branch adds a port to the
                        // target's type, so the target prototype must be editable.
                        if (!MayEdit(tocomp.SwComponentPrototype))
                        {
                            return null;
                        }

                        //Auto generating an PPORT or RPORT
                        IPortPrototype fromDatamodel = fromportmodel.PortPrototype;

                        // Stays null when the origin port is none of the three port kinds. In that
                        // case nothing below is created and the method falls through to its final
                        // null return.
                        IPortPrototype newport = null;

                        // The new port has the opposite role to the origin: a P port gets an R
                        // port and an R port gets a P port. For a PR origin, a client-server,
                        // trigger or mode-switch interface gives an R port and any other interface
                        // gives a PR port.
                        if (fromDatamodel is IPPortPrototype)
                        {
                            // The type is fetched again for each port addition rather than kept
                            // from the null check above.
                            newport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewRPortPrototype(false);
                        }
                        else if (fromDatamodel is IRPortPrototype)
                        {
                            newport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewPPortPrototype(false);
                        }
                        //In case of PRPortPrototype, create the respective port depending on the interface
                        else if (fromDatamodel is IPRPortPrototype)
                        {
                            //If the interface Provides is client server, create an RPort
                            if (fromportmodel.PortPrototype.GetInterface() is PortInterface.IClientServerInterface)
                            {
                                // Client-server, trigger and mode-switch interfaces all lead to
                                // the same R port here.
                                newport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewRPortPrototype(false);
                            }
                            else if (fromportmodel.PortPrototype.GetInterface() is PortInterface.ITriggerInterface)
                            {
                                newport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewRPortPrototype(false);
                            }
                            else if (fromportmodel.PortPrototype.GetInterface() is PortInterface.IModeSwitchInterface)
                            {
                                newport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewRPortPrototype(false);
                            }
                            else
                            {
                                newport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewPRPortPrototype(false);
                            }
                        }

                        // From here on the port exists in the domain model, so the connector is
                        // always created as well.
                        if (newport != null)
                        {
                            //Set the name equal to the origin port
                            newport.SetUniqueName(fromDatamodel.ShortName.Value);
                            //Set the same interface as the port where we are connecting to
                            newport.TrySetInterface(fromportmodel.PortPrototype.GetInterface(), false);

                            //Add the new assembly connector between the two components
                            IAssemblySwConnector assemblyConnector =
                                this.graphicalCompositionDiagram.Composition.AddNewAssemblyConnection(fromportmodel.PortPrototype, newport,
                                    fromcomp.SwComponentPrototype, tocomp.SwComponentPrototype);

                            // The new port has no parameter from the drag, so its SdId as a string
                            // is used as the to-side parameter.
                            SwConnectorViewModel con = new SwConnectorViewModel(fromcomp.SdId, fromparam, tocomp.SdId, newport.SdId.ToString(), assemblyConnector, this);
                            // Compatibility information is computed before the link is added to
                            // the diagram.
                            con.UpdateCompatibilityInformation();
                            fromportmodel.IsConnected = true;
                            AddLink(con);
                            // Marked only if the connector resolved a view model for the new port.
                            // The origin port model was found directly, so it is marked without a
                            // check.
                            if (con.ToPortPrototypeViewModel != null)
                            {
                                con.ToPortPrototypeViewModel.IsConnected = true;
                            }

                            // Returning here skips the two branches below, whose conditions do not
                            // hold anyway when toportmodel is null.
                            return con;
                        }
                    }

                    //If the two ports are equal, just create the assembly connection
                    if (fromportmodel != null && toportmodel != null)
                    {
                        //Add the new assembly connector between the two components
                        IAssemblySwConnector assemblyConnector =
                            this.graphicalCompositionDiagram.Composition.AddNewAssemblyConnection(fromportmodel.PortPrototype, toportmodel.PortPrototype,
                                fromcomp.SwComponentPrototype, tocomp.SwComponentPrototype);

                        // Both ends already have ports, so the original parameters identify them
                        // and no port is created.
                        SwConnectorViewModel con = new SwConnectorViewModel(fromcomp.SdId, fromparam, tocomp.SdId, toparam, assemblyConnector, this);
                        con.UpdateCompatibilityInformation();
                        toportmodel.IsConnected = true;
                        fromportmodel.IsConnected = true;
                        AddLink(con);
                        return con;
                    }
                    //If neither component has a port, create a port on each component and connect both
                    if (fromportmodel == null && toportmodel == null)
                    {
                        //Do not draw the connection if one of the parent elements is read-only
                        if (MayEdit(fromcomp.SwComponentPrototype) == false)
                        {
                            // Both prototypes get a new port in this branch, so each must be
                            // editable and have a type before anything is added.
                            return null;
                        }

                        if (MayEdit(tocomp.SwComponentPrototype) == false)
                        {
                            return null;
                        }

                        if (fromcomp.GetSwComponentTypeFromPrototype() == null || tocomp.GetSwComponentTypeFromPrototype() == null)
                        {
                            return null;
                        }

                        // The from component always gets an R port and the to component a P port.
                        // The connector is created with the R port first.
                        var rport = fromcomp.GetSwComponentTypeFromPrototype().Ports.AddNewRPortPrototype(false);
                        var pport = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewPPortPrototype(false);

                        //Add the new assembly connector between the two components
                        IAssemblySwConnector assemblyConnector =
                            this.graphicalCompositionDiagram.Composition.AddNewAssemblyConnection(rport, pport,
                                fromcomp.SwComponentPrototype, tocomp.SwComponentPrototype);

                        // As above, the new ports' SdIds stand in for the parameters that the drag
                        // did not supply.
                        SwConnectorViewModel swcon = new SwConnectorViewModel(fromcomp.SdId, rport.SdId.ToString(), tocomp.SdId, pport.SdId.ToString(),
                            assemblyConnector, this);
                        swcon.UpdateCompatibilityInformation();
                        AddLink(swcon);

                        // Each new port model is marked only when the connector resolved it.
                        if (swcon.FromPortPrototypeViewModel != null)
                        {
                            swcon.FromPortPrototypeViewModel.IsConnected = true;
                        }

                        if (swcon.ToPortPrototypeViewModel != null)
                        {
                            swcon.ToPortPrototypeViewModel.IsConnected = true;
                        }

                        // Both ports are new, so neither had a name or interface to copy; they are
                        // created with defaults.
                        return swcon;
                    }
                }
            }

            #endregion SwComponentPrototypeViewModel To SwComponentPrototypeViewModel

            #region DelegationPortPrototypeViewModel To DelegationPortPrototypeViewModel

            // Create a connection from DelegationPortPrototypeViewModel to DelegationPortPrototypeViewModel
            if (fromport != null && toport != null)
            {
                // Two delegation ports are joined with a pass-through connector in the same
                // two-scope transaction as the assembly case.
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorTransaction, GetDiagram()), UserTransactionType.Data, false, false))
                using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, "InsertLink"))
                {
                    // No port is created or checked for editability here; both port prototypes
                    // already exist.
                    IPassThroughSwConnector passconnector =
                        this.graphicalCompositionDiagram.Composition.AddNewPassThoughtConnection(fromport.PortPrototype, toport.PortPrototype);
                    SwConnectorViewModel con = new SwConnectorViewModel(fromport.SdId, fromparam, toport.SdId, toparam, passconnector, this);
                    con.UpdateCompatibilityInformation();
                    fromport.IsConnected = true;
                    toport.IsConnected = true;
                    AddLink(con);
                    return con;
                }
            }

            #endregion DelegationPortPrototypeViewModel To DelegationPortPrototypeViewModel

            #region DelegationPortPrototypeViewModel To SwComponentPrototypeViewModel

            // Create a connection either from SwComponentPrototypeViewModel DelegationPortPrototypeViewModel or from DelegationPortPrototypeViewModel to SwComponentPrototypeViewModel
            if (fromcomp != null || tocomp != null)
            {
                // Reached with one component end and one delegation port end. A single drag end
                // cannot be both, and two components were handled above.
                if (fromport != null || toport != null)
                {
                    // Create a DelegationConnector from SwComponent to DelegationPort
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorTransaction, GetDiagram()), UserTransactionType.Data, false, false))
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, "InsertLink"))
                    {
                        // Find the port view model on the component side
                        var portmodel = fromcomp != null ? fromcomp.FindPortPrototypeViewModel(fromparam) : tocomp.FindPortPrototypeViewModel(toparam);
                        // There is already a delegation port prototype - we need Swcomponent as well to connect them
                        var port = fromport ?? toport;
                        // The ?? operators pick whichever end is not null, so the code below does
                        // not depend on the link's direction.
                        var component = fromcomp ?? tocomp;

                        // Create the delegation connector if the component side has a port
                        if (portmodel != null)
                        {
                            // The delegation connector joins the outer delegation port and the
                            // component's inner port within the component prototype.
                            IDelegationSwConnector swconnector = this.graphicalCompositionDiagram.Composition.AddNewDelegationConnection(port.PortPrototype, portmodel.PortPrototype, component.SwComponentPrototype);
                            // The component id and port model id form one end; the delegation
                            // port's SdId is passed both as node id and as parameter for the other
                            // end.
                            SwConnectorViewModel con = new SwConnectorViewModel(component.SdId, portmodel.SdId, port.SdId, port.SdId, swconnector, this);
                            con.UpdateCompatibilityInformation();
                            // Only one of fromport and toport is non-null, so just one of the two
                            // checks below marks it.
                            portmodel.IsConnected = true;
                            AddLink(con);
                            // Mark the delegation port as connected
                            if (fromport != null)
                            {
                                fromport.IsConnected = true;
                            }

                            if (toport != null)
                            {
                                toport.IsConnected = true;
                            }

                            // A null portmodel skips this block, closes the first transaction
                            // scope and continues into a second one.
                            return con;
                        }
                    }

                    //If the origen is not a port, create a port in the component and connect them
                    using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorTransaction, GetDiagram()), UserTransactionType.Data, false, false))
                    using (GraphicalUndoRedoManagerTransactionManager.CreateTransaction(this.compositionDiagram, "InsertLink"))
                    {
                        // When the from end is not a component it is the delegation port, so
                        // newportmodel is the from-side delegation port within the branch below.
                        var newportmodel = fromcomp == null ? fromport : toport;
                        var newcomp = fromcomp ?? tocomp;

                        // Only a link starting at a delegation port creates a new port at the component
                        if (fromcomp == null)
                        {
                            // The port prototype of the delegation port
                            IPortPrototype newport = newportmodel.PortPrototype;

                            // Unlike the assembly case, the new inner port has the same kind as
                            // the delegation port (P to P, R to R, PR to PR). Its name and
                            // interface are copied from that port.
                            if (newport is IPPortPrototype)
                            {
                                // The component type is used without a null check or an
                                // editability check here.
                                IPPortPrototype newTargetPort = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewPPortPrototype(false);
                                newTargetPort.SetUniqueName(newport.ShortName.Value);
                                newTargetPort.TrySetInterface(newportmodel.PortPrototype.GetInterface(), false);
                                // Create a delegation connection both from the component prototype (tocomp) and from the port model (newportmodel)
                                IDelegationSwConnector sw = this.graphicalCompositionDiagram.Composition.AddNewDelegationConnection(newportmodel.PortPrototype, newTargetPort, tocomp.SwComponentPrototype);
                                // The component end uses the new port's SdId as its parameter. The
                                // delegation port end repeats its own SdId, as in the
                                // existing-port case.
                                SwConnectorViewModel con = new SwConnectorViewModel(tocomp.SdId, newTargetPort.SdId.ToString(), newportmodel.SdId, newportmodel.SdId, sw, this);
                                con.UpdateCompatibilityInformation();
                                newportmodel.IsConnected = true;
                                AddLink(con);
                                // Mark the ports of the new connector as connected
                                if (con.ToPortPrototypeViewModel != null)
                                {
                                    // The connector's resolved port models are marked if present,
                                    // in addition to the delegation port marked above.
                                    con.ToPortPrototypeViewModel.IsConnected = true;
                                }

                                if (con.FromPortPrototypeViewModel != null)
                                {
                                    con.FromPortPrototypeViewModel.IsConnected = true;
                                }

                                return con;
                            }

                            if (newport is IRPortPrototype)
                            {
                                // Same steps as the P port branch, with an R port created on the
                                // component.
                                IRPortPrototype newTargetPort = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewRPortPrototype(false);
                                newTargetPort.SetUniqueName(newport.ShortName.Value);
                                newTargetPort.TrySetInterface(newportmodel.PortPrototype.GetInterface(), false);
                                // Create a delegation connection both from the component prototype (tocomp) and from the port model (newportmodel)
                                IDelegationSwConnector sw = this.graphicalCompositionDiagram.Composition.AddNewDelegationConnection(newportmodel.PortPrototype, newTargetPort, tocomp.SwComponentPrototype);
                                SwConnectorViewModel con = new SwConnectorViewModel(tocomp.SdId, newTargetPort.SdId.ToString(), newportmodel.SdId, newportmodel.SdId, sw, this);
                                con.UpdateCompatibilityInformation();
                                newportmodel.IsConnected = true;
                                AddLink(con);
                                // Mark the ports of the new connector as connected
                                if (con.ToPortPrototypeViewModel != null)
                                {
                                    con.ToPortPrototypeViewModel.IsConnected = true;
                                }

                                if (con.FromPortPrototypeViewModel != null)
                                {
                                    con.FromPortPrototypeViewModel.IsConnected = true;
                                }

                                return con;
                            }

                            if (newport is IPRPortPrototype)
                            {
                                // Same steps again for a PR delegation port.
                                IPRPortPrototype newTargetPort = tocomp.GetSwComponentTypeFromPrototype().Ports.AddNewPRPortPrototype(false);
                                newTargetPort.SetUniqueName(newport.ShortName.Value);
                                newTargetPort.TrySetInterface(newportmodel.PortPrototype.GetInterface(), false);
                                // Create a delegation connection both from the component prototype (tocomp) and from the port model (newportmodel)
                                IDelegationSwConnector sw = this.graphicalCompositionDiagram.Composition.AddNewDelegationConnection(newportmodel.PortPrototype, newTargetPort, tocomp.SwComponentPrototype);
                                SwConnectorViewModel con = new SwConnectorViewModel(tocomp.SdId, newTargetPort.SdId.ToString(), newportmodel.SdId, newportmodel.SdId, sw, this);
                                con.UpdateCompatibilityInformation();
                                newportmodel.IsConnected = true;
                                AddLink(con);
                                // Mark the ports of the new connector as connected
                                if (con.ToPortPrototypeViewModel != null)
                                {
                                    con.ToPortPrototypeViewModel.IsConnected = true;
                                }

                                if (con.FromPortPrototypeViewModel != null)
                                {
                                    con.FromPortPrototypeViewModel.IsConnected = true;
                                }

                                return con;
                            }
                        }
                    }
                }
            }

            #endregion DelegationPortPrototypeViewModel To SwComponentPrototypeViewModel
            #region IAssemblySwConnector To FreeText

            // Links to a free-text notice change no domain connectors. They use an
            // Optimization-type transaction and no graphical undo transaction.
            if (todata is FreeTextNoticeViewModel freeTextNotice)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorTransaction, GetDiagram()), UserTransactionType.Optimization, false, false))
                {
                    FreeTextNoticeConnectorViewModel con = null;
                    DelegationPortPrototypeViewModel delegationViewModel = fromdata as DelegationPortPrototypeViewModel;
                    SwComponentPrototypeViewModel swcompViewModel = fromdata as SwComponentPrototypeViewModel;
                    if (swcompViewModel != null)
                    {
                        // When the from parameter names a port on the component, the notice is
                        // attached to that port; otherwise it is attached to the component as a
                        // whole.
                        AssemblyPortPrototypeViewModel portPrototypeViewModel = swcompViewModel.FindPortPrototypeViewModel(fromparam);
                        con = portPrototypeViewModel == null ? new FreeTextNoticeConnectorViewModel(freeTextNotice, swcompViewModel, this) :
                            new FreeTextNoticeConnectorViewModel(freeTextNotice, swcompViewModel, portPrototypeViewModel, this);
                    }
                    else if (delegationViewModel != null)
                    {
                        // A delegation port end always attaches to the port itself.
                        con = new FreeTextNoticeConnectorViewModel(freeTextNotice, delegationViewModel, this);
                    }
                    AddLink(con);
                    return con;
                }
            }
            // Links to a temporary port interface follow the same pattern as free-text notices.
            if (todata is TemporarilyPortInterfaceViewModel tempInterface)
            {
                using (UserTransactionManager.CreateTransaction(UserTransactionManagerExtensions.GenerateTransactionName("InsertLink"), GraphicalUndoRedoManagerTransactionManager.CreateTransactionName(Resource.CreateNewConnectorTransaction, GetDiagram()), UserTransactionType.Optimization, false, false))
                {
                    TemporarilyPortInterfaceConnectorViewModel con = null;
                    DelegationPortPrototypeViewModel delegationViewModel = fromdata as DelegationPortPrototypeViewModel;
                    SwComponentPrototypeViewModel swcompViewModel = fromdata as SwComponentPrototypeViewModel;
                    if (swcompViewModel != null)
                    {
                        AssemblyPortPrototypeViewModel portPrototypeViewModel = swcompViewModel.FindPortPrototypeViewModel(fromparam);
                        // Unlike the notice case, one constructor is used, and it is passed the
                        // port model found for the parameter, which may be null.
                        con = new TemporarilyPortInterfaceConnectorViewModel(tempInterface, swcompViewModel, portPrototypeViewModel, this);
                    }
                    else if (delegationViewModel != null)
                    {
                        con = new TemporarilyPortInterfaceConnectorViewModel(tempInterface, delegationViewModel, this);
                    }
                    AddLink(con);
                    return con;
                }
            }
            #endregion IAssemblySwConnector To FreeText

            // Reached when no pairing above produced a connector, including an assembly drag that
            // created nothing.
            return null;
        }

        /// <summary>
        /// Inserts the present node2 the model is representing
        /// </summary>
        /// <param name="nodedata">The nodedata.</param>
        protected override void InsertNode(DiagramBaseNodeViewModel nodedata)
        {
            // The node is inserted by the base model first, and forceUpdateFunction runs after
            // that insertion.
            base.InsertNode(nodedata);

            this.forceUpdateFunction();

            // Changes are recorded only while TrackChanges is set.
            if (TrackChanges)
            {
                // The null-conditional cast skips marking when there is no diagram or no project.
                // When there is one, the model is set Modified and the project is flagged dirty.
                if (((IBaseElement)this.graphicalCompositionDiagram)?.GetProject() != null)
                {
                    Modified = true;
                    ((IBaseElement)this.graphicalCompositionDiagram).GetProject().IsProjectDirty = true;
                }
            }
        }

        /// <summary>
        /// Handles changes of the connectors collection.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void ConnectorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event arguments are ignored: any add, remove, move or reset of connectors
            // rebuilds the connections through UpdateCompositionSwComponentConnections.
            this.UpdateCompositionSwComponentConnections();
        }

        /// <summary>
        /// Creates the masks and Toolbar definitions
        /// </summary>
        private void CreateGraphicalDescriptors()
        {
            // Each call starts a new list. Each descriptor gets a setter lambda and a getter
            // lambda that read and write the model's live properties, in the order background
            // color, grid size, snap to grid, show grid.
            this.graphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>();

            // Background color descriptor
            this.GraphicalPropertyDescriptors.Add(new BrushDescriptor(
                newValue =>
                {
                    this.BackgroundColor = newValue;
                },
                () =>this.BackgroundColor, Resource.BackgroundColorCaption));

            // Grid Size descriptor
            this.GraphicalPropertyDescriptors.Add(new NumericIntegerDescriptor(
                newValue =>
                {
                    // Grid size edits are bounded by DefaultLayoutFactory's minimum and maximum
                    // grid sizes passed to the descriptor.
                    this.GridSize = newValue;
                },
                () => (int)this.GridSize, Resource.GridSizeCaption, DefaultLayoutFactory.MinimumGridSize, DefaultLayoutFactory.MaximumGridSize, false));

            // Snap to grid descriptor
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(
                newValue =>
                {
                    this.SnapToGrid = newValue;
                },
                () => this.SnapToGrid, Resource.SnapToGrid));

            // Show grid in diagram descriptor
            this.GraphicalPropertyDescriptors.Add(new BooleanDescriptor(
                newValue =>
                {
                    this.ShowGrid = newValue;
                },
                () => this.ShowGrid, Resource.ShowGridCaption));
        }
        #endregion Internal Methods

        #region Public Methods
        /// <summary>
        /// Validates the specified elements to validate.
        /// </summary>
        /// <param name="elementsToValidate">The elements to validate.</param>
        public void Validate(List<IBaseElement> elementsToValidate)
        {
            // The list is passed on together with the model's ContextObject as a user-driven
            // validation.
            ValidationManagerComponentAccess.ValidationManager.ValidateUserDriven(elementsToValidate, this.ContextObject);
        }

        /// <summary>
        /// Determines whether this instance can validate.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can validate; otherwise, <c>false</c>.
        /// </returns>
        public bool CanValidate()
        {
            // Cast<object> gives a sequence that LINQ can query whatever the sources' element
            // type. Nodes are checked first and links only when no component prototype or
            // delegation port exists. An empty diagram, or one with only notes, returns false.
            if (this.NodesSource.Cast<object>().Any(item => item is SwComponentPrototypeViewModel || item is DelegationPortPrototypeViewModel))
            {
                return true;
            }

            return this.LinksSource.Cast<object>().Any(item => item is SwConnectorViewModel);
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            // Collects the same element kinds that CanValidate checks for: domain entities of
            // component prototypes and delegation ports, in node order, then those of connectors.
            var elements = new List<IBaseElement>();
            foreach (var node in this.NodesSource)
            {
                // Nodes of any other kind, such as notices, are skipped.
                var componentPrototype = node as SwComponentPrototypeViewModel;
                if (componentPrototype != null)
                {
                    elements.Add(componentPrototype.GetEntity());
                }
                else
                {
                    var delegationPortPrototype = node as DelegationPortPrototypeViewModel;
                    if (delegationPortPrototype != null)
                    {
                        elements.Add(delegationPortPrototype.GetEntity());
                    }
                }
            }

            foreach (var link in this.LinksSource)
            {
                // Free-text and temporary interface connectors are not SwConnectorViewModel
                // instances, so they are left out.
                var connector = link as SwConnectorViewModel;
                if (connector != null)
                {
                    elements.Add(connector.GetEntity());
                }
            }

            // The list is passed on even when empty; whether anything runs is left to the
            // validation manager.
            this.Validate(elements);
        }

        #endregion Public Methods
    }
}
