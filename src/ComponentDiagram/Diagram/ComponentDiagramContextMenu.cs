/*
 * Builds the right-click menu for a component diagram view and runs the actions behind its items.
 * Create first sorts the current selection into a set of element kinds, or the diagram itself when
 * nothing is selected, and stores what the menu applies to. Each Add...Range method then tests
 * that set and appends its own group of items, with separators between the groups. Most click
 * handlers open a user transaction and then act on the view's selection or forward to a GUI
 * command of the diagram manager. UnregisterEvents walks a finished menu to detach the handlers
 * this class attached, and Create must run before the Check... helpers because they read the state
 * it stores.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.Properties;
using SelectionMode = torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.SelectionMode;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
    /// <summary>
    /// Context menu for one ComponentDiagramView. An instance keeps the view it was built for, plus
    /// the element-kind set and context object filled by Create, so a menu and its click handlers
    /// share that state.
    /// </summary>
    internal class ComponentDiagramContextMenu : CommonDiagramContextMenu
    {
        #region Fields

        /// <summary>
        /// Taken from the view in the constructor. Handlers use it to reach the component diagram
        /// GUI commands, the AR view, the dialog manager and the validation manager.
        /// </summary>
        private readonly DiagramManagerPart diagramManager;
        /// <summary>
        /// The view passed to the constructor. Handlers that check selection, add elements, hide
        /// elements or rename read its Selection directly. Handlers that take the view from the
        /// menu's SourceControl use a local variable of the same name, which hides this field
        /// inside those methods.
        /// </summary>
        private readonly ComponentDiagramView view;
        /// <summary>
        /// Kinds of diagram elements that Create found in the selection, or the diagram kind when
        /// nothing was selected. Menu groups are chosen by testing it with ContainsOnly, IsSubsetOf
        /// and Contains. Code in this class only adds to it and never removes entries.
        /// </summary>
        private readonly ComponentDiagramDiagramElementSet diagramElementSet = new ComponentDiagramDiagramElementSet();
        /// <summary>
        /// Set by Create to the selection when one exists, otherwise to the component diagram.
        /// CheckSetShowGrid and CheckSetSnapToGrid test it as an IGraphicalComponentDiagram, so
        /// they can return true only for a menu opened on the empty diagram.
        /// </summary>
        private object context;
        /// <summary>
        /// Grouping flags that only GroupMenuItem reads and writes. Both start true.
        /// </summary>
        bool emptyGroup = true;
        bool newGroup = true;

        #endregion

        #region Construction
        /// <summary>
        /// Keeps the view and takes the diagram manager from it, so both are known before Create or
        /// any click handler runs.
        /// </summary>
        internal ComponentDiagramContextMenu(ComponentDiagramView view)
        {
            this.view = view;
            diagramManager = view.DiagramManagerPart;
        }
        #endregion

        /// <summary>
        /// True when the selection is null, empty or holds exactly one object. Nothing selected
        /// therefore counts as a single selection, which lets diagram-level items pass the same
        /// checks. For example, 0 selected gives true, 1 gives true and 2 gives false.
        /// </summary>
        private bool IsSingleSelection
        {
            get { return view.Selection == null || view.Selection.IsEmpty || view.Selection.Count == 1; }
        }

        /// <summary>
        /// Decides which of the two menu layouts Create builds. It reads the view passed as an
        /// argument, not the field. It returns true as soon as one selected port reports an
        /// unresolved interface, and it ignores every other kind of selected object.
        /// </summary>
        internal bool IncludesUnresolvedReference(ComponentDiagramView view)
        {
            // An empty selection can hold no port, so the diagram-level menu is always built in
            // that case.
            if (view.Selection.Count == 0)
            {
                return false;
            }
            // Stops at the first port with an unresolved interface. For example, a box plus two
            // ports where only the second is unresolved returns true when the loop reaches that
            // port.
            foreach (var go in view.Selection)
            {
                if (go is DiagramBasePort && ((DiagramBasePort)go).HasUnresolvedInterface)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the corresponding context menu with respect to a diagram or a diagram element.
        /// </summary>
        /// <param name="view">The context view which is a diagram to show the diagram element.</param>
        /// <param name="diagramManagerPart">The diagram manager.</param>
        /// <returns>A new context menu for <paramref name="view"/>.</returns>
        internal ContextMenuStrip Create(ComponentDiagramView view, DiagramManagerPart diagramManagerPart)
        {
            // A new strip is made on each call, and the caller owns it. Its handlers can later be
            // detached with UnregisterEvents.
            var newMenu = new ContextMenuStrip();
            // Fills context and the element-kind set before any group is added, because every
            // Add...Range method and the CheckSet helpers read them.
            if (view.Selection.Count != 0)
            {
                context = view.Selection;
                this.CreateDiagramElementSet(view.Selection);
            }
            else
            {
                context = diagramManagerPart.ComponentDiagramView.ComponentDiagram;
                this.CreateDiagramElementSet(diagramManagerPart.ComponentDiagramView.ComponentDiagram);
            }

            // Any unresolved port switches to a reduced menu: resolve, remove or delete, rename or
            // edit, then help. None of the add, appearance, detail, export, service or property
            // groups appear in that menu.
            if (IncludesUnresolvedReference(view))
            {
                this.AddResolveReferencesRange(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddHelpContextMenu(diagramManagerPart, newMenu);
            }
            else
            {
                // Groups are added in a fixed order with a separator after each one. AddSeparator
                // adds nothing when the menu is empty or already ends with a separator, so a group
                // that adds no items leaves no doubled separator. For example, if the add group is
                // empty and the appearance group adds one item, the menu starts with that item and
                // not with a separator.
                this.AddAddRange(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.ModifyContextMenuForAppearance(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddDetailRange(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddAppearanceRange(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddEditRange(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddExportContextMenu(newMenu);
                AddSeparator(newMenu);
                this.AddServiceContextMenu(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddHelpContextMenu(diagramManagerPart, newMenu);
                AddSeparator(newMenu);
                this.AddPropertyContextMenu(newMenu);
                // Only one trailing separator can exist, because AddSeparator never adds two in a
                // row. Removing the last entry once is therefore enough. The property group may
                // add nothing, which would otherwise leave the separator placed after help at the
                // end.
                CleanUpSeparator(newMenu);
            }

            return newMenu;
        }

        #region Add-Menu

        /// <summary>
        /// Adds each element of a List&lt;IBaseElement&gt; one by one, and any other object as a
        /// single entry. Each selected GoObject is then added as well. Which kind an object maps to
        /// is decided by the set's Add method.
        /// </summary>
        private void CreateDiagramElementSet(object obj)
        {
            var elements = obj as List<IBaseElement>;
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    diagramElementSet.Add(element);
                }
            }
            else
            {
                diagramElementSet.Add(obj);
            }
            // The selection is added here in both branches. When Create passes the selection as
            // the argument, its objects go through Add both as the single argument and one by one.
            if (view.Selection != null && !view.Selection.IsEmpty)
            {
                foreach (var goObject in view.Selection)
                {
                    diagramElementSet.Add(goObject);
                }
            }
        }

        /// <summary>
        /// Builds an Add submenu. It is attached to the context menu only if at least one child was
        /// added, so a selection that qualifies for nothing shows no Add entry at all.
        /// </summary>
        private void AddAddRange(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // The add menu.
            var addMenuItem = new ToolStripMenuItem(CompositionDiagramResources.AddCaption);
            // With something selected, the submenu is only offered for a single object that
            // carries an entity or is a boundary. Several selected objects, or a text, note or
            // connection object, return at once, so no Add entry is attached.
            if (!view.Selection.IsEmpty)
            {
                if (view.Selection == null)
                {
                    return;
                }
                if (!this.IsSingleSelection)
                {
                    return;
                }
                var go = view.Selection.First;
                if (!(go is IDiagramElementWithEntity || go is Boundary))
                {
                    return;
                }
                // Kinds for which the Add submenu can have content. A set that matches none of
                // them, such as a mix of a port and an interface, skips the fill step, and the
                // still empty submenu is then dropped below.
                if (diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.AtomicSoftwareComponent)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.Boundary)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.Composition)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.Adapter)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.CalibrationComponent)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.AssemblyPort)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.DelegationPort)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.TriggerSenderInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.TriggerReceiverInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.NvDataSenderInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.NvDataReceiverInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.SenderInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ReceiverInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ClientInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ServerInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ModeSenderInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ModeReceiverInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.CalibrationSenderInterface)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.CalibrationReceiverInterface)
                    || diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SenderReceiverInterfaceElementsSubset)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.Operation)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.TriggerElement)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ModeDeclarationGroup)
                    || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.CalibrationElement))
                {
                    AddAddRangeForSelectedElement(go, addMenuItem, diagramManagerPart);
                }
            }
            else
            {
                // Nothing selected means the menu was opened on the diagram background, so
                // diagram-level items are offered.
                AddAddRangeForDiagram(addMenuItem, diagramManagerPart);
            }
            // Leaves out an Add entry with no children, for example when a selected kind passed
            // the check above but its branch added nothing.
            if (addMenuItem.DropDownItems.Count > 0)
            {
                contextMenuItems.Items.Add(addMenuItem);
            }
        }

        /// <summary>
        /// Sends the single selected object to the matching builder. The first branch that matches
        /// wins, so a selected Boundary always gets the diagram-level items even if the set also
        /// names other kinds. A set that matches no branch adds nothing, and the caller then drops
        /// the empty submenu.
        /// </summary>
        private void AddAddRangeForSelectedElement(GoObject goObject, ToolStripMenuItem contextMenuItems, DiagramManagerPart diagramManagerPart)
        {
            if (diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram)
                || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.Boundary)
                || goObject is Boundary)
            {
                AddAddRangeForDiagram(contextMenuItems, diagramManagerPart);
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SoftwareComponentsSubset))
            {
                this.AddAddRangeForSelectedSoftwareComponent(contextMenuItems, diagramManagerPart, goObject);
            }
            else if (diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.AssemblyPort)
                || diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.DelegationPort))
            {
                this.AddAddRangeForSelectedAssemblyPort(contextMenuItems, diagramManagerPart, goObject);
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset + ComponentDiagramDiagramElementSet.InterfaceElementsSubset))
            {
                this.AddAddRangeForSelectedInterfaceOrInterfaceElement(contextMenuItems, diagramManagerPart, goObject);
            }
        }

        /// <summary>
        /// Offers one add item for the interface family that the set belongs to. Its visibility
        /// comes from the entity's own CheckAdd method. That method is called on the selected
        /// interface itself, or on the parent interface when an element of the interface is
        /// selected. If neither cast applies, the item keeps its default visibility, except in the
        /// calibration branch, which starts hidden.
        /// </summary>
        private void AddAddRangeForSelectedInterfaceOrInterfaceElement(ToolStripMenuItem addMenuItem, DiagramManagerPart diagramManagerPart, GoObject goObject)
        {
            if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SenderReceiverInterfacesSubset + ComponentDiagramDiagramElementSet.SenderReceiverInterfaceElementsSubset))
            {
                // DropDownItems.Add with text, image and handler returns the new item, so its
                // visibility can be set right after it is added.
                var menu = addMenuItem.DropDownItems.Add(ComponentDiagramResources.VariableDataPrototypeCaption, DomainIcons.VariableDataPrototype, AddDataElementGuiCommand_Click);
                var interfaceInDiagram = goObject as InterfaceInDiagramBasics;
                if (interfaceInDiagram != null)
                {
                    var senderReceiverInterface = interfaceInDiagram.InterfaceInDiagram as ISenderReceiverInterface;
                    if (senderReceiverInterface != null)
                    {
                        // Hidden rather than disabled, so an interface that rejects new data
                        // elements shows no add item at all.
                        menu.Visible = senderReceiverInterface.CheckAddNewDataElement();
                    }
                }
                else
                {
                    // A selected data element is resolved through ParentInterface, so the check
                    // asks the interface that would receive the new entry.
                    var interfaceElementInDiagram = goObject as InterfaceElementInComponentDiagram;
                    if (interfaceElementInDiagram != null)
                    {
                        var senderReceiverInterface = interfaceElementInDiagram.ParentInterface.InterfaceInDiagram as ISenderReceiverInterface;
                        if (senderReceiverInterface != null)
                        {
                            menu.Visible = senderReceiverInterface.CheckAddNewDataElement();
                        }
                    }
                }
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.ClientServerInterfacesSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.Operation)))
            {
                var menu = addMenuItem.DropDownItems.Add(ComponentDiagramResources.AddOperationCaption, DomainIcons.ClientServerOperation, AddOperationGuiCommand_Click);
                var interfaceInDiagram = goObject as InterfaceInDiagramBasics;
                if (interfaceInDiagram != null)
                {
                    var clientServerInterface = interfaceInDiagram.InterfaceInDiagram as IClientServerInterface;
                    if (clientServerInterface != null)
                    {
                        menu.Visible = clientServerInterface.CheckAddNewOperation();
                    }
                }
                else
                {
                    var interfaceElementInDiagram = goObject as InterfaceElementInComponentDiagram;
                    if (interfaceElementInDiagram != null)
                    {
                        var clientServerInterface = interfaceElementInDiagram.ParentInterface.InterfaceInDiagram as IClientServerInterface;
                        if (clientServerInterface != null)
                        {
                            menu.Visible = clientServerInterface.CheckAddNewOperation();
                        }
                    }
                }
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.ModeSwitchInterfacesSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.ModeDeclarationGroup)))
            {
                var menu = addMenuItem.DropDownItems.Add(ComponentDiagramResources.AddModeDeclarationGroupPrototypeCaption, DomainIcons.ModeDeclarationGroupPrototype, AddModeDeclarationGroupGuiCommand_Click);
                var interfaceInDiagram = goObject as InterfaceInDiagramBasics;
                if (interfaceInDiagram != null)
                {
                    var modeSwitchInterface = interfaceInDiagram.InterfaceInDiagram as IModeSwitchInterface;
                    if (modeSwitchInterface != null)
                    {
                        menu.Visible = modeSwitchInterface.ModeGroup.CheckSetNew();
                    }
                }
                else
                {
                    var interfaceElementInDiagram = goObject as InterfaceElementInComponentDiagram;
                    if (interfaceElementInDiagram != null)
                    {
                        var modeSwitchInterface = interfaceElementInDiagram.ParentInterface.InterfaceInDiagram as IModeSwitchInterface;
                        if (modeSwitchInterface != null)
                        {
                            menu.Visible = modeSwitchInterface.ModeGroup.CheckSetNew();
                        }
                    }
                }
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.CalibrationInterfacesSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.CalibrationElement)))
            {
                var menu = addMenuItem.DropDownItems.Add(ComponentDiagramResources.AddParameterDataPrototypeCaption, DomainIcons.ParameterDataPrototype, AddCalibrationElementGuiCommand_Click);
                var interfaceInDiagram = goObject as InterfaceInDiagramBasics;
                // Starts hidden, so the parameter item only appears after a parameter interface
                // confirms that a new parameter can be added. When neither cast applies, it stays
                // hidden.
                menu.Visible = false;
                if (interfaceInDiagram != null)
                {
                    var parameterInterface = interfaceInDiagram.InterfaceInDiagram as IParameterInterface;
                    if (parameterInterface != null)
                    {
                        menu.Visible = parameterInterface.CheckAddNewParameter();
                    }
                }
                else
                {
                    var interfaceElementInDiagram = goObject as InterfaceElementInComponentDiagram;
                    if (interfaceElementInDiagram != null)
                    {
                        var parameterInterface = interfaceElementInDiagram.ParentInterface.InterfaceInDiagram as IParameterInterface;
                        if (parameterInterface != null)
                        {
                            menu.Visible = parameterInterface.CheckAddNewParameter();
                        }
                    }
                }
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.TriggerInterfacesSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.TriggerElement)))
            {
                var menu = addMenuItem.DropDownItems.Add(ComponentDiagramResources.AddTriggerCaption, DomainIcons.GenericArElementIcon, AddTriggerElementGuiCommand_Click);
                var interfaceInDiagram = goObject as InterfaceInDiagramBasics;
                if (interfaceInDiagram != null)
                {
                    var triggerInterface = interfaceInDiagram.InterfaceInDiagram as ITriggerInterface;
                    if (triggerInterface != null)
                    {
                        menu.Visible = triggerInterface.Triggers.CheckAddNew();
                    }
                }
                else
                {
                    var interfaceElementInDiagram = goObject as InterfaceElementInComponentDiagram;
                    if (interfaceElementInDiagram != null)
                    {
                        var triggerInterface = interfaceElementInDiagram.ParentInterface.InterfaceInDiagram as ITriggerInterface;
                        if (triggerInterface != null)
                        {
                            menu.Visible = triggerInterface.Triggers.CheckAddNew();
                        }
                    }
                }
            }
            else if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.NvDataInterfacesSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.DataElement)))
            {
                var menu = addMenuItem.DropDownItems.Add(ComponentDiagramResources.AddNvDataCaption, DomainIcons.VariableDataPrototype, AddNvDataElementGuiCommand_Click);
                var interfaceInDiagram = goObject as InterfaceInDiagramBasics;
                if (interfaceInDiagram != null)
                {
                    var nvDataInterface = interfaceInDiagram.InterfaceInDiagram as INvDataInterface;
                    if (nvDataInterface != null)
                    {
                        menu.Visible = nvDataInterface.NvDatas.CheckAddNew();
                    }
                }
                else
                {
                    var interfaceElementInDiagram = goObject as InterfaceElementInComponentDiagram;
                    if (interfaceElementInDiagram != null)
                    {
                        var nvDataInterface = interfaceElementInDiagram.ParentInterface.InterfaceInDiagram as INvDataInterface;
                        if (nvDataInterface != null)
                        {
                            menu.Visible = nvDataInterface.NvDatas.CheckAddNew();
                        }
                    }
                }
            }

            // Only selected interfaces get a separator and a text note item. A selected interface
            // element skips this block, so its submenu holds just the single add item above.
            if (diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset))
            {
                AddSeparator(addMenuItem);
                // The text note item always calls the view's handler directly and is enabled by
                // the view's own text note check.
                var menu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddTextNoteCaption, DiagramManagerResources._031203_16, diagramManagerPart.ComponentDiagramView.AddNewNoticeTextNode_Click);
                menu.Enabled = view.CheckAddTextNote();
            }
        }

        /// <summary>
        /// For a selected assembly or delegation port, offers creating a new interface of each
        /// family for that port, plus a text note. Each item is enabled by the port entity's
        /// matching CheckSetNew... call. If the object is not a DiagramBasePort, the submenu stays
        /// empty and is dropped by the caller.
        /// </summary>
        private void AddAddRangeForSelectedAssemblyPort(ToolStripMenuItem addMenuItem, DiagramManagerPart diagramManagerPart, GoObject goObject)
        {
            var diagramBasePort = goObject as DiagramBasePort;
            if (diagramBasePort != null)
            {
                // Ports of calibration components skip the five non-parameter interface kinds and
                // can only get the parameter interface item below.
                if (!(diagramBasePort.Component is CalibrationComponentInDiagramBasics))
                {
                    var senderInterfaceMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddSenderReceiverInterfaceCaption, DomainIcons.SenderReceiverInterface, diagramManagerPart.ComponentDiagramView.AddSenderInterfaceGuiCommand_PrimaryEventHandler);
                    senderInterfaceMenu.Enabled = diagramBasePort.PortInDiagram.CheckSetNewSenderReceiverInterface();

                    var clientInterfaceMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddClientServerInterfaceCaption, DomainIcons.ClientServerInterface, diagramManagerPart.ComponentDiagramView.AddServerInterfaceGuiCommand_PrimaryEventHandler);
                    clientInterfaceMenu.Enabled = diagramBasePort.PortInDiagram.CheckSetNewClientServerInterface();

                    var modeSwitchSenderInterfaceMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddModeSwitchSenderReceiverInterfaceCaption, DomainIcons.ModeSwitchInterface, diagramManagerPart.ComponentDiagramView.AddModeSwitchSenderInterfaceGuiCommand_PrimaryEventHandler);
                    modeSwitchSenderInterfaceMenu.Enabled = diagramBasePort.PortInDiagram.CheckSetNewModeSenderReceiverInterface();

                    var triggerInterfaceMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddTriggerInterfaceInterfaceCaption, DomainIcons.TriggerInterface, diagramManagerPart.ComponentDiagramView.AddTriggerInterfaceGuiCommand_PrimaryEventHandler);
                    triggerInterfaceMenu.Enabled = diagramBasePort.PortInDiagram.CheckSetNewTriggerInterface();

                    var nvDataInterfaceMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddNvDataInterfaceCaption, DomainIcons.NvDataInterface, diagramManagerPart.ComponentDiagramView.AddNvDataInterfaceGuiCommand_PrimaryEventHandler);
                    nvDataInterfaceMenu.Enabled = diagramBasePort.PortInDiagram.CheckSetNewNvDataInterface();
                }
                // Calibration
                if (!(diagramBasePort.Component is AtomicSoftwareComponentInComponentDiagram)
                    || !(diagramBasePort.Entity is IPPortPrototype))
                {
                    var calibrationSenderInterfaceMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddParameterInterfaceCaption, DomainIcons.ParameterInterface, diagramManagerPart.ComponentDiagramView.AddCalibrationSenderInterfaceGuiCommand_PrimaryEventHandler);
                    calibrationSenderInterfaceMenu.Enabled = diagramBasePort.PortInDiagram.CheckSetNewParameterInterface();
                }

                AddSeparator(addMenuItem);
                var menu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddTextNoteCaption, DiagramManagerResources._031203_16, diagramManagerPart.ComponentDiagramView.AddNewNoticeTextNode_Click);
                menu.Enabled = view.CheckAddTextNote();
            }
        }

        /// <summary>
        /// Offers adding provided or required ports to a selected component box. Both items, and
        /// the add-multiple item, are enabled by the node's CheckAddNewAssemblyPort. A selected
        /// object that is not a DiagramBaseNode gets both port items disabled and no add-multiple
        /// item. The text note item is added in both cases.
        /// </summary>
        private void AddAddRangeForSelectedSoftwareComponent(ToolStripMenuItem contextMenuItems, DiagramManagerPart diagramManagerPart, GoObject goObject)
        {
            var providerMenu = contextMenuItems.DropDownItems.Add(CompositionDiagramResources.AddProvidedPortCaption, DomainIcons.PortPrototype, diagramManagerPart.ComponentDiagramView.AddNewProvidedPort_PrimaryEventHandler);
            var requiredMenu = contextMenuItems.DropDownItems.Add(CompositionDiagramResources.AddRequiredPortCaption, DomainIcons.PortPrototype, diagramManagerPart.ComponentDiagramView.AddNewRequiredPort_PrimaryEventHandler);
            var diagramBasNode = goObject as DiagramBaseNode;
            if (diagramBasNode != null)
            {
                providerMenu.Enabled = diagramBasNode.CheckAddNewAssemblyPort();
                requiredMenu.Enabled = diagramBasNode.CheckAddNewAssemblyPort();
                // Visibility depends on the diagram's own software component, not on the selected
                // node. Every node in a diagram whose component is a parameter component type
                // therefore hides the required port item.
                requiredMenu.Visible = !(view.ComponentDiagram.SoftwareComponent is IParameterSwComponentType);
                // The handler is a method of this class that forwards to the diagram view, so
                // RemoveEvents can detach it.
                var menu = contextMenuItems.DropDownItems.Add(DiagramManagerResources.AddMultiplePortPrototyesCaption, null, addMultipleAssemblyPorts_Click);
                menu.Enabled = diagramBasNode.CheckAddNewAssemblyPort();
            }
            else
            {
                providerMenu.Enabled = false;
                requiredMenu.Enabled = false;
            }

            AddSeparator(contextMenuItems);
            var textMenu = contextMenuItems.DropDownItems.Add(CompositionDiagramResources.AddTextNoteCaption, DiagramManagerResources._031203_16, diagramManagerPart.ComponentDiagramView.AddNewNoticeTextNode_Click);
            textMenu.Enabled = view.CheckAddTextNote();
        }

        /// <summary>
        /// Diagram-level items: boundary, free text, diagram note and text note. Each is always
        /// added and enabled only by the view's matching check, so they show greyed out rather than
        /// missing when the view refuses them.
        /// </summary>
        private void AddAddRangeForDiagram(ToolStripMenuItem addMenuItem, DiagramManagerPart diagramManagerPart)
        {
            var boundaryMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddBoundaryCaption, DiagramManagerResources._031200_16, diagramManagerPart.ComponentDiagramView.AddBoundary_Click);
            boundaryMenu.Enabled = view.CheckAddBoundary();
            var textMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddTextCaption, DiagramManagerResources._031202_16, diagramManagerPart.ComponentDiagramView.AddNewFreeTextNode_Click);
            textMenu.Enabled = view.CheckAddText();
            var diagramInfoMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddDiagramNoteCaption, DiagramManagerResources._031201_16, diagramManagerPart.ComponentDiagramView.AddDiagramNotice_Click);
            diagramInfoMenu.Enabled = view.CheckAddNewDiagramNotice();
            var textNoteMenu = addMenuItem.DropDownItems.Add(CompositionDiagramResources.AddTextNoteCaption, DiagramManagerResources._031203_16, diagramManagerPart.ComponentDiagramView.AddNewNoticeTextNode_Click);
            textNoteMenu.Enabled = view.CheckAddTextNote();
        }

        #endregion

        #region Detail-Menu


        /// <summary>
        /// Adds show and hide items directly to the context menu, not to a submenu. A single
        /// assembly or delegation port gets hide-port and show-interfaces. Components get
        /// show-ports and show-interfaces. Interfaces get hide-interface. The three tests are
        /// separate, so a set matching more than one appends each matching pair in this order.
        /// </summary>
        private void AddDetailRange(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            if ((this.IsSingleSelection && this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.AssemblyPort))
                || (this.IsSingleSelection && this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.DelegationPort)))
            {
                var menu = (ToolStripMenuItem)contextMenuItems.Items.Add(ComponentDiagramResources.HideAssemblyPortCaption, null, this.HideAssemblyPortGuiCommand_Click);
                var trigger = (ToolStripMenuItem)contextMenuItems.Items.Add(ComponentDiagramResources.ShowInterfacesCaption, null, this.ShowInterfacesGuiCommand_Click);
            }
            if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SoftwareComponentsSubset))
            {
                var ports = (ToolStripMenuItem)contextMenuItems.Items.Add(ComponentDiagramResources.ShowPortsCaption, null, this.ShowPortsGuiCommand_Click);
                var interfaces = (ToolStripMenuItem)contextMenuItems.Items.Add(ComponentDiagramResources.ShowInterfacesCaption, null, this.ShowInterfacesGuiCommand_Click);
            }
            if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset))
            {
                var menu = (ToolStripMenuItem)contextMenuItems.Items.Add(ComponentDiagramResources.HideInterfaceCaption, null, this.HideInterfaceGuiCommand_Click);
            }
        }

        #endregion

        #region Appearance-Menu

        /// <summary>
        /// Grid options appear only when the menu targets the whole diagram. Each item is added
        /// only if the matching GUI command exists. Its check mark mirrors the diagram's current
        /// value, and it is enabled by the CheckSet helper for that setting.
        /// </summary>
        private void AddAppearanceRange(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            if (this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram))
            {
                if (diagramManagerPart.ComponentDiagramGuiCommands.ShowGridGuiCommand != null)
                {
                    // context is the diagram only when nothing was selected. Otherwise the cast
                    // yields null and the check mark is left unset.
                    var element = this.context as IGraphicalComponentDiagram;
                    var showGridMemu = (ToolStripMenuItem)contextMenuItems.Items.Add(diagramManagerPart.CompositionDiagramGuiCommands.ShowGridGuiCommand.Caption, null, showGridMenuItem_Click);
                    if (element != null)
                    {
                        showGridMemu.Checked = element.ShowGrid.Value;
                    }

                    showGridMemu.Enabled = this.CheckSetShowGrid();
                }
                if (diagramManagerPart.ComponentDiagramGuiCommands.SnapToGridGuiCommand != null)
                {
                    // Same pattern as the grid item. The check mark reflects SnapToGrid, and the
                    // click is forwarded to the snap GUI command inside a transaction.
                    var element = this.context as IGraphicalComponentDiagram;
                    var snapToGridMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(diagramManagerPart.ComponentDiagramGuiCommands.SnapToGridGuiCommand.Caption, null, snapToGridMenuItem_Click);
                    if (element != null)
                    {
                        snapToGridMenu.Checked = element.SnapToGrid.Value;
                    }

                    snapToGridMenu.Enabled = this.CheckSetSnapToGrid();
                }
            }
        }

        /// <summary>
        /// Removal items appear only for a non-empty set that is neither the diagram nor made only
        /// of software components. Additional diagram elements and diagram notes get Remove, which
        /// takes them out of the view. Interfaces, interface elements and assembly ports get
        /// Delete, which runs the delete GUI command. A set matching neither gets no removal item.
        /// </summary>
        private void AddEditRange(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            if (!this.diagramElementSet.IsEmpty()
                && !this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram)
                && !this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SoftwareComponentsSubset))
            {
                if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.AdditionalDiagramElements + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.DiagramNote)))
                {
                    if (diagramManagerPart.ComponentDiagramGuiCommands.DeleteGuiCommand != null)
                    {
                        var removeMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RemoveCaption, null, this.RemoveMenuItem_Click);
                        // Delete for Remove and Shift+Delete for the delete command are shown on
                        // the items, so the user sees which key matches which action.
                        removeMenu.ShortcutKeys = Keys.Delete;
                        removeMenu.Enabled = this.CheckRemove();
                    }
                }
                else if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset + ComponentDiagramDiagramElementSet.InterfaceElementsSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.AssemblyPort)))
                {
                    var deleteMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(diagramManagerPart.ComponentDiagramGuiCommands.DeleteGuiCommand.Caption, ComponentDiagramResources.DeleteIcon, this.deleteMenuItem_Click);
                    deleteMenu.ShortcutKeys = Keys.Shift | Keys.Delete;
                    deleteMenu.Enabled = this.CheckRemove();
                    diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Enabled = this.CheckRemove();
                }
            }

            // Rename or edit is offered only for exactly one selected object. Named elements such
            // as components, ports, interfaces, interface elements and boundaries start label
            // editing. Free text and text notes reuse the rename caption and F2, but start text
            // editing through EditMenuItem_Click.
            if (this.IsSingleSelection && !view.Selection.IsEmpty)
            {
                if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SoftwareComponentsSubset)
                    || this.diagramElementSet.Contains(ComponentDiagramDiagramElements.AssemblyPort)
                    || this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset)
                    || this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfaceElementsSubset)
                    || this.diagramElementSet.Contains(ComponentDiagramDiagramElements.Boundary))
                {
                    var renameMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RenameCaption, null, this.RenameMenuItem_Click);
                    renameMenu.ShortcutKeys = Keys.F2;
                    renameMenu.Enabled = this.CheckRename();
                }
                else if (this.diagramElementSet.Contains(ComponentDiagramDiagramElements.Text)
                    || this.diagramElementSet.Contains(ComponentDiagramDiagramElements.TextNote))
                {
                    var editMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RenameCaption, null, this.EditMenuItem_Click);
                    editMenu.ShortcutKeys = Keys.F2;
                    editMenu.Enabled = this.CheckEdit();
                }
            }
        }

        /// <summary>
        /// Builds the reduced menu used when a selected port has an unresolved interface. It
        /// mirrors the remove, delete and rename logic of AddEditRange and puts a resolve item
        /// first. Create calls it only when IncludesUnresolvedReference found a port, so the
        /// selection is never empty here even though the rename block below only tests
        /// IsSingleSelection.
        /// </summary>
        private void AddResolveReferencesRange(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // Computed once because both the resolve item and the removal items need the same
            // test.
            var isRemovableSelection = !this.diagramElementSet.IsEmpty()
                && !this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram)
                && !this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SoftwareComponentsSubset);

            // Resolve is offered only when every kind in the set is an assembly port. For example,
            // a port selected together with an interface gets no resolve item but can still get
            // Delete.
            if (isRemovableSelection && this.diagramElementSet.IsSubsetOf(new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.AssemblyPort)))
            {
                contextMenuItems.Items.Add(CompositionDiagramResources.ResolvedReferencCaption, null, this.resolveReference_Click);
                AddSeparator(contextMenuItems);
            }

            if (isRemovableSelection)
            {
                if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.AdditionalDiagramElements + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.DiagramNote)))
                {
                    if (diagramManagerPart.ComponentDiagramGuiCommands.DeleteGuiCommand != null)
                    {
                        var removeMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RemoveCaption, null, this.RemoveMenuItem_Click);
                        removeMenu.ShortcutKeys = Keys.Delete;
                        removeMenu.Enabled = this.CheckRemove();
                    }
                }
                else if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset + ComponentDiagramDiagramElementSet.InterfaceElementsSubset + new ComponentDiagramDiagramElementSet(ComponentDiagramDiagramElements.AssemblyPort)))
                {
                    var deleteMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(diagramManagerPart.ComponentDiagramGuiCommands.DeleteGuiCommand.Caption, ComponentDiagramResources.DeleteIcon, this.deleteMenuItem_Click);
                    deleteMenu.ShortcutKeys = Keys.Shift | Keys.Delete;
                    deleteMenu.Enabled = this.CheckRemove();
                    diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Enabled = this.CheckRemove();
                }
            }

            // Same rename or edit choice as in AddEditRange. Text nodes keep the rename caption
            // but start text editing.
            if (this.IsSingleSelection)
            {
                if (this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.SoftwareComponentsSubset)
                    || this.diagramElementSet.Contains(ComponentDiagramDiagramElements.AssemblyPort)
                    || this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfacesSubset)
                    || this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfaceElementsSubset)
                    || this.diagramElementSet.Contains(ComponentDiagramDiagramElements.Boundary))
                {
                    var renameMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RenameCaption, null, this.RenameMenuItem_Click);
                    renameMenu.ShortcutKeys = Keys.F2;
                    renameMenu.Enabled = this.CheckRename();
                }
                else if (this.diagramElementSet.Contains(ComponentDiagramDiagramElements.Text)
                    || this.diagramElementSet.Contains(ComponentDiagramDiagramElements.TextNote))
                {
                    var editMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RenameCaption, null, this.EditMenuItem_Click);
                    editMenu.ShortcutKeys = Keys.F2;
                    editMenu.Enabled = this.CheckEdit();
                }
            }
        }

        /// <summary>
        /// Export as bitmap or SVG is offered only for the diagram itself. Both items forward to
        /// the diagram manager's save commands.
        /// </summary>
        private void AddExportContextMenu(ContextMenuStrip contextMenuItems)
        {
            if (this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram))
            {
                var exportMenuItem = new ToolStripMenuItem(CompositionDiagramResources.ExportCaption);
                contextMenuItems.Items.Add(exportMenuItem);
                exportMenuItem.DropDownItems.Add(CompositionDiagramResources.SaveDiagramAsBitmapCaption, null, this.exportAsBitmap_Click);
                exportMenuItem.DropDownItems.Add(CompositionDiagramResources.SaveDiagramAsSVGCaption, null, this.exportAsSvg_Click);
            }
        }

        /// <summary>
        /// Validation is always offered. Locate in the AR view needs a single selection that is not
        /// the diagram, an additional element or a diagram note only. Opening the default diagram
        /// needs exactly one selected composition.
        /// </summary>
        private void AddServiceContextMenu(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            contextMenuItems.Items.Add(DiagramManagerResources.ValidationCaption, DiagramManagerResources.ValidateBranchIcon, this.validation_Click);

            // IsSingleSelection is also true with nothing selected, but then the set is the
            // diagram kind, which the first test excludes.
            if (!this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.ComponentDiagram)
                && !this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.AdditionalDiagramElements)
                && !this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.DiagramNote)
                && this.IsSingleSelection)
            {
                contextMenuItems.Items.Add(DiagramManagerResources.LocateCaption, DomainIcons.Project, this.locateInArView_Click);
            }

            if (this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.Composition) && this.IsSingleSelection)
            {
                contextMenuItems.Items.Add(DiagramManagerResources.OpenDefaultDiagramCaption, DomainIcons.CompositionDiagram, this.locateCompositionDiagram_Click);
            }
        }

        /// <summary>
        /// Help is always offered. help_Click chooses the topic from the first selected object.
        /// </summary>
        private void AddHelpContextMenu(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            contextMenuItems.Items.Add(DiagramBasicsResources.HelpCaption, DiagramBasicsResources.HelpIcon, this.help_Click);
        }

        /// <summary>
        /// Properties are offered for the diagram background or when the first selected object
        /// carries an entity.
        /// </summary>
        private void AddPropertyContextMenu(ContextMenuStrip contextMenuItems)
        {
            if (view.Selection.Count == 0 || view.Selection.First is IDiagramElementWithEntity)
            {
                var propertyMenu = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.CommonPropertyCaption, null, this.ShowProperty_PrimaryEventHandler);
                propertyMenu.ShortcutKeys = Keys.Alt | Keys.Enter;
                // XOR with Bold toggles the bold flag. Starting from Regular, Regular ^ Bold gives
                // Bold, so the item stands out as the default action. A font that is already bold
                // would lose the flag.
                propertyMenu.Font = new System.Drawing.Font(propertyMenu.Font.FontFamily, propertyMenu.Font.Size, propertyMenu.Font.Style ^ System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// Adds the Appearance item and a Z-order submenu. Appearance needs a single selection or
        /// none, excludes diagram notes, and excludes interface elements unless nothing is
        /// selected. Z-order needs a non-empty selection that is neither interface elements nor
        /// assembly ports only.
        /// </summary>
        internal void ModifyContextMenuForAppearance(DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            if (!this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.DiagramNote)
                && this.IsSingleSelection
                && (!this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfaceElementsSubset) || view.Selection.Count == 0))
            {
                contextMenuItems.Items.Add(DiagramManagerResources.AppearanceMenuItemCaption, null, this.ShowAppearanceDialog_PrimaryEventHandler);
            }

            if (!this.diagramElementSet.IsSubsetOf(ComponentDiagramDiagramElementSet.InterfaceElementsSubset)
                && view.Selection.Count != 0
                && !this.diagramElementSet.ContainsOnly(ComponentDiagramDiagramElements.AssemblyPort))
            {
                var zOrderMenuItem = new ToolStripMenuItem(DiagramManagerResources.ZOrderCaption);
                zOrderMenuItem.DropDownItems.Add(DiagramManagerResources.BringToTheFrontCaption, null, this.BringToFront_PrimaryEventHandler);
                zOrderMenuItem.DropDownItems.Add(DiagramManagerResources.SendToTheBackCaption, null, this.SendToBack_PrimaryEventHandler);
                contextMenuItems.Items.Add(zOrderMenuItem);
            }
        }

        /// <summary>
        /// Brings every selected element to the front in one working-step transaction, so the
        /// change counts as one user step.
        /// </summary>
        private void BringToFront_PrimaryEventHandler(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                this.diagramManager.ComponentDiagramView.BringAllSelectedElementToFront();
            }
        }

        /// <summary>
        /// Counterpart of BringToFront. It sends all selected elements to the back in one
        /// working-step transaction.
        /// </summary>
        private void SendToBack_PrimaryEventHandler(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                this.diagramManager.ComponentDiagramView.SendAllSelectedElementToBack();
            }
        }

        /// <summary>
        /// Asks whether ShowGrid may be set to true. It always asks about true, whatever the
        /// current value. It returns false whenever the menu was opened on a selection.
        /// </summary>
        private bool CheckSetShowGrid()
        {
            if (this.context is IGraphicalComponentDiagram)
            {
                var composition = (IGraphicalComponentDiagram)this.context;
                return composition.ShowGrid.CheckSet(true);
            }
            return false;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void AddDataElementGuiCommand_Click(object sender, System.EventArgs e)
        {
            // Adds one data element per selected interface. A selected element of an interface
            // adds one to its parent interface instead. ToArray takes a snapshot, so changes to
            // the selection while elements are added do not change which objects are visited. For
            // example, two selected elements of the same interface add two new data elements to
            // that interface.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (this.CheckSelection())
                {
                    foreach (GoObject selection in view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            this.view.AddNewDataElement(interfaceInDiagram);
                        }
                        else
                        {
                            var interfaceElementInDiagram = selection as InterfaceElementInDiagramBasics;
                            if (interfaceElementInDiagram != null)
                            {
                                this.view.AddNewDataElement(interfaceElementInDiagram.ParentInterface);
                            }
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void AddTriggerElementGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (this.CheckSelection())
                {
                    // Same walk as the data element handler, but it calls AddNewTrigger. Objects
                    // that are neither an interface nor an interface element are skipped.
                    foreach (GoObject selection in this.view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            this.view.AddNewTrigger(interfaceInDiagram);
                        }
                        else
                        {
                            var interfaceElementInDiagram = selection as InterfaceElementInDiagramBasics;
                            if (interfaceElementInDiagram != null)
                            {
                                this.view.AddNewTrigger(interfaceElementInDiagram.ParentInterface);
                            }
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void AddNvDataElementGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (this.CheckSelection())
                {
                    // NV data version of the same walk. An interface gets a new NV data entry
                    // directly, and an interface element passes its parent interface.
                    foreach (GoObject selection in this.view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            this.view.AddNewNvData(interfaceInDiagram);
                        }
                        else
                        {
                            var interfaceElementInDiagram = selection as InterfaceElementInDiagramBasics;
                            if (interfaceElementInDiagram != null)
                            {
                                this.view.AddNewNvData(interfaceElementInDiagram.ParentInterface);
                            }
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void AddOperationGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (this.CheckSelection())
                {
                    // Adds one operation per selected interface or per parent of a selected
                    // element. Everything runs in a single working step, so all the additions form
                    // one user step.
                    foreach (GoObject selection in this.view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            this.view.AddNewOperation(interfaceInDiagram);
                        }
                        else
                        {
                            var interfaceElementInDiagram = selection as InterfaceElementInDiagramBasics;
                            if (interfaceElementInDiagram != null)
                            {
                                this.view.AddNewOperation(interfaceElementInDiagram.ParentInterface);
                            }
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void AddModeDeclarationGroupGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (this.CheckSelection())
                {
                    // Calls AddNewModeDeclarationGroup for each qualifying selected object,
                    // resolving elements to their parent interface as the other add handlers do.
                    foreach (GoObject selection in this.view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            this.view.AddNewModeDeclarationGroup(interfaceInDiagram);
                        }
                        else
                        {
                            var interfaceElementInDiagram = selection as InterfaceElementInDiagramBasics;
                            if (interfaceElementInDiagram != null)
                            {
                                this.view.AddNewModeDeclarationGroup(interfaceElementInDiagram.ParentInterface);
                            }
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void AddCalibrationElementGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (this.CheckSelection())
                {
                    // Calls AddNewCalibrationElementArray on the view for each selected interface,
                    // or for the parent of each selected interface element.
                    foreach (GoObject selection in view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            view.AddNewCalibrationElementArray(interfaceInDiagram);
                        }
                        else
                        {
                            var interfaceElementInDiagram = selection as InterfaceElementInDiagramBasics;
                            if (interfaceElementInDiagram != null)
                            {
                                view.AddNewCalibrationElementArray(interfaceElementInDiagram.ParentInterface);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snap counterpart of CheckSetShowGrid. It asks whether SnapToGrid may be set to true and
        /// returns false when the context is a selection.
        /// </summary>
        private bool CheckSetSnapToGrid()
        {
            if (context is IGraphicalComponentDiagram)
            {
                var composition = (IGraphicalComponentDiagram)context;
                return composition.SnapToGrid.CheckSet(true);
            }
            return false;
        }

        /// <summary>
        /// True only when the view exists and has a non-null, non-empty selection. The add, hide
        /// and show handlers do nothing otherwise.
        /// </summary>
        private bool CheckSelection()
        {
            if (view != null && view.Selection != null && !view.Selection.IsEmpty)
            {
                return true;
            }
            return false;
        }

        #endregion


        #region Primary event handlers

        /// <summary>
        /// Detaches this class's handlers from every item of a menu built by Create, recursing into
        /// submenus. Nothing is removed from the item collections, so walking from last to first
        /// gives the same result as walking forward. A null strip is ignored.
        /// </summary>
        internal void UnregisterEvents(ContextMenuStrip contextMenuStrip)
        {
            if (contextMenuStrip != null)
            {
                for (var index = contextMenuStrip.Items.Count - 1; index >= 0; index--)
                {
                    RemoveEventIterator(contextMenuStrip.Items[index]);
                }
            }
        }

        /// <summary>
        /// A menu item's children are each detached and, when they are menu items, walked again,
        /// before the item itself is detached. A nested menu item is therefore passed to
        /// RemoveEvents twice. Removing a handler that is not attached has no effect on a .NET
        /// event.
        /// </summary>
        private void RemoveEventIterator(ToolStripItem target)
        {
            var item = target as ToolStripMenuItem;
            if (item != null)
            {
                // remove all childs
                for (var index = item.DropDownItems.Count - 1; index >= 0; index--)
                {
                    this.RemoveEvents(item.DropDownItems[index]);
                    if (item.DropDownItems[index] is ToolStripMenuItem)
                    {
                        this.RemoveEventIterator(item.DropDownItems[index] as ToolStripMenuItem);
                    }
                }
                this.RemoveEvents(item);
            }
            else
            {
                this.RemoveEvents(target);
            }
        }

        /// <summary>
        /// Removes each click handler of this class from one item. A new EventHandler for the same
        /// instance and method compares equal to the one added, so the removal matches. Handlers
        /// that belong to the view, such as the add-interface or add-boundary handlers, are not
        /// listed and stay attached.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void RemoveEvents(ToolStripItem item)
        {
            // remove the item's event handlers
            item.Click -= new System.EventHandler(this.deleteMenuItem_Click);
            item.Click -= new System.EventHandler(this.validation_Click);
            item.Click -= new System.EventHandler(this.ShowProperty_PrimaryEventHandler);
            item.Click -= new System.EventHandler(this.exportAsBitmap_Click);
            item.Click -= new System.EventHandler(this.exportAsSvg_Click);
            item.Click -= new System.EventHandler(this.help_Click);
            item.Click -= new System.EventHandler(this.locateCompositionDiagram_Click);
            item.Click -= new System.EventHandler(this.locateInArView_Click);
            item.Click -= new System.EventHandler(this.resolveReference_Click);
            item.Click -= new System.EventHandler(this.showGridMenuItem_Click);
            item.Click -= new System.EventHandler(this.snapToGridMenuItem_Click);
            item.Click -= new System.EventHandler(this.SendToBack_PrimaryEventHandler);
            item.Click -= new System.EventHandler(this.BringToFront_PrimaryEventHandler);
            item.Click -= new System.EventHandler(this.ShowAppearanceDialog_PrimaryEventHandler);
            item.Click -= new System.EventHandler(this.RenameMenuItem_Click);
            item.Click -= new System.EventHandler(this.ShowInterfacesGuiCommand_Click);
            item.Click -= new System.EventHandler(this.ShowPortsGuiCommand_Click);

            // add further event items to be removed here
            item.Click -= new System.EventHandler(this.addMultipleAssemblyPorts_Click);
            // The add, hide, remove and edit handlers are detached here too. Any new handler this
            // class attaches needs a matching line in this list to be detached.
            item.Click -= new System.EventHandler(this.AddModeDeclarationGroupGuiCommand_Click);
            item.Click -= new System.EventHandler(this.AddCalibrationElementGuiCommand_Click);
            item.Click -= new System.EventHandler(this.AddDataElementGuiCommand_Click);
            item.Click -= new System.EventHandler(this.AddNvDataElementGuiCommand_Click);
            item.Click -= new System.EventHandler(this.AddTriggerElementGuiCommand_Click);
            item.Click -= new System.EventHandler(this.AddOperationGuiCommand_Click);
            item.Click -= new System.EventHandler(this.HideInterfaceGuiCommand_Click);
            item.Click -= new System.EventHandler(this.HideAssemblyPortGuiCommand_Click);
            item.Click -= new System.EventHandler(this.RemoveMenuItem_Click);
            item.Click -= new System.EventHandler(this.EditMenuItem_Click);
        }

        /// <summary>
        /// Shows the selected element's entity in the AR view. It runs only when the menu was
        /// opened on a ComponentDiagramView and exactly one object with an entity is selected.
        /// </summary>
        internal void locateInArView_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                // The item is a top-level entry, so its Owner is the context menu strip, whose
                // SourceControl is the control the menu was opened on.
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var view = (ComponentDiagramView)source.SourceControl;
                    if (view.Selection.Count == 1)
                    {
                        var go = view.Selection.First();
                        if (go is IDiagramElementWithEntity)
                        {
                            this.diagramManager.RpArView.Locate(((IDiagramElementWithEntity)go).Entity, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the composition diagram for a single selected composition box, using the box's
        /// entity as an ICompositionSwComponentType. A null entity opens nothing.
        /// </summary>
        private void locateCompositionDiagram_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var view = (ComponentDiagramView)source.SourceControl;
                    if (view.Selection.Count == 1)
                    {
                        var go = view.Selection.First();
                        if (go is CompositionInComponentDiagram)
                        {
                            var composition = (ICompositionSwComponentType)((CompositionInComponentDiagram)go).Entity;
                            if (composition != null)
                            {
                                this.diagramManager.OpenCompositionDiagram(composition);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick a port interface for a port whose interface is unresolved and assigns
        /// it if the port accepts it. The dialog allows a single choice, starts from the port's
        /// view model and lists IPortInterface elements under the project's AUTOSAR root. The first
        /// selected object must be a DiagramBasePort, otherwise nothing happens.
        /// </summary>
        private void resolveReference_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var view = (ComponentDiagramView)source.SourceControl;
                    var selection = view.Selection.First;
                    if (selection != null && selection is DiagramBasePort)
                    {
                        var model = new ComplexSelectionViewModel();
                        var dialog = (FilteredTreeViewModel)model;
                        var rootElement = ((IDialogManagerWPF)this.diagramManager.RpDialogManager).GetViewModelForBaseElement(((DiagramBasePort)selection).PortInDiagram);
                        dialog.SelectionMode = SelectionMode.Single;
                        rootElement.DialogManager = (IDialogManagerWPF)this.diagramManager.RpDialogManager;
                        // ShowDialog returns a nullable result. Only true continues, so a
                        // cancelled or closed dialog changes nothing.
                        var result = model.ShowDialog<IPortInterface>(rootElement, ((DiagramBasePort)selection).PortInDiagram.GetProject().RootAUTOSAR.Value);

                        if (result == true && dialog.SelectedTreeElements.Count > 0)
                        {
                            // Only the first chosen tree element is used. If it is not a port
                            // interface, no assignment is made, but the diagram is still updated
                            // below.
                            if (((ReferrableTreeElementViewModel)dialog.SelectedTreeElements[0]).Element is IPortInterface)
                            {
                                var portInterface = (IPortInterface)((ReferrableTreeElementViewModel)dialog.SelectedTreeElements[0]).Element;

                                // The interface kind picks which CheckSetNew and SetNew pair is
                                // used on the port, and the first matching kind wins.
                                if (portInterface is ISenderReceiverInterface)
                                {
                                    if (((DiagramBasePort)selection).PortInDiagram.CheckSetNewSenderReceiverInterface(portInterface))
                                    {
                                        ((DiagramBasePort) selection).PortInDiagram.SetNewSenderReceiverInterface(portInterface);
                                    }

                                    else
                                    {
                                        // An interface the port refuses leaves the port unchanged
                                        // and submits an incompatibility message.
                                        new ElementNotCompatibleErrorMessage().Submit();
                                    }
                                }
                                else if (portInterface is IClientServerInterface)
                                {
                                    if (((DiagramBasePort)selection).PortInDiagram.CheckSetNewClientServerInterface(portInterface))
                                    {
                                        ((DiagramBasePort)selection).PortInDiagram.SetNewClientServerInterface(portInterface);
                                    }
                                    else
                                    {
                                        new ElementNotCompatibleErrorMessage().Submit();
                                    }
                                }
                                else if (portInterface is IParameterInterface)
                                {
                                    if (((DiagramBasePort)selection).PortInDiagram.CheckSetNewParameterInterface(portInterface))
                                    {
                                        ((DiagramBasePort)selection).PortInDiagram.SetNewParameterInterface(portInterface);
                                    }
                                    else
                                    {
                                        new ElementNotCompatibleErrorMessage().Submit();
                                    }
                                }
                                else if (portInterface is IModeSwitchInterface)
                                {
                                    if (((DiagramBasePort)selection).PortInDiagram.CheckSetNewModeSenderReceiverInterface(portInterface))
                                    {
                                        ((DiagramBasePort)selection).PortInDiagram.SetNewModeSenderReceiverInterface(portInterface);
                                    }
                                    else
                                    {
                                        new ElementNotCompatibleErrorMessage().Submit();
                                    }
                                }
                                else if (portInterface is ITriggerInterface)
                                {
                                    if (((DiagramBasePort)selection).PortInDiagram.CheckSetNewTriggerInterface(portInterface))
                                    {
                                        ((DiagramBasePort)selection).PortInDiagram.SetNewTriggerInterface(portInterface);
                                    }
                                    else
                                    {
                                        new ElementNotCompatibleErrorMessage().Submit();
                                    }
                                }
                                else if (portInterface is INvDataInterface)
                                {
                                    if (((DiagramBasePort)selection).PortInDiagram.CheckSetNewNvDataInterface(portInterface))
                                    {
                                        ((DiagramBasePort)selection).PortInDiagram.SetNewNvDataInterface(portInterface);
                                    }
                                    else
                                    {
                                        new ElementNotCompatibleErrorMessage().Submit();
                                    }
                                }

                            }
                            // Runs after any confirmed choice, whether or not an interface was
                            // assigned, so the diagram redraws the port's new state.
                            view.Doc.UpdateDiagram();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects entities to validate in one macro transaction. Nothing selected validates the
        /// diagram's software component. Otherwise it takes the entity of each selected object that
        /// has one. A selection holding only text or notes passes an empty list to the validation
        /// manager.
        /// </summary>
        internal void validation_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var diagramValidationObjectsList = new List<IBaseElement>();
                    var view = (ComponentDiagramView)source.SourceControl;

                    if (view.Selection.Count == 0)
                    {
                        diagramValidationObjectsList.Add(view.ComponentDiagram.SoftwareComponent);
                    }
                    else
                    {
                        foreach (var selectedElement in view.Selection)
                        {
                            if (selectedElement != null && (selectedElement is IDiagramElementWithEntity && ((IDiagramElementWithEntity)selectedElement).Entity != null))
                            {
                                diagramValidationObjectsList.Add(((IDiagramElementWithEntity)selectedElement).Entity);
                            }
                        }
                    }
                    this.diagramManager.RpValidationManager.ValidateUserDriven(diagramValidationObjectsList);
                }
            }
        }

        /// <summary>
        /// Forwards to the snap-to-grid GUI command inside a working-step transaction, passing on
        /// the click's event arguments.
        /// </summary>
        private void snapToGridMenuItem_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                this.diagramManager.ComponentDiagramGuiCommands.SnapToGridGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Forwards to the show-grid GUI command of the component diagram in a working-step
        /// transaction.
        /// </summary>
        private void showGridMenuItem_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                this.diagramManager.ComponentDiagramGuiCommands.ShowGridGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Forwards the click unchanged to the diagram view's add-multiple-ports handler. The
        /// diagram manager's DiagramView must be a ComponentDiagramView for the cast to succeed. No
        /// transaction is opened here.
        /// </summary>
        private void addMultipleAssemblyPorts_Click(object sender, System.EventArgs e)
        {
            ((ComponentDiagramView)this.diagramManager.DiagramView).AddMultiplePorts_PrimaryEventHandler(sender, e);
        }

        /// <summary>
        /// Bitmap export through the diagram manager's save command, wrapped in a macro
        /// transaction.
        /// </summary>
        private void exportAsBitmap_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                this.diagramManager.ComponentDiagramGuiCommands.SaveDiagramAsBitmapGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// SVG export through the diagram manager's save command, wrapped in a macro transaction.
        /// </summary>
        private void exportAsSvg_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                this.diagramManager.ComponentDiagramGuiCommands.SaveDiagramAsSvgGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// With nothing selected, opens the diagram appearance form for the whole diagram.
        /// Otherwise it opens the element appearance form for the first selected object when that
        /// object is a node, port, connection, interface, boundary, text note or free text. Other
        /// objects open nothing. Each form is modal and disposed by its using block.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        private void ShowAppearanceDialog_PrimaryEventHandler(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var view = (ComponentDiagramView)source.SourceControl;
                    if (view.Selection.Count == 0)
                    {
                        using (var diagramAppearanceForm = new DiagramAppearanceForm())
                            {
                                diagramAppearanceForm.Diagram = view.ComponentDiagram;
                                diagramAppearanceForm.ShowDialog();
                            }
                    }
                    else
                    {
                        var go = view.Selection.First;
                        if (go != null)
                        {
                            if (go is DiagramBaseNode ||
                                go is DiagramBasePort ||
                                go is ConnectionInDiagramBasics ||
                                go is InterfaceInDiagramBasics ||
                                go is Boundary ||
                                go is NoticeTextNode ||
                                go is FreeTextNode)
                            {
                                using (var elementAppearanceForm = new ElementAppearanceForm())
                                {
                                    elementAppearanceForm.SelectedElement = go;
                                    elementAppearanceForm.ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the component diagram delete GUI command in one working step, forwarding the
        /// click's event arguments.
        /// </summary>
        private void deleteMenuItem_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                this.diagramManager.ComponentDiagramGuiCommands.DeleteGuiCommand.CallPrimaryEventHandler(e);
            }

        }

        /// <summary>
        /// Hides every selected interface and skips every other selected object. The snapshot from
        /// ToArray keeps the loop unaffected if hiding changes the selection.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void HideInterfaceGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (CheckSelection())
                {
                    foreach (var selection in this.view.Selection.ToArray())
                    {
                        var interfaceInDiagram = selection as InterfaceInDiagramBasics;
                        if (interfaceInDiagram != null)
                        {
                            interfaceInDiagram.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets Visible to false on each selected object that casts to
        /// AssemblyPortInComponentDiagram. Other selected objects, including ones that do not match
        /// this cast, are left as they are.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        internal void HideAssemblyPortGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (CheckSelection())
                {
                    foreach (var selection in this.view.Selection.ToArray())
                    {
                        var assemblyPortInDiagram = selection as AssemblyPortInComponentDiagram;
                        if (assemblyPortInDiagram != null)
                        {
                            ((GoObject)(assemblyPortInDiagram)).Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the show-interfaces dialog for the view, then calls SelectElement with null. It
        /// only needs some selection to exist.
        /// </summary>
        internal void ShowInterfacesGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (CheckSelection())
                {
                    DiagramBasePort.ShowInterfacesDialog(view);
                    this.view.SelectElement(null);
                }
            }
        }

        /// <summary>
        /// Shows the assembly ports of the first selected node, then selects that node again.
        /// Nothing happens if the first object is not a DiagramBaseNode.
        /// </summary>
        internal void ShowPortsGuiCommand_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (CheckSelection())
                {
                    var node = this.view.Selection.First as DiagramBaseNode;
                    if (node != null)
                    {
                        node.ShowAssemblyPorts(this.view);
                        this.view.SelectElement(node);
                    }
                }
            }
        }

        /// <summary>
        /// Shows help for the first selected object. Nodes, ports and interfaces show their
        /// entity's own help context. Boundaries, text notes, free texts and diagram info notices
        /// use a fixed topic id. The general help topic is shown when nothing is selected, when no
        /// case matches, or when the fixed topic cannot be created.
        /// </summary>
        private void help_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var view = (ComponentDiagramView)source.SourceControl;
                    var go = view.Selection.First;
                    if (go != null)
                    {
                        int defaultHelpId = 0;
                        // Types are tested in this order and the first match decides, so the
                        // specific types come before the general node, port and interface cases.
                        if (go is Boundary)
                        {
                            defaultHelpId = 180;
                        }
                        else if (go is NoticeTextNode)
                        {
                            defaultHelpId = 181;
                        }
                        else if (go is FreeTextNode)
                        {
                            defaultHelpId = 182;
                        }
                        else if (go is DiagramInfoNotice)
                        {
                            defaultHelpId = 183;
                        }
                        else if (go is DiagramBaseNode)
                        {
                            ((IBaseElement)((DiagramBaseNode)go).Entity).GetHelpContext().Show();
                            return;

                        }
                        else if (go is DiagramBasePort)
                        {
                            ((IBaseElement)((DiagramBasePort)go).Entity).GetHelpContext().Show();
                            return;
                        }
                        else if (go is InterfaceInDiagramBasics)
                        {
                            ((IBaseElement)((InterfaceInDiagramBasics)go).Entity).GetHelpContext().Show();
                            return;
                        }

                        // An id of 0 means no fixed topic was chosen. A null help context also
                        // falls through to the general topic.
                        if (defaultHelpId != 0)
                        {
                            IHelpContext help = HelpManager.CreateHelpContext(101, 420, defaultHelpId);
                            if (help != null)
                            {
                                help.Show();
                                return;
                            }
                        }
                    }
                    HelpManager.CreateHelpContext(94, 400, 0).Show();
                }
            }
        }

        /// <summary>
        /// Starts in-place text editing for the primary selection when it is a text note or free
        /// text with a text part. Other primary objects, or a missing text part, do nothing.
        /// </summary>
        internal void EditMenuItem_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {

                if (this.view != null && this.view.Selection != null && this.view.Selection.Primary != null)
                {
                    if (this.view.Selection.Primary is NoticeTextNode)
                    {
                        if (((NoticeTextNode)this.view.Selection.Primary).TextNodeText != null)
                        {
                            ((NoticeTextNode)this.view.Selection.Primary).TextNodeText.DoBeginEdit(view);
                        }
                    }
                    else if (this.view.Selection.Primary is FreeTextNode)
                    {
                        if (((FreeTextNode)this.view.Selection.Primary).TextNodeText != null)
                        {
                            ((FreeTextNode)this.view.Selection.Primary).TextNodeText.DoBeginEdit(view);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts in-place label editing on the primary selection. Nodes, ports, interfaces and
        /// interface elements edit their Label, and a boundary edits its Caption. A missing label
        /// or caption, or any other type, does nothing.
        /// </summary>
        internal void RenameMenuItem_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.Macro))
            {
                if (this.view != null && this.view.Selection != null && this.view.Selection.Primary != null)
                {
                    if (this.view.Selection.Primary is DiagramBaseNode)
                    {
                        if (((DiagramBaseNode)this.view.Selection.Primary).Label != null)
                        {
                            ((DiagramBaseNode)this.view.Selection.Primary).Label.DoBeginEdit(view);
                        }
                    }
                    else if (this.view.Selection.Primary is AssemblyPortInComponentDiagram)
                    {
                        if (((AssemblyPortInComponentDiagram)this.view.Selection.Primary).Label != null)
                        {
                            ((AssemblyPortInComponentDiagram)this.view.Selection.Primary).Label.DoBeginEdit(view);
                        }
                    }
                    else if (this.view.Selection.Primary is Boundary)
                    {
                        if (((Boundary)this.view.Selection.Primary).Caption != null)
                        {
                            ((Boundary)this.view.Selection.Primary).Caption.DoBeginEdit(view);
                        }
                    }
                    else if (this.view.Selection.Primary is InterfaceInDiagramBasics)
                    {
                        if (((InterfaceInDiagramBasics)this.view.Selection.Primary).Label != null)
                        {
                            ((InterfaceInDiagramBasics)this.view.Selection.Primary).Label.DoBeginEdit(view);
                        }
                    }
                    else if (this.view.Selection.Primary is InterfaceElementInDiagramBasics)
                    {
                        if (((InterfaceElementInDiagramBasics)this.view.Selection.Primary).Label != null)
                        {
                            ((InterfaceElementInDiagramBasics)this.view.Selection.Primary).Label.DoBeginEdit(view);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the view's current selection in one working step. This is the action behind the
        /// Remove item for additional diagram elements and notes.
        /// </summary>
        internal void RemoveMenuItem_Click(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                if (view != null)
                {
                    view.RemoveSelection();
                }
            }
        }

        /// <summary>
        /// Opens the property dialog for the diagram's software component when nothing is selected.
        /// Otherwise it opens it for the entity of the first selected object, if that object has
        /// one.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This warning was suppressed on Tasks 8.3 and framed for reconsideration on task 5.6. Justification is the reason for splitting this method. " + "Tracker-ID: 9126")]
        private void ShowProperty_PrimaryEventHandler(object sender, System.EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.WorkingStep))
            {
                var source = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
                if (source.SourceControl is ComponentDiagramView)
                {
                    var view = (ComponentDiagramView)source.SourceControl;
                    if (view.Selection.Count == 0)
                    {
                        this.diagramManager.RpDialogManager.ShowDialog(view.ComponentDiagram.SoftwareComponent);
                    }
                    else
                    {
                        var selection = view.Selection.First;
                        if (selection != null && selection is IDiagramElementWithEntity && ((IDiagramElementWithEntity)selection).Entity != null)
                        {
                            this.diagramManager.RpDialogManager.ShowDialog(((IDiagramElementWithEntity)selection).Entity);
                        }
                    }
                }
            }
        }

        #endregion

        #region extension point

        /// <summary>
        /// Returns true unconditionally, so the Remove and Delete items it controls are always
        /// enabled.
        /// </summary>
        private bool CheckRemove()
        {
            return true;
        }

        /// <summary>
        /// Returns true unconditionally, so the text Edit item is always enabled.
        /// </summary>
        private bool CheckEdit()
        {
            return true;
        }

        /// <summary>
        /// Returns false if any selected node's component element or any selected port's entity
        /// reports that it is not writeable. Other objects, or a missing view, selection or
        /// diagram, give true. For example, two selected boxes where one is read-only disable
        /// Rename.
        /// </summary>
        private bool CheckRename()
        {
            if (this.view != null && this.view.Selection != null && this.view.ComponentDiagram != null)
            {
                foreach (var go in this.view.Selection)
                {
                    if (go is DiagramBaseNode && ((DiagramBaseNode)go).ComponentElement != null)
                    {
                        var comp = ((DiagramBaseNode)go).ComponentElement;
                        if (!(bool)comp.CheckIsWriteable())
                        {
                            return false;
                        }
                    }
                    else if (go is DiagramBasePort && ((DiagramBasePort)go).PortInDiagram != null)
                    {
                        var port = ((DiagramBasePort)go).PortInDiagram;
                        if (!(bool)port.CheckIsWriteable())
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds a separator only after at least one item and never directly after another
        /// separator. The context menu therefore never starts with one or shows two in a row.
        /// </summary>
        private static void AddSeparator(ContextMenuStrip menu)
        {
            if (menu.Items.Count > 0 && !((menu.Items[menu.Items.Count - 1]) is System.Windows.Forms.ToolStripSeparator))
            {
                menu.Items.Add(new ToolStripSeparator());
            }
        }

        /// <summary>
        /// Submenu version of AddSeparator. It is used before the text note items, so an empty
        /// submenu gets no leading separator.
        /// </summary>
        private static void AddSeparator(ToolStripMenuItem menu)
        {
            if (menu.DropDownItems.Count > 0 && !((menu.DropDownItems[menu.DropDownItems.Count - 1]) is System.Windows.Forms.ToolStripSeparator))
            {
                menu.DropDownItems.Add(new ToolStripSeparator());
            }
        }

        /// <summary>
        /// Removes a single trailing separator. One pass is enough because AddSeparator never
        /// leaves two separators next to each other.
        /// </summary>
        private static void CleanUpSeparator(ContextMenuStrip menu)
        {
            if (menu.Items.Count > 0 && menu.Items[menu.Items.Count - 1] is ToolStripSeparator)
            {
                menu.Items.RemoveAt(menu.Items.Count - 1);
            }
        }

        #region ContextMenu functions


        /// <summary>
        /// Sets the GroupFlag for a menu item in order to create a MenuItem-Group.
        /// </summary>
        /// <param name="menuItem">MenuItem, which should inveil a new group</param>
        private void GroupMenuItem(IMenuItem menuItem)
        {
            // On the first call both flags are true, so the else branch runs and no group start is
            // set. Afterwards both flags are false, and BeginGroup is set only when newGroup is
            // true again while emptyGroup is false.
            if (newGroup && !emptyGroup)
            {
                menuItem.BeginGroup = true;
                newGroup = false;
            }
            else
            {
                newGroup = false;
            }
            emptyGroup = false;
        }

        #endregion
        #endregion
    }
}
