/*
 * Builds the Windows Forms context menu for a composition diagram view and wires its items to
 * diagram operations. Create first classifies the current selection, or the diagram itself when
 * nothing is selected, into the ContainedElements bit set and the multiSelection flag. Every
 * Add... method then reads that shared state to decide which items to add, show or enable. A
 * selection holding an unresolved component or port interface gets only a repair menu plus help.
 * Click handlers each open a user transaction, recover the view from the clicked item's
 * ContextMenuStrip or from the stored DiagramManagerPart, and forward to GUI commands, dialogs,
 * validation or the AR view; UnregisterEvents walks a built menu to detach those handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.Interfaces;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.Diagrams;
using torneTec.SystemDesk.Entities.Enums;
using torneTec.SystemDesk.Entities.Properties;
using Northwoods.Go;
using System.Linq;
using ClientServerInterface = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IClientServerInterface;
using ModeSwitchSenderInterface = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IModeSwitchInterface;
using NvDataInterface = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.INvDataInterface;
using ParameterInterface = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IParameterInterface;
using SenderReceiverInterface = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.ISenderReceiverInterface;
using TriggerInterface = torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.ITriggerInterface;
using SelectionMode = torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.SelectionMode;
using IGraphicalCompositionDiagram = torneTec.SystemDesk.Entities.Diagram.IGraphicalCompositionDiagram;

namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram
{
    /// <summary>
    /// This class is responsible for the context menu of the component diagram element.
    /// </summary>
    internal class CompositionDiagramContextMenu : CommonDiagramContextMenu
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositionDiagramContextMenu" /> class.
        /// </summary>
        /// <param name="diagramManager">The diagram manager.</param>
        public CompositionDiagramContextMenu(DiagramManagerPart diagramManager)
        {
            // Kept for the click handlers, which reach the GUI commands, the dialog, validation
            // and AR-view managers and the view through this part. Create receives its own
            // DiagramManagerPart argument, and most menu-building methods use that argument, while
            // the remove items in the repair and edit menus still bind their handlers through this
            // field.
            this.diagramManager = diagramManager;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Create the context menu of the component diagram.
        /// </summary>
        /// <param name="view">The current component diagram view.</param>
        /// <param name="diagramManagerPart">The diagram manager.</param>
        /// <returns>An context menu strip.</returns>
        internal ContextMenuStrip Create(CompositionDiagramView view, DiagramManagerPart diagramManagerPart)
        {
            // The strip is created before the argument check. Every Add... method below appends to
            // this one strip, so the order of the calls in this method is the top-to-bottom order
            // of the finished menu.
            ContextMenuStrip contextMenuItems = new ContextMenuStrip();

            // Only diagramManagerPart is tested; view is dereferenced directly in the next
            // statement, so callers must pass a live view with a non-null Selection.
            if (diagramManagerPart == null)
            {
                throw new ArgumentNullException("diagramManagerPart");
            }

            // A non-empty selection is turned into an element list by CreateContextElementList,
            // and that list is classified. With nothing selected, the diagram object itself is
            // classified instead, which sets the CompositionDiagram flag and leads to the
            // background menu.
            if (view.Selection.Count != 0)
            {
                CreateLists(CreateContextElementList(view.Selection), view);
            }
            else
            {
                // The diagram is taken from the part's CompositionDiagramView rather than from the
                // view argument, so both are expected to refer to the same view.
                CreateLists(diagramManagerPart.CompositionDiagramView.CompositionDiagram, view);
            }
            // When any selected object is unresolved, the normal add, detail, appearance, export,
            // edit, service and property groups are all replaced by the repair group below; help
            // is offered in both cases.
            if (!IncludesUnresolvedReference(view))
            {
                // The sequence adds create items, show/hide items, the appearance dialog and
                // z-order submenu, grid and layout items, export/import, clipboard and rename
                // items, service items (validate, locate, open diagrams), help and finally
                // properties. Each method appends a separator only when the last item is not
                // already one, so groups that add nothing do not leave doubled separators.
                AddAddContextMenu(view, diagramManagerPart, contextMenuItems);
                AddDetailContextMenu(view, diagramManagerPart, contextMenuItems);
                ModifyContextMenuForAppearance(view, diagramManagerPart, contextMenuItems);
                AddAppearanceContextMenu(view, diagramManagerPart, contextMenuItems);
                AddExportContextMenu(contextMenuItems);
                AddEditContextMenu(view, diagramManagerPart, contextMenuItems);
                AddServiceContextMenu(view, diagramManagerPart, contextMenuItems);
                AddHelpContextMenu(view, diagramManagerPart, contextMenuItems);

                AddPropertyContextMenu(view, diagramManagerPart, contextMenuItems);
            }
            else
            {
                // One unresolved element gets the resolve item plus remove and delete. With
                // several selected only remove and delete are offered, and resolveReference_Click
                // itself acts only on Selection.First.
                if (view.Selection.Count == 1)
                {
                    AddRepairContextMenu(view, diagramManagerPart, contextMenuItems);
                }
                else
                {
                    AddMulitselectRepairContextMenu(view, diagramManagerPart, contextMenuItems);
                }
     
                // A separator is placed before help when the repair items did not already end with
                // one. AddHelpContextMenu repeats the same test, so at most one separator results.
                if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                {
                    contextMenuItems.Items.Add(new ToolStripSeparator());
                }
                // Help is the last item of the repair menu; no properties entry follows in this
                // branch.
                AddHelpContextMenu(view, diagramManagerPart, contextMenuItems);
            }

            return contextMenuItems;
        }

        /// <summary>
        /// Includes the unresolved reference.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>
        /// Returns true is not components entity could be resolved.
        /// </returns>
        internal bool IncludesUnresolvedReference(CompositionDiagramView view)
        {
            // An empty selection means the menu is for the diagram background, which is never
            // treated as unresolved, so Create then builds the full menu.
            if (view.Selection.Count == 0)
            {
                return false;
            }
            // Returns true at the first hit. Two independent tests are made per object: any
            // IUnresolvableReference whose IsUnresolved is set, and any DiagramBasePort whose
            // interface cannot be resolved. Example: a resolved component plus a port with a
            // missing interface returns true when the loop reaches the port.
            foreach (GoObject selectionElement in view.Selection)
            {
                IUnresolvableReference ur = selectionElement as IUnresolvableReference;
                if (ur != null)
                {
                    if (ur.IsUnresolved)
                    {
                        return true;
                    }
                }
                // A port that also implements IUnresolvableReference is checked by both tests;
                // either one is enough.
                if (selectionElement is DiagramBasePort)
                {
                    if (((DiagramBasePort)selectionElement).HasUnresolvedInterface)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a lists of the type of selected elements to show a case specific context menu.
        /// </summary>
        /// <param name="obj">The current collection selected in the component diagram.</param>
        /// <param name="view">The current component diagram view.</param>
        private void CreateLists(object obj, CompositionDiagramView view)
        {
            // multiSelection is recomputed on every call and is true only for two or more selected
            // objects. The background path, with an empty selection, leaves it false.
            multiSelection = false;
            if (view != null && view.Selection != null && !view.Selection.IsEmpty)
            {
                multiSelection = view.Selection.Count > 1;
            }
                // The as-cast matches only an object whose runtime type is exactly
                // List<IIdentifiable>, because List<T> is invariant. A List<IBaseElement> falls to
                // the else branch and is classified as a whole by CreateListElement.
                List<IIdentifiable> selections = obj as List<IIdentifiable>;
                if (selections != null)
                {
                    foreach (IIdentifiable element in selections)
                    {
                        CreateListElement(element, view);
                    }
                }
                else
                {
                    CreateListElement(obj, view);
                }
        }

        /// <summary>
        /// Dispatches one candidate. The diagram object sets the CompositionDiagram flag; a list of
        /// base elements is classified by entity type, and then the view's selection is scanned for
        /// graphical items. Any other object adds no flag.
        /// </summary>
        private void CreateListElement(object selection, CompositionDiagramView view)
        {
            if (selection is IGraphicalCompositionDiagram)
            {
                containsElements |= ContainedElements.CompositionDiagram;
            }
            else if (selection is List<torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement>)
            {
                CreateListElementWithEntity(view, selection);
                // Boundaries, free texts, text notes and diagram info notices are detected on the
                // view's GoObjects, not on the entity list, so this second pass is what sets their
                // flags.
                CreateListElementGoObject(view);
            }
        }

        private void CreateListElementGoObject(CompositionDiagramView view)
        {
            // Each object sets at most one flag. The continue statements make the first matching
            // type win, so the order of the tests decides the flag for an object that matches
            // several of these types.
            if (view.Selection != null && !view.Selection.IsEmpty)
            {
                foreach (GoObject element in view.Selection)
                {
                    if (element is Boundary)
                    {
                        containsElements |= ContainedElements.Boundary;
                        continue;
                    }
                    if (element is FreeTextNode)
                    {
                        containsElements |= ContainedElements.FreeTextNode;
                        continue;
                    }
                    if (element is NoticeTextNode)
                    {
                        containsElements |= ContainedElements.TextNoticeNode;
                        continue;
                    }
                    if (element is DiagramInfoNotice)
                    {
                        containsElements |= ContainedElements.DiagramInfoNotice;
                        continue;
                    }
                }
            }
        }

        private void CreateListElementWithEntity(CompositionDiagramView view, object selection)
        {
            // The direct cast assumes the caller has already type-tested the object, as
            // CreateListElement does. Each entity adds one flag, and ports and connectors are also
            // collected into the lists declared at the end of the class.
            List<torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement> listSelection = (List<torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement>)selection;
            foreach (torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement element in listSelection)
            {
                // Ports are split by owner. A port owned by the diagram's own composition gets
                // DelegationPortOfDiagram. A port owned by another composition shown inside the
                // diagram gets DelegationPortOfCompositionInDiagram. A port owned by any
                // non-composition type gets AssemblyPort. Example: a port on an atomic component
                // placed in the diagram ends up in assemblyPorts with flag 0x40.
                if (element is IPortPrototype)
                {
                    IPortPrototype p = (IPortPrototype)element;
                    IPortPrototype port = p;
                    torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement owner = port.Owner;
                    if (owner is ICompositionSwComponentType)
                    {
                        // This is a reference comparison: the port counts as a delegation port of
                        // this diagram only when its owner is the very composition object that the
                        // diagram shows.
                        if (owner == view.CompositionDiagram.Composition)
                        {
                            delegationPorts.Add((IPortPrototype)element);
                            containsElements |= ContainedElements.DelegationPortOfDiagram;
                            continue;
                        }
                        delegationPorts.Add((IPortPrototype)element);
                        containsElements |= ContainedElements.DelegationPortOfCompositionInDiagram;
                        continue;
                    }
                    assemblyPorts.Add((IPortPrototype)element);
                    containsElements |= ContainedElements.AssemblyPort;
                    continue;
                }
                // Connectors go into the connections list and set the Connection flag. With that
                // flag alone, the menu offers hide, delete and the connection-point items, and no
                // Add submenu.
                if (element is ISwConnector)
                {
                    connections.Add((ISwConnector)element);
                    containsElements |= ContainedElements.Connection;
                    continue;
                }
                // Component types are tested atomic, then parameter, then composition. A type that
                // satisfies more than one of these interfaces gets only the first matching flag.
                if (element is IAtomicSwComponentType)
                {
                    containsElements |= ContainedElements.AtomicSoftwareComponent;
                    continue;
                }
                if (element is IParameterSwComponentType)
                {
                    containsElements |= ContainedElements.CalibrationComponent;
                    continue;
                }
                if (element is ICompositionSwComponentType)
                {
                    containsElements |= ContainedElements.Composition;
                    continue;
                }
            }
        }

        /// <summary>
        /// Determines if the selected elements in the given flags.
        /// </summary>
        /// <param name="flags">The element types to check.</param>
        /// <returns>The selected elements contain only the given flags).</returns>
        private bool SelectionContainsOnly(ContainedElements[] flags)
        {
            // Collects the subset of the given flags that are actually set, then compares it with
            // the whole state; true means no flag outside the list is set. Example: state
            // AssemblyPort | Connection (0x1040) with flags {AssemblyPort} gives contained 0x40,
            // so false. With no flags set at all, the result is true for any list, so the empty
            // state passes every "only" test.
            ContainedElements contained = 0;
            foreach (ContainedElements flag in flags)
            {
                if ((containsElements & flag) != 0)
                {
                    contained = contained | flag;
                }
            }
            return (containsElements == contained);
        }

        /// <summary>
        /// Determines if the selected elements contains the given flags.
        /// </summary>
        /// <param name="flags">The element types to check.</param>
        /// <returns>The selected elements contain the some of the given flags).</returns>
        private bool SelectionContains(ContainedElements[] flags)
        {
            // True as soon as one listed flag is set; an empty list or an empty state gives false.
            // Example: state Composition (4) with flags {Composition, AtomicSoftwareComponent}
            // returns true on the first flag.
            foreach (ContainedElements flag in flags)
            {
                if ((containsElements & flag) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the section contains not the given flags.
        /// </summary>
        /// <param name="flags">The element types to check.</param>
        /// <returns>The selected elements contain not the given flags).</returns>
        private bool SelectionContainsNot(ContainedElements[] flags)
        {
            // Exact negation of SelectionContains: false on the first listed flag that is set,
            // true otherwise. An empty state therefore passes every "contains none of" test.
            foreach (ContainedElements flag in flags)
            {
                if ((containsElements & flag) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        private bool ContainsOnlyComponents()
        {
            // These are the four component kinds. A selection of components mixed with ports,
            // connections or annotations fails this test.
            ContainedElements[] flags = 
                {
                    ContainedElements.AtomicSoftwareComponent, ContainedElements.Composition, 
                    ContainedElements.AdapterSoftwareComponent, ContainedElements.CalibrationComponent
                };
            return SelectionContainsOnly(flags);
        }

        private bool ContainsOnlyPorts()
        {
            // Covers all three port classifications, so ports on inner components and ports on the
            // diagram's own composition both qualify.
            ContainedElements[] flags = 
                {
                    ContainedElements.AssemblyPort,
                    ContainedElements.DelegationPortOfDiagram, ContainedElements.DelegationPortOfCompositionInDiagram
                };
            return SelectionContainsOnly(flags);
        }
        private bool ContainsOnlyComponentsOrPorts()
        {
            // Union of the component and port sets. It guards the add-connected-elements and
            // rename items, both of which also require a single selection.
            ContainedElements[] flags = 
                {
                    ContainedElements.AtomicSoftwareComponent, ContainedElements.Composition, 
                    ContainedElements.AdapterSoftwareComponent, ContainedElements.CalibrationComponent, 
                    ContainedElements.AssemblyPort,
                    ContainedElements.DelegationPortOfDiagram, ContainedElements.DelegationPortOfCompositionInDiagram
                };
            return SelectionContainsOnly(flags);
        }

        private bool ContainsTextsOrNotes()
        {
            // Unlike the "only" helpers this is an any-match test, so a free text selected
            // together with a component still counts.
            ContainedElements[] flags = { ContainedElements.TextNoticeNode, ContainedElements.FreeTextNode };
            return SelectionContains(flags);
        }

        /// <summary>
        /// Unregisters the events of all items of the given context menu.
        /// </summary>
        /// <param name="contextMenuStrip">The context menu strip.</param>
        internal void UnregisterEvents(ContextMenuStrip contextMenuStrip)
        {
            // A null strip is ignored. Top-level items are visited from last to first, and each
            // item, together with all its nested drop-down items, loses the handlers listed in
            // RemoveEvents.
            if (contextMenuStrip != null)
            {
                for (int i = contextMenuStrip.Items.Count - 1; i >= 0; i--)
                {
                    RemoveEventIterator(contextMenuStrip.Items[i]);
                }
            }
        }

        /// <summary>
        /// Removes the event iterator.
        /// </summary>
        /// <param name="target">The target.</param>
        private void RemoveEventIterator(ToolStripItem target)
        {
            // Menu items are handled recursively. Every drop-down child has its handlers removed,
            // and a child that is itself a menu item has its own children walked. The parent's
            // handlers are removed last. Non-menu items such as separators only have their own
            // handlers removed.
            ToolStripMenuItem item = target as ToolStripMenuItem;
            if (item != null)
            {
                for (int i = item.DropDownItems.Count - 1; i >= 0; i--)
                {
                    RemoveEvents(item.DropDownItems[i]);
                    if (item.DropDownItems[i] is ToolStripMenuItem)
                    {
                        RemoveEventIterator(item.DropDownItems[i] as ToolStripMenuItem);
                    }
                }
                RemoveEvents(item);
            }
            else
            {
                RemoveEvents(target);
            }
        }

        /// <summary>
        /// Removes the events.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void RemoveEvents(ToolStripItem item)
        {
            // In C#, removing a delegate that is not attached to Click has no effect. The same
            // full list can therefore be applied to every item, whichever handler it actually
            // carries. The list names only handlers declared in this class.
            item.Click -= deleteMenuItem_Click;
            item.Click -= cutMenuItem_Click;
            item.Click -= copyMenuItem_Click;
            item.Click -= pasteMenuItem_Click;
            item.Click -= validation_Click;
            item.Click -= this.ShowProperty_PrimaryEventHandler;
            item.Click -= exportAsBitmap_Click;
            item.Click -= exportAsSvg_Click;
            item.Click -= exportAsXml_Click;
            item.Click -= help_Click;
            item.Click -= importAsXml_Click;
            item.Click -= locateComponentDiagram_Click;
            item.Click -= locateCompositionDiagram_Click;
            item.Click -= locateInArView_Click;
            item.Click -= resolveReference_Click;
            item.Click -= showGridMenuItem_Click;
            item.Click -= snapToGridMenuItem_Click;
            item.Click -= this.SendToBack_PrimaryEventHandler;
            item.Click -= this.BringToFront_PrimaryEventHandler;
            item.Click -= this.ShowAppearanceDialog_PrimaryEventHandler;
        }

        /// <summary>
        /// Deletes a diagram element from component diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            // Deletion runs inside a writing transaction. The using block disposes the transaction
            // when the command returns and also when it throws.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                diagramManager.CompositionDiagramGuiCommands.DeleteGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Paste elements into component diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void pasteMenuItem_Click(object sender, EventArgs e)
        {
            // Paste forwards to the shared paste command inside a writing transaction, in the same
            // way as delete.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                diagramManager.CompositionDiagramGuiCommands.PasteGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Copy a diagram element from component diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void copyMenuItem_Click(object sender, EventArgs e)
        {
            // Copy opens only a reading transaction around the shared copy command.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                diagramManager.CompositionDiagramGuiCommands.CopyGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Cut a diagram element from component diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void cutMenuItem_Click(object sender, EventArgs e)
        {
            // Cut removes elements as well as copying them, and it runs inside a writing
            // transaction like delete.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                diagramManager.CompositionDiagramGuiCommands.CutGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Switch grid view on/off.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void showGridMenuItem_Click(object sender, EventArgs e)
        {
            // Toggling the grid goes through the shared ShowGrid command inside a writing
            // transaction. The item's checked mark is not updated here; it is set from the
            // diagram's ShowGrid value each time AddAppearanceContextMenu builds the menu.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                diagramManager.CompositionDiagramGuiCommands.ShowGridGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Snap elements of the component diagram to the grid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void snapToGridMenuItem_Click(object sender, EventArgs e)
        {
            // Snap-to-grid follows the same pattern as the grid toggle: a writing transaction
            // around the shared command, with the checked mark taken from the diagram when the
            // menu is built.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                diagramManager.CompositionDiagramGuiCommands.SnapToGridGuiCommand.CallPrimaryEventHandler(e);
            }
        }

        /// <summary>
        /// Start validation of the diagram elements.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void validation_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                // The view is recovered from the clicked item. sender must be a ToolStripMenuItem
                // whose Owner is the ContextMenuStrip itself, so this handler must stay on a
                // top-level item. On a sub-menu item the Owner is a drop-down menu, and the cast
                // to ContextMenuStrip would throw. SourceControl is the control the strip was
                // opened on.
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    List<torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement> entities = new List<torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement>();

                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    // With nothing selected, the whole composition type shown by the diagram is
                    // validated.
                    if (view.Selection.Count == 0)
                    {
                        entities.Add(view.CompositionSwComponentType);
                    }
                    else
                    {
                        foreach (GoObject goObject in view.Selection)
                        {
                            if (goObject != null)
                            {
                                // Elements that are both entity-bearing and prototypeable are
                                // validated through their Prototype, not their Entity. Other
                                // entity-bearing elements contribute their Entity. Elements whose
                                // Entity is null, and objects with no entity such as boundaries,
                                // add nothing.
                                if (goObject is IDiagramElementWithEntity && goObject is IPrototypeable)
                                {
                                    if (((IDiagramElementWithEntity)goObject).Entity != null)
                                    {
                                        entities.Add(((IPrototypeable)goObject).Prototype);
                                    }
                                }
                                else if (goObject is IDiagramElementWithEntity)
                                {
                                    if (((IDiagramElementWithEntity)goObject).Entity != null)
                                    {

                                        entities.Add(((IDiagramElementWithEntity)goObject).Entity);
                                    }
                                }
                            }
                        }
                    }
                    // Validation runs once over the whole collected list, so a multi-selection is
                    // checked in a single call.
                    diagramManager.RpValidationManager.ValidateUserDriven(entities);
                }
            }
        }

        /// <summary>
        /// Locate the diagram element in the ArView.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void locateInArView_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    // Locating works on exactly one selected object; with zero or several selected
                    // the click does nothing. IPrototypeable is tested first, so an element that
                    // is also a port is located through its Prototype.
                    if (view.Selection.Count == 1)
                    {
                        GoObject element = view.Selection.First;
                        if (element is IPrototypeable)
                        {
                            diagramManager.RpArView.Locate(((IPrototypeable)element).Prototype);
                        }
                        else if (element is DiagramBasePort)
                        {
                            diagramManager.RpArView.Locate(((DiagramBasePort)element).Entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locate the inner component diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void locateComponentDiagram_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    // Opens the component diagram for the prototype of a single selected
                    // IPrototypeable element; any other selection is ignored.
                    if (view.Selection.Count == 1)
                    {
                        GoObject element = view.Selection.First;
                        if (element is IPrototypeable)
                        {
                            diagramManager.OpenComponentDiagram(((IPrototypeable)element).Prototype);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locate the inner composition diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void locateCompositionDiagram_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    if (view.Selection.Count == 1)
                    {
                        GoObject element = view.Selection.First;
                        if (element is IPrototypeable)
                        {
                            // The prototype's type reference is resolved and must be a
                            // composition. For atomic or parameter types the as-cast yields null,
                            // and no diagram is opened.
                            ICompositionSwComponentType compositionSwComponentType = ((IPrototypeable)element).Prototype.TypeTref.Value as ICompositionSwComponentType;
                            if (compositionSwComponentType != null)
                            {
                                diagramManager.OpenCompositionDiagram(compositionSwComponentType);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save the current diagram as bitmap.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void exportAsBitmap_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                // Each export forwards the original sender and arguments to the GUI command's
                // click handler, inside a reading transaction.
                diagramManager.CompositionDiagramGuiCommands.SaveAsBitmap_Click(sender, e);
            }
        }

        /// <summary>
        /// Save the current diagram as SVG.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void exportAsSvg_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                diagramManager.CompositionDiagramGuiCommands.SaveAsSVG_Click(sender, e);
            }
        }

        /// <summary>
        /// Save the current diagram as XML.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void exportAsXml_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                diagramManager.CompositionDiagramGuiCommands.SaveAsXml_Click(sender, e);
            }
        }

        /// <summary>
        /// Load a XML component diagram.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void importAsXml_Click(object sender, EventArgs e)
        {
            // Import also forwards sender and arguments to the GUI command's handler. The
            // transaction opened here is a reading one.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                diagramManager.CompositionDiagramGuiCommands.LoadFromXml_Click(sender, e);
            }
        }

        /// <summary>
        /// Modifies the context menu for component diagram.
        /// </summary>
        /// <param name="diagramBaseView">For component diagram element specific context menu items the component diagram element has to be flagged by an enum.</param>
        internal void ModifyContextMenuForAppearance(CompositionDiagramView diagramBaseView, DiagramManagerPart diagramManagerPart, System.Windows.Forms.ContextMenuStrip contextMenuItems)
        {
            // The appearance item is added for single selections and for the empty background, but
            // not when a diagram info notice is among the selection.
            // ShowAppearanceDialog_PrimaryEventHandler then chooses between the diagram dialog and
            // the element dialog.
            if (SelectionContainsNot(new ContainedElements[] { ContainedElements.DiagramInfoNotice })
                && !multiSelection)
            {
                contextMenuItems.Items.Add(DiagramManagerResources.AppearanceMenuItemCaption, null, ShowAppearanceDialog_PrimaryEventHandler);
            }
            // The z-order submenu needs three conditions: no assembly port selected, a selection
            // not made only of connections, and not the diagram background. An empty state also
            // counts as "only connections" and is excluded. Example: a boundary plus a component
            // passes; a lone connection does not.
            if (SelectionContainsNot(new ContainedElements[] { ContainedElements.AssemblyPort }))
            {
                if (!SelectionContainsOnly(new ContainedElements[] { ContainedElements.Connection }))
                {
                    if (SelectionContainsNot(new ContainedElements[] { ContainedElements.CompositionDiagram }))
                    {
                        // Create a z-order sub-menu
                        ToolStripMenuItem subMenu = new ToolStripMenuItem(DiagramManagerResources.ZOrderCaption);
                        // These sub-menu handlers act through the stored part's view rather than
                        // through sender, so they work even though their Owner is a drop-down and
                        // not the ContextMenuStrip.
                        subMenu.DropDownItems.Add(DiagramManagerResources.BringToTheFrontCaption, null,
                            this.BringToFront_PrimaryEventHandler);
                        subMenu.DropDownItems.Add(DiagramManagerResources.SendToTheBackCaption, null, 
                            this.SendToBack_PrimaryEventHandler);
                        contextMenuItems.Items.Add(subMenu);
                    }
                }
            }
        }

        private void ShowAppearanceDialog_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    // An empty selection edits the diagram's appearance. Otherwise only
                    // Selection.First is passed to the element dialog, even when more objects are
                    // selected, and a first object of any type outside the listed ones opens
                    // nothing.
                    if (view.Selection.Count == 0)
                    {
                        // The form is disposed by the using block when ShowDialog returns; no
                        // result from the dialog is read here.
                        using (var diagramAppearanceForm = new DiagramAppearanceForm())
                        {
                            diagramAppearanceForm.Diagram = view.CompositionDiagram;
                            diagramAppearanceForm.ShowDialog();
                        }
                    }
                    else
                    {
                        GoObject element = view.Selection.First;
                        if (element != null)
                        {
                            if (element is DiagramBaseNode 
                                || element is DiagramBasePort 
                                || element is ConnectionInDiagramBasics
                                || element is InterfaceInDiagramBasics 
                                || element is Boundary 
                                || element is NoticeTextNode 
                                || element is FreeTextNode)
                            {
                                using (ElementAppearanceForm dlg = new ElementAppearanceForm())
                                {
                                    dlg.SelectedElement = element;
                                    dlg.ShowDialog();
                                }
                            }
                        }
                    }
                }
                
            }
        }

        private void BringToFront_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                // Acts on every selected element of the part's view, not only on the object that
                // was right-clicked, inside a writing transaction.
                diagramManager.CompositionDiagramView.BringAllSelectedElementToFront();
            }
        }

        private void SendToBack_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                // Send-to-back is the mirror of bring-to-front: it acts on all selected elements
                // of the part's view inside a writing transaction.
                diagramManager.CompositionDiagramView.SendAllSelectedElementToBack();
            }
        }

        /// <summary>
        /// Resolves the given references (deployments).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void resolveReference_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    // Only the first selected object is repaired. Nodes get a component-type
                    // picker and ports get an interface picker. Both pickers are limited to
                    // selectable elements and rooted at the project's top-level AUTOSAR element.
                    GoObject element = view.Selection.First;

                    if (element != null && element is IDiagramElementWithEntity)
                    {
                        if (element is IPrototypeable || element is DiagramBasePort)
                        {
                            if (element is DiagramBaseNode)
                            {
                                var dlg = new ComplexSelectionViewModel();
                                // The view model for the current prototype comes from the dialog
                                // manager and is given that manager, then the picker is shown
                                // typed to ISwComponentType. ShowDialog returns a nullable bool,
                                // and only an explicit true continues.
                                IBaseViewModel selectionViewModel = this.diagramManager.RpDialogManager.GetViewModelForBaseElement(((IPrototypeable)element).Prototype);
                                dlg.SelectionMode = SelectionMode.OnlySelectable;
                                selectionViewModel.DialogManager = this.diagramManager.RpDialogManager;
                                bool? result = dlg.ShowDialog<ISwComponentType>(selectionViewModel,
                                    ((IPrototypeable)element).Prototype.GetProject().RootAUTOSAR.Value);

                                if (result.HasValue && result.Value)
                                {
                                    // Only the first chosen tree element is used, and only if it
                                    // is a component type; an empty choice changes nothing.
                                    if (dlg.SelectedTreeElements.Count > 0)
                                    {
                                        if (dlg.SelectedTreeElements[0].Element is ISwComponentType)
                                        {
                                            ISwComponentType swComponentType = (ISwComponentType)dlg.SelectedTreeElements[0].Element;
                                            // The new type must pass the type reference's own
                                            // check and then the containing composition's
                                            // CheckAddNewComponentPrototype; the second check runs
                                            // only when the first passed. On failure, the combined
                                            // result's message is submitted and displayed, and the
                                            // reference stays unchanged.
                                            var check = ((IPrototypeable)element).Prototype.TypeTref.CheckSet(swComponentType);
                                            if (check) check &= view.CompositionSwComponentType.CheckAddNewComponentPrototype(swComponentType);
                                            var checkResult = check;
                                            if (checkResult)
                                            {
                                                ((IPrototypeable)element).Prototype.TypeTref.Set(swComponentType);
                                            }
                                            else
                                            {
                                                checkResult.Message.Submit().Display();
                                            }
                                        }
                                    }
                                }
                            }
                            else if (element is DiagramBasePort)
                            {
                                var dlg = new ComplexSelectionViewModel();
                                
                                // The port branch follows the node branch, but the view model and
                                // the picker's root come from the port prototype shown in the
                                // diagram, and the picker is typed to IPortInterface.
                                IBaseViewModel selectionViewModel = this.diagramManager.RpDialogManager.GetViewModelForBaseElement(((DiagramBasePort)element).PortInDiagram);
                                dlg.SelectionMode = SelectionMode.OnlySelectable;
                                selectionViewModel.DialogManager = this.diagramManager.RpDialogManager;
                                bool? result = dlg.ShowDialog<torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IPortInterface>(selectionViewModel,
                                    ((DiagramBasePort)element).PortInDiagram.GetProject().RootAUTOSAR.Value);

                                if (result.HasValue && result.Value)
                                {
                                    if (dlg.SelectedTreeElements.Count > 0)
                                    {
                                        if (dlg.SelectedTreeElements[0].Element is torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IPortInterface)
                                        {
                                            torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IPortInterface portInterface = (torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface.IPortInterface)dlg.SelectedTreeElements[0].Element;

                                            // Dispatches by interface kind to the matching
                                            // CheckSet/Set pair on the port prototype. A failed
                                            // check submits an incompatibility message and leaves
                                            // the port as it is. An interface of none of these six
                                            // kinds changes nothing, and the order of the tests
                                            // decides for an interface that implements several.
                                            if (portInterface is SenderReceiverInterface)
                                            {
                                                if (((DiagramBasePort)element).PortInDiagram.CheckSetNewSenderReceiverInterface(
                                                    portInterface))
                                                {
                                                    ((DiagramBasePort) element).PortInDiagram.SetNewSenderReceiverInterface(
                                                        portInterface);
                                                }
                                                else
                                                {
                                                    new ElementNotCompatibleErrorMessage().Submit();
                                                }

                                            }
                                            else if (portInterface is ClientServerInterface)
                                            {
                                                if (((DiagramBasePort)element).PortInDiagram.CheckSetNewClientServerInterface(portInterface))
                                                {
                                                    ((DiagramBasePort) element).PortInDiagram.SetNewClientServerInterface(
                                                        portInterface);
                                                }
                                                else
                                                {
                                                    new ElementNotCompatibleErrorMessage().Submit();
                                                }
                                            }
                                            else if (portInterface is ParameterInterface)
                                            {
                                                if (((DiagramBasePort)element).PortInDiagram.CheckSetNewParameterInterface(portInterface))
                                                {
                                                    ((DiagramBasePort) element).PortInDiagram.SetNewParameterInterface(
                                                        portInterface);
                                                }
                                                else
                                                {
                                                    new ElementNotCompatibleErrorMessage().Submit();
                                                }
                                            }
                                            else if (portInterface is ModeSwitchSenderInterface)
                                            {
                                                if (((DiagramBasePort)element).PortInDiagram.CheckSetNewModeSenderReceiverInterface(
                                                    portInterface))
                                                {
                                                    ((DiagramBasePort) element).PortInDiagram.SetNewModeSenderReceiverInterface(
                                                        portInterface);
                                                }
                                                else
                                                {
                                                    new ElementNotCompatibleErrorMessage().Submit();
                                                }
                                            }
                                            else if (portInterface is TriggerInterface)
                                            {
                                                if (((DiagramBasePort)element).PortInDiagram.CheckSetNewTriggerInterface(portInterface))
                                                {
                                                    ((DiagramBasePort) element).PortInDiagram.SetNewTriggerInterface(
                                                        portInterface);
                                                }
                                                else
                                                {
                                                    new ElementNotCompatibleErrorMessage().Submit();
                                                }
                                            }
                                            else if (portInterface is NvDataInterface)
                                            {
                                                if (((DiagramBasePort)element).PortInDiagram.CheckSetNewNvDataInterface(portInterface))
                                                {
                                                    ((DiagramBasePort) element).PortInDiagram.SetNewNvDataInterface(
                                                        portInterface);
                                                }
                                                else
                                                {
                                                    new ElementNotCompatibleErrorMessage().Submit();
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls help for this application.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The eventargs.</param>
        private void help_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyReading))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    var element = view.Selection.First;
                    if (element != null)
                    {
                        // subId 0 means no specific topic. Boundaries, text notes, free texts and
                        // info notices get fixed sub-ids, which are passed as the third argument
                        // of CreateHelpContext below.
                        var subId = 0;
                        if (element is Boundary)
                        {
                            subId = 180;
                        }
                        else if (element is NoticeTextNode)
                        {
                            subId = 181;
                        }
                        else if (element is FreeTextNode)
                        {
                            subId = 182;
                        }
                        else if (element is DiagramInfoNotice)
                        {
                            subId = 183;
                        }
                        else if (element is DiagramBaseNode)
                        {
                            // A node with an entity shows that entity's own help and returns; a
                            // node without one falls back to a fixed sub-id. A port always shows
                            // its entity's help.
                            if (((DiagramBaseNode)element).Entity != null)
                            {
                                ((DiagramBaseNode)element).Entity.GetHelpContext().Show();
                                return;
                            }
                            subId = 999;
                        }
                        else if (element is DiagramBasePort)
                        {
                            ((DiagramBasePort)element).Entity.GetHelpContext().Show();
                            return;
                        }
                        // A specific context is shown only if one is created. A null context,
                        // subId 0, an empty selection or any unlisted element type all reach the
                        // general help call at the end.
                        if (subId != 0)
                        {
                            var hlpCtx = HelpManager.CreateHelpContext(101, 420, subId);
                            if (hlpCtx != null)
                            {
                                hlpCtx.Show();
                                return;
                            }
                        }
                    }

                    HelpManager.CreateHelpContext(94, 300, 0).Show();
                }
            }
        }

        /// <summary>
        /// Display property dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void ShowProperty_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.InteractivelyWriting))
            {
                if (((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl is CompositionDiagramView)
                {
                    CompositionDiagramView view = (CompositionDiagramView)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                    // With nothing selected, the properties of the diagram's composition type are
                    // shown; otherwise only Selection.First is used. A prototypeable,
                    // entity-bearing element shows its Prototype, a port shows its Entity, and a
                    // null Entity shows nothing.
                    if (view.Selection.Count == 0)
                    {
                        diagramManager.RpDialogManager.ShowDialog(view.CompositionSwComponentType);
                    }
                    else
                    {
                        GoObject element = view.Selection.First;
                        if (element != null)
                        {
                            if (element is IDiagramElementWithEntity && element is IPrototypeable)
                            {
                                if (((IDiagramElementWithEntity)element).Entity != null)
                                {
                                    diagramManager.RpDialogManager.ShowDialog(((IPrototypeable)element).Prototype);
                                }
                            }
                            else if (element is DiagramBasePort)
                            {
                                if (((DiagramBasePort)element).Entity != null)
                                {
                                    diagramManager.RpDialogManager.ShowDialog(((DiagramBasePort)element).Entity);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check the given view for rename/edit method.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>
        /// Returns true if the rename and editing are allowed.
        /// </returns>
        private static bool CheckRename(CompositionDiagramView view)
        {
            // Starts true and turns false at the first selected node whose component type, or the
            // first port whose prototype, reports that it is not writeable. Other object kinds,
            // and a null view, selection or diagram, leave it true. Example: two nodes with the
            // second read-only return false once the second is reached.
            bool result = true;
            if (view != null && view.Selection != null && view.CompositionDiagram != null)
            {
                foreach (GoObject goObject in view.Selection)
                {
                    if (goObject is DiagramBaseNode)
                    {
                        if (((DiagramBaseNode)goObject).ComponentElement != null)
                        {
                            ISwComponentType entity = ((DiagramBaseNode)goObject).ComponentElement;
                            // CheckIsWriteable's result is explicitly converted to bool. A
                            // writeable node moves straight on to the next object, so it is not
                            // also tested as a port.
                            bool isWritableNode = (bool)((torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement)entity).CheckIsWriteable();

                            if (isWritableNode)
                            {
                                continue;
                            }
                            result = false;
                            break;
                        }
                    }
                    if (goObject is DiagramBasePort)
                    {
                        if (((DiagramBasePort)goObject).PortInDiagram != null)
                        {
                            IPortPrototype prototype = ((DiagramBasePort)goObject).PortInDiagram;
                            bool isWritablePort = (bool)((torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement)prototype).CheckIsWriteable();
                            if (!isWritablePort)
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }
            // AddEditContextMenu calls this once in each guard and again for Enabled and Visible,
            // so each call walks the whole selection anew.
            return result;
        }

        private void AddPropertyContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, System.Windows.Forms.ContextMenuStrip contextMenuItems)
        {
            // The background menu always gets the properties entry. With a selection, the entry is
            // added only for one prototypeable element or one port, which matches what
            // ShowProperty_PrimaryEventHandler can display.
            if (view.Selection.Count == 0)
            {
                if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is System.Windows.Forms.ToolStripSeparator))
                {
                    contextMenuItems.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                }
                ToolStripMenuItem property = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.CommonPropertyCaption,
                                                                                           null, this.ShowProperty_PrimaryEventHandler);
                // LButton (1) | MButton (4) | Back (8) is 13, the value of Keys.Enter, so the
                // shortcut shown is Alt+Enter.
                property.ShortcutKeys =
                    (((Keys.LButton | Keys.MButton) 
                     | Keys.Back)
                    | Keys.Alt);
                // XOR with Bold flips the bold bit, so a regular default font becomes bold and an
                // already bold one would become regular.
                property.Font = new Font(property.Font.FontFamily, property.Font.Size, property.Font.Style ^ FontStyle.Bold);
            }
            else
            {
                if (view.Selection.First is IPrototypeable ||
                    view.Selection.First is DiagramBasePort)
                {
                    // A separator comes first, then the same caption, handler, shortcut and bold
                    // font as the background branch.
                    if (view.Selection.Count == 1)
                    {
                        if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                        {
                            contextMenuItems.Items.Add(new ToolStripSeparator());
                        }
                        ToolStripMenuItem property =
                            (ToolStripMenuItem)
                            contextMenuItems.Items.Add(CompositionDiagramResources.CommonPropertyCaption, null,
                                                       this.ShowProperty_PrimaryEventHandler);
                        property.ShortcutKeys =
                            (((Keys.LButton | Keys.MButton) 
                             | Keys.Back) 
                            | Keys.Alt);
                        property.Font = new Font(property.Font.FontFamily, property.Font.Size, property.Font.Style ^ FontStyle.Bold);
                    }
                }
            }
        }
        private void AddHelpContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // Help is appended by both branches of Create. In the normal menu, only the properties
            // entry follows it.
            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }
            contextMenuItems.Items.Add(global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramBasicsResources.HelpCaption,
                                                         global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramBasicsResources.HelpIcon, 
                                                         this.help_Click);
        }

        private void AddExportContextMenu(ContextMenuStrip contextMenuItems)
        {
            // True when no flag other than CompositionDiagram is set, as in the background menu;
            // an empty state also passes. Export is a sub-menu of bitmap, SVG and XML items, and
            // import is a separate top-level item placed after it.
            if (SelectionContainsOnly(new ContainedElements[] { ContainedElements.CompositionDiagram }))
            {
                if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                {
                    contextMenuItems.Items.Add(new ToolStripSeparator());
                }

                // Create an Export sub-menu
                ToolStripMenuItem exportToolStripMenuItem = new ToolStripMenuItem(CompositionDiagramResources.ExportCaption);
                contextMenuItems.Items.Add(exportToolStripMenuItem);

                exportToolStripMenuItem.DropDownItems.Add(CompositionDiagramResources.SaveDiagramAsBitmapCaption, null,
                                                          new EventHandler(exportAsBitmap_Click));
                exportToolStripMenuItem.DropDownItems.Add(CompositionDiagramResources.SaveDiagramAsSVGCaption, null,
                                                          new EventHandler(exportAsSvg_Click));
                exportToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                exportToolStripMenuItem.DropDownItems.Add(CompositionDiagramResources.SaveDiagramAsXMLCaption, null,
                                                          new EventHandler(exportAsXml_Click));

                contextMenuItems.Items.Add(new ToolStripMenuItem(CompositionDiagramResources.ImportCaption, null,
                                                                 new EventHandler(importAsXml_Click)));
            }
        }

        private void AddServiceContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // No flags means nothing was classified, and the whole service group is skipped.
            if (containsElements == (ContainedElements)0)
            {
                return;
            }
            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }

            // Validation is offered unless the selection consists only of annotations (boundaries,
            // free texts, text notes, info notices). The background state passes this test, and
            // the handler then validates the whole composition.
            if (!SelectionContainsOnly(
                new ContainedElements[] 
                    {
                        ContainedElements.Boundary, ContainedElements.FreeTextNode,
                        ContainedElements.TextNoticeNode, ContainedElements.DiagramInfoNotice
                    }
                ))
            {
                contextMenuItems.Items.Add(
                    DiagramManagerResources.ValidationCaption, global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramManagerResources.ValidateBranchIcon,
                    new EventHandler(validation_Click));
            }

            // Locate in the AR view needs one selected object that is a component or a port. The
            // next two items narrow this to components, and then to compositions, whose type has a
            // composition diagram to open.
            if (SelectionContains(new ContainedElements[] 
                { ContainedElements.Composition, ContainedElements.AtomicSoftwareComponent, ContainedElements.CalibrationComponent, 
                  ContainedElements.DelegationPortOfDiagram, ContainedElements.DelegationPortOfCompositionInDiagram, 
                  ContainedElements.AssemblyPort
                }
                ) && !multiSelection)
            {
                contextMenuItems.Items.Add(DiagramManagerResources.LocateCaption,
                                           Entities.Properties.DomainIcons.Project, new EventHandler(locateInArView_Click));
            }

            if (SelectionContains(new ContainedElements[] 
                { ContainedElements.Composition, ContainedElements.AtomicSoftwareComponent, ContainedElements.CalibrationComponent }
                ) && !multiSelection)
            {
                contextMenuItems.Items.Add(DiagramManagerResources.OpenComponentDiagramCaption,
                                           ComponentDiagramResources.ComponentDiagram, new EventHandler(locateComponentDiagram_Click));
            }

            if (SelectionContains(new ContainedElements[] { ContainedElements.Composition }) && !multiSelection)
            {
                contextMenuItems.Items.Add(DiagramManagerResources.OpenDefaultDiagramCaption,
                                           DomainIcons.CompositionDiagram, new EventHandler(locateCompositionDiagram_Click));
            }
        }

        private void AddRepairContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // Repair menu for one unresolved element: resolve, then remove and delete. The remove
            // item is wired directly to the GUI commands' EditRemove_Click rather than to a
            // handler in this class, so RemoveEvents does not list it.
            contextMenuItems.Items.Add(CompositionDiagramResources.ResolvedReferencCaption, null,
                                                         new EventHandler(this.resolveReference_Click));

            contextMenuItems.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem delete = (ToolStripMenuItem)contextMenuItems.Items.Add(
                CompositionDiagramResources.RemoveCaption, null,
                new EventHandler(diagramManager.CompositionDiagramGuiCommands.EditRemove_Click));
            delete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            // Remove and delete are enabled by separate view checks, CheckRemove and CheckDelete,
            // so one can be available while the other is not.
            delete.Enabled = view.CheckRemove();

            ToolStripMenuItem deleteMenuItem = (ToolStripMenuItem)contextMenuItems.Items.Add(
                diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Caption,
                ComponentDiagramResources.DeleteIcon, new EventHandler(deleteMenuItem_Click));

            // RButton (2) | MButton (4) | Back (8) | Space (32) is 46, the value of Keys.Delete,
            // so the shortcut is Shift+Delete, which differs from the plain Delete shown on
            // remove.
            deleteMenuItem.ShortcutKeys =
                ((((Keys.RButton | Keys.MButton) 
                 | Keys.Back)
                | Keys.Space)
                | Keys.Shift);
            deleteMenuItem.Enabled = view.CheckDelete();
            // The shared delete command's Enabled is set from the same view check, so the command
            // and this menu item agree.
            diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Enabled = view.CheckDelete();
        }

        /// <summary>
        /// Builds the same remove and delete items, shortcuts and enablement as
        /// AddRepairContextMenu, without the resolve item and its separator.
        /// </summary>
        private void AddMulitselectRepairContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            ToolStripMenuItem delete = (ToolStripMenuItem)contextMenuItems.Items.Add(
                CompositionDiagramResources.RemoveCaption, null,
                new EventHandler(diagramManager.CompositionDiagramGuiCommands.EditRemove_Click));
            delete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            delete.Enabled = view.CheckRemove();

            ToolStripMenuItem deleteMenuItem = (ToolStripMenuItem)contextMenuItems.Items.Add(
                diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Caption,
                ComponentDiagramResources.DeleteIcon, new EventHandler(deleteMenuItem_Click));
            
            deleteMenuItem.ShortcutKeys =
                ((((Keys.RButton | Keys.MButton) 
                 | Keys.Back)
                | Keys.Space)
                | Keys.Shift);
            deleteMenuItem.Enabled = view.CheckDelete();
            diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Enabled = view.CheckDelete();
        }
        

        private void AddAddContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // Skipped when nothing was classified. propAdded records whether any port-related item
            // was put into the Add submenu, so that a separator can divide those items from the
            // annotation items that follow.
            if (containsElements == (ContainedElements)0)
            {
                return;
            }
            bool propAdded = false;

            if (!multiSelection)
            {
                // The Add submenu exists only for single-object or background menus that contain
                // no free text, text note, info notice or connection.
                if (SelectionContainsNot(
                    new ContainedElements[] 
                    {
                        ContainedElements.FreeTextNode, ContainedElements.TextNoticeNode, 
                        ContainedElements.DiagramInfoNotice,
                        ContainedElements.Connection
                    }))
                {
                    ToolStripMenuItem add =
                        new ToolStripMenuItem(CompositionDiagramResources.AddCaption);
                    contextMenuItems.Items.Add(add);
                    // Background or a single boundary: creation items for every component kind,
                    // each enabled by the view's check at
                    // GraphicalConstants.DefaultSoftwareComponentPosition. All atomic-derived
                    // kinds share CheckAddNewAtomicSoftwareComponent.
                    if (SelectionContainsOnly(new ContainedElements[] { ContainedElements.CompositionDiagram, ContainedElements.Boundary }))
                    {
                        add.DropDownItems.Add(DiagramManagerResources.ApplicationSwComponentTypeCaption,
                                              DomainIcons.ApplicationSwComponentType,
                                              new EventHandler(
                                                  diagramManagerPart.CompositionDiagramView.
                                                      AddNewApplicationSwComponentType_PrimaryEventHandler))
                            .Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        add.DropDownItems.Add(DiagramManagerResources.CompositionSwComponentTypeCaption, DomainIcons.CompositionSwComponentType,
                                              new EventHandler(
                                                  diagramManagerPart.CompositionDiagramView.AddNewComposition_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewComposition(GraphicalConstants.DefaultSoftwareComponentPosition);
                       
                        add.DropDownItems.Add(DiagramManagerResources.ParameterSwComponentTypeCaption, DomainIcons.ParameterSwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewCalibrationComponent_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewCalibrationComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        
                        add.DropDownItems.Add(new ToolStripSeparator());
                        
                        add.DropDownItems.Add(DiagramManagerResources.ComplexDeviceDriverSwComponentTypeCaption, DomainIcons.CompositionSwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewComplexDeviceDriverSwComponentType_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        add.DropDownItems.Add(DiagramManagerResources.EcuAbstractionSwComponentTypeCaption, DomainIcons.EcuAbstractionSwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewEcuAbstractionSwComponentType_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        add.DropDownItems.Add(DiagramManagerResources.SensorActuatorSwComponentTypeCaption, DomainIcons.SensorActuatorSwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewSensorActuatorSwComponentType_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        add.DropDownItems.Add(DiagramManagerResources.ServiceSwComponentTypeCaption, DomainIcons.ServiceSwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewServiceSwComponentType_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        add.DropDownItems.Add(DiagramManagerResources.ServiceProxySwComponentTypeCaption, DomainIcons.ServiceProxySwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewServiceProxySwComponentType_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                        add.DropDownItems.Add(DiagramManagerResources.NvBlockSwComponentTypeCaption, DomainIcons.NvBlockSwComponentType, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewNvBlockSwComponentType_PrimaryEventHandler))
                            .Enabled = view.CheckAddNewAtomicSoftwareComponent(GraphicalConstants.DefaultSoftwareComponentPosition);
                       
                        add.DropDownItems.Add(new ToolStripSeparator());
                        
                        // Delegation-port items for the diagram's own composition are all checked
                        // with a null argument, so they share one enabled state.
                        add.DropDownItems.Add(CompositionDiagramResources.AddProvidedPortCaption, DomainIcons.PPortPrototype, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewProvidedPort_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewDelegationPort(null);
                        add.DropDownItems.Add(CompositionDiagramResources.AddRequiredPortCaption, DomainIcons.RPortPrototype, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewRequiredPort_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewDelegationPort(null);
                        add.DropDownItems.Add(DiagramManagerResources.AddMultiplePortPrototyesCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.AddMultiplePorts_PrimaryEventHandler)).
                            Enabled = view.CheckAddNewDelegationPort(null);
                        add.DropDownItems.Add(new ToolStripSeparator());
                    }
                    // A single component gets assembly-port items, enabled from the node returned
                    // by GetSelectedSoftwareComponent. When that node is null, the items keep the
                    // Windows Forms default Enabled = true. The required-port item is hidden for
                    // calibration components.
                    if (ContainsOnlyComponents())
                    {
                        ToolStripItem addProvidedPort = add.DropDownItems.Add(CompositionDiagramResources.AddProvidedPortCaption, DomainIcons.PPortPrototype, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewProvidedPort_PrimaryEventHandler));
                        ToolStripItem addRequiredPort = add.DropDownItems.Add(CompositionDiagramResources.AddRequiredPortCaption, DomainIcons.RPortPrototype, new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewRequiredPort_PrimaryEventHandler));
                        DiagramBaseNode node = view.GetSelectedSoftwareComponent();
                        if (node != null)
                        {
                            addProvidedPort.Enabled = node.CheckAddNewAssemblyPort();
                            addRequiredPort.Enabled = node.CheckAddNewAssemblyPort();
                            addRequiredPort.Visible = !(node is CalibrationComponentInCompositionDiagram);
                            propAdded = node.CheckAddNewAssemblyPort();
                        }

                        ToolStripItem addPortMulti = add.DropDownItems.Add(DiagramManagerResources.AddMultiplePortPrototyesCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.AddMultiplePorts_PrimaryEventHandler));
                        if (node != null)
                        {
                            addPortMulti.Enabled = node.CheckAddNewAssemblyPort();
                        }
                    }

                    if (ContainsOnlyPorts())
                    {
                        // A single port gets interface items, each visible only when the port
                        // accepts that kind of interface. This path expects
                        // GetSelectedGraphicalPort to return the selected port.
                        IPortPrototype graphicalPrototype = view.GetSelectedGraphicalPort();
                        // Ports owned by a parameter component type get none of these five
                        // interface items.
                        if (!(graphicalPrototype.Owner is IParameterSwComponentType))
                        {
                            ToolStripItem addSenderReceiver = add.DropDownItems.Add(CompositionDiagramResources.AddSenderReceiverInterfaceCaption,
                                                                                    DomainIcons.SenderReceiverInterface,
                                                                                    new EventHandler(
                                                                                        diagramManagerPart.
                                                                                            CompositionDiagramView.
                                                                                            AddSenderInterfaceGuiCommand_PrimaryEventHandler));
                            addSenderReceiver.Visible = graphicalPrototype.
                                CheckSetNewSenderReceiverInterface();

                            ToolStripItem addClientServer = add.DropDownItems.Add(CompositionDiagramResources.AddClientServerInterfaceCaption,
                                                                                  DomainIcons.ClientServerInterface,
                                                                                  new EventHandler(
                                                                                      diagramManagerPart.
                                                                                          CompositionDiagramView.
                                                                                          AddServerInterfaceGuiCommand_PrimaryEventHandler));
                            addClientServer.Visible = graphicalPrototype.
                                CheckSetNewClientServerInterface();

                            ToolStripItem addModeSwitch = add.DropDownItems.Add(CompositionDiagramResources.AddModeSwitchSenderReceiverInterfaceCaption,
                                                                                DomainIcons.ModeSwitchInterface,
                                                                                new EventHandler(
                                                                                    diagramManagerPart.
                                                                                        CompositionDiagramView.
                                                                                        AddModeSwitchSenderInterfaceGuiCommand_PrimaryEventHandler));
                            addModeSwitch.Visible = graphicalPrototype.
                                CheckSetNewModeSenderReceiverInterface();

                            ToolStripItem addTrigger = add.DropDownItems.Add(CompositionDiagramResources.AddTriggerInterfaceCaption, DomainIcons.TriggerInterface,
                                                                             new EventHandler(
                                                                                 diagramManagerPart.CompositionDiagramView.
                                                                                     AddTriggerInterfaceGuiCommand_PrimaryEventHandler));
                            addTrigger.Visible = graphicalPrototype.
                                CheckSetNewTriggerInterface();

                            ToolStripItem addNvDataInterface = add.DropDownItems.Add(CompositionDiagramResources.AddNvDataInterfaceCaption,
                                                                                     DomainIcons.NvDataInterface,
                                                                                     new EventHandler(
                                                                                         diagramManagerPart.CompositionDiagramView.
                                                                                             AddNvDataInterfaceGuiCommand_PrimaryEventHandler));
                            addNvDataInterface.Visible = graphicalPrototype.
                                CheckSetNewNvDataInterface();

                            // propAdded is set when at least one of the five items above is
                            // visible, which decides whether a separator follows them.
                            if (graphicalPrototype.
                                    CheckSetNewSenderReceiverInterface() ||
                                graphicalPrototype.
                                    CheckSetNewClientServerInterface() ||
                                graphicalPrototype.
                                    CheckSetNewModeSenderReceiverInterface() ||
                                graphicalPrototype.
                                    CheckSetNewTriggerInterface() ||
                                graphicalPrototype.
                                    CheckSetNewNvDataInterface())
                            {
                                propAdded = true;
                            }
                        }
                        // The parameter-interface item is skipped for a P-port on an atomic
                        // component and for an R-port on a parameter component. Example: an R-port
                        // on an atomic component passes both tests, so the item is added and is
                        // visible if the port accepts a parameter interface.
                        if (!(graphicalPrototype.Owner is IAtomicSwComponentType) ||
                            !(graphicalPrototype is IPPortPrototype))
                        {
                            if (!(graphicalPrototype.Owner is IParameterSwComponentType) ||
                                !(graphicalPrototype is IRPortPrototype))
                            {
                                ToolStripItem addParameter = add.DropDownItems.Add(CompositionDiagramResources.AddParameterInterfaceCaption,
                                                                                   DomainIcons.ParameterInterface,
                                                                                   new EventHandler(
                                                                                       diagramManagerPart.
                                                                                           CompositionDiagramView.
                                                                                           AddCalibrationSenderInterfaceGuiCommand_PrimaryEventHandler));
                                addParameter.Visible = graphicalPrototype.
                                    CheckSetNewParameterInterface();
                                propAdded = propAdded || graphicalPrototype.
                                    CheckSetNewParameterInterface();
                            }
                        }
                        // Element items apply only when the selected port's diagram object is an
                        // AssemblyPortInCompositionDiagram. For delegation ports the as-cast gives
                        // null and this block is skipped.
                        DiagramBasePort basePort = view.GetSelectedDiagramBasePort() as AssemblyPortInCompositionDiagram;

                        if (basePort != null)
                        {
                            // A separator divides interface items from element items only when
                            // some interface item was added and the submenu does not already end
                            // with one.
                            if (propAdded && !(add.DropDownItems[add.DropDownItems.Count - 1] is ToolStripSeparator))
                            {
                                add.DropDownItems.Add(new ToolStripSeparator());
                            }
                            // Each element item is added only when its check passes, so the port's
                            // current interface determines which of the six can appear.
                            if (basePort.CheckAddNewDataElement())
                            {
                                add.DropDownItems.Add(ComponentDiagramResources.AddDataElement, DomainIcons.VariableDataPrototype,
                                                      new EventHandler(
                                                          diagramManagerPart.CompositionDiagramView.
                                                              SetNewDataElement_PrimaryEventHandler));
                                propAdded = true;
                            }
                            if (basePort.CheckAddNewOperation())
                            {
                                add.DropDownItems.Add(ComponentDiagramResources.AddOperationCaption, DomainIcons.ClientServerOperation,
                                                      new EventHandler(
                                                          diagramManagerPart.CompositionDiagramView.
                                                              SetNewOperation_PrimaryEventHandler));
                                propAdded = true;
                            }
                            if (basePort.CheckAddNewModeDeclarationGroup())
                            {
                                add.DropDownItems.Add(ComponentDiagramResources.AddModeDeclarationGroupPrototypeCaption, DomainIcons.ModeDeclarationGroupPrototype,
                                                      new EventHandler(
                                                          diagramManagerPart.CompositionDiagramView.
                                                              SetNewModeSwitchGroup_PrimaryEventHandler));
                                propAdded = true;
                            }
                            if (basePort.CheckAddNewParameter())
                            {
                                add.DropDownItems.Add(ComponentDiagramResources.AddParameterDataPrototypeCaption, DomainIcons.ParameterDataPrototype,
                                                      new EventHandler(
                                                          diagramManagerPart.CompositionDiagramView.
                                                              SetNewParameterElement_PrimaryEventHandler));
                                propAdded = true;
                            }
                            if (basePort.CheckAddNewTrigger())
                            {
                                add.DropDownItems.Add(ComponentDiagramResources.AddTriggerCaption, DomainIcons.GenericArElementIcon,
                                                      new EventHandler(
                                                          diagramManagerPart.CompositionDiagramView.
                                                              SetNewTrigger_PrimaryEventHandler));
                                propAdded = true;
                            }
                            if (basePort.CheckAddNewNvData())
                            {
                                add.DropDownItems.Add(ComponentDiagramResources.AddNvDataCaption, DomainIcons.VariableDataPrototype,
                                                      new EventHandler(
                                                          diagramManagerPart.CompositionDiagramView.
                                                              SetNewNvData_PrimaryEventHandler));
                                propAdded = true;
                            }
                        }
                    }
                    // This separator divides any port items from the four annotation items, which
                    // end the Add submenu in every case.
                    if (propAdded && !(add.DropDownItems[add.DropDownItems.Count - 1] is ToolStripSeparator))
                    {
                        add.DropDownItems.Add(new ToolStripSeparator());
                    }
                    // The annotation items are always present in the submenu, each enabled by its
                    // own view check.
                    ToolStripItem addBoundary = add.DropDownItems.Add(CompositionDiagramResources.AddBoundaryCaption, global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramManagerResources._031200_16, new EventHandler(diagramManagerPart.CompositionDiagramView.AddBoundary_Click));
                    addBoundary.Enabled = view.CheckAddNewBoundary();
                    ToolStripItem addText = add.DropDownItems.Add(CompositionDiagramResources.AddTextCaption, global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramManagerResources._031202_16,
                                                 new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewFreeTextNode_Click));
                    addText.Enabled = view.CheckAddNewText();
                    ToolStripItem addDiagramNote = add.DropDownItems.Add(CompositionDiagramResources.AddDiagramNoteCaption,
                                                     global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramManagerResources._031201_16, new EventHandler(diagramManagerPart.CompositionDiagramView.AddDiagramNotice_Click));
                    addDiagramNote.Enabled = view.CheckAddNewDiagramNote();
                    ToolStripItem addTextNote = add.DropDownItems.Add(CompositionDiagramResources.AddTextNoteCaption, global::torneTec.SystemDesk.Components.DiagramManager.Properties.DiagramManagerResources._031203_16,
                                                 new EventHandler(diagramManagerPart.CompositionDiagramView.AddNewNoticeTextNode_Click));
                    addTextNote.Enabled = view.CheckAddNewTextNote();

                    if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                    {
                        contextMenuItems.Items.Add(new ToolStripSeparator());
                    }
                    // Create-delegation-port is offered only for ports on inner components or
                    // compositions. It starts disabled, and is enabled only when a port prototype
                    // and its component prototype are found and CheckAddNewConnectedDelegationPort
                    // accepts them at point (0, 0).
                    if (SelectionContainsOnly(new ContainedElements[] { ContainedElements.AssemblyPort, ContainedElements.DelegationPortOfCompositionInDiagram }))
                    {
                        ToolStripItem createDelegationPort = contextMenuItems.Items.Add(CompositionDiagramResources.CreateDelegationPortCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.CreateDelegationPortGuiCommand_PrimaryEventHandler));
                        createDelegationPort.Enabled = false;

                        DiagramBasePort diagramBasePort = view.GetSelectedDiagramBasePort();
                        if (diagramBasePort != null)
                        {
                            IPortPrototype port = diagramBasePort.PortInDiagram;
                            if (port != null)
                            {
                                ISwComponentPrototype selectedSoftwareComponent = view.GetSoftwareComponentPart(diagramBasePort);

                                createDelegationPort.Enabled = view.CheckAddNewConnectedDelegationPort(selectedSoftwareComponent, port, new PointF(0f, 0f));
                            }
                        }
                    }
                }
            }

            // This item lies outside the !multiSelection block but repeats that test, so it also
            // needs exactly one component or port.
            if ((ContainsOnlyComponentsOrPorts() && !multiSelection))
            {
                ToolStripItem connElementsAdd = contextMenuItems.Items.Add(CompositionDiagramResources.AddConnectedElementsCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.AddConnectedElementsGuiCommand_PrimaryEventHandler));
                connElementsAdd.Enabled = view.CheckAddConnectedElements();
            }

            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }
        }

        private void AddDetailContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            // The separator is added before the empty-state return, so this method can add a
            // separator even when it adds nothing else.
            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }
            if (containsElements == (ContainedElements)0)
            {
                return;
            }

            // A selection of connections only gets the hide-connection item, which is always
            // enabled.
            if (SelectionContainsOnly(new ContainedElements[] { ContainedElements.Connection }))
            {
                ToolStripItem hideConnection = contextMenuItems.Items.Add(CompositionDiagramResources.HideConnectionCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.HideConnectionGuiCommand_PrimaryEventHandler));
                hideConnection.Enabled = true;

                if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                {
                    contextMenuItems.Items.Add(new ToolStripSeparator());
                }
            }

            // Ports of inner elements get the hide-port item. CheckHidePort tests the same flags
            // as this condition.
            if (SelectionContainsOnly(new ContainedElements[] { ContainedElements.AssemblyPort, ContainedElements.DelegationPortOfCompositionInDiagram }))
            {
                ToolStripItem hideAssemblyPort = contextMenuItems.Items.Add(CompositionDiagramResources.HideAssemblyPortCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.HideAssemblyPortGuiCommand_PrimaryEventHandler));
                hideAssemblyPort.Enabled = CheckHidePort();

                if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                {
                    contextMenuItems.Items.Add(new ToolStripSeparator());
                }
            }

            if (!multiSelection)
            {

                if (ContainsOnlyComponents())
                {
                    // A single component gets the show-ports item, enabled by CheckShowPorts.
                    ToolStripItem showPortsAllSel = contextMenuItems.Items.Add(CompositionDiagramResources.ShowPortsCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.ShowPorts_PrimaryEventHandler));
                    showPortsAllSel.Enabled = CheckShowPorts();
                    if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                    {
                        contextMenuItems.Items.Add(new ToolStripSeparator());
                    }
                }

                // The background or a single port gets show-port-connections, which is always
                // enabled.
                if (SelectionContainsOnly(new ContainedElements[] 
                { ContainedElements.CompositionDiagram, ContainedElements.AssemblyPort, 
                    ContainedElements.DelegationPortOfDiagram, ContainedElements.DelegationPortOfCompositionInDiagram }))
                {
                    ToolStripItem showPortConnAllSel = contextMenuItems.Items.Add(CompositionDiagramResources.ShowPortConnectionsCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.ShowPortConnections_PrimaryEventHandler));
                    showPortConnAllSel.Enabled = true;
                    if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                    {
                        contextMenuItems.Items.Add(new ToolStripSeparator());
                    }
                }
            }
        }

        /// <summary>
        /// Check if the selected ports could be hide.
        /// </summary>
        /// <returns>True of false.</returns>
        private bool CheckHidePort()
        {
            // Tests the same flag list as the condition that surrounds its one call in
            // AddDetailContextMenu.
            return SelectionContainsOnly(
                new ContainedElements[] { ContainedElements.AssemblyPort, ContainedElements.DelegationPortOfCompositionInDiagram }
                );
        }

        /// <summary>
        /// Check if the port of the selected software components could be showed.
        /// </summary>
        /// <returns>True or false.</returns>
        private bool CheckShowPorts()
        {
            // False for any multi-selection; otherwise the selection must hold only component
            // kinds.
            if (!multiSelection)
            {
                return SelectionContainsOnly(
                    new ContainedElements[]
                        {
                            ContainedElements.AtomicSoftwareComponent, ContainedElements.AdapterSoftwareComponent,
                            ContainedElements.Composition, ContainedElements.CalibrationComponent
                        });
            }
            return false;
        }

        private void AddAppearanceContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }

            // Equality rather than SelectionContainsOnly: the grid items need exactly the
            // CompositionDiagram flag, so an empty or mixed state gets none. Each item's Checked
            // mirrors the diagram's stored ShowGrid or SnapToGrid value when the diagram is
            // present.
            if (ContainedElements.CompositionDiagram == containsElements)
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.ShowGridGuiCommand != null)
                {
                    ToolStripMenuItem showGrid = (ToolStripMenuItem)contextMenuItems.Items.Add(
                        diagramManagerPart.CompositionDiagramGuiCommands.ShowGridGuiCommand.Caption, null,
                        new EventHandler(showGridMenuItem_Click));

                    if (view.CompositionDiagram != null)
                    {
                        showGrid.Checked = view.CompositionDiagram.ShowGrid.Value;
                    }
                }
                if (diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridGuiCommand != null)
                {
                    ToolStripMenuItem snapToGrid = (ToolStripMenuItem)contextMenuItems.Items.Add(
                        diagramManagerPart.CompositionDiagramGuiCommands.SnapToGridGuiCommand.Caption, null,
                        new EventHandler(snapToGridMenuItem_Click));
                    if (view.CompositionDiagram != null)
                    {
                        snapToGrid.Checked = view.CompositionDiagram.SnapToGrid.Value;
                    }
                }
            }

            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }

            // A single port gets the move-port item.
            if (ContainsOnlyPorts() && !multiSelection)
            {
                ToolStripItem movePorts = contextMenuItems.Items.Add(CompositionDiagramResources.MovePortCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.MovePortGuiCommand_PrimaryEventHandler));
                movePorts.Enabled = CheckMovePort();
                if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                {
                    contextMenuItems.Items.Add(new ToolStripSeparator());
                }
            }

            // Equality with Connection: one selected connection gets the insert-point item, always
            // enabled, and the remove-segment item, enabled by CheckRemoveSegment.
            if (ContainedElements.Connection == containsElements && !multiSelection)
            {
                ToolStripItem addBreakpoint = contextMenuItems.Items.Add(CompositionDiagramResources.InsertInternalConnectionPointCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.InsertInternalConnectionPointGuiCommand_PrimaryEventHandler));
                addBreakpoint.Enabled = true;
                
                if (!multiSelection)
                {
                    ToolStripItem removeBreakpoint = contextMenuItems.Items.Add(CompositionDiagramResources.RemoveInternalConnectionSegmentCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.RemoveInternalConnectionSegmentGuiCommand_PrimaryEventHandler));
                    removeBreakpoint.Enabled = view.CheckRemoveSegment();

                    if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
                    {
                        contextMenuItems.Items.Add(new ToolStripSeparator());
                    }
                }
            }
        }

        /// <summary>
        /// Determins of the selcted ports can be moved.
        /// </summary>
        /// <returns>Returns true od respectively.</returns>
        private bool CheckMovePort()
        {
            // Uses the same three port flags as ContainsOnlyPorts. Within
            // AddAppearanceContextMenu, the move item is therefore always enabled when it is
            // created.
            return SelectionContainsOnly(
                new ContainedElements[]
                        {
                            ContainedElements.AssemblyPort, ContainedElements.DelegationPortOfDiagram,
                            ContainedElements.DelegationPortOfCompositionInDiagram
                        });
        }

        /// <summary>
        /// Adds the edit context menu.
        /// </summary>
        /// <param name="contextMenuItems">The context menu items.</param>
        private void AddEditContextMenu(CompositionDiagramView view, DiagramManagerPart diagramManagerPart, ContextMenuStrip contextMenuItems)
        {
            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }

            // Cut and copy are offered unless the background, an assembly port or a port of an
            // inner composition is selected. They are also left out when the view reports a
            // selection made only of connections, and each needs its GUI command to exist. Ctrl+X
            // and Ctrl+C are shown as shortcuts.
            if (SelectionContainsNot(new ContainedElements[]
                                         {
                                             ContainedElements.CompositionDiagram, ContainedElements.AssemblyPort, ContainedElements.DelegationPortOfCompositionInDiagram
                                         }))
            {
                if (!view.CheckSelectionContainsOnly(new[] { typeof(ConnectionInDiagramBasics) }))
                {
                    if (diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand != null)
                    {
                        ToolStripMenuItem cut = (ToolStripMenuItem)contextMenuItems.Items.Add(
                            diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand.Caption,
                            ComponentDiagramResources.CutIcon, new EventHandler(cutMenuItem_Click));

                        cut.ShortcutKeys = Keys.X | Keys.Control;
                    }
                    if (diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand != null)
                    {
                        ToolStripMenuItem copy = (ToolStripMenuItem)contextMenuItems.Items.Add(
                            diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand.Caption,
                            ComponentDiagramResources.CopyIcon, new EventHandler(copyMenuItem_Click));

                        copy.ShortcutKeys = Keys.C | Keys.Control;
                    }
                }
            }

            // Paste belongs to the background menu only, where the "only" test passes, and is
            // enabled by the view's paste check.
            if (SelectionContainsOnly(new ContainedElements[] { ContainedElements.CompositionDiagram })
                && diagramManagerPart.CompositionDiagramGuiCommands.PasteGuiCommand != null)
            {
                ToolStripMenuItem paste = (ToolStripMenuItem)contextMenuItems.Items.Add(
                    diagramManagerPart.CompositionDiagramGuiCommands.PasteGuiCommand.Caption,
                    ComponentDiagramResources.PasteIcon, new EventHandler(pasteMenuItem_Click));
                paste.ShortcutKeys = Keys.V | Keys.Control;
                paste.Enabled = view.EnablePasteGuiCommand();
            }

            if (contextMenuItems.Items.Count > 0 && !(contextMenuItems.Items[contextMenuItems.Items.Count - 1] is ToolStripSeparator))
            {
                contextMenuItems.Items.Add(new ToolStripSeparator());
            }
            // Remove is left out when the selection has the background, an assembly port or a
            // connection; delete is left out when it has the background or any annotation. A
            // component therefore gets both items, a boundary only remove, and a connection only
            // delete.
            if (SelectionContainsNot(new ContainedElements[]
                {
                    ContainedElements.CompositionDiagram, ContainedElements.AssemblyPort, ContainedElements.Connection
                }))
            {
                // Remove is wired to the view's handler through the constructor's part, not
                // through the diagramManagerPart argument used by the neighbouring items.
                ToolStripItem del =
                    contextMenuItems.Items.Add(CompositionDiagramResources.RemoveCaption, null,
                                                             new EventHandler(
                                                                 diagramManager.CompositionDiagramView.EditRemoveGuiCommand_PrimaryEventHandler));
                ((ToolStripMenuItem)del).ShortcutKeys = Keys.Delete;
                del.Enabled = view.CheckRemove();
            }

            if (SelectionContainsNot(new ContainedElements[]
                                         {
                                             ContainedElements.CompositionDiagram,
                                             ContainedElements.DiagramInfoNotice, ContainedElements.Boundary,
                                             ContainedElements.TextNoticeNode,
                                             ContainedElements.FreeTextNode
                                         }))
            {
                if (diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand != null)
                {
                    ToolStripMenuItem delete = (ToolStripMenuItem)contextMenuItems.Items.Add(
                        diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Caption,
                        ComponentDiagramResources.DeleteIcon, new EventHandler(deleteMenuItem_Click));

                    // The same Shift+Delete combination as in the repair menus: the OR of RButton,
                    // MButton, Back and Space is 46, which is Keys.Delete.
                    delete.ShortcutKeys =
                        (((Keys.RButton | Keys.MButton) 
                         | Keys.Back) 
                        | Keys.Space | Keys.Shift);
                    delete.Enabled = view.CheckDelete();
                    diagramManagerPart.CompositionDiagramGuiCommands.DeleteGuiCommand.Enabled = view.CheckDelete();
                }
            }

            // Rename needs one component or port and every selected element writeable according to
            // CheckRename. The Enabled and Visible assignments repeat that guard, so both are true
            // whenever the item is created.
            if ((ContainsOnlyComponentsOrPorts() && CheckRename(view) && !multiSelection))
            {
                ToolStripMenuItem rename = (ToolStripMenuItem)contextMenuItems.Items.Add(CompositionDiagramResources.RenameCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.EditRenameGuiCommand_PrimaryEventHandler));
                rename.ShortcutKeys = Keys.F2;
                rename.Enabled = CheckRename(view) && !multiSelection;
                rename.Visible = CheckRename(view) && !multiSelection;
            }

            // Edit-text needs a free text or text note among the selection, one object only, and
            // passes the same writeability check as rename.
            if ((ContainsTextsOrNotes() && CheckRename(view) && !multiSelection))
            {
                ToolStripItem edit = contextMenuItems.Items.Add(CompositionDiagramResources.EditTextCaption, null, new EventHandler(diagramManagerPart.CompositionDiagramView.EditEditGuiCommand_PrimaryEventHandler));
                edit.Enabled = CheckRename(view) && !multiSelection;
                edit.Visible = CheckRename(view) && !multiSelection;
            }
        }
        /// <summary>
        /// Ports and connectors found while classifying entities. CreateListElementWithEntity
        /// appends to these lists at the same time as it sets the matching containsElements flags.
        /// </summary>
        private readonly List<IPortPrototype> assemblyPorts = new List<IPortPrototype>();
        private readonly List<IPortPrototype> delegationPorts = new List<IPortPrototype>();
        private readonly List<ISwConnector> connections = new List<ISwConnector>();
        private readonly DiagramManagerPart diagramManager;
        /// <summary>
        /// Bit set of ContainedElements built by OR-ing flags during classification. Every
        /// SelectionContains... helper and every Add... method reads it.
        /// </summary>
        private CompositionDiagramContextMenu.ContainedElements containsElements;
        /// <summary>
        /// True when the view had more than one selected object at the last CreateLists call.
        /// </summary>
        private bool multiSelection = false;

        /// <summary>
        /// Small helper enumeration for specific t selected elements to provide their context menus.
        /// </summary>
        [Flags]
        private enum ContainedElements
        {
            /// <summary>
            /// Each flag is a single bit, so a selection maps to the OR of its flags. Example: a
            /// component plus one of its ports gives AtomicSoftwareComponent | AssemblyPort = 2 |
            /// 0x40 = 0x42. ContainsOnlyComponentsOrPorts accepts that state, while
            /// ContainsOnlyComponents and ContainsOnlyPorts reject it.
            /// </summary>
            CompositionDiagram = 1,
            AtomicSoftwareComponent = 2,
            Composition = 4,
            AdapterSoftwareComponent = 8,
            CalibrationComponent = 32,
            AssemblyPort = 0x40,
            DelegationPortOfDiagram = 0x80,
            Boundary = 0x100,
            TextNoticeNode = 0x200,
            DiagramInfoNotice = 0x400,
            FreeTextNode = 0x800,
            Connection = 0x1000,
            DelegationPortOfCompositionInDiagram = 0x2000
        }
        #endregion
    }
}
