/*
 * Runs the context-menu commands of the component diagram against whatever is selected in the
 * component diagram view. Each Click handler opens a user transaction, checks that the view has a
 * non-empty selection, and then calls a view or element operation on the selected objects. The
 * view is fetched again from the DiagramManagerPart on every access, so a handler always acts on
 * the current view. A separate pair of methods keeps command wiring tidy: CreateGuiCommandEvent
 * subscribes a handler to a GUI command and records the pair. DeleteGuiCommandEvents later
 * unsubscribes every recorded pair and forgets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Northwoods.Go;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Enums;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
    /// <summary>
    /// This class defines the ContextMenu and is used only in the ComponentDiagram.
    /// </summary>
    public class ComponentDiagramContextGuiCommands
    {
        #region Fields

        /// <summary>
        /// Owner of the view; the component diagram view is read from it on demand rather than
        /// cached here.
        /// </summary>
        private readonly DiagramManagerPart diagramManagerPart;

        /// <summary>
        /// Records each command/handler pair subscribed with delete set, so DeleteGuiCommandEvents
        /// can undo exactly those subscriptions; keyed by command, so one handler per command.
        /// </summary>
        private readonly Dictionary<IGuiCommand, EventHandler> guiCommandEventHandlers =
            new Dictionary<IGuiCommand, EventHandler>();

        #endregion

	#region Constructor

        /// <summary>
        /// Stores the owning part only; no commands are wired until CreateGuiCommandEvent is
        /// called.
        /// </summary>
        internal ComponentDiagramContextGuiCommands(DiagramManagerPart diagramManagerPart)
	    {
	        this.diagramManagerPart = diagramManagerPart;
	    }

    #endregion

	#region Properties

	    private DiagramManagerPart DiagramManagerPart
        {
            get { return diagramManagerPart; }
        }

        /// <summary>
        /// Resolved through the part on each read, so it reflects a view that was replaced or
        /// removed; it may be null, which is why the handlers test it before use.
        /// </summary>
        private ComponentDiagramView View
        {
            get { return DiagramManagerPart.ComponentDiagramView; }
        }

        #endregion

	#region EventHandlers

        /// <summary>
        /// Commands that already report a handler are left untouched, including their Enabled
        /// state. Removing before adding keeps the handler from being subscribed twice. Enabled is
        /// set to the enable argument, which defaults to false, so a newly wired command starts
        /// disabled unless the caller says otherwise. With delete false the subscription is not
        /// recorded and DeleteGuiCommandEvents will not remove it.
        /// </summary>
        private void CreateGuiCommandEvent(IGuiCommand guiCommand, EventHandler eventHandler, bool enable = false, bool delete=true)
        {
            if (guiCommand != null && !guiCommand.EventHasHandler)
            {
                guiCommand.PrimaryEventHandler -= eventHandler;
                guiCommand.PrimaryEventHandler += eventHandler;
                guiCommand.Enabled = enable;
                if (delete)
                {
                    // Dictionary.Add throws if this command is already a key, so a command must be
                    // cleared through DeleteGuiCommandEvents before it is recorded again.
                    guiCommandEventHandlers.Add(guiCommand, eventHandler);
                }
            }
        }

        /// <summary>
        /// Unsubscribes a single handler; a null command is ignored.
        /// </summary>
        private void DeleteGuiCommandEvent(IGuiCommand guiCommand, EventHandler eventHandler)
        {
            if (guiCommand != null) guiCommand.PrimaryEventHandler -= eventHandler;
        }

        /// <summary>
        /// Unsubscribes every recorded pair and then empties the map; clearing happens after the
        /// loop because changing a dictionary while enumerating it throws.
        /// </summary>
        internal void DeleteGuiCommandEvents()
        {
            if (guiCommandEventHandlers.Count > 0)
            {
                foreach (KeyValuePair<IGuiCommand, EventHandler> guiEvent in guiCommandEventHandlers)
                {
                    DeleteGuiCommandEvent(guiEvent.Key, guiEvent.Value);
                }
                guiCommandEventHandlers.Clear();
            }
        }

        #endregion

	#region Methods

        /// <summary>
        /// True only when the view exists, has a selection object and that selection holds at least
        /// one object; every guarded handler below does nothing otherwise.
        /// </summary>
        private bool CheckSelection()
        {
            bool canExecute = false;

            if (View != null && View.Selection != null)
            {
                if (!View.Selection.IsEmpty)
                {
                    canExecute = true;
                }
            }

            return canExecute;
        }

        /// <summary>
        /// The transaction is disposed at the end of the using block even if the action throws,
        /// closing the user action for this click.
        /// </summary>
        internal void AddAssemblyPort_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    // Only the first selected object is considered; other selected objects are
                    // ignored.
                    object primary = View.Selection.First;

                    DiagramBaseNode diagramBaseNode = primary as DiagramBaseNode;
                    if (diagramBaseNode != null)
                    {
                        // The new port is placed at the document point of the view's last input,
                        // that is, where the context menu was requested, and is created with the
                        // Provided direction.
                        View.AddNewAssemblyPort(diagramBaseNode, View.LastInput.DocPoint, PortDirection.Provided);
                    }
                }
            }
        }

        /// <summary>
        /// Each selected object is passed cast to an assembly port; objects of any other type
        /// arrive as null, and what happens then is up to the view.
        /// </summary>
        internal void AddSenderInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    // The loop runs over an array copy, so changes the view makes to its selection
                    // while creating interfaces do not disturb the enumeration.
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewSenderReceiverInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        internal void AddTriggerInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewTriggerInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the same view call as AddSenderInterfaceGuiCommand_Click, with the same arguments.
        /// </summary>
        internal void AddReceiverInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewSenderReceiverInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the sender handler, but asks the view for a mode-switch interface on
        /// each selected port.
        /// </summary>
        internal void AddModeSenderInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewModeSwitchSenderReceiverInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the same view call as AddModeSenderInterfaceGuiCommand_Click.
        /// </summary>
        internal void AddModeReceiverInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewModeSwitchSenderReceiverInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, asking the view for a calibration interface on each selected port.
        /// </summary>
        internal void AddCalibrationSenderInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewCalibrationSenderReceiverInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the same view call as AddCalibrationSenderInterfaceGuiCommand_Click.
        /// </summary>
        internal void AddCalibrationReceiverInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewCalibrationSenderReceiverInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, asking the view for a client/server interface on each selected port.
        /// </summary>
        internal void AddClientInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewClientServerInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the same view call as AddClientInterfaceGuiCommand_Click.
        /// </summary>
        internal void AddServerInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        View.SetNewClientServerInterface(selectedResult as AssemblyPortInComponentDiagram, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// An interface receives the new data element directly; a selected interface element
        /// redirects it to its parent interface. Example: with an interface and one of its elements
        /// both selected, AddNewDataElement runs twice on that same interface. Objects of other
        /// types are skipped.
        /// </summary>
        internal void AddDataElementGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        // The interface test comes first, so an object matching both types is
                        // handled as an interface.
                        if (selectedResult is InterfaceInDiagramBasics)
                        {
                            View.AddNewDataElement((InterfaceInDiagramBasics)selectedResult);
                        }
                        else if (selectedResult is InterfaceElementInDiagramBasics)
                        {
                            View.AddNewDataElement(((InterfaceElementInDiagramBasics)(selectedResult)).ParentInterface);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as AddDataElementGuiCommand_Click: an interface or the parent interface of
        /// a selected element receives one new operation per matching selected object.
        /// </summary>
        internal void AddOperationGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        if (selectedResult is InterfaceInDiagramBasics)
                        {
                            View.AddNewOperation((InterfaceInDiagramBasics)selectedResult);
                        }
                        else if (selectedResult is InterfaceElementInDiagramBasics)
                        {
                            View.AddNewOperation(((InterfaceElementInDiagramBasics)(selectedResult)).ParentInterface);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch, adding a mode declaration group to the interface or to the parent
        /// interface of a selected element.
        /// </summary>
        internal void AddModeDeclarationGroupGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        if (selectedResult is InterfaceInDiagramBasics)
                        {
                            View.AddNewModeDeclarationGroup((InterfaceInDiagramBasics)selectedResult);
                        }
                        else if (selectedResult is InterfaceElementInDiagramBasics)
                        {
                            View.AddNewModeDeclarationGroup(((InterfaceElementInDiagramBasics)(selectedResult)).ParentInterface);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch, asking the view for a new calibration element array on the interface or
        /// on the parent interface of a selected element.
        /// </summary>
        internal void AddCalibrationElementGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        if (selectedResult is InterfaceInDiagramBasics)
                        {
                            View.AddNewCalibrationElementArray((InterfaceInDiagramBasics)selectedResult);
                        }
                        else if (selectedResult is InterfaceElementInDiagramBasics)
                        {
                            View.AddNewCalibrationElementArray(((InterfaceElementInDiagramBasics)(selectedResult)).ParentInterface);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides only the selected assembly ports by clearing Visible; other selected objects are
        /// left as they are.
        /// </summary>
        internal void HideAssemblyPortGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        AssemblyPortInComponentDiagram assemblyPort = selectedResult as AssemblyPortInComponentDiagram;
                        if (assemblyPort != null) assemblyPort.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the first selected object only, and only if it is a diagram node.
        /// </summary>
        internal void ShowPortsGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    DiagramBaseNode diagramBaseNode = View.Selection.First as DiagramBaseNode;
                    if (diagramBaseNode != null)
                    {
                        diagramBaseNode.ShowAssemblyPorts(View);
                        // The node is selected again after its ports are shown, so it stays the
                        // view's selection.
                        View.SelectElement(diagramBaseNode);
                    }
                }
            }
        }

        /// <summary>
        /// Calls Hide on each selected interface; other selected objects are skipped.
        /// </summary>
        internal void HideInterfaceGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    GoObject[] arrOfSelectedGoObjects = View.Selection.ToArray();
                    foreach (GoObject selectedResult in arrOfSelectedGoObjects)
                    {
                        InterfaceInDiagramBasics interfaceInDiagram = selectedResult as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                            interfaceInDiagram.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// The dialog is opened with the view alone, but a non-empty selection is still required
        /// before it appears.
        /// </summary>
        internal void ShowInterfacesGuiCommand_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (CheckSelection())
                {
                    DiagramBasePort.ShowInterfacesDialog(View);
                    // After the dialog, SelectElement is called with null.
                    View.SelectElement(null);
                }
            }
        }

        /// <summary>
        /// Does not use CheckSelection; it only needs a view and leaves the selection handling to
        /// RemoveSelection.
        /// </summary>
        internal void RemoveMenuItem_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Action))
            {
                if (View != null)
                {
                    View.RemoveSelection();
                }
            }
        }

        internal void RenameMenuItem_Click(object sender, EventArgs e)
        {
            // Opens an EditLabel transaction rather than an Action transaction, and uses the
            // selection's primary object instead of the first one.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.EditLabel))
            {
                // Each check guards the next access, so a missing view, selection or primary
                // object ends the handler without editing.
                if (View != null && View.Selection != null && View.Selection.Primary != null)
                {
                    // Branches are tried in order and the first matching type wins; a primary
                    // object of any other type gets no edit.
                    if (View.Selection.Primary is DiagramBaseNode)
                    {
                        // Label editing starts only when the node has a label; a null label is
                        // skipped.
                        if (((DiagramBaseNode) View.Selection.Primary).Label != null)
                            ((DiagramBaseNode) View.Selection.Primary).Label.DoBeginEdit(View);
                    }
                    else if (View.Selection.Primary is AssemblyPortInComponentDiagram)
                    {
                        // Assembly ports are edited through their own label, under the same null
                        // check.
                        if (((AssemblyPortInComponentDiagram) View.Selection.Primary).Label != null)
                            ((AssemblyPortInComponentDiagram) View.Selection.Primary).Label.DoBeginEdit(View);
                    }
                    else if (View.Selection.Primary is Boundary)
                    {
                        // Boundaries are edited through their Caption rather than a Label.
                        if (((Boundary) View.Selection.Primary).Caption != null)
                            ((Boundary)View.Selection.Primary).Caption.DoBeginEdit(View);
                    }
                    else if (View.Selection.Primary is InterfaceInDiagramBasics)
                    {
                        // A selected interface starts editing its own label, if it has one.
                        if (((InterfaceInDiagramBasics)View.Selection.Primary).Label != null)
                            ((InterfaceInDiagramBasics)View.Selection.Primary).Label.DoBeginEdit(View);
                    }
                    else if (View.Selection.Primary is InterfaceElementInDiagramBasics)
                    {
                        // A selected interface element edits its own label, not its parent
                        // interface's label.
                        if (((InterfaceElementInDiagramBasics)View.Selection.Primary).Label != null)
                            ((InterfaceElementInDiagramBasics)View.Selection.Primary).Label.DoBeginEdit(View);
                    }
                }
            }
        }

        #endregion
    }
}
