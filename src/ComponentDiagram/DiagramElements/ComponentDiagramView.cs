/*
 * Shows and edits the component diagram of one software component on a Northwoods Go view.
 * Construction creates the diagram document. Init, called by the CreateNew factory, then loads the
 * stored diagram XML or places a fresh node for the component at the centre of the document,
 * installs the tool managers and subscribes to model events. User input (context menus, toolbox
 * drags, project-manager drags and GUI commands) is routed into helpers that create ports,
 * interfaces, interface elements, boundaries and notes. Most creation helpers return a
 * KeyValuePair that pairs the model entity with its diagram object, and a default pair when
 * nothing was created. Handlers attached to model events and to context-menu items are detached
 * again in DeleteChangedEventHandler, before each menu rebuild and in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramTools;
using Diag = torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Enums;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Components.DiagramManager.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools;
using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements
{
    using ToolboxItemType = torneTec.SystemDesk.Components.DiagramManager.Enums.ToolboxItemType;
    #region Classes

    /// <summary>
    /// Represents the GoView of the composition diagram.
    /// </summary>
    internal class ComponentDiagramView : DiagramView
    {
        #region Fields

        /// <summary>
        /// Owning part. It gives access to the GUI command sets, to the project manager's drag data
        /// and to the part-level component view; the DiagramManagerPart property returns it.
        /// </summary>
        readonly DiagramManagerPart diagramManagerPart;

        /// <summary>
        /// Document created in the constructor and made the view's Document in Init. Some members
        /// read this field and others the inherited Doc; Init relies on both referring to the same
        /// document.
        /// </summary>
        readonly ComponentDiagramDocument doc;

        /// <summary>
        /// Strip shown by the last OpenContextMenu call, or null before the first one. Its item
        /// handlers are detached before a new strip is built and again in Dispose.
        /// </summary>
        ContextMenuStrip contextMenuStrip;

        /// <summary>
        /// Builder of contextMenuStrip. Both are assigned together in OpenContextMenu, so this is
        /// non-null whenever the strip is non-null, which the unregister calls depend on.
        /// </summary>
        torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram.ComponentDiagramContextMenu compositionDiagramContextMenu;

        #endregion

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <param name="diagramManagerPart"></param>
        /// <param name="graphicalComponentDiagram"></param>
        /// <param name="contextMenuHelper"></param>
        /// <returns></returns>
        internal static ComponentDiagramView CreateNew(DiagramManagerPart diagramManagerPart,
                                                       IGraphicalComponentDiagram graphicalComponentDiagram,
                                                       IContextMenuHelper contextMenuHelper)
        {
            // The constructor is private, so every instance is built here. The constructor only
            // creates the document, and Init runs once the object exists, so it can use that
            // document.
            ComponentDiagramView view =
                new ComponentDiagramView(diagramManagerPart, graphicalComponentDiagram, contextMenuHelper);
            // Without this call the view has no Document, no tools and no model subscriptions.
            view.Init();

            return view;
        }

        #region Props
        internal override DiagramManagerPart DiagramManagerPart
        {
            // Returns the part passed to the factory; it never changes afterwards.
            get { return diagramManagerPart; }
        }
        #endregion

        /// <summary>
        /// Creates a document object and the all initial objects.
        /// </summary>
        /// <param name="diagramManagerPart"></param>
        /// <param name="graphicalComponentDiagram"></param>
        /// <param name="contextMenuHelper"></param>
        private ComponentDiagramView(DiagramManagerPart diagramManagerPart,
                                     IGraphicalComponentDiagram graphicalComponentDiagram ,
                                     IContextMenuHelper contextMenuHelper)
            : base(graphicalComponentDiagram)
        {
            this.diagramManagerPart = diagramManagerPart;
            // The document is created with a back reference to this view, but it is not attached
            // as Document until Init runs.
            doc = ComponentDiagramDocument.CreateNew(graphicalComponentDiagram, this); 
        }

        /// <summary>
        /// Compares the number of ports that carry an interface with the number of interface nodes.
        /// On any mismatch it removes every interface node, not only the surplus ones. For example,
        /// 3 ports with interfaces and 2 interface nodes remove both nodes, while 3 and 3 leave the
        /// diagram untouched.
        /// </summary>
        private void CleanUpRedundantInterfaces()
        {
            int providedAndRequiredPortsCount = doc.GetDiagramElements<DiagramBasePort>(Doc, true).Where(x => x.PortInterface != null).Count();
            int interfaceCount = doc.GetDiagramElements<InterfaceInComponentDiagram>(Doc).Count();
            if (providedAndRequiredPortsCount != interfaceCount)
            {
                // Enumerates a fresh query for the removal rather than the counted sequence.
                foreach (InterfaceInDiagramBasics interfaceInDiagramBasics in doc.GetDiagramElements<InterfaceInComponentDiagram>(Doc))
                {
                    interfaceInDiagramBasics.RemoveFromDiagram();
                }
            }
        }

        /// <summary>
        /// Initialization of the GraphObjects.
        /// </summary>
        protected override void Init()
        {
           // Stays null when the stored XML loads; it is set only when a new component node is
           // created, and only then is the minimum width applied below.
           DiagramBaseNode componentInDiagram = null; 

            // Updates are held back by the helper for the whole block; UpdateDiagram runs once
            // after the block ends.
            using (new SuspendUpdateDiagramHelper(doc, false))
            {
                // Document is assigned before base.Init, so the base initialization, the XML
                // reading and the node creation below all work on this document.
                Document = doc;
                base.Init();

                // Three cases: stored XML that reads successfully keeps its layout; stored XML
                // that fails to read, or no stored XML at all, gets a new node for the diagram's
                // software component.
                if (Diagram.DiagramXmlDocument.Value != null)
                {
                    if (!Doc.ReadDiagramXml())
                    {
                        componentInDiagram = CreateNewComponentInDiagram(ComponentDiagram.SoftwareComponent);
                    }
                }
                else
                {
                    componentInDiagram = CreateNewComponentInDiagram(ComponentDiagram.SoftwareComponent);
                }

            } 

            
            

            // Runs after the suspension scope is disposed, so loaded or newly created elements are
            // brought up to date in one pass.
            Doc.UpdateDiagram();

            if (componentInDiagram != null)
            {
                // Only a freshly created node is widened; a loaded layout keeps its stored sizes.
                componentInDiagram.SetMinimumComponentWidth();
            }

            // Runs after UpdateDiagram, so both counts cover the elements as loaded and updated.
            CleanUpRedundantInterfaces();

            // Tools are set in two stages. A generic DiagramToolManager and DiagramToolDragging go
            // in first, then both are replaced by the component-diagram versions.
            DefaultTool = new torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools.DiagramToolManager(this);

            Tool = DefaultTool;

            // Swaps Go's default dragging tool for the shared diagram dragging tool. The second
            // ReplaceMouseTool below looks up DiagramToolDragging by type, so it only finds a tool
            // to replace because this call ran first.
            ReplaceMouseTool(typeof(Northwoods.Go.GoToolDragging), new torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools.DiagramToolDragging(this));

            // Replace the DefaultTool
            DefaultTool = new ComponentDiagramToolManager(this);
            // Tool is cleared after the new DefaultTool is set, so the generic manager set above
            // stops being the current tool.
            Tool = null;
            ReplaceMouseTool(typeof(torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramTools.DiagramToolDragging), new ComponentDiagramToolDragging(this));

            // Subscriptions are made last, after loading and cleanup, so property changes made
            // during initialization do not reach the handlers.
            CreateChangedEventHandler();
        }

        /// <summary>
        /// Explicit cast of the base Diagram: it throws when Diagram holds another type and yields
        /// null when Diagram is null, which the null checks in the handler methods rely on.
        /// </summary>
        internal IGraphicalComponentDiagram ComponentDiagram { get { return (IGraphicalComponentDiagram)Diagram; } }

        
     
        #region CreateChangedEventHandler

        /// <summary>
        /// Subscribes to the diagram's property changes and deletion. When a software component is
        /// set, it also subscribes to that component's deletion and property changes. Base
        /// subscriptions are made only when the diagram is non-null. DeleteChangedEventHandler must
        /// mirror every line here.
        /// </summary>
        protected override void CreateChangedEventHandler()
        {   
       
            if( this.ComponentDiagram != null)
            {
                this.ComponentDiagram.PropertyChanged += PropertyChangedEventHandler;   

                this.ComponentDiagram.NotifyDeleted += DiagramDeletedEventHandler;

                // The component is read again on removal, so both methods must see the same
                // component for its handlers to be detached.
                if (this.ComponentDiagram.SoftwareComponent != null)
                {
                    this.ComponentDiagram.SoftwareComponent.NotifyDeleted += NotifyParentDeletedEventHandler;
                    this.ComponentDiagram.SoftwareComponent.PropertyChanged += ComponentPropertyChangedEventHandler;
                }

                base.CreateChangedEventHandler();
            }
        }  
        #endregion  

        #region DeleteChangedEventHandler

        /// <summary>
        /// Removes exactly the handlers added in CreateChangedEventHandler, under the same null
        /// checks, and then the base subscriptions.
        /// </summary>
        protected override void DeleteChangedEventHandler()
        {
             
            if (this.ComponentDiagram != null)
            {
                this.ComponentDiagram.PropertyChanged -= PropertyChangedEventHandler;

                this.ComponentDiagram.NotifyDeleted -= DiagramDeletedEventHandler;

                if (this.ComponentDiagram.SoftwareComponent != null)
                {
                    this.ComponentDiagram.SoftwareComponent.NotifyDeleted -= NotifyParentDeletedEventHandler;
                    this.ComponentDiagram.SoftwareComponent.PropertyChanged -= ComponentPropertyChangedEventHandler;
                }

                base.DeleteChangedEventHandler();
            }
        } 
        #endregion


        #region RemoveEvents

        /// <summary>
        /// Detaches every Click handler this view may have attached to a context-menu item.
        /// Removing a handler that is not attached does nothing in .NET events, so the method can
        /// be run on any item, including separators.
        /// </summary>
        public void RemoveEvents(ToolStripItem target)
        {            
            #region create ports

            target.Click -= AddNewProvidedPort_PrimaryEventHandler;

            target.Click -= AddNewRequiredPort_PrimaryEventHandler;

            target.Click -= AddMultiplePorts_PrimaryEventHandler ;            
           
            #endregion

            #region create interface port

            // Each -= removes only one subscription of a handler, so these repeated lines also
            // clear an item that received the same handler twice.
            target.Click -= AddNewProvidedPort_PrimaryEventHandler;

            target.Click -= AddNewRequiredPort_PrimaryEventHandler;

            target.Click -= AddMultiplePorts_PrimaryEventHandler;

            #endregion

            #region Add interface

            // Interface-creation handlers that act on every selected port.
            target.Click -= this.AddSenderInterfaceGuiCommand_PrimaryEventHandler;

            target.Click -= this.AddServerInterfaceGuiCommand_PrimaryEventHandler;

            target.Click -= this.AddModeSwitchSenderInterfaceGuiCommand_PrimaryEventHandler;

            target.Click -= this.AddTriggerInterfaceGuiCommand_PrimaryEventHandler;

            target.Click -= this.AddNvDataInterfaceGuiCommand_PrimaryEventHandler;

            target.Click -= this.AddCalibrationSenderInterfaceGuiCommand_PrimaryEventHandler;
            
            #endregion

            #region component add
             
            // Handlers for boundaries, free text, the diagram notice and text notices.
            target.Click -= this.AddBoundary_Click;
 
            target.Click -= AddNewFreeTextNode_Click;

            target.Click -= AddDiagramNotice_Click;

            target.Click -= AddNewNoticeTextNode_Click;

            #endregion
        }

        /// <summary>
        /// Walks a menu item and its whole drop-down tree, detaching handlers from every level. For
        /// a menu M with child A that itself has child B, the calls are RemoveEvents(A), recursion
        /// into A giving RemoveEvents(B) and RemoveEvents(A), then RemoveEvents(M). Items that are
        /// not menu items get a single RemoveEvents call.
        /// </summary>
        private void RemoveEventIterator(ToolStripItem target)
        {
            ToolStripMenuItem targetMenuItem = target as ToolStripMenuItem;

            if (targetMenuItem != null)
            {
                for (int i = targetMenuItem.DropDownItems.Count - 1; i >= 0; i--)
                {
                    RemoveEvents(targetMenuItem.DropDownItems[i]); 	 

                    // Only menu items have drop-down children, so only they are recursed into.
                    if (targetMenuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        RemoveEventIterator(targetMenuItem.DropDownItems[i] as ToolStripMenuItem);
                    }
                }
                // The item itself is handled after its children.
                RemoveEvents(targetMenuItem);
            }
            else
            {
                RemoveEvents(target);
            }
        }
        #endregion

        #region context menus

        #region OpenContextMenu

        /// <summary>
        /// Builds a new context menu every time it opens. The previous builder first unregisters
        /// its own events, then RemoveEventIterator detaches this view's handlers from every old
        /// item, so stale strips do not keep firing into the view.
        /// </summary>
        internal override void OpenContextMenu(Northwoods.Go.GoInputEventArgs evt, Northwoods.Go.GoView view)
        {
           
            if (contextMenuStrip != null)
            {
                compositionDiagramContextMenu.UnregisterEvents(contextMenuStrip);
                for (int i = contextMenuStrip.Items.Count - 1; i >= 0; i--)
                {
                    RemoveEventIterator(contextMenuStrip.Items[i]);
                }
                
            }
            // The builder receives this view, and the part is passed to Create, so menu items can
            // wire themselves to the handlers in this class.
            compositionDiagramContextMenu = new torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram.ComponentDiagramContextMenu(this  );
            contextMenuStrip = compositionDiagramContextMenu.Create(this,  DiagramManagerPart);

            // Mouse-triggered menus open at the mouse position. Otherwise, for example when opened
            // from the keyboard, the input's view point is used.
            if (evt.MouseEventArgs != null)
            {
                contextMenuStrip.Show(view, evt.MouseEventArgs.Location);
            }
            else
            {
                contextMenuStrip.Show(view, evt.ViewPoint);
            }
        }

        #endregion

        /// <summary>
        /// Creates a new element of the diagram and inserts it into the part of the diagram that is displayed. The location in the displayed part is the centre
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        internal DiagramBaseNode CreateNewComponentInDiagram(ISwComponentType component)
        {
            // The new node is placed at the centre of the document extent. The type tests run in
            // the order atomic, parameter, composition, and the first match decides the node
            // class. Any other component type, or null, returns null, and Init then skips
            // SetMinimumComponentWidth.
            PointF point = DocExtentCenter;

            if (component is IAtomicSwComponentType)
            {
                IAtomicSwComponentType atomicSwComponentType = ((IAtomicSwComponentType)component);

                AtomicSoftwareComponentInComponentDiagram atomicSoftwareComponentInComponentDiagram =
                   AtomicSoftwareComponentInComponentDiagram.CreateNew(atomicSwComponentType, Doc, point);

                return atomicSoftwareComponentInComponentDiagram;
            }

            if (component is IParameterSwComponentType)
            {
                IParameterSwComponentType calibrationComponentType = ((IParameterSwComponentType)component);

                CalibrationComponentInComponentDiagram calibrationComponentInComponentDiagram =
                    CalibrationComponentInComponentDiagram.CreateNew(calibrationComponentType, Doc, point);

                return calibrationComponentInComponentDiagram;
            }

            if (component is ICompositionSwComponentType)
            {
                ICompositionSwComponentType compositionType = ((ICompositionSwComponentType)component);

                CompositionInComponentDiagram compositionInComponentDiagram =
                    CompositionInComponentDiagram.CreateNew(compositionType, Doc, point);

                return compositionInComponentDiagram;
            }
            return null;
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static IPortInterface GetInterfaceElementInDiagramBasics(IPortInterface interfaceElement)
        {
            return interfaceElement;
        }

        /// <summary>
        /// Resolves the interface a port refers to: the provided interface for a P-port, the
        /// required interface for an R-port. It returns null for an unset reference, for another
        /// port kind and for a null port, since 'is' is false on null. A port that is both a P- and
        /// an R-port only takes the P branch, and if its provided reference is unset the result is
        /// null without the required reference being checked.
        /// </summary>
        internal static IPortInterface GetInterfaceInDiagramBasics(IPortPrototype portInDiagram)
        {
            IBaseElement baseElement = portInDiagram;

            IPortPrototype portPrototype = baseElement as IPortPrototype;

            if (portPrototype is IPPortPrototype)
            {
                if ((((IPPortPrototype)portPrototype).ProvidedInterfaceTref).Value != null)
                {
                    return (IPortInterface)((IPPortPrototype)portPrototype).ProvidedInterfaceTref.Value;
                }
            }

            else if (portPrototype is IRPortPrototype)
            {
                if ((((IRPortPrototype)portPrototype).RequiredInterfaceTref).Value != null)
                {
                    return (IPortInterface)((IRPortPrototype)portPrototype).RequiredInterfaceTref.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Overload for an interface: it is returned unchanged.
        /// </summary>
        internal static IPortInterface GetInterfaceInDiagramBasics(IPortInterface interfaceInDiagram)
        {
            return interfaceInDiagram;
        }

        #endregion



        #region  Enable GuiCommands

        /// <summary>
        /// Refreshes command states only while a selection object exists. Delete, alignment,
        /// sizing, spacing and grid commands follow the selection and focus. Cut, copy and paste on
        /// the composition command set are always disabled here.
        /// </summary>
        internal override void EnableAllGuiCommands(bool hasFocus = true)
        {

            if (Selection != null)
            {
                EnableDeleteGuiCommand();
                EnableMakeSameGuiCommands();
                EnableDiagramContextGuiCommands(hasFocus);

                // These three are set on CompositionDiagramGuiCommands, while the other methods
                // use ComponentDiagramGuiCommands.
                diagramManagerPart.CompositionDiagramGuiCommands.CutGuiCommand.Enabled = false; ;

                diagramManagerPart.CompositionDiagramGuiCommands.CopyGuiCommand.Enabled = false;

                diagramManagerPart.CompositionDiagramGuiCommands.PasteGuiCommand.Enabled = false; 
            }
        }

        /// <summary>
        /// The entities behind the selection decide whether Delete is enabled; the command is
        /// skipped when the part has no delete command.
        /// </summary>
        private void EnableDeleteGuiCommand()
        {
            List<IBaseElement> deleteList = CollectEntitiesFromSelection();

            bool enable = CheckDeleteSelection(deleteList);

            if (diagramManagerPart.ComponentDiagramGuiCommands.DeleteGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.DeleteGuiCommand.Enabled = enable;
            }

        }

        /// <summary>
        /// Returns false for an empty list and false as soon as any entry is a software component
        /// type; otherwise true. For example, a port and an interface give true, while a port and a
        /// component give false.
        /// </summary>
        private bool CheckDeleteSelection(List<IBaseElement> list)
        {
            if (list.Count == 0)
            {
                return false;
            }

            foreach (IBaseElement swComponentType in list)
            {
                if (swComponentType is ISwComponentType)
                {
                    return false;
                }
            }

            return true;
        } 

        /// <summary>
        /// Alignment needs a valid multi-selection, a writable diagram and at least 2 selected
        /// objects. Spacing needs the same with at least 3 selected objects, plus the per-direction
        /// check. The make-same commands count only component nodes, notice text nodes and free
        /// text nodes, and ignore writability. For example, 2 nodes in a writable diagram with a
        /// valid multi-selection enable align and make-same but not spacing; one node plus one port
        /// leaves make-same disabled, since only 1 counts.
        /// </summary>
        private void EnableMakeSameGuiCommands()
        {
            bool makeSameGuiCommandsEnabled = IsValidMultiSelection();

            bool writeable = ComponentDiagram.CheckIsWriteable();

            bool enableAlignInDiagramGuiCommands = makeSameGuiCommandsEnabled && writeable && Selection.Count > 1;

            bool enableSpaceInDiagramGuiCommands = makeSameGuiCommandsEnabled && writeable && Selection.Count > 2;

            if (diagramManagerPart.ComponentDiagramGuiCommands.AlignLeftsGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.AlignLeftsGuiCommand.Enabled = enableAlignInDiagramGuiCommands;
            }

            if (diagramManagerPart.ComponentDiagramGuiCommands.AlignRightsGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.AlignRightsGuiCommand.Enabled = enableAlignInDiagramGuiCommands;
            }

            if (diagramManagerPart.ComponentDiagramGuiCommands.AlignTopsGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.AlignTopsGuiCommand.Enabled = enableAlignInDiagramGuiCommands;
            }

            if (diagramManagerPart.ComponentDiagramGuiCommands.AlignBottomsGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.AlignBottomsGuiCommand.Enabled = enableAlignInDiagramGuiCommands;
            }


            // Ports and interfaces in the selection do not count towards the 2 needed for the
            // make-same commands.
            bool enableInSameDiagramMakeSameWidthorHeightGuiCommands = Selection != null && Selection.Where(item => item is DiagramBaseNode || item is NoticeTextNode || item is FreeTextNode).Count() > 1;

            if (diagramManagerPart.ComponentDiagramGuiCommands.MakeSameHeightsGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.MakeSameHeightsGuiCommand.Enabled = enableInSameDiagramMakeSameWidthorHeightGuiCommands;
            }

            if (diagramManagerPart.ComponentDiagramGuiCommands.MakeSameWidthsGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.MakeSameWidthsGuiCommand.Enabled = enableInSameDiagramMakeSameWidthorHeightGuiCommands;
            }
            if (diagramManagerPart.ComponentDiagramGuiCommands.MakeSameSizeGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.MakeSameSizeGuiCommand.Enabled = enableInSameDiagramMakeSameWidthorHeightGuiCommands;
            }

            if (diagramManagerPart.ComponentDiagramGuiCommands.SpaceBetweenAcrossGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.SpaceBetweenAcrossGuiCommand.Enabled = enableSpaceInDiagramGuiCommands && CanSpacingAcross();
            }
            if (diagramManagerPart.ComponentDiagramGuiCommands.SpaceBetweenDownGuiCommand != null)
            {
                diagramManagerPart.ComponentDiagramGuiCommands.SpaceBetweenDownGuiCommand.Enabled = enableSpaceInDiagramGuiCommands && CanSpacingDown();
            }


        }

        /// <summary>
        /// The check marks mirror the grid settings of the part's ComponentDiagramView. The grid
        /// commands are enabled only with focus and when the diagram's GridSize check passes; auto
        /// layout depends on focus alone.
        /// </summary>
        internal void EnableDiagramContextGuiCommands(bool hasFocus)
        {
            if ((diagramManagerPart.ComponentDiagramView != null) && (diagramManagerPart.ComponentDiagramGuiCommands != null))
            {

                if (diagramManagerPart.ComponentDiagramGuiCommands.ShowGridMenuItem != null)
                {
                    diagramManagerPart.ComponentDiagramGuiCommands.ShowGridMenuItem.Checked = diagramManagerPart.ComponentDiagramView.Grid;
                }

                if (diagramManagerPart.ComponentDiagramGuiCommands.SnapToGridMenuItem != null)
                {
                    diagramManagerPart.ComponentDiagramGuiCommands.SnapToGridMenuItem.Checked = diagramManagerPart.ComponentDiagramView.SnapToGrid;
                }

                if (diagramManagerPart.ComponentDiagramGuiCommands.ShowGridGuiCommand != null)
                {
                    diagramManagerPart.ComponentDiagramGuiCommands.ShowGridGuiCommand.Enabled = hasFocus && (bool)ComponentDiagram.GridSize.CheckSet(5);
                }

                if (diagramManagerPart.ComponentDiagramGuiCommands.SnapToGridGuiCommand != null)
                {
                    diagramManagerPart.ComponentDiagramGuiCommands.SnapToGridGuiCommand.Enabled = hasFocus && (bool)ComponentDiagram.GridSize.CheckSet(5);
                }

                if (diagramManagerPart.ComponentDiagramGuiCommands.AutoLayoutGuiCommand != null)
                {
                    diagramManagerPart.ComponentDiagramGuiCommands.AutoLayoutGuiCommand.Enabled = hasFocus;
                }
            }
        }


        #endregion


        /// <summary>
        /// Returning false tells the Go view that users may not draw links interactively in this
        /// diagram.
        /// </summary>
        public override bool CanLinkObjects()
        {
            return false;
        }

        #region Edit functions


        /// <summary>
        /// Copy acts only while an in-place edit control is open and its control is a TextBox;
        /// otherwise nothing is copied, including diagram objects.
        /// </summary>
        public override void EditCopy()
        {
            if (EditControl != null)
            {
                Control control = EditControl.FindControl(this);

                if (control != null)
                {
                    if (control is TextBox)
                    {
                        ((TextBox)control).Copy();
                    }
                }
            }
        }

        /// <summary>
        /// Cut follows the same rule as EditCopy: only the text in an open TextBox editor is
        /// affected.
        /// </summary>
        public override void EditCut()
        {
            if (EditControl != null)
            {
                Control control = EditControl.FindControl(this);

                if (control != null)
                {
                    if (control is TextBox)
                    {
                        ((TextBox)control).Cut();
                    }
                }
            }
        }

        /// <summary>
        /// Paste goes only into an open TextBox editor; with no editor open the call does nothing.
        /// </summary>
        public override void EditPaste()
        {
            if (EditControl != null)
            {
                Control control = EditControl.FindControl(this);

                if (control != null)
                {
                    if (control is TextBox)
                    {
                        ((TextBox)control).Paste();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// GUI command wiring is delegated to the part's component-diagram variants of these
        /// methods.
        /// </summary>
        protected override void DeleteGuiCommandEvents()
        {
            DiagramManagerPart.DeleteComponentDiagramGuiCommandEvents();
        }

        protected override void CreateGuiCommandEvents()
        {
            DiagramManagerPart.CreateComponentDiagramGuiCommandEvents();
        }

        #region internal drag and drop

        /// <summary>
        /// Sets the drag effect from the data formats present: project-manager entities, toolbox
        /// items, an internal entity drag, or a Go selection. Cases are tested in that order and
        /// the first match applies. When no case matches, the effect is left as it was.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {

            // The event's X and Y are screen coordinates. They are converted to client coordinates
            // and then to document coordinates, which is what PickObject expects.
            Point clientXy = new Point(drgevent.X, drgevent.Y);
            Point point = PointToClient(clientXy);
            PointF docPoint = ConvertViewToDoc(point);
            IDataObject dataObject = drgevent.Data;

            /* External drag and drop is allowed if
 * - it is not internal drag and drop
 * - dataObject is not null
 * - exactly one element from the project manager tree view is selected
 */
            if ( !IsInternalDragDrop(drgevent) && dataObject != null && dataObject.GetDataPresent("CF_Entities") && diagramManagerPart.RpProjectManager.GetDragData().Values.Count == 1)
            {
                Selection.Clear();
                foreach (IBaseElement ibaseElement in diagramManagerPart.RpProjectManager.GetDragData().Values)
                {
                    object entity = ibaseElement;

                    if (CheckDragOverFromArView(entity as IBaseElement, docPoint))
                    {
                        drgevent.Effect = DragDropEffects.All;
                    }
                    else
                    {
                        drgevent.Effect = DragDropEffects.None;
                        break;
                    }
                }
            }
            else if (!IsInternalDragDrop(drgevent) && dataObject != null && dataObject.GetDataPresent("CF_Toolbox"))
            {
                

                GoObject pickedObject = PickObject(true, true, docPoint, true);
                if (pickedObject is IDiagramElement)
                {
                    Selection.Select(pickedObject);
                }
                else
                {
                    Selection.Clear();
                }


                object dataFromToolbox = dataObject.GetData("CF_Toolbox");
                // Unboxes the toolbox payload; this throws if the data stored under CF_Toolbox is
                // not a boxed ToolboxItemType.
                ToolboxItemType toolboxItemType = (ToolboxItemType)dataFromToolbox;

                if (CheckDragOverFromToolbox(toolboxItemType, docPoint))
                {
                    drgevent.Effect = DragDropEffects.All;
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            else if (IsInternalDragDrop(drgevent) && dataObject != null && dataObject.GetDataPresent("CF_Entity"))
            {
                // Internal drags keep the base behaviour; the check below can only narrow the
                // effect to None.
                base.OnDragOver(drgevent);

                GoObject pickedObject = PickObject(true, true, docPoint, true);
                // Check if we drag an interface element over anything but an interface element or interface and set the drag effect none if so
                if (Selection.First is InterfaceElementInDiagramBasics && (pickedObject is InterfaceElementInDiagramBasics == false && (pickedObject is InterfaceInDiagramBasics == false)))
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            else if (dataObject != null && dataObject.GetDataPresent("Northwoods.Go.GoSelection"))
            {
                // Copies the Go selection under CF_Entity, so later drag-over events of an
                // internal drag take the CF_Entity branch above.
                drgevent.Data.SetData("CF_Entity", drgevent.Data.GetData("Northwoods.Go.GoSelection"));

           
                GoSelection temp = dataObject.GetData("Northwoods.Go.GoSelection") as GoSelection;
                if (temp != null)
                {
                    // A selection led by an interface element gets None in this branch; the base
                    // handler is not called here.
                    if (temp.First is InterfaceElementInDiagramBasics)
                    {
                        drgevent.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        #region CheckDragOver functions

        /// <summary>
        /// Decides whether a toolbox item may be dropped at a point. A non-writable component
        /// refuses everything. Empty space or a boundary accepts boundaries, text, text notes and a
        /// diagram note if none exists yet. Component nodes accept ports and text notes. Ports and
        /// interfaces delegate to the helpers below. Any other picked object gives false.
        /// </summary>
        private bool CheckDragOverFromToolbox(ToolboxItemType toolboxItemType, PointF docPoint)
        {

            GoObject pickedObject = PickObject(true, true, docPoint, true);

            if (!ComponentDiagram.SoftwareComponent.CheckIsWriteable())
            {
                return false;
            }
            
            bool result = false;

            if (pickedObject == null || pickedObject is Boundary)
            {

                if (toolboxItemType == ToolboxItemType.Boundary)
                {
                    result = true;
                }

                if (toolboxItemType == ToolboxItemType.DiagramNote)
                {
                    // ElementCheckResult converts to bool here, so the existing-notice check
                    // decides the outcome.
                    result = CheckAddNewDiagramNotice();
                }

                if (toolboxItemType == ToolboxItemType.Text)
                {
                    result = true;
                }

                if (toolboxItemType == ToolboxItemType.TextNote)
                {
                    result = true;
                }
            }
            else if (pickedObject is DiagramBaseNode)
            {
                DiagramBaseNode componentInDiagram = (DiagramBaseNode)pickedObject;

                // Calibration component nodes never accept required ports, whatever the port check
                // would say.
                if (componentInDiagram is CalibrationComponentInComponentDiagram
                            && toolboxItemType == ToolboxItemType.RPort)
                {
                    return false;
                }

                if (toolboxItemType == ToolboxItemType.PPort || toolboxItemType == ToolboxItemType.RPort)
                {
                    result = componentInDiagram.CheckAddNewAssemblyPort();
                }
                else
                if (toolboxItemType == ToolboxItemType.TextNote)
                {
                    result = true;
                }


            }
            else if (pickedObject is AssemblyPortInComponentDiagram)
            {
                AssemblyPortInComponentDiagram assemblyPort = (AssemblyPortInComponentDiagram)pickedObject;

                // The diagram's own component kind, not the picked port's owner, chooses the
                // rules. Parameter components accept only calibration interfaces and text notes,
                // compositions use the composition helper, and every other kind uses the port
                // helper.
                if (ComponentDiagram.SoftwareComponent is IParameterSwComponentType)
                {
                    if (toolboxItemType == ToolboxItemType.CalibrationSenderReceiverInterface)
                    {
                        result = IPortPrototypeExtension.CheckSetNewParameterInterface(assemblyPort.PortInDiagram);
                    }
                    else
                    if (toolboxItemType == ToolboxItemType.TextNote)
                    {
                        result = true;
                    }
                }
                else
                if (ComponentDiagram.SoftwareComponent is ICompositionSwComponentType)
                {
                    result = CheckDragOverFromToolboxToComposition(toolboxItemType, assemblyPort);
                }
                else
                {
                    result = CheckDragOverFromToolboxToAssemblyPort(toolboxItemType, assemblyPort);
                }


            }
            else if (pickedObject is InterfaceInDiagramBasics)
            {
                result = CheckDragOverFromToolboxToInterface(pickedObject, toolboxItemType);
            }

            return result;
        }

        /// <summary>
        /// Text notes are always accepted on an interface node. Other items must match the
        /// interface kind: operations on client-server, data elements on sender-receiver, mode
        /// declaration groups on mode-switch, calibration elements on parameter, triggers on
        /// trigger and NvData on NvData interfaces. The node's own check then decides. A mismatch,
        /// such as a trigger dropped on a client-server interface, gives false. The first matching
        /// interface kind wins.
        /// </summary>
        private bool CheckDragOverFromToolboxToInterface(GoObject pickedObject, ToolboxItemType toolboxItemType)
        {
            bool result = false;

            InterfaceInDiagramBasics interfaceInDiagram = (InterfaceInDiagramBasics)pickedObject;

            if (toolboxItemType == ToolboxItemType.TextNote)
            {
                result = true;
            }

            else

                if (interfaceInDiagram.InterfaceInDiagram is IClientServerInterface)
                {
                    if (toolboxItemType == ToolboxItemType.Operation)
                    {
                        result = interfaceInDiagram.CheckAddNewOperation();
                    }
                }

                else if (interfaceInDiagram.InterfaceInDiagram is ISenderReceiverInterface)
                {
                    if (toolboxItemType == ToolboxItemType.DataElement)
                    {
                        result = interfaceInDiagram.CheckAddNewDataElement();
                    }
                }

                else if (interfaceInDiagram.InterfaceInDiagram is IModeSwitchInterface)
                {
                    if (toolboxItemType == ToolboxItemType.ModeDeclarationGroup)
                    {
                        result = interfaceInDiagram.CheckAddNewModeDeclarationGroup();
                    }
                }

                else if (interfaceInDiagram.InterfaceInDiagram is IParameterInterface)
                {
                    if (toolboxItemType == ToolboxItemType.CalibrationElement)
                    {
                        result = interfaceInDiagram.CheckAddNewCalibrationElementArray();
                    }
                }

                else if (interfaceInDiagram.InterfaceInDiagram is ITriggerInterface)
                {
                    if (toolboxItemType == ToolboxItemType.Trigger)
                    {
                        result = interfaceInDiagram.CheckAddNewTrigger();
                    }
                }

                else if (interfaceInDiagram.InterfaceInDiagram is INvDataInterface)
                {
                    if (toolboxItemType == ToolboxItemType.NvData)
                    {
                        result = interfaceInDiagram.CheckAddNewNvData();
                    }
                }
            return result;
        }

        /// <summary>
        /// Maps each interface toolbox item to the port-extension check for that interface kind on
        /// the picked port. Text notes give true and any other item gives false.
        /// </summary>
        private bool CheckDragOverFromToolboxToAssemblyPort(ToolboxItemType toolboxItemType, AssemblyPortInComponentDiagram assemblyPort)
        {
            bool result = false;

            if (toolboxItemType == ToolboxItemType.ClientServerInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewClientServerInterface(assemblyPort.PortInDiagram);
            }

            else 
            if (toolboxItemType == ToolboxItemType.SenderReceiverInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewSenderReceiverInterface(assemblyPort.PortInDiagram);
            }

            else

            if (toolboxItemType == ToolboxItemType.ModeSwitchSenderReceiverInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewModeSenderReceiverInterface(assemblyPort.PortInDiagram);
            }

            else if (toolboxItemType == ToolboxItemType.CalibrationSenderReceiverInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewParameterInterface(assemblyPort.PortInDiagram);
            }

            else
            if (toolboxItemType == ToolboxItemType.TriggerInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewTriggerInterface(assemblyPort.PortInDiagram);
            }

            else
            if (toolboxItemType == ToolboxItemType.NvDataInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewNvDataInterface(assemblyPort.PortInDiagram);
            }

            else if (toolboxItemType == ToolboxItemType.TextNote)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Uses the same item-to-check mapping as the port helper, for ports on a composition's
        /// diagram; items not listed give false.
        /// </summary>
        private bool CheckDragOverFromToolboxToComposition(ToolboxItemType toolboxItemType, AssemblyPortInComponentDiagram assemblyPort)
        {
            bool result = false;

            if (toolboxItemType == ToolboxItemType.ClientServerInterface)
            {
                {
                    result = IPortPrototypeExtension.CheckSetNewClientServerInterface(assemblyPort.PortInDiagram);
                }
            }

            if (toolboxItemType == ToolboxItemType.SenderReceiverInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewSenderReceiverInterface(assemblyPort.PortInDiagram);
            }

            if (toolboxItemType == ToolboxItemType.ModeSwitchSenderReceiverInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewModeSenderReceiverInterface(assemblyPort.PortInDiagram);
            }

            else if (toolboxItemType == ToolboxItemType.CalibrationSenderReceiverInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewParameterInterface(assemblyPort.PortInDiagram);
            }
   
            if (toolboxItemType == ToolboxItemType.TriggerInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewTriggerInterface(assemblyPort.PortInDiagram);
            }

            if (toolboxItemType == ToolboxItemType.NvDataInterface)
            {
                result = IPortPrototypeExtension.CheckSetNewNvDataInterface(assemblyPort.PortInDiagram);
            }

            else if (toolboxItemType == ToolboxItemType.TextNote)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Checks a project-manager entity against the object under the pointer. An interface
        /// dropped on a port is checked against that port by kind. A mode declaration group dropped
        /// on an interface node is always accepted. An empty point and anything else give false.
        /// </summary>
        private bool CheckDragOverFromArView(IBaseElement entity, PointF docPoint)
        {
            GoObject pickedObject = PickObject(true, true, docPoint, true);

            if (pickedObject == null)
            {
                return false;
            }

            bool result = false;

            if (pickedObject is AssemblyPortInDiagramBasics)
            {
                // Relies on every picked AssemblyPortInDiagramBasics being an
                // AssemblyPortInComponentDiagram; the explicit cast throws otherwise.
                if (((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram != null)
                {
                    IPortInterface iElement = entity as IPortInterface;

                    if (iElement != null)
                    {
                        // These are independent ifs, so an entity that matches several interface
                        // kinds ends with the result of the last matching check.
                        if (iElement is IClientServerInterface)
                        {
                            result = IPortPrototypeExtension.CheckSetNewClientServerInterface(((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram, iElement);
                        }

                        if (iElement is ISenderReceiverInterface)
                        {
                            result = IPortPrototypeExtension.CheckSetNewSenderReceiverInterface(((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram, iElement);
                        }

                        if (iElement is IModeSwitchInterface)
                        {
                            result = IPortPrototypeExtension.CheckSetNewModeSenderReceiverInterface(((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram, iElement);
                            
                        }

                        if (iElement is IParameterInterface)
                        {
                           result = IPortPrototypeExtension.CheckSetNewParameterInterface(((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram, iElement);
                        }

                        if (iElement is ITriggerInterface)
                        {
                            result = IPortPrototypeExtension.CheckSetNewTriggerInterface(((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram, iElement);
                            
                        }

                        if (iElement is INvDataInterface)
                        {
                            result = IPortPrototypeExtension.CheckSetNewNvDataInterface(((AssemblyPortInComponentDiagram)pickedObject).PortInDiagram, iElement);
                        }

                    }
                }
            }



            // if a none of the above prerequisites match then check for
          //  allowing of the mode declaration group on the interface
            if(pickedObject is  InterfaceInComponentDiagram &&entity is IModeDeclarationGroup)
            {
                return true;
            }
            return result;
        }

        #endregion


        /// <summary>
        /// Runs the whole drop in one EditLayout transaction. Each project-manager entity that is
        /// identifiable goes through CreateObjectsFromArView, and the diagram objects returned are
        /// selected afterwards. Toolbox drops create their objects without selecting them. The
        /// method returns null on every path.
        /// </summary>
        protected override Northwoods.Go.IGoCollection DoExternalDrop(DragEventArgs evt)
        {

            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (evt != null)
                {
                    
                    IDataObject dataObject = evt.Data;

                    if (dataObject != null)
                    {
                        List<GoObject> goObjects = new List<GoObject>();
                        Point clientXy = new Point(evt.X, evt.Y);
                        Point point = PointToClient(clientXy);
                        PointF docPoint = ConvertViewToDoc(point);
                        if (dataObject.GetDataPresent("CF_Entities"))
                        {
                            foreach (var item in diagramManagerPart.RpProjectManager.GetDragData())
                            {
                                object iElement = item.Value;

                                var entity = iElement as IIdentifiable;

                                if (entity != null)
                                {
                                    KeyValuePair<IIdentifiable, object> createObjectsFromArView = CreateObjectsFromArView(entity, docPoint);
                                    // A default pair has a null value, which fails the test, so
                                    // drops that created nothing add nothing to the selection.
                                    if (createObjectsFromArView.Value is GoObject)
                                    {
                                        goObjects.Add(createObjectsFromArView.Value as GoObject);
                                    }
                                }
                            }
                        }
                        else if (dataObject.GetDataPresent("CF_Toolbox"))
                        {
                            
                            object dataFromToolbox = dataObject.GetData("CF_Toolbox");
                            ToolboxItemType toolboxItemType = (ToolboxItemType)dataFromToolbox;

                            CreateObjectsFromToolbox(toolboxItemType, docPoint);



                        }

                        foreach (var goObject in goObjects)
                        {
                            Selection.Add(goObject);
                        }
                    }
                }

                return null;
            }
            
        }

        #region CreateObjectsFromArView

        /// <summary>
        /// On a port, the interface kinds are tested in the order sender-receiver, client-server,
        /// mode-switch, parameter, trigger, NvData, and the first match assigns the existing
        /// interface to the port and returns the pair. On an interface node, the entity is cast to
        /// a mode declaration group and added; the cast throws for any other entity type, and
        /// nothing is selected afterwards. Every other case returns a default pair with a null key
        /// and a null value.
        /// </summary>
        private KeyValuePair<IIdentifiable, object> CreateObjectsFromArView(IIdentifiable entityType, PointF docPoint)
        {
            
            if (entityType != null)
            {
                GoObject pickedObject = PickObject(true, true, docPoint, true);

                if (pickedObject != null)
                {
                    AssemblyPortInComponentDiagram portInDiagram = pickedObject as AssemblyPortInComponentDiagram;

                    if (portInDiagram != null)
                    {

                        if (entityType is ISenderReceiverInterface)
                        {
                            ISenderReceiverInterface senderReceiverType = (ISenderReceiverInterface)entityType;

                            return SetNewSenderReceiverInterface(senderReceiverType, portInDiagram);
                        }

                        if (entityType is IClientServerInterface)
                        {
                            IClientServerInterface clientServerType = (IClientServerInterface)entityType;

                            return SetNewClientServerInterface(clientServerType, portInDiagram);
                        }

                        if (entityType is IModeSwitchInterface)
                        {
                            IModeSwitchInterface modeSwitchInterface = (IModeSwitchInterface)entityType;

                            return SetNewModeSwitchSenderReceiverInterface(modeSwitchInterface, portInDiagram);
                        }

                        if (entityType is IParameterInterface)
                        {
                            IParameterInterface calibrationType = (IParameterInterface)entityType;

                            return SetNewCalibrationSenderReceiverInterface(calibrationType, portInDiagram);
                        }

                        if (entityType is ITriggerInterface)
                        {
                            ITriggerInterface triggerType = (ITriggerInterface)entityType;

                            return SetNewTriggerInterface(triggerType, portInDiagram);
                        }

                        if (entityType is INvDataInterface)
                        {
                            INvDataInterface dataType = (INvDataInterface)entityType;

                            return SetNewNvDataInterface(dataType, portInDiagram);
                        }
                    }
                    else
                    {
                        InterfaceInDiagramBasics interfaceInDiagramBasics = pickedObject as InterfaceInDiagramBasics;

                        if (interfaceInDiagramBasics != null)
                        {
                            IModeDeclarationGroup modeDeclarationGroup = ((IModeDeclarationGroup)entityType);

                            interfaceInDiagramBasics.AddNewModeDeclarationGroup(modeDeclarationGroup);
                        }
                    }
                }


            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        #endregion

        #region CreateObjectsFromToolbox

        /// <summary>
        /// Creates what a toolbox item stands for at the drop point. Each case picks its own
        /// target, and a missing or unsuitable target makes the case do nothing, because the 'as'
        /// casts yield null and the helpers ignore null. Unknown item types fall through to
        /// default.
        /// </summary>
        private void CreateObjectsFromToolbox(ToolboxItemType toolboxItemType, PointF position)
        {

            switch (toolboxItemType)
            {
                #region ToolboxItemType.PPort

                case ToolboxItemType.PPort:

                    GoObject pickedObjectPPort = PickObject(true, true, position, true);

                    if (pickedObjectPPort != null)
                    {
                        DiagramBaseNode diagramBaseNodePPort = pickedObjectPPort as DiagramBaseNode;

                        if (diagramBaseNodePPort != null)
                        {

                            // The port is placed at the last input point, not at the position that
                            // was used for picking.
                            AddNewAssemblyPort(diagramBaseNodePPort, LastInput.DocPoint, PortDirection.Provided);
                        }
                    }

                    break;
                #endregion

                #region ToolboxItemType.RPort

                case ToolboxItemType.RPort:

                    GoObject pickedObjectRPort = PickObject(true, true, position, true);

                    if (pickedObjectRPort != null)
                    {
                        DiagramBaseNode diagramBaseNodeRPort = pickedObjectRPort as DiagramBaseNode;

                        if (diagramBaseNodeRPort != null)
                        {

                            AddNewAssemblyPort(diagramBaseNodeRPort, LastInput.DocPoint, PortDirection.Required);
                        }
                    }

                    break;
                #endregion

                #region ToolboxItemType.SenderReceiverInterface

                case ToolboxItemType.SenderReceiverInterface:

                    GoObject pickedObjectSenderReceiverInterface = PickObject(true, true, position, true);

                    if (pickedObjectSenderReceiverInterface != null)
                    {
                        // An empty name makes SetElementName leave the new interface's generated
                        // name unchanged.
                        SetNewSenderReceiverInterface(pickedObjectSenderReceiverInterface as AssemblyPortInComponentDiagram, string.Empty);
                    }

                    break;
                #endregion

                #region ToolboxItemType.ClientServerInterface

                case ToolboxItemType.ClientServerInterface:

                    GoObject pickedObjectClientServerInterface = PickObject(true, true, position, true);

                    if (pickedObjectClientServerInterface != null)
                    {
                        SetNewClientServerInterface(pickedObjectClientServerInterface as AssemblyPortInComponentDiagram, string.Empty);
                    }

                    break;
                #endregion

                #region ToolboxItemType.ModeSwitchSenderReceiverInterface

                case ToolboxItemType.ModeSwitchSenderReceiverInterface:

                    GoObject pickedObjectModeSwitchSenderReceiverInterface = PickObject(true, true, position, true);

                    if (pickedObjectModeSwitchSenderReceiverInterface != null)
                    {
                        SetNewModeSwitchSenderReceiverInterface(pickedObjectModeSwitchSenderReceiverInterface as AssemblyPortInComponentDiagram, string.Empty);
                    }

                    break;
                #endregion

                #region ToolboxItemType.CalibrationSenderReceiverInterface

                case ToolboxItemType.CalibrationSenderReceiverInterface:

                    GoObject pickedObjectCalibrationSenderReceiverInterface = PickObject(true, true, position, true);

                    if (pickedObjectCalibrationSenderReceiverInterface != null)
                    {
                        SetNewCalibrationSenderReceiverInterface(pickedObjectCalibrationSenderReceiverInterface as AssemblyPortInComponentDiagram, string.Empty); ;
                    }

                    break;
                #endregion

                #region ToolboxItemType.TriggerInterface

                case ToolboxItemType.TriggerInterface:

                    GoObject pickedObjectTriggerInterface = PickObject(true, true, position, true);

                    if (pickedObjectTriggerInterface != null)
                    {
                        SetNewTriggerInterface(pickedObjectTriggerInterface as AssemblyPortInComponentDiagram, string.Empty);
                    }

                    break;
                #endregion

                #region ToolboxItemType.NvDataInterface

                case ToolboxItemType.NvDataInterface:

                    GoObject pickedObjectNvDataInterface = PickObject(true, true, position, true);

                    if (pickedObjectNvDataInterface != null)
                    {
                        SetNewNvDataInterface(pickedObjectNvDataInterface as AssemblyPortInComponentDiagram, string.Empty);
                    }

                    break;
                #endregion

                #region ToolboxItemType.Operation

                case ToolboxItemType.Operation:

                    GoObject pickedObjectAddOperation = PickObject(true, true, position, true);

                    if (pickedObjectAddOperation != null)
                    {
                        AddNewOperation(pickedObjectAddOperation as InterfaceInDiagramBasics);
                    }

                    break;
                #endregion

                #region ToolboxItemType.DataElement

                case ToolboxItemType.DataElement:

                    GoObject pickedObjectAddDataElement = PickObject(true, true, position, true);

                    if (pickedObjectAddDataElement != null)
                    {
                        AddNewDataElement(pickedObjectAddDataElement as InterfaceInDiagramBasics);
                    }

                    break;
                #endregion

                #region ToolboxItemType.ModeDeclarationGroup

                case ToolboxItemType.ModeDeclarationGroup:

                    GoObject pickedObjectAddModeDeclaration = PickObject(true, true, position, true);

                    if (pickedObjectAddModeDeclaration != null)
                    {
                        AddNewModeDeclarationGroup(pickedObjectAddModeDeclaration as InterfaceInDiagramBasics);
                    }

                    break;
                #endregion

                #region ToolboxItemType.CalibrationElement

                case ToolboxItemType.CalibrationElement:

                    GoObject pickedObjectAddCalibrationElement = PickObject(true, true, position, true);

                    if (pickedObjectAddCalibrationElement != null)
                    {
                        AddNewCalibrationElementArray(pickedObjectAddCalibrationElement as InterfaceInDiagramBasics);
                    }

                    break;
                #endregion

                #region ToolboxItemType.Trigger

                case ToolboxItemType.Trigger:

                    GoObject pickedObjectAddTrigger = PickObject(true, true, position, true);

                    if (pickedObjectAddTrigger != null)
                    {
                        AddNewTrigger(pickedObjectAddTrigger as InterfaceInDiagramBasics);
                    }

                    break;
                #endregion

                #region ToolboxItemType.NvData

                case ToolboxItemType.NvData:

                    GoObject pickedObjectAddNvData = PickObject(true, true, position, true);

                    if (pickedObjectAddNvData != null)
                    {
                        AddNewNvData(pickedObjectAddNvData as InterfaceInDiagramBasics);
                    }

                    break;
                #endregion

                #region ToolboxItemType.Boundary

                case ToolboxItemType.Boundary:

                    // Boundaries and free text are created only after their placement check
                    // succeeds at the drop point.
                    if (CheckAddNewBoundary(position))
                    {
                        AddNewBoundary(position, null);
                    }

                    break;
                #endregion

                #region ToolboxItemType.Text

                case ToolboxItemType.Text:

                    if (CheckAddNewFreeTextNode(position))
                    {
                        AddNewFreeTextNode(position, null);
                    }

                    break;
                #endregion

                #region ToolboxItemType.TextNote

                case ToolboxItemType.TextNote:

                    GoObject pickedObject = PickObject(true, true, position, true);

                    // A note dropped on a component node, port or interface node is attached to
                    // that element. Boundaries, the grid and empty space get a free-standing
                    // notice if the check allows one, and any other picked object gets nothing.
                    if (pickedObject != null && pickedObject is Boundary == false && pickedObject is GoGrid == false)
                    {
                        var diagramBaseNodePPort = pickedObject as DiagramBaseNode;
                        if (diagramBaseNodePPort != null)
                        {
                            diagramBaseNodePPort.AddNewNoticeTextNode(position);
                        }
                        else
                        {
                            var assemblyPortInComponentDiagram = pickedObject as AssemblyPortInComponentDiagram;
                            if (assemblyPortInComponentDiagram != null)
                            {
                                assemblyPortInComponentDiagram.AddNewNoticeTextNode(position);
                            }
                            else
                            {
                                var interfaceInDiagramBasics = pickedObject as InterfaceInDiagramBasics;
                                if (interfaceInDiagramBasics != null)
                                {
                                    interfaceInDiagramBasics.AddNewTextNotice(position);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (CheckAddNewTextNoticeNode(position))
                        {
                            AddNewNoticeTextNode(position, null);
                        }
                    }
                    break;
                #endregion

                #region ToolboxItemType.DiagramNote

                case ToolboxItemType.DiagramNote:

                    // A second diagram notice is never created; the check fails once one exists.
                    if (CheckAddNewDiagramNotice())
                    {
                        AddNewDiagramNotice(position);
                    }
                    break;
                #endregion

                default:
                    break;
            }
        }

        #endregion


        /// <summary>
        /// Handles the event of a change of a property of the component.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComponentPropertyChangedEventHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A ShortName change updates the caption of the hosting window, but only when this
            // view's grandparent is a Form, and it also refreshes the diagram notices. An Author
            // change only refreshes the notices.
            switch (e.PropertyName)
            {
                case "ShortName":
                    if (Parent != null && Parent.Parent is Form && this.ComponentDiagram.SoftwareComponent != null)
                    {
                        Parent.Parent.Text = this.ComponentDiagram.SoftwareComponent.ShortName.Value;
                    }
                    SetComponentDiagramNoticeText();
                    break;

                case "Author":
                    SetComponentDiagramNoticeText();
                    break;
            }
        }

        /// <summary>
        /// Writes the component's short name into every diagram info notice. The author shown is
        /// the current operating-system user from Environment.UserName, not a value read from the
        /// component. Nothing happens without a software component.
        /// </summary>
        private void SetComponentDiagramNoticeText()
        {
            if (this.ComponentDiagram.SoftwareComponent != null)
            {
                foreach (DiagramInfoNotice infoNotice in Doc.GetDiagramElements<DiagramInfoNotice>(Doc))
                {
                    infoNotice.DiagramName = this.ComponentDiagram.SoftwareComponent.ShortName.Value;
                    infoNotice.DiagramAuthor = Environment.UserName;
                }
            }
        }

        #endregion

        #region checkboundaryandannotation

        /// <summary>
        /// All three checks call CheckAddElement with PointF.Empty, the point (0, 0), so they do
        /// not depend on any position.
        /// </summary>
        internal bool CheckAddBoundary()
        {
            return CheckAddElement(PointF.Empty);
        }

        internal bool CheckAddTextNote()
        {
            return CheckAddElement(PointF.Empty); ;
        }

        internal bool CheckAddText()
        {
            return CheckAddElement(PointF.Empty); ;
        }

        #endregion


        #region set element name

        /// <summary>
        /// A null or empty name leaves the element unchanged. Otherwise the entity in the pair is
        /// renamed only if it is writable, and a non-writable entity is skipped silently. The
        /// pair's key must be non-null whenever a name is given.
        /// </summary>
        private void SetElementName(string name, KeyValuePair<IIdentifiable, object> element)
        {
            if (!string.IsNullOrEmpty(name))
            {
                IIdentifiable key = element.Key;
                var checkResult = key.CheckIsWriteable();
                if (checkResult) key.ShortName.Set(name);
            }
        }

        #endregion

        /// <summary>
        /// Creates the port as the overload below does, then applies the optional name to the port
        /// entity.
        /// </summary>
        internal KeyValuePair<IIdentifiable,object >  AddNewAssemblyPort(
            DiagramBaseNode componentInDiagram, PointF position, string name, PortDirection portDirection)
        {
            var result = AddNewAssemblyPort(componentInDiagram, position, portDirection);
            SetElementName(name, result);
            return result;
        }

        #region AddNewProvidedPort

        /// <summary>
        /// Acts only with exactly one selected object, and only when that object is a component
        /// node. The port is placed at the last input point. Returning early still disposes the
        /// transaction.
        /// </summary>
        internal void AddNewProvidedPort_PrimaryEventHandler(object sender, EventArgs e)
        {

            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (Selection.Count > 1) return; 

                if (!Selection.IsEmpty)
                {
                    var diagramBaseNode = Selection.First as DiagramBaseNode;

                    if (diagramBaseNode != null)
                    {
                        AddNewAssemblyPort(diagramBaseNode, LastInput.DocPoint, PortDirection.Provided);
                    }
                }
            }   
        }

        #endregion

        #region Add standard interface  Event Handler
        /// <summary>
        /// Gives every selected port a new sender-receiver interface. The loop runs over a copy of
        /// the selection, so creating interface nodes cannot disturb it, and selected objects that
        /// are not ports are passed as null and ignored. The handlers below follow the same pattern
        /// for the other interface kinds.
        /// </summary>
        internal void AddSenderInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (!Selection.IsEmpty)
                {
                    foreach (GoObject goObject in Selection.CopyArray())
                    {
                        SetNewSenderReceiverInterface(goObject as AssemblyPortInComponentDiagram);
                    }
                }
            }
        }

        internal void AddServerInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (!Selection.IsEmpty)
                {
                    foreach (GoObject goObject in Selection.CopyArray())
                    {
                        SetNewClientServerInterface(goObject as AssemblyPortInComponentDiagram);
                    }
                }
            }
        }

        internal void AddModeSwitchSenderInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (!Selection.IsEmpty)
                {
                    foreach (GoObject goObject in Selection.CopyArray())
                    {
                        SetNewModeSwitchSenderReceiverInterface(goObject as AssemblyPortInComponentDiagram);
                    }
                }
            }
        }

        internal void AddTriggerInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (!Selection.IsEmpty)
                {
                    foreach (GoObject goObject in Selection.CopyArray())
                    {
                        SetNewTriggerInterface(goObject as AssemblyPortInComponentDiagram);
                    }
                }
            }
        }

        internal void AddNvDataInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (!Selection.IsEmpty)
                {
                    foreach (GoObject goObject in Selection.CopyArray())
                    {
                        SetNewNvDataInterface(goObject as AssemblyPortInComponentDiagram);
                    }
                }
            }
        }

        internal void AddCalibrationSenderInterfaceGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (!Selection.IsEmpty)
                {
                    foreach (GoObject goObject in Selection.CopyArray())
                    {
                        SetNewCalibrationSenderReceiverInterface(goObject as AssemblyPortInComponentDiagram);
                    }
                }
            }
        }
        #endregion

        #region Add New Required Port
        /// <summary>
        /// Required-port twin of the provided-port handler: one selected component node, with the
        /// port placed at the last input point.
        /// </summary>
        internal void AddNewRequiredPort_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (Selection.Count > 1)
                {
                    return;
                }

                if (!Selection.IsEmpty)
                {
                    var diagramBaseNode = Selection.First as DiagramBaseNode;

                    if (diagramBaseNode != null)
                    {
                        AddNewAssemblyPort(diagramBaseNode, LastInput.DocPoint, PortDirection.Required);
                    }
                }
            }
        }
        #endregion



        #region AddNewAssemblyPort

        /// <summary>
        /// The component node creates the model port first, then the diagram port is built for it
        /// at the given position, both inside an InitializeHelper scope. UpdateDiagram runs after
        /// the scope closes. The result pairs the port entity with its diagram port.
        /// </summary>
        internal KeyValuePair<IIdentifiable, object> AddNewAssemblyPort(
             DiagramBaseNode componentInDiagram, PointF position, PortDirection portDirection)
        {

            IPortPrototype portPrototype;

            AssemblyPortInComponentDiagram assemblyPortInComponentDiagram;

            using (var initiazer = new InitializeHelper(Doc))
            {
                portPrototype = componentInDiagram.AddNewAssemblyPort(portDirection);

                assemblyPortInComponentDiagram = AssemblyPortInComponentDiagram.CreateNew(portPrototype, Doc, position, componentInDiagram);
            }
            Doc.UpdateDiagram();

            return new KeyValuePair<IIdentifiable, object>(portPrototype, assemblyPortInComponentDiagram);
        }
        #endregion

        #region Interface Methods


        /// <summary>
        /// Builds the interface node attached to the given port and pairs it with the interface
        /// entity.
        /// </summary>
        private KeyValuePair<IIdentifiable, object> CreateInterfaceInDiagram(AssemblyPortInComponentDiagram port, IPortInterface interfaceEntity)
        {
            InterfaceInComponentDiagram interfaceInComponentDiagram;

            interfaceInComponentDiagram = InterfaceInComponentDiagram.CreateNew(interfaceEntity, Doc, port);

            KeyValuePair<IIdentifiable, object> value = new KeyValuePair<IIdentifiable, object>(interfaceEntity, interfaceInComponentDiagram);

            return value;
        }



        #region SetNewTriggerInterface

        /// <summary>
        /// The (port, name) overloads create a new interface of their kind on the port, add its
        /// node and rename it when a name is given. A null port, or a port that returns no
        /// interface, yields a default pair.
        /// </summary>
        internal KeyValuePair<IIdentifiable, object> SetNewTriggerInterface(AssemblyPortInComponentDiagram port, string name)
        {
            if(port != null)
            {
                var interfac = port.SetNewTriggerServerInterface();
                if (interfac != null)
                {
                    var result = CreateInterfaceInDiagram(port, interfac);
                    SetElementName(name, result);
                    return result;
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        #endregion

        #region SetNewNvDataInterface
        internal KeyValuePair<IIdentifiable, object> SetNewNvDataInterface(AssemblyPortInComponentDiagram port, string name)
        {
            if (port != null)
            {
                var interfac = port.SetNewNvDataInterface();
                if (interfac != null)
                {
                    var result = CreateInterfaceInDiagram(port, interfac);
                    SetElementName(name, result);
                    return result;
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion

        #region SetNewSenderReceiverInterface

        internal KeyValuePair<IIdentifiable, object> SetNewSenderReceiverInterface(AssemblyPortInComponentDiagram port, string name)
        {
            if (port != null)
            {
                var interfac = port.SetNewSenderReceiverInterface();
                if (interfac != null)
                {
                    var result = CreateInterfaceInDiagram(port, interfac);
                    SetElementName(name, result);
                    return result;
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion

        #region SetNewTriggerInterface

        /// <summary>
        /// The (port) overloads do the same without naming. The (entity, port) overloads assign an
        /// existing interface instead of creating one.
        /// </summary>
        internal KeyValuePair<IIdentifiable, object> SetNewTriggerInterface(AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {
                var interfac = port.SetNewTriggerServerInterface();
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();

        }

        internal KeyValuePair<IIdentifiable, object> SetNewTriggerInterface(ITriggerInterface senderReceiverType, AssemblyPortInComponentDiagram port)
        {

            if (port != null)
            {
                var interfac = port.SetNewTriggerServerInterface(senderReceiverType);
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion

        #region SetNewNvDataInterface
        internal KeyValuePair<IIdentifiable, object> SetNewNvDataInterface(AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {
                var interfac = port.SetNewNvDataInterface();
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewNvDataInterface(INvDataInterface dataType, AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {
                // The existing NvData interface is passed together with an extra false flag to the
                // port.
                var interfac = port.SetNewNvDataInterface(dataType, false);

                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion




        #region SetNewSenderReceiverInterface

        internal KeyValuePair<IIdentifiable, object> SetNewSenderReceiverInterface(AssemblyPortInComponentDiagram port )
        {
            if (port != null)
            {
                var interfac = port.SetNewSenderReceiverInterface();
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewSenderReceiverInterface(ISenderReceiverInterface senderReceiverType, AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {

                var interfac = port.SetNewSenderReceiverInterface(senderReceiverType);
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion

        #region SetNewModeSwitchSenderReceiverInterface

        internal KeyValuePair<IIdentifiable, object> SetNewModeSwitchSenderReceiverInterface(AssemblyPortInComponentDiagram port, string name)
        {
                if (port != null)
                {
                    var interfac = port.SetNewModeSwitchSenderReceiverInterface();
                    if (interfac != null)
                    {
                        var result = CreateInterfaceInDiagram(port, interfac);
                        SetElementName(name, result);
                        return result;
                    }
                }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewModeSwitchSenderReceiverInterface(IModeSwitchInterface modeSwitchInterface, AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {
                var interfac = port.SetNewModeSwitchSenderReceiverInterface(modeSwitchInterface);

                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }

            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewModeSwitchSenderReceiverInterface(AssemblyPortInComponentDiagram port )
        {
            if (port != null)
            {

                var interfac = port.SetNewModeSwitchSenderReceiverInterface();
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion

        #region SetNewCalibrationSenderReceiverInterface
        internal KeyValuePair<IIdentifiable, object> SetNewCalibrationSenderReceiverInterface(AssemblyPortInComponentDiagram port, string name )
        {
            if (port != null)
            {

                var interfac = port.SetNewCalibrationSenderReceiverInterface();
                if (interfac != null)
                {
                    var result = CreateInterfaceInDiagram(port, interfac);
                    SetElementName(name, result);
                    return result;
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewCalibrationSenderReceiverInterface(AssemblyPortInComponentDiagram port )
        {
            if (port != null)
            {

                var interfac = port.SetNewCalibrationSenderReceiverInterface();
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewCalibrationSenderReceiverInterface(IParameterInterface calibrationType, AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {
                var inter = port.SetNewCalibrationSenderReceiverInterface(calibrationType);
                if (inter != null)
                {
                    return CreateInterfaceInDiagram(port, inter);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion

        #region SetNewClientServerInterface
        internal KeyValuePair<IIdentifiable, object> SetNewClientServerInterface(AssemblyPortInComponentDiagram port, string name)
        {
            if (port != null)
            {

                var interfac = port.SetNewClientServerInterface();
                if (interfac != null)
                {
                    var result = CreateInterfaceInDiagram(port, interfac);
                    SetElementName(name, result);
                    return result;
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewClientServerInterface(AssemblyPortInComponentDiagram port )
        {
            if (port != null)
            {

                var interfac = port.SetNewClientServerInterface();
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }

        internal KeyValuePair<IIdentifiable, object> SetNewClientServerInterface(IClientServerInterface clientServerType, AssemblyPortInComponentDiagram port)
        {
            if (port != null)
            {
                var interfac = port.SetNewClientServerInterface(clientServerType);
                if (interfac != null)
                {
                    return CreateInterfaceInDiagram(port, interfac);
                }
            }
            return new KeyValuePair<IIdentifiable, object>();
        }
        #endregion
        #endregion

        #region Add New GoObjects
 
        /// <summary>
        /// Adds a new operation 
        /// </summary>
        /// <param name="interfaceInDiagramBasics"></param>
        internal void AddNewOperation(InterfaceInDiagramBasics interfaceInDiagramBasics)
        {
            // Each of these helpers ignores a null argument, so callers can pass the result of an
            // 'as' cast directly.
            if (interfaceInDiagramBasics != null)
            {
                interfaceInDiagramBasics.AddNewOperation();
            }
        }

        internal void AddNewDataElement(InterfaceInDiagramBasics interfaceInDiagramBasics)
        {
            if (interfaceInDiagramBasics != null)
            {
                interfaceInDiagramBasics.AddNewDataElement();
            }
        }



        internal void AddNewModeDeclarationGroup(InterfaceInDiagramBasics interfaceInDiagramBasics)
        {
            if (interfaceInDiagramBasics != null)
            {
                interfaceInDiagramBasics.AddNewModeDeclarationGroup();
            }
        }

        internal void AddNewCalibrationElementArray(InterfaceInDiagramBasics interfaceInDiagramBasics)
        {
            if (interfaceInDiagramBasics != null)
            {
                interfaceInDiagramBasics.AddNewCalibrationElementArray();
            }
        }

        internal void AddNewTrigger(InterfaceInDiagramBasics interfaceInDiagramBasics)
        {
            if (interfaceInDiagramBasics != null)
            {
                interfaceInDiagramBasics.AddNewTrigger();
            }
        }

        internal void AddNewNvData(InterfaceInDiagramBasics interfaceInDiagramBasics)
        {
            if (interfaceInDiagramBasics != null)
            {
                interfaceInDiagramBasics.AddNewNvData();
            }
        }

        /// <summary>
        /// Places a boundary at the last input point, if there is one and the placement check
        /// allows it, inside an EditLayout transaction.
        /// </summary>
        internal void AddBoundary_Click(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (LastInput != null)
                {
                    if (CheckAddNewBoundary(LastInput.DocPoint))
                    {
                     AddNewBoundary(LastInput.DocPoint, null);
                    }
                }
            }
        }
        #endregion


        #region AddMultiplePorts
        /// <summary>
        /// Opens a dialog for batch port creation on the single selected component node; the
        /// required-port option is disabled for calibration components. After OK, provided ports
        /// are created first, then required ports, each at a free position asked from the node. For
        /// example, 2 provided and 1 required give three AddNewAssemblyPort calls.
        /// </summary>
        internal void AddMultiplePorts_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (var transaction = UserTransactionManager.CreateTransaction(UserTransactionType.EditLayout))
            {
                if (Selection.Count > 1)
                {
                    return;
                }

                MultiplePortCreationDialog multiplePortCreationDialog = new MultiplePortCreationDialog();

                if (!Selection.IsEmpty)
                {
                    DiagramBaseNode diagramBaseNode = Selection.First as DiagramBaseNode;

                    if (diagramBaseNode != null)
                    {
                        if (!Selection.IsEmpty)
                        {
                            multiplePortCreationDialog.EnableProvidedPortOption = true;

                            multiplePortCreationDialog.EnableRequiredPortOption = !(diagramBaseNode is CalibrationComponentInComponentDiagram);

                            if (multiplePortCreationDialog.ShowDialog() == DialogResult.OK)
                            {
                                for (int i = 0; i < multiplePortCreationDialog.NumberOfProvidedPorts; i++)
                                {
                                    this.AddNewAssemblyPort(diagramBaseNode, diagramBaseNode.GetFreePortPosition(PortClassEnumInDiagram.SinglePort), PortDirection.Provided);
                                }

                                for (int i = 0; i < multiplePortCreationDialog.NumberOfRequiredPorts; i++)
                                {
                                    this.AddNewAssemblyPort(diagramBaseNode, diagramBaseNode.GetFreePortPosition(PortClassEnumInDiagram.SinglePort), PortDirection.Required);
                                }
                            }
                        }

                    }

                }
            }
        }
        #endregion

        #region AddNewDiagramNotice

        /// <summary>
        /// The check result goes through EvaluateResultForException before creation; a failing
        /// result carries a factory for DiagramNoticeAlreadySetException.
        /// </summary>
        internal override object AddNewDiagramNotice()
        {
            var canNoticeBeAdded = CheckAddNewDiagramNotice();
            EvaluateResultForException(canNoticeBeAdded);

            return DiagramInfoNotice.CreateNew(Doc);
        }

        /// <summary>
        /// Same as the overload above, then the new notice is moved to the given position.
        /// </summary>
        internal override object AddNewDiagramNotice(PointF position)
        {
            var canNoticeBeAdded = CheckAddNewDiagramNotice();
            EvaluateResultForException(canNoticeBeAdded);

            var newNotice = DiagramInfoNotice.CreateNew(Doc);
            newNotice.Position = position;
            return newNotice;
        }

        /// <summary>
        /// Allows only one diagram notice per diagram. A failing result holds factories that build
        /// the message and the exception only when they are requested. Empty means a notice may be
        /// added.
        /// </summary>
        internal ElementCheckResult CheckAddNewDiagramNotice()
        {
            if (doc.GetDiagramNotice() != null)
            {
                return new ElementCheckResult(
                    () => new DiagramNoticeAlreadySetMessage(),
                    () => new DiagramNoticeAlreadySetException(new DiagramNoticeAlreadySetMessage())
                    );
            }
            return ElementCheckResult.Empty;
        }
        #endregion


        /// <summary>
        /// Detaches the last context menu's handlers in the same way as OpenContextMenu, before the
        /// base class disposes the view. This runs whether disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (contextMenuStrip != null)
            {
                compositionDiagramContextMenu.UnregisterEvents(contextMenuStrip);
                for (int i = contextMenuStrip.Items.Count - 1; i >= 0; i--)
                {
                    RemoveEventIterator(contextMenuStrip.Items[i]);
                }

            }

            base.Dispose(disposing);
        }
    }
    #endregion
}
