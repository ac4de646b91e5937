/*
 * Connects the application's shared GUI commands (print, clipboard, zoom, export and import,
 * align, resize, spacing, grid and auto-layout) to the composition diagram view that the
 * DiagramManagerPart currently holds. CreateGuiCommands first fetches the command objects by
 * string key from the bar keeper. CreateMenu and CreateToolbar then attach the grid and layout
 * menu items and the toolbar buttons to those objects. CreateGuiCommandEvents subscribes the click
 * handlers and records each subscription in a dictionary, and DeleteGuiCommandEvents uses that
 * dictionary to undo them. Each handler opens a user transaction scope and forwards the click to
 * whichever view is current when the click arrives.
 */
namespace torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram
{
    using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
    using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.Enumerations;
    using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
    using torneTec.SystemDesk.Entities.Diagram;
    using Northwoods.Go;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Holds references to shared command objects but owns only its own subscriptions to them. Call
    /// CreateGuiCommands before CreateToolbar and CreateGuiCommandEvents, because until then every
    /// command field is null and both methods quietly bind or subscribe nothing.
    /// </summary>
    internal class CompositionDiagramGuiCommands
    {
        /// <summary>
        /// Source of the bar keeper and of the current CompositionDiagramView. Handlers read the
        /// view from here on every click instead of caching it, so they always act on the view that
        /// is current at click time.
        /// </summary>
        private readonly DiagramManagerPart diagramManagerPart;
        /// <summary>
        /// Maps each command this instance subscribed to the handler it added, so
        /// DeleteGuiCommandEvents can remove exactly those handlers. A non-zero Count also works as
        /// the flag that events are already wired.
        /// </summary>
        private readonly Dictionary<IGuiCommand, EventHandler> guiCommandEventHandlers = new Dictionary<IGuiCommand, EventHandler>();

        #region Private fields for the user commands

        /// <summary>
        /// Every command field below stays null until CreateGuiCommands fills it from the bar
        /// keeper's registry, and it stays null if that registry has no entry for the key.
        /// </summary>
        private IGuiCommand printGuiCommand;
        private IGuiCommand printPreviewGuiCommand;
        private IGuiCommand pageSetupGuiCommand;
        private IGuiCommand copyGuiCommand;
        private IGuiCommand pasteGuiCommand;
        private IGuiCommand cutGuiCommand;
        private IGuiCommand deleteGuiCommand;
        private IGuiCommand selectAllGuiCommand;
        private IGuiCommand zoomInGuiCommand;
        private IGuiCommand zoomOutGuiCommand;
        private IGuiCommand fitToWindowGuiCommand;
        private IGuiCommand zoomTo100GuiCommand;
        private IGuiCommand saveDiagramAsBitmapGuiCommand;
        private IGuiCommand saveDiagramAsSvgGuiCommand;
        private IGuiCommand saveDiagramAsXmlGuiCommand;
        private IGuiCommand importDiagramAsXmlGuiCommand;
        private IGuiCommand alignLeftsGuiCommand;
        private IGuiCommand alignRightsGuiCommand;
        private IGuiCommand alignTopsGuiCommand;
        private IGuiCommand alignBottomsGuiCommand;
        private IGuiCommand makeSameSizeGuiCommand;
        private IGuiCommand makeSameWidthsGuiCommand;
        private IGuiCommand makeSameHeightsGuiCommand;
        private IGuiCommand spaceBetweenAcrossGuiCommand;
        private IGuiCommand spaceBetweenDownGuiCommand;
        private IGuiCommand showGridGuiCommand;
        private IGuiCommand snapToGridGuiCommand;
        private IGuiCommand autoLayoutGuiCommand;
        /// <summary>
        /// The three menu items are looked up by CreateMenu. The grid click handlers keep the
        /// show-grid and snap-to-grid check marks in step through these references.
        /// </summary>
        private IStandardMenuItem showGridMenuItem;
        private IStandardMenuItem snapToGridMenuItem;
        private IStandardMenuItem autoLayoutMenuItem;
        #endregion

        /// <summary>
        /// Only stores the part. No command, menu item or toolbar button is looked up here, so the
        /// accessors below return null until the Create methods have run.
        /// </summary>
        internal CompositionDiagramGuiCommands(DiagramManagerPart diagramManagerPart)
        {
            this.diagramManagerPart = diagramManagerPart;
        }

        /// <summary>
        /// The command accessors return the fields as they are, so each one is null until
        /// CreateGuiCommands has run.
        /// </summary>
        internal IGuiCommand ZoomInGuiCommand
        {
            get { return this.zoomInGuiCommand; }
        }

        internal IGuiCommand ZoomOutGuiCommand
        {
            get { return this.zoomOutGuiCommand; }
        }

        internal IGuiCommand ZoomTo100GuiCommand
        {
            get { return this.zoomTo100GuiCommand; }
        }

        /// <summary>
        /// Exposes the command stored in fitToWindowGuiCommand, which was fetched with the key
        /// "ViewZoomFitToWindowGuiCommand".
        /// </summary>
        internal IGuiCommand ZoomToFitGuiCommand
        {
            get { return this.fitToWindowGuiCommand; }
        }

        internal IGuiCommand CopyGuiCommand
        {
            get { return this.copyGuiCommand; }
        }

        internal IGuiCommand PasteGuiCommand
        {
            get { return this.pasteGuiCommand; }
        }

        internal IGuiCommand CutGuiCommand
        {
            get { return this.cutGuiCommand; }
        }

        internal IGuiCommand DeleteGuiCommand
        {
            get { return this.deleteGuiCommand; }
        }

        internal IGuiCommand AlignLeftsGuiCommand
        {
            get { return this.alignLeftsGuiCommand; }
        }

        internal IGuiCommand AlignRightsGuiCommand
        {
            get { return this.alignRightsGuiCommand; }
        }

        internal IGuiCommand AlignTopsGuiCommand
        {
            get { return this.alignTopsGuiCommand; }
        }

        internal IGuiCommand AlignBottomsGuiCommand
        {
            get { return this.alignBottomsGuiCommand; }
        }

        internal IGuiCommand MakeSameSizeGuiCommand
        {
            get { return this.makeSameSizeGuiCommand; }
        }

        internal IGuiCommand MakeSameWidthsGuiCommand
        {
            get { return this.makeSameWidthsGuiCommand; }
        }

        internal IGuiCommand MakeSameHeightsGuiCommand
        {
            get { return this.makeSameHeightsGuiCommand; }
        }

        internal IGuiCommand SpaceBetweenAcrossGuiCommand
        {
            get { return this.spaceBetweenAcrossGuiCommand; }
        }

        internal IGuiCommand SpaceBetweenDownGuiCommand
        {
            get { return this.spaceBetweenDownGuiCommand; }
        }

        internal IGuiCommand ShowGridGuiCommand
        {
            get { return this.showGridGuiCommand; }
        }

        internal IGuiCommand SnapToGridGuiCommand
        {
            get { return this.snapToGridGuiCommand; }
        }

        internal IGuiCommand AutoLayoutGuiCommand
        {
            get { return this.autoLayoutGuiCommand; }
        }

        /// <summary>
        /// Null until CreateMenu has run, or if the bar keeper had no menu or menu item collection
        /// at that time.
        /// </summary>
        internal IStandardMenuItem ShowGridMenuItem
        {
            get { return this.showGridMenuItem; }
        }

        internal IStandardMenuItem SnapToGridMenuItem
        {
            get { return this.snapToGridMenuItem; }
        }

        internal IStandardMenuItem AutoLayoutMenuItem
        {
            get { return this.autoLayoutMenuItem; }
        }

        /// <summary>
        /// Undoes every subscription recorded by CreateGuiCommandEvents and empties the record.
        /// After this, CreateGuiCommandEvents can wire the commands again.
        /// </summary>
        internal void DeleteGuiCommandEvents()
        {
            // With nothing recorded there is nothing to remove, so an empty dictionary skips both
            // the loop and the Clear.
            if (this.guiCommandEventHandlers.Count > 0)
            {
                // Only handlers added through this instance are removed. Handlers that other code
                // attached to the same shared commands stay in place.
                foreach (KeyValuePair<IGuiCommand, EventHandler> item in guiCommandEventHandlers)
                {
                    this.DeleteGuiCommandEvent(item.Key, item.Value);
                }
                // The dictionary is cleared after the loop has finished, because changing a
                // Dictionary while a foreach enumerates it throws InvalidOperationException.
                // Clearing resets Count to zero, which is the condition CreateGuiCommandEvents
                // checks.
                this.guiCommandEventHandlers.Clear();
            }
        }
        /// <summary>
        /// A null command is ignored, so fields that were never looked up can be passed without a
        /// check.
        /// </summary>
        void DeleteGuiCommandEvent(IGuiCommand guiCommand, EventHandler eventHandler)
        {
            if (guiCommand != null)
            {
                guiCommand.PrimaryEventHandler -= eventHandler;
            }
        }

        /// <summary>
        /// enable sets the command's initial Enabled state. By default it is false, and the caller
        /// passes true for commands that do not depend on a selection. delete decides whether the
        /// subscription is recorded for later removal. No caller here passes false, so every
        /// subscription made is recorded.
        /// </summary>
        void CreateGuiCommandEvent(IGuiCommand guiCommand, EventHandler eventHandler, bool enable = false, bool delete = true)
        {
            // A command that already reports a handler is left alone completely. It is not
            // subscribed, its Enabled state is not changed and it is not recorded, so any other
            // subscriber keeps control of it.
            if (guiCommand != null && !guiCommand.EventHasHandler)
            {
                // The handler is removed before it is added. Even if this same delegate were
                // already attached, the command then ends up with exactly one copy, and one click
                // never runs the handler twice.
                guiCommand.PrimaryEventHandler -= eventHandler;
                guiCommand.PrimaryEventHandler += eventHandler;
                guiCommand.Enabled = enable;
                // Dictionary.Add throws ArgumentException if the same command object is recorded
                // twice. Together with the EventHasHandler check above, this means each command is
                // recorded at most once per wiring cycle.
                if (delete)
                {
                    guiCommandEventHandlers.Add(guiCommand, eventHandler);
                }
            }
        }

        /// <summary>
        /// Subscribes all handlers in one pass. It does nothing when no diagram view is open, or
        /// when the dictionary shows the handlers are already wired.
        /// </summary>
        internal void CreateGuiCommandEvents()
        {
            // The Count check makes repeated calls harmless. A second call with the dictionary
            // still full returns at once, which prevents Dictionary.Add from throwing on keys that
            // are already present.
            if (diagramManagerPart.CompositionDiagramView != null && this.guiCommandEventHandlers.Count == 0)
            {
                // These calls pass true for page setup, print and preview, so they start enabled.
                // Cut, copy, paste and delete below use the default false and start disabled.
                this.CreateGuiCommandEvent(this.pageSetupGuiCommand, this.PageSetup_Click, true);
                this.CreateGuiCommandEvent(this.printGuiCommand, this.Print_Click, true);
                this.CreateGuiCommandEvent(this.printPreviewGuiCommand, this.PrintPreview_Click, true);
                // The clipboard, align, same-size and spacing commands start disabled, because
                // they only make sense with a selection. Something outside this class has to
                // enable them.
                this.CreateGuiCommandEvent(this.cutGuiCommand, this.CutMenuItem_Click);
                this.CreateGuiCommandEvent(this.copyGuiCommand, this.CopyMenuItem_Click);
                this.CreateGuiCommandEvent(this.pasteGuiCommand, this.PasteMenuItem_Click);
                this.CreateGuiCommandEvent(this.deleteGuiCommand, this.DeleteMenuItem_Click);
                this.CreateGuiCommandEvent(this.selectAllGuiCommand, this.SelectAllMenuItem_Click, true);
                this.CreateGuiCommandEvent(this.zoomInGuiCommand, this.ZoomIn_Click, true);
                this.CreateGuiCommandEvent(this.zoomOutGuiCommand, this.ZoomOut_Click, true);
                this.CreateGuiCommandEvent(this.zoomTo100GuiCommand, this.ZoomTo100_Click, true);
                this.CreateGuiCommandEvent(this.fitToWindowGuiCommand, this.FitToWindow_Click, true);
                this.CreateGuiCommandEvent(this.saveDiagramAsBitmapGuiCommand, this.SaveAsBitmap_Click, true);
                this.CreateGuiCommandEvent(this.saveDiagramAsSvgGuiCommand, this.SaveAsSVG_Click, true);
                this.CreateGuiCommandEvent(this.saveDiagramAsXmlGuiCommand, this.SaveAsXml_Click, true);
                this.CreateGuiCommandEvent(this.importDiagramAsXmlGuiCommand, this.LoadFromXml_Click, true);
                this.CreateGuiCommandEvent(this.alignLeftsGuiCommand, this.AlignLefts_Click);
                this.CreateGuiCommandEvent(this.alignRightsGuiCommand, this.AlignRights_Click);
                this.CreateGuiCommandEvent(this.alignTopsGuiCommand, this.AlignTops_Click);
                this.CreateGuiCommandEvent(this.alignBottomsGuiCommand, this.AlignBottoms_Click);
                this.CreateGuiCommandEvent(this.makeSameHeightsGuiCommand, this.MakeSameHeight_Click);
                this.CreateGuiCommandEvent(this.makeSameWidthsGuiCommand, this.MakeSameWidth_Click);
                this.CreateGuiCommandEvent(this.makeSameSizeGuiCommand, this.MakeSameSize_Click);
                this.CreateGuiCommandEvent(this.spaceBetweenAcrossGuiCommand, this.SpaceBetweenAcross_Click);
                this.CreateGuiCommandEvent(this.spaceBetweenDownGuiCommand, this.SpaceBetweenDown_Click);
                // Show-grid and snap-to-grid start enabled because they toggle view settings
                // regardless of the selection. Auto-layout, on the next line, uses the default and
                // starts disabled.
                this.CreateGuiCommandEvent(this.showGridGuiCommand, this.ShowGrid_Click, true);
                this.CreateGuiCommandEvent(this.snapToGridGuiCommand, this.SnapToGrid_Click, true);
                this.CreateGuiCommandEvent(this.autoLayoutGuiCommand, this.AutoLayoutGuiCommand_PrimaryEventHandler);
            }
        }

        /// <summary>
        /// Looks up the grid and auto-layout menu items by key. If the bar keeper has no menu or no
        /// item collection, the fields stay null, and the grid handlers then skip updating the
        /// check marks.
        /// </summary>
        internal void CreateMenu()
        {
            if (this.diagramManagerPart.RpBarKeeper.Menu != null)
            {
                IMenuItems menuItems = this.diagramManagerPart.RpBarKeeper.Menu.MenuItems;
                if (menuItems != null)
                {
                    // The looked-up item is used on the next line without a null check, so the key
                    // has to resolve to an item in the collection.
                    this.showGridMenuItem = menuItems.GetStandardMenuItem("DiagramShowGridMenuItem");
                    // Starts a new menu group at the show-grid item. Snap-to-grid and auto-layout
                    // follow it in that group.
                    this.showGridMenuItem.BeginGroup = true;
                    this.snapToGridMenuItem = menuItems.GetStandardMenuItem("DiagramSnapToGridMenuItem");
                    this.autoLayoutMenuItem = menuItems.GetStandardMenuItem("DiagramAutoLayoutMenuItem");
                }
            }
        }

        /// <summary>
        /// Returns true only when the object is an ICompositionSwComponentType whose DefaultDiagram
        /// reference has a non-null Value. Any other object, including null, gives false.
        /// </summary>
        static bool CheckOpenDefaultCompositionDiagram(object contextObject)
        {
            bool check = false;

            // The `is` test runs before the cast, so the cast never sees an incompatible type. The
            // && operator short-circuits, so DefaultDiagram is read only when the type check has
            // passed.
            if (contextObject != null && contextObject is ICompositionSwComponentType &&
                 ((ICompositionSwComponentType)contextObject).DefaultDiagram.Value != null)
            {
                check = true;
            }
            return check;
        }

        /// <summary>
        /// Returns true when the given diagram is the default diagram of its own composition. It
        /// returns false if the diagram or its composition is null.
        /// </summary>
        static bool CheckDefaultCompositionDiagram(IGraphicalCompositionDiagram contextObject)
        {
            // On interface-typed operands, == compares references, so another diagram object with
            // equal content does not count as the default.
            return (contextObject != null && contextObject.Composition != null &&
                contextObject.Composition.DefaultDiagram == contextObject);
        }

        /// <summary>
        /// Fetches every command object from the bar keeper's shared registry by string key and
        /// stores it in its field. A key with no registered command leaves that field at whatever
        /// GetGuiCommand returns. If the registry itself is null, every field keeps its previous
        /// value.
        /// </summary>
        internal void CreateGuiCommands()
        {
            // Calling this again overwrites the fields with fresh lookups. Subscriptions already
            // recorded in the dictionary still point at the command objects that were present at
            // the time they were made.
            if (this.diagramManagerPart.RpBarKeeper.GuiCommands != null)
            {
                this.pageSetupGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("FilePageSetupGuiCommand");
                this.printGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("FilePrintGuiCommand");
                this.printPreviewGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("FilePrintPreviewGuiCommand");
                this.copyGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditCopyGuiCommand");
                this.cutGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditCutGuiCommand");
                this.pasteGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditPasteGuiCommand");
                this.deleteGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditDeleteGuiCommand");
                this.selectAllGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditSelectAllGuiCommand");
                this.zoomInGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomInGuiCommand");
                this.zoomOutGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomOutGuiCommand");
                this.zoomTo100GuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomTo100GuiCommand");
                this.fitToWindowGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomFitToWindowGuiCommand");
                this.saveDiagramAsBitmapGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSaveDiagramAsBitmapGuiCommand");
                this.saveDiagramAsSvgGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSaveDiagramAsSVGGuiCommand");
                this.saveDiagramAsXmlGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSaveDiagramAsXmlGuiCommand");
                this.importDiagramAsXmlGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ImportDiagramGuiCommand");
                this.alignLeftsGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignLeftsGuiCommand");
                this.alignRightsGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignRightsGuiCommand");
                this.alignBottomsGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignBottomsGuiCommand");
                this.alignTopsGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignTopsGuiCommand");
                // The same-size command is registered under the key
                // "DiagramMakeSameBothGuiCommand". The diagram toolbar binds it to
                // "DiagramMakeSameBothToolBarItem".
                this.makeSameSizeGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramMakeSameBothGuiCommand");
                this.makeSameHeightsGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramMakeSameHeightGuiCommand");
                this.makeSameWidthsGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramMakeSameWidthGuiCommand");
                this.spaceBetweenAcrossGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSpaceBetweenAcrossGuiCommand");
                this.spaceBetweenDownGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSpaceBetweenDownGuiCommand");
                this.showGridGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramShowGridGuiCommand");
                this.snapToGridGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSnapToGridGuiCommand");
                this.autoLayoutGuiCommand = this.diagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAutoLayoutGuiCommand");
            }
        }

        /// <summary>
        /// Binds toolbar buttons to the command fields so that a button press raises the same
        /// command as the matching menu entry. Each of the four toolbars, and its button
        /// collection, is skipped if it is missing. Run this after CreateGuiCommands, otherwise the
        /// buttons are bound to null commands.
        /// </summary>
        internal void CreateToolbar()
        {
            IToolbars toolbars = this.diagramManagerPart.RpBarKeeper.Toolbars;
            if (toolbars != null)
            {
                // The file toolbar binds only print preview and print. Page setup, select-all, the
                // exports and the grid commands get no toolbar button in this method.
                IToolbar fileToolbar = toolbars.GetToolbar("FileToolbar");
                if (fileToolbar != null)
                {
                    IButtons buttons = fileToolbar.Buttons;
                    if (buttons != null)
                    {
                        // A button key that does not resolve makes GetStandardButton's result null
                        // before GuiCommand is set, so these keys have to match buttons registered
                        // in the toolbar.
                        buttons.GetStandardButton("FilePrintPreviewToolBarItem").GuiCommand = this.printPreviewGuiCommand;
                        buttons.GetStandardButton("FilePrintToolBarItem").GuiCommand = this.printGuiCommand;
                    }
                }

                IToolbar editToolbar = toolbars.GetToolbar("EditToolbar");
                if (editToolbar != null)
                {
                    IButtons buttons = editToolbar.Buttons;
                    if (buttons != null)
                    {
                        buttons.GetStandardButton("EditCutToolbarItem").GuiCommand = this.cutGuiCommand;
                        buttons.GetStandardButton("EditCopyToolbarItem").GuiCommand = this.copyGuiCommand;
                        buttons.GetStandardButton("EditPasteToolbarItem").GuiCommand = this.pasteGuiCommand;
                        buttons.GetStandardButton("EditDeleteToolbarItem").GuiCommand = this.deleteGuiCommand;
                    }
                }

                IToolbar viewToolbar = toolbars.GetToolbar("ViewToolbar");
                if (viewToolbar != null)
                {
                    IButtons buttons = viewToolbar.Buttons;
                    if (buttons != null)
                    {
                        buttons.GetStandardButton("ViewZoomInToolbarItem").GuiCommand = this.zoomInGuiCommand;
                        buttons.GetStandardButton("ViewZoomOutToolbarItem").GuiCommand = this.zoomOutGuiCommand;
                        buttons.GetStandardButton("ViewZoomTo100ToolbarItem").GuiCommand = this.zoomTo100GuiCommand;
                        buttons.GetStandardButton("ViewZoomFitToWindowToolbarItem").GuiCommand = this.fitToWindowGuiCommand;
                    }
                }

                IToolbar diagramToolbar = toolbars.GetToolbar("DiagramToolbar");
                if (diagramToolbar != null)
                {
                    IButtons buttons = diagramToolbar.Buttons;
                    if (buttons != null)
                    {
                        buttons.GetStandardButton("DiagramAlignLeftsToolBarItem").GuiCommand = this.alignLeftsGuiCommand;
                        buttons.GetStandardButton("DiagramAlignRightsToolBarItem").GuiCommand = this.alignRightsGuiCommand;
                        buttons.GetStandardButton("DiagramAlignTopsToolBarItem").GuiCommand = this.alignTopsGuiCommand;
                        buttons.GetStandardButton("DiagramAlignBottomsToolBarItem").GuiCommand = this.alignBottomsGuiCommand;
                        buttons.GetStandardButton("DiagramMakeSameHeightToolBarItem").GuiCommand = this.makeSameHeightsGuiCommand;
                        buttons.GetStandardButton("DiagramMakeSameWidthToolBarItem").GuiCommand = this.makeSameWidthsGuiCommand;
                        buttons.GetStandardButton("DiagramMakeSameBothToolBarItem").GuiCommand = this.makeSameSizeGuiCommand;
                        buttons.GetStandardButton("DiagramSpaceBetweenAcrossToolBarItem").GuiCommand = this.spaceBetweenAcrossGuiCommand;
                        buttons.GetStandardButton("DiagramSpaceBetweenDownToolBarItem").GuiCommand = this.spaceBetweenDownGuiCommand;
                        buttons.GetStandardButton("DiagramAutoLayoutToolBarItem").GuiCommand = this.autoLayoutGuiCommand;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the view's page setup dialog under a CommandTransaction. Like most handlers here,
        /// it does nothing when no view is open.
        /// </summary>
        internal void PageSetup_Click(object sender, EventArgs evt)
        {
            // The transaction type follows the kind of action. Actions that change the diagram,
            // such as editing, aligning, resizing, the grid toggles and page setup, use
            // CommandTransaction. Print, copy, select-all, most zooming and export use
            // NoTransaction. The using block disposes the scope even if the view call throws.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.PageSetup();
                }
            }
        }

        /// <summary>
        /// Prints the diagram at its current on-screen zoom.
        /// </summary>
        internal void Print_Click(object sender, EventArgs evt)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    // Copies the view's DocScale into PrintScale before printing, so the printout
                    // matches what is on screen. For example, a view zoomed to 1.5 also prints at
                    // 1.5.
                    compositionDiagramView.PrintScale = compositionDiagramView.DocScale;
                    compositionDiagramView.Print();
                }
            }
        }

        /// <summary>
        /// Uses the same scale step as Print_Click, so the preview shows the output at the current
        /// zoom.
        /// </summary>
        internal void PrintPreview_Click(object sender, EventArgs evt)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.PrintScale = compositionDiagramView.DocScale;
                    compositionDiagramView.PrintPreview();
                }
            }
        }

        /// <summary>
        /// Cut removes elements from the diagram, so it runs in a CommandTransaction like paste and
        /// delete.
        /// </summary>
        internal void CutMenuItem_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.EditCut();
                }
            }
        }

        /// <summary>
        /// Copy leaves the diagram unchanged, so it runs with NoTransaction.
        /// </summary>
        internal void CopyMenuItem_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.EditCopy();
                }
            }
        }

        internal void PasteMenuItem_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.EditPaste();
                }
            }
        }

        internal void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.EditDelete();
                }
            }
        }

        /// <summary>
        /// Selects every element in the view. No model change is made, so it uses NoTransaction.
        /// </summary>
        internal void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.SelectAll();
                }
            }
        }

        /// <summary>
        /// The zoom handlers pass sender and e through unchanged to the view's handler of the same
        /// name.
        /// </summary>
        internal void ZoomIn_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.ZoomIn_Click(sender, e);
                }
            }
        }

        internal void ZoomOut_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.ZoomOut_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Fit-to-window forwards to the view under a CommandTransaction.
        /// </summary>
        internal void FitToWindow_Click(object sender, EventArgs e)
        {
            // This zoom handler uses CommandTransaction, unlike zoom in, zoom out and zoom to 100,
            // which use NoTransaction.
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.ZoomFitToWindow_Click(sender, e);
                }
            }
        }

        internal void ZoomTo100_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView = this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.ZoomTo100_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// The SVG and bitmap exports are handled by the view itself. The XML export and import
        /// below go through the DiagramManagerPart.
        /// </summary>
        internal void SaveAsSVG_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.ExportAsSvg();
                }
            }
        }

        /// <summary>
        /// Exports the model of the current view's diagram as XML.
        /// </summary>
        internal void SaveAsXml_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    // Passes the diagram model held by the view, not the view itself, with the
                    // flag set to true.
                    this.diagramManagerPart.ExportDiagram(compositionDiagramView.CompositionDiagram, true);
                }
            }
        }

        /// <summary>
        /// Imports into the current view's diagram through the DiagramManagerPart.
        /// </summary>
        internal void LoadFromXml_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    // Passes the same diagram model and flag as the export, and runs inside a
                    // NoTransaction scope.
                    this.diagramManagerPart.ImportDiagram(compositionDiagramView.CompositionDiagram, true);
                }
            }
        }

        /// <summary>
        /// The bitmap export works like the SVG export, under NoTransaction.
        /// </summary>
        internal void SaveAsBitmap_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.NoTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.ExportAsBitmap();
                }
            }
        }

        /// <summary>
        /// The align, same-size and spacing handlers below all forward to the view's handler of the
        /// same name inside a CommandTransaction.
        /// </summary>
        internal void AlignLefts_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.AlignLefts_Click(sender, e);
                }
            }
        }

        internal void AlignRights_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.AlignRights_Click(sender, e);
                }
            }
        }

        internal void AlignTops_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.AlignTops_Click(sender, e);
                }
            }
        }

        internal void AlignBottoms_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.AlignBottoms_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Forwards to the view's MakeSameWidth handler, which is wired to
        /// makeSameWidthsGuiCommand.
        /// </summary>
        internal void MakeSameWidth_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.MakeSameWidth_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Forwards to the view's EditRemove handler under a CommandTransaction.
        /// CreateGuiCommandEvents does not subscribe it to any command here.
        /// </summary>
        internal void EditRemove_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.EditRemoveGuiCommand_PrimaryEventHandler(sender, e);
                }
            }
        }

        /// <summary>
        /// Forwards to the view's MakeSameHeight handler, which is wired to
        /// makeSameHeightsGuiCommand.
        /// </summary>
        internal void MakeSameHeight_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.MakeSameHeight_Click(sender, e);
                }
            }
        }

        internal void MakeSameSize_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.MakeSameSize_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// The two spacing handlers differ only in the view method they call: across or down.
        /// </summary>
        internal void SpaceBetweenAcross_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.SpaceBetweenAcross_Click(sender, e);
                }
            }
        }

        internal void SpaceBetweenDown_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.SpaceBetweenDown_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Toggles grid display on the view and then brings the menu check mark in line with the
        /// result.
        /// </summary>
        internal void ShowGrid_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                if (this.diagramManagerPart.CompositionDiagramView != null)
                {
                    // The view runs the toggle first, so the Grid value read afterwards is already
                    // the new state.
                    this.diagramManagerPart.CompositionDiagramView.ShowGrid_Click(sender, e);
                    // The menu item is null if CreateMenu did not run or the menu was missing. The
                    // grid is still toggled, only the check mark is not updated.
                    if (this.ShowGridMenuItem != null)
                    {
                        // Reads the Grid value back instead of flipping Checked. This keeps the
                        // check mark right even if it had drifted out of step with the view.
                        this.ShowGridMenuItem.Checked = this.diagramManagerPart.CompositionDiagramView.DiagramManagerPart.CompositionDiagramView.Grid;
                    }
                }
            }
        }

        /// <summary>
        /// Works like ShowGrid_Click, but for snapping: the view toggles first, then the menu check
        /// mark copies the view's SnapToGrid value.
        /// </summary>
        internal void SnapToGrid_Click(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                if (this.diagramManagerPart.CompositionDiagramView != null)
                {
                    this.diagramManagerPart.CompositionDiagramView.SnapToGrid_Click(sender, e);
                    if (this.SnapToGridMenuItem != null)
                    {
                        // The check mark is taken from the view after the toggle. If the view's
                        // handler left SnapToGrid unchanged, the mark stays as it was.
                        this.SnapToGridMenuItem.Checked = this.diagramManagerPart.CompositionDiagramView.DiagramManagerPart.CompositionDiagramView.SnapToGrid;
                    }
                }
            }
        }

        /// <summary>
        /// Runs AutoLayout on the current view inside a CommandTransaction.
        /// </summary>
        internal void AutoLayoutGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                // A null view is passed on as is. AutoLayout checks for it and does nothing.
                this.AutoLayout(this.diagramManagerPart.CompositionDiagramView);
            }
        }

        /// <summary>
        /// Asks the DiagramManagerPart to route the edges of the current view.
        /// CreateGuiCommandEvents does not subscribe it to any command here.
        /// </summary>
        internal void EdgeRoutingGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                // The view is passed without a null check, so handling a missing view is left to
                // MakeEdgeRouting.
                this.diagramManagerPart.MakeEdgeRouting(this.diagramManagerPart.CompositionDiagramView);
            }
        }

        /// <summary>
        /// Opens the current view's dialog under a CommandTransaction, and does nothing when no
        /// view is open.
        /// </summary>
        internal void TypePropertiesGuiCommand_PrimaryEventHandler(object sender, EventArgs e)
        {
            using (UserTransactionManager.CreateTransaction(UserTransactionType.CommandTransaction))
            {
                CompositionDiagramView compositionDiagramView =
                    this.diagramManagerPart.CompositionDiagramView;
                if (compositionDiagramView != null)
                {
                    compositionDiagramView.OpenDialog();
                }
            }
        }

        /// <summary>
        /// Returns the composition's diagrams as a new list. Later changes to the composition's
        /// collection do not show up in it. The composition must not be null.
        /// </summary>
        IList<IGraphicalCompositionDiagram> GetCompositionDiagrams(ICompositionSwComponentType composition)
        {
            return composition.CompositionDiagrams.ToList<IGraphicalCompositionDiagram>();
        }

        /// <summary>
        /// Calls SetMinimumComponentWidth on each selected DiagramBaseNode in the given view. It
        /// does nothing if the view, its document or its selection is null.
        /// </summary>
        private void AutoLayout(CompositionDiagramView diagramView)
        {
            // All three checks are needed before Selection is enumerated. With an empty selection
            // the loop simply runs zero times.
            if (diagramView != null && diagramView.Document != null && diagramView.Selection != null)
            {
                // The type filter skips any selected GoObject that is not a DiagramBaseNode. For
                // example, a selection of two nodes and one link adjusts only the two nodes.
                foreach (DiagramBaseNode component in diagramView.Selection.Where((GoObject item) => item is DiagramBaseNode))
                {
                    component.SetMinimumComponentWidth();
                }
            }
        }
    }
}
