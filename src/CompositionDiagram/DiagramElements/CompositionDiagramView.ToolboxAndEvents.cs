/*
 * Turns toolbox drops, context-menu requests, port-to-port drags and selection changes on a
 * composition diagram into model edits and GUI state. A toolbox drop first finds the object under
 * the drop point, and that object decides what gets created: a component, a port, a boundary, a
 * note or an interface element on a port. CreateChangedEventHandler and DeleteChangedEventHandler
 * attach and detach the same handlers on the diagram and its composition. Connections_ListChanged
 * is attached for the composition through ListChangedEventHelper and refreshes layout and drawing
 * whenever it fires. CreateLink adds assembly or delegation connections straight to the model and
 * never hands a link object back to the view.
 */
using System.ComponentModel;
using Northwoods.Go;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Drawing;
  using System.Windows.Forms;
  using Diagram;
  using DiagramBasics.DiagramElements;
  using DiagramManager.DiagramElements;
  using DiagramBasics.Diagram;
  using torneTec.SystemDesk.Components.PreferenceManager;
  using torneTec.SystemDesk.Entities;
  using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
  using torneTec.SystemDesk.Entities.EntityFoundation.Core;
  using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
  using torneTec.SystemDesk.Entities.Diagram;
  using torneTec.SystemDesk.Components.DiagramManager.Enums;
  using torneTec.SystemDesk.Components.DiagramManager;
  using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
  using ToolboxItemType = torneTec.SystemDesk.Components.DiagramManager.Enums.ToolboxItemType;

  internal partial class CompositionDiagramView : DiagramManager.DiagramElements.DiagramView {

    #region Create Objects
    // Create objects in graph.

    private void CreateObjectsFromToolbox(ToolboxItemType toolboxItemType, PointF position) {
      // Each case that needs a target calls PickObject at the drop point with the same flags, then
      // decides by the runtime type of the object it gets back.
      GoObject pickedObject;
      switch (toolboxItemType) {
        case ToolboxItemType.PPort:
          // A provided port dropped on a node becomes an assembly port of that node. When the drop
          // lands on empty space, the grid or a boundary, the port becomes a delegation port of
          // the composition.
          pickedObject = PickObject(true, true, position, true);
          if (pickedObject != null && pickedObject is DiagramBaseNode) {
            AddNewAssemblyPort((DiagramBaseNode)pickedObject, position, PortDirection.Provided);
          }
          if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary) {
            AddNewDelegationPort(position, PortDirection.Provided);
          }
          break;
        // Same placement rule as the provided port above, with PortDirection.Required.
        case ToolboxItemType.RPort:
          pickedObject = PickObject(true, true, position, true);
          if (pickedObject != null && pickedObject is DiagramBaseNode) {
            AddNewAssemblyPort((DiagramBaseNode)pickedObject, position, PortDirection.Required);
          }
          if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary) {
            AddNewDelegationPort(position, PortDirection.Required);
          }
          break;
        // Component types are created only when the drop lands on empty space, the grid or a
        // boundary. A drop on an existing component, port or connection creates nothing. The new
        // element is passed to SetMinimumComponentWidth as soon as it is created.
        case ToolboxItemType.ApplicationSwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
          {
              var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.ApplicationSwComponentType);
              SetMinimumComponentWidth(result);
          }
        }
          break;
        case ToolboxItemType.ComplexDeviceDriverSwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
                var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.ComplexDeviceDriverSwComponentType);
                SetMinimumComponentWidth(result);
            }
        }
          break;
        case ToolboxItemType.EcuAbstractionSwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
                var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.EcuAbstractionSwComponentType);
                SetMinimumComponentWidth(result);
            }
        }
          break;
        case ToolboxItemType.SensorActuatorSwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
                var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.SensorActuatorSwComponentType);
                SetMinimumComponentWidth(result);
            }
        }
          break;
        case ToolboxItemType.ServiceSwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
                var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.ServiceSwComponentType);
                SetMinimumComponentWidth(result);
            }
        }
          break;
        case ToolboxItemType.ServiceProxySwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
                var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.ServiceProxySwComponentType);
                SetMinimumComponentWidth(result);
            }
            }
          break;
        case ToolboxItemType.NvBlockSwComponentType: {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
                var result = AddNewAtomicSoftwareComponent(position, AtomicSwComponentTypes.NvBlockSwComponentType);
                SetMinimumComponentWidth(result);
            }
                    }
          break;
        // Calibration components follow the same drop-target rule but use their own creation
        // method instead of an AtomicSwComponentTypes value.
        case
          ToolboxItemType.CalibrationComponent:
          pickedObject = PickObject(true, true, position, true);
          if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
          {
              var result = AddNewCalibrationComponent(position);
              SetMinimumComponentWidth(result);
          }
          break;
        // Boundaries, diagram notes and free text are placed without picking, so they are created
        // wherever they are dropped, even on top of other objects.
        case ToolboxItemType.Boundary:
          AddNewBoundary(position, null);
          break;
        // Compositions follow the same drop-target rule as the atomic component types.
        case ToolboxItemType.Composition:
          {
            pickedObject = PickObject(true, true, position, true);
            if (pickedObject == null || pickedObject is GoGrid || pickedObject is Boundary)
            {
              var result = AddNewComposition(position);
              SetMinimumComponentWidth(result);
            }
          } 
          break;
        case ToolboxItemType.DiagramNote:
          AddNewDiagramNotice(position);
          break;
        // Interface cases hand any picked object on through an 'as DiagramBasePort' cast. A
        // non-port target therefore arrives at the SetNew method as null, and that method decides
        // what happens next.
        case ToolboxItemType.ModeSwitchSenderReceiverInterface:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewModeSwitchSenderReceiverInterface(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.CalibrationSenderReceiverInterface:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewCalibrationSenderReceiverInterface(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.SenderReceiverInterface:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewSenderReceiverInterface(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.ClientServerInterface:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewClientServerInterface(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.TriggerInterface:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewTriggerInterface(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.NvDataInterface:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewNvDataInterface(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.Text:
          AddNewFreeTextNode(position, null);
          break;
        // A text note attaches to the node, port or connection under the point. On empty space,
        // the grid or a boundary it becomes a stand-alone note in the diagram. A picked object of
        // any other type gets no note.
        case ToolboxItemType.TextNote:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null) && !(pickedObject is Boundary) && !(pickedObject is GoGrid)) {
            if ((pickedObject as DiagramBaseNode) != null) {
              ((DiagramBaseNode)pickedObject).AddNewNoticeTextNode(position);
            }
            else if ((pickedObject as DiagramBasePort) != null) {
              ((DiagramBasePort)pickedObject).AddNewNoticeTextNode(position);
            }
            else if ((pickedObject as ConnectionInCompositionDiagram) != null) {
              ((ConnectionInCompositionDiagram)pickedObject).AddTextNote();
            }
          }
          else {
            AddNewNoticeTextNode(position, null);
          }
          break;
        // Data elements, operations, triggers, mode groups, calibration elements and NV data
        // follow the interface pattern above: any picked object is passed on as a DiagramBasePort,
        // or as null.
        case ToolboxItemType.DataElement:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewDataElement(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.Operation:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewOperation(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.Trigger:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewTrigger(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.ModeDeclarationGroup:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewModeSwitchGroup(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.CalibrationElement:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewParameterElement(pickedObject as DiagramBasePort);
          }
          break;
        case ToolboxItemType.NvData:
          pickedObject = PickObject(true, true, position, true);
          if ((pickedObject != null)) {
            SetNewNvData(pickedObject as DiagramBasePort);
          }
          break;
      }
    }
    #endregion

    #region SetUpGuiCommandEvents
    /// <summary>
    /// Detaching and attaching GUI command events is handed to the composition diagram command set
    /// held by diagramManagerPart.
    /// </summary>
    protected override void DeleteGuiCommandEvents() {
      diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommandEvents();
    }

    protected override void CreateGuiCommandEvents() {
      diagramManagerPart.CompositionDiagramGuiCommands.CreateGuiCommandEvents();
    }

    /// <summary>
    /// Nothing is subscribed, not even the base handlers, while CompositionDiagram is null. The
    /// composition-level subscriptions are skipped when the diagram has no Composition.
    /// </summary>
    protected override void CreateChangedEventHandler() {
      if (this.CompositionDiagram != null) {
        this.CompositionDiagram.PropertyChanged += PropertyChangedEventHandler;
        this.CompositionDiagram.NotifyDeleted += DiagramDeletedEventHandler;
        if (this.CompositionDiagram.Composition != null) {
          // Watching the composition's diagram list lets this view close itself when its diagram
          // is removed from the model.
          CompositionDiagram.Composition.CompositionDiagrams.CollectionChanged += CompositionDiagrams_CollectionChanged;
          this.CompositionDiagram.Composition.NotifyDeleted += NotifyParentDeletedEventHandler;
          ListChangedEventHelper.CreateCompositionListChangedEventHandler(this.CompositionDiagram.Composition, Connections_ListChanged);
        }
        // The base subscriptions run last, after every composition-specific handler is attached.
        base.CreateChangedEventHandler();
      }
    }

    /// <summary>
    /// Only Remove actions are handled. OldItems are compared by reference, so the view closes only
    /// when its own CompositionDiagram instance is among the removed items.
    /// </summary>
    private void CompositionDiagrams_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.Action == NotifyCollectionChangedAction.Remove) {
        foreach (var o in e.OldItems) {
          if (o == CompositionDiagram) {
            CloseDiagram();
          }
        }
      }
    }

    /// <summary>
    /// Mirrors CreateChangedEventHandler handler for handler. It must run while CompositionDiagram
    /// and its Composition are still the same objects that were subscribed, or the handlers stay
    /// attached to the old objects.
    /// </summary>
    protected override void DeleteChangedEventHandler() {
      if (this.CompositionDiagram != null) {
        this.CompositionDiagram.PropertyChanged -= PropertyChangedEventHandler;
        this.CompositionDiagram.NotifyDeleted -= DiagramDeletedEventHandler;
        if (this.CompositionDiagram.Composition != null) {
          CompositionDiagram.Composition.CompositionDiagrams.CollectionChanged -= CompositionDiagrams_CollectionChanged;
          this.CompositionDiagram.Composition.NotifyDeleted -= NotifyParentDeletedEventHandler;
          // Must pass the same Connections_ListChanged delegate that was registered, so the helper
          // removes exactly that subscription.
          ListChangedEventHelper.DeleteCompositionListChangedEventHandler(this.CompositionDiagram.Composition, Connections_ListChanged);
        }
        base.DeleteChangedEventHandler();
      }
    }
    #endregion

    #region OpenContextMenu
      /// <summary>
      /// Before the old menu is replaced, its context-menu object unregisters and every item is
      /// walked from last to first to strip Click handlers. This stops old items from still firing
      /// commands after the new menu exists.
      /// </summary>
      internal override void OpenContextMenu(GoInputEventArgs evt, GoView view) {
        if (contextMenuStrip != null) {
          compositionDiagramContextMenu.UnregisterEvents(contextMenuStrip);
          for (int i = contextMenuStrip.Items.Count - 1; i >= 0; i--) {
            RemoveEventIterator(contextMenuStrip.Items[i]);
          }
        }

        // A new Instance is needed because the control mustn't lost the focus of the diagram during the guicommand execution.
        // Otherwise some sets of values are not set correctly.
        compositionDiagramContextMenu = new CompositionDiagramContextMenu(diagramManagerPart);
        // view is cast to CompositionDiagramView, so calling this with any other GoView type
        // throws InvalidCastException.
        contextMenuStrip = compositionDiagramContextMenu.Create((CompositionDiagramView)view, ((CompositionDiagramView)view).DiagramManagerPart);
        // The menu opens at the mouse location when the input came with mouse data, and otherwise
        // at evt.ViewPoint.
        if (evt.MouseEventArgs != null) {
          contextMenuStrip.Show(view, evt.MouseEventArgs.Location);
        }
        else {
          contextMenuStrip.Show(view, evt.ViewPoint);
        }
      }

      /// <summary>
      /// Removes every Click handler this view may have attached to a menu item. Removing a
      /// delegate that was never added is a no-op for .NET events, so one list serves every kind of
      /// item.
      /// </summary>
      public void RemoveEvents(ToolStripItem target)
        {
           target.Click -= EditRemoveGuiCommand_PrimaryEventHandler;
            target.Click -= EditRenameGuiCommand_PrimaryEventHandler;
            target.Click -= EditEditGuiCommand_PrimaryEventHandler;
            target.Click -= HideConnectionGuiCommand_PrimaryEventHandler;
            target.Click -= HideAssemblyPortGuiCommand_PrimaryEventHandler;
            target.Click -= ShowPorts_PrimaryEventHandler;
            target.Click -= ShowPortConnections_PrimaryEventHandler;

            target.Click -= AddNewApplicationSwComponentType_PrimaryEventHandler;
            target.Click -= AddNewComposition_PrimaryEventHandler;
            target.Click -= AddNewCalibrationComponent_PrimaryEventHandler;
            target.Click -= AddNewComplexDeviceDriverSwComponentType_PrimaryEventHandler;
            target.Click -= AddNewEcuAbstractionSwComponentType_PrimaryEventHandler;
            target.Click -= AddNewSensorActuatorSwComponentType_PrimaryEventHandler;
            target.Click -= AddNewServiceSwComponentType_PrimaryEventHandler;
            target.Click -= AddNewServiceProxySwComponentType_PrimaryEventHandler;
            target.Click -= AddNewNvBlockSwComponentType_PrimaryEventHandler;

            target.Click -= AddNewProvidedPort_PrimaryEventHandler;
            target.Click -= AddNewRequiredPort_PrimaryEventHandler;
            target.Click -= AddMultiplePorts_PrimaryEventHandler;

            target.Click -= AddNewProvidedPort_PrimaryEventHandler;
            target.Click -= AddNewRequiredPort_PrimaryEventHandler;
            target.Click -= AddMultiplePorts_PrimaryEventHandler;

            target.Click -= AddSenderInterfaceGuiCommand_PrimaryEventHandler;
            target.Click -= AddServerInterfaceGuiCommand_PrimaryEventHandler;
            target.Click -= AddModeSwitchSenderInterfaceGuiCommand_PrimaryEventHandler;
            target.Click -= AddTriggerInterfaceGuiCommand_PrimaryEventHandler;
            target.Click -= AddNvDataInterfaceGuiCommand_PrimaryEventHandler;
            target.Click -= AddCalibrationSenderInterfaceGuiCommand_PrimaryEventHandler;


            target.Click -= SetNewDataElement_PrimaryEventHandler;
            target.Click -= SetNewOperation_PrimaryEventHandler;
            target.Click -= SetNewModeSwitchGroup_PrimaryEventHandler;
            target.Click -= SetNewParameterElement_PrimaryEventHandler;
            target.Click -= SetNewTrigger_PrimaryEventHandler;
            target.Click -= SetNewNvData_PrimaryEventHandler;

            target.Click -= AddBoundary_Click;
            target.Click -= AddNewFreeTextNode_Click;

            target.Click -= AddDiagramNotice_Click;
            target.Click -= AddNewNoticeTextNode_Click;

            target.Click -= CreateDelegationPortGuiCommand_PrimaryEventHandler;
            target.Click -= AddConnectedElementsGuiCommand_PrimaryEventHandler;
        }

      /// <summary>
      /// Walks a menu item tree depth-first. Each drop-down child is cleared, and child menu items
      /// are walked recursively before the parent item itself is cleared. Items that are not
      /// ToolStripMenuItem, such as separators, are only cleared themselves.
      /// </summary>
      void RemoveEventIterator(ToolStripItem target)
        {
          var targetMenuItem = target as ToolStripMenuItem;
          if (targetMenuItem != null) {
              // Iterates from the last index down to zero over the live DropDownItems collection.
              for (int i = targetMenuItem.DropDownItems.Count - 1; i >= 0; i--) {
                  RemoveEvents(targetMenuItem.DropDownItems[i]);
                  if (targetMenuItem.DropDownItems[i] is ToolStripMenuItem) {
                      RemoveEventIterator((ToolStripMenuItem)targetMenuItem.DropDownItems[i]);
                  }
              }
              RemoveEvents(targetMenuItem);
          }
          else {
              RemoveEvents(target);
          }
        }

    #endregion

    # region public and internal members

    /// <summary>
    /// Port connection layout is recomputed only when the view's document is a
    /// CompositionDiagramDocument. The diagram is redrawn through Doc.UpdateDiagram in every case.
    /// </summary>
    private void Connections_ListChanged(object sender, NotifyCollectionChangedEventArgs e) {
      var diagDoc = doc.DiagramView.Doc as CompositionDiagramDocument;
      if (diagDoc != null) {
        diagDoc.UpdatePortConnetionLayoutInformation();
      }
      Doc.UpdateDiagram();
    }

    /// <summary>
    /// Initializes the diagram view
    /// </summary>
    internal override void CreateDiagram() {
      // The wait cursor is shown while the diagram XML is read, and the previous cursor is put
      // back afterwards.
      var saveCursor = Cursor;
      Cursor = Cursors.WaitCursor;
      Doc.ReadDiagramXml();
      // Clears the selection after loading so the freshly read diagram opens with nothing
      // selected.
      if (Selection != null) {
        Selection.Clear();
      }
      Cursor = saveCursor;
    }
      #endregion
      #region export input



      /// <summary>
      /// Adds an assembly or delegation connection between the given ports to the composition, if allowed.
      /// No link is returned.
      /// </summary>
      /// <param name="fromPort"></param>
      /// <param name="toPort"></param>
      public override IGoLink CreateLink(IGoPort fromPort, IGoPort toPort)
      {
          // Both ports must be non-null, and both must also be DiagramBasePort, or the casts below
          // throw InvalidCastException.
          if (fromPort == null)
          {
              throw new ArgumentNullException("fromPort");
          }
          if (toPort == null)
          {
              throw new ArgumentNullException("toPort");
          }
          // Incompatible interfaces reject the drag only when both ends are assembly ports. An
          // assembly-to-delegation pair passes this check whatever its interfaces.
          if (!((DiagramBasePort)fromPort).HasCompatibleInterfaceWith((DiagramBasePort)toPort))
          {
              if (fromPort is AssemblyPortInCompositionDiagram && toPort is AssemblyPortInCompositionDiagram)
              {
                  return null;
              }
          }
          // A second link between the same two ports is refused: if any link leaving fromPort is
          // also held by toPort, nothing is added.
          foreach (IGoLink link in fromPort.Links)
          {
              if (toPort.ContainsLink(link))
              {
                  return null;
              }
          }

          if (this.CompositionDiagram != null)
          {
              var fromPortObject = fromPort.GoObject as AssemblyPortInCompositionDiagram;
              var toPortObject = toPort.GoObject as AssemblyPortInCompositionDiagram;
              var fromPortDelegationObject = fromPort.GoObject as DelegationPortInCompositionDiagram;
              var toPortDelegationObject = toPort.GoObject as DelegationPortInCompositionDiagram;

              // Assembly connections need opposite directions, meaning a provided port linked to a
              // required port. Two provided ports are rejected before
              // CheckAddNewAssemblyConnection is asked.
              if (fromPortObject != null && toPortObject != null)
              {
                  //Both ports are AssemblyPorts
                  if (fromPortObject.PortDirection == toPortObject.PortDirection)
                  {
                      return null;
                  }
                  if (CheckAddNewAssemblyConnection(fromPortObject, toPortObject))
                  {
                      AddNewAssemblyConnection(fromPortObject, toPortObject);
                  }
              }
              else if (fromPortObject != null && toPortDelegationObject != null)
              {
                  // One is Assembly and the other one is Delegation Port 
                  if (fromPortObject.PortDirection != toPortDelegationObject.PortDirection)
                  {
                      return null;
                  }
                  if (CheckAddNewDelegationConnection(fromPortObject, toPortDelegationObject))
                  {
                      AddNewDelegationConnection(fromPortObject, toPortDelegationObject);
                  }
              }
              else if (fromPortDelegationObject != null && toPortObject != null)
              {
                  // One is Assembly and the other one is Delegation Port 
                  if (fromPortDelegationObject.PortDirection != toPortObject.PortDirection)
                  {
                      return null;
                  }
                  if (CheckAddNewDelegationConnection(toPortObject, fromPortDelegationObject))
                  {
                      AddNewDelegationConnection(toPortObject, fromPortDelegationObject);
                  }
              }
              
          }
          // Every path returns null. Accepted connections exist only as model entries, and
          // delegation-to-delegation or other pairs add nothing.
          return null;
      }

      /// <summary>
      /// The selection is read once and shared by cut, copy and auto-layout. hasFocus affects only
      /// the grid, zoom and auto-layout commands.
      /// </summary>
      internal override void EnableAllGuiCommands(bool hasFocus = true)
        {
            var elements = GetSelectedDiagramElements();
            EnableCutGuiCommand(elements);
            EnableCopyGuiCommand(elements);
            EnablePasteGuiCommand();
            EnableDeleteGuiCommand();
            EnableGridGuiCommands(hasFocus);
            EnableZoomGuiCommands(hasFocus);
            EnableAutoLayout(elements, hasFocus);
            EnableMultiGuiCommands();
            EnableDiagramContextGuiCommands();
        }

        /// <summary>
        /// Auto-layout is enabled only when all of these hold: its command exists, the selection is
        /// non-empty, the cut command exists, the diagram is writeable, CheckSelectionContainsOnly
        /// accepts DiagramBaseNode, and the view has focus. Any failed condition leaves the command
        /// disabled.
        /// </summary>
        private void EnableAutoLayout(List<IDiagramElement> elements, bool hasFocus)
        {
            if (diagramManagerPart.CompositionDiagramGuiCommands.AutoLayoutGuiCommand != null)
            {
                var isWorkable = false;
                if (CheckSelectionNotEmpty(elements) && diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand != null)
                {
                    isWorkable = CompositionDiagram.CheckIsWriteable();
                    // CheckSelectionContainsOnly reads the view's own selection, not the elements
                    // list passed into this method.
                    isWorkable = isWorkable && CheckSelectionContainsOnly(new[] { typeof(DiagramBaseNode) });
                }
                diagramManagerPart.CompositionDiagramGuiCommands.AutoLayoutGuiCommand.Enabled = isWorkable && hasFocus;
            }
        }
      #endregion export input

	}
}
