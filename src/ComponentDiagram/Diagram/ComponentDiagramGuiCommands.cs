/*
 * Connects the application's shared GUI commands and three diagram menu items to handlers that act
 * on the current component diagram view. The constructor only stores the DiagramManagerPart.
 * Create then looks up each command by string key in the RpBarKeeper registry, and CreateMenu
 * fetches the grid and layout menu items. CreateGuiCommandEvents attaches the handlers and records
 * each pair in a dictionary, so that DeleteGuiCommandEvents can later detach exactly those pairs.
 * Every handler opens a user transaction (Undoable or OfflineWork), re-reads the view, skips the
 * work when there is no view, and otherwise forwards to a view method; AutoLayout instead rebuilds
 * the whole diagram.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Northwoods.Go;
using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.Entities.Diagram;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;

namespace torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram
{
  /// <summary>
  /// The GUI commands available in a  component diagram view.
  /// </summary>
  internal class ComponentDiagramGuiCommands
  {
    /// <summary>
    /// Source of the command registry, the menu and the current view; this is the only state set at
    /// construction.
    /// </summary>
    readonly DiagramManagerPart diagramManagerPart;

    /// <summary>
    /// These stay null until Create runs. CreateGuiCommandEvent silently skips a null command, so
    /// calling CreateGuiCommandEvents too early attaches nothing.
    /// </summary>
    IGuiCommand pageSetupGuiCommand;
    IGuiCommand printGuiCommand;
    IGuiCommand printPreviewGuiCommand;
    IGuiCommand copyGuiCommand;
    IGuiCommand pasteGuiCommand;
    IGuiCommand cutGuiCommand;
    IGuiCommand deleteGuiCommand;
    IGuiCommand selectAllGuiCommand;
    IGuiCommand zoomInGuiCommand;
    IGuiCommand zoomOutGuiCommand;
    IGuiCommand fitToWindowGuiCommand;
    IGuiCommand zoomTo100GuiCommand;
    IGuiCommand saveDiagramAsBitmapGuiCommand;
    IGuiCommand saveDiagramAsSvgGuiCommand;
    IGuiCommand alignLeftsGuiCommand;
    IGuiCommand alignRightsGuiCommand;
    IGuiCommand alignTopsGuiCommand;
    IGuiCommand alignBottomsGuiCommand;
    IGuiCommand makeSameSizeGuiCommand;
    IGuiCommand makeSameWidthsGuiCommand;
    IGuiCommand makeSameHeightsGuiCommand;
    IGuiCommand spaceBetweenAcrossGuiCommand;
    IGuiCommand spaceBetweenDownGuiCommand;
    IGuiCommand showGridGuiCommand;
    IGuiCommand snapToGridGuiCommand;
    IGuiCommand autoLayoutGuiCommand;

    /// <summary>
    /// These stay null until CreateMenu finds a menu with items, and they remain null if it finds
    /// none. The grid click handlers check for null before syncing a check mark.
    /// </summary>
    IStandardMenuItem showGridMenuItem;
    IStandardMenuItem snapToGridMenuItem;
    IStandardMenuItem autoLayoutMenuItem;

    /// <summary>
    /// Maps each command to the delegate attached to it, so the same delegate can be removed later.
    /// An empty map doubles as the "nothing attached yet" signal that CreateGuiCommandEvents tests.
    /// </summary>
    readonly Dictionary<IGuiCommand, EventHandler> guiCommandEventHandlers = new Dictionary<IGuiCommand, EventHandler>();

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentDiagramGuiCommands"/> class.
    /// </summary>
    /// <param name="diagramManagerPart">The <see cref="DiagramManagerPart"/></param>
    internal ComponentDiagramGuiCommands(DiagramManagerPart diagramManagerPart)
    {
      // No command or menu lookup happens here; Create and CreateMenu must be called afterwards.
      this.diagramManagerPart = diagramManagerPart;
    }

    #endregion

    #region Properties

    private DiagramManagerPart DiagramManagerPart
    {
      get { return diagramManagerPart; }
    }

    /// <summary>
    /// Resolved through the part on every access rather than cached, so it can be null. That is why
    /// each handler checks it at call time.
    /// </summary>
    internal ComponentDiagramView View
    {
      get { return DiagramManagerPart.ComponentDiagramView; }
    }

    internal IGuiCommand CopyGuiCommand
    {
      get { return copyGuiCommand; }
    }

    internal IGuiCommand PasteGuiCommand
    {
      get { return pasteGuiCommand; }
    }

    internal IGuiCommand CutGuiCommand
    {
      get { return cutGuiCommand; }
    }

    internal IGuiCommand DeleteGuiCommand
    {
      get { return deleteGuiCommand; }
    }

    internal IGuiCommand AlignLeftsGuiCommand
    {
      get { return alignLeftsGuiCommand; }
    }

    internal IGuiCommand AlignRightsGuiCommand
    {
      get { return alignRightsGuiCommand; }
    }

    internal IGuiCommand AlignTopsGuiCommand
    {
      get { return alignTopsGuiCommand; }
    }

    internal IGuiCommand AlignBottomsGuiCommand
    {
      get { return alignBottomsGuiCommand; }
    }

    internal IGuiCommand MakeSameSizeGuiCommand
    {
      get { return makeSameSizeGuiCommand; }
    }

    internal IGuiCommand MakeSameWidthsGuiCommand
    {
      get { return makeSameWidthsGuiCommand; }
    }

    internal IGuiCommand MakeSameHeightsGuiCommand
    {
      get { return makeSameHeightsGuiCommand; }
    }

    internal IGuiCommand SpaceBetweenAcrossGuiCommand
    {
      get { return spaceBetweenAcrossGuiCommand; }
    }

    internal IGuiCommand SpaceBetweenDownGuiCommand
    {
      get { return spaceBetweenDownGuiCommand; }
    }

    internal IGuiCommand ShowGridGuiCommand
    {
      get { return showGridGuiCommand; }
    }

    internal IGuiCommand SnapToGridGuiCommand
    {
      get { return snapToGridGuiCommand; }
    }

    internal IGuiCommand AutoLayoutGuiCommand
    {
      get { return autoLayoutGuiCommand; }
    }

    internal IGuiCommand PageSetupGuiCommand
    {
      get { return pageSetupGuiCommand; }
    }

    internal IGuiCommand PrintGuiCommand
    {
      get { return printGuiCommand; }
    }

    internal IGuiCommand PrintPreviewGuiCommand
    {
      get { return printPreviewGuiCommand; }
    }

    internal IGuiCommand ZoomInGuiCommand
    {
      get { return zoomInGuiCommand; }
    }

    internal IGuiCommand ZoomOutGuiCommand
    {
      get { return zoomOutGuiCommand; }
    }

    internal IGuiCommand ZoomTo100GuiCommand
    {
      get { return zoomTo100GuiCommand; }
    }

    internal IGuiCommand FitToWindowGuiCommand
    {
      get { return fitToWindowGuiCommand; }
    }

    internal IGuiCommand SelectAllGuiCommand
    {
      get { return selectAllGuiCommand; }
    }

    internal IGuiCommand SaveDiagramAsBitmapGuiCommand
    {
      get { return saveDiagramAsBitmapGuiCommand; }
    }

    internal IGuiCommand SaveDiagramAsSvgGuiCommand
    {
      get { return saveDiagramAsSvgGuiCommand; }
    }

    /// <summary>
    /// The three menu item properties return null until CreateMenu has succeeded.
    /// </summary>
    internal IStandardMenuItem ShowGridMenuItem
    {
      get { return showGridMenuItem; }
    }

    internal IStandardMenuItem SnapToGridMenuItem
    {
      get { return snapToGridMenuItem; }
    }

    internal IStandardMenuItem AutoLayoutMenuItem
    {
      get { return autoLayoutMenuItem; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Fills the command fields by registry key. It must precede CreateGuiCommandEvents. The keys
    /// do not all follow the field names: for example, makeSameSizeGuiCommand is looked up as
    /// "DiagramMakeSameBothGuiCommand".
    /// </summary>
    internal void Create()
    {
      pageSetupGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("FilePageSetupGuiCommand");
      printGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("FilePrintGuiCommand");
      printPreviewGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("FilePrintPreviewGuiCommand");
      copyGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditCopyGuiCommand");
      cutGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditCutGuiCommand");
      pasteGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditPasteGuiCommand");
      deleteGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditDeleteGuiCommand");
      selectAllGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("EditSelectAllGuiCommand");
      zoomInGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomInGuiCommand");
      zoomOutGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomOutGuiCommand");
      zoomTo100GuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomTo100GuiCommand");
      fitToWindowGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("ViewZoomFitToWindowGuiCommand");
      saveDiagramAsBitmapGuiCommand =
        DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSaveDiagramAsBitmapGuiCommand");
      saveDiagramAsSvgGuiCommand =
        DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSaveDiagramAsSVGGuiCommand");
      alignLeftsGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignLeftsGuiCommand");
      alignRightsGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignRightsGuiCommand");
      alignBottomsGuiCommand =
        DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignBottomsGuiCommand");
      alignTopsGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAlignTopsGuiCommand");
      makeSameSizeGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramMakeSameBothGuiCommand");
      makeSameHeightsGuiCommand =
        DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramMakeSameHeightGuiCommand");
      makeSameWidthsGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramMakeSameWidthGuiCommand");
      spaceBetweenAcrossGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSpaceBetweenAcrossGuiCommand");
      spaceBetweenDownGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSpaceBetweenDownGuiCommand");
      showGridGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramShowGridGuiCommand");
      autoLayoutGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramAutoLayoutGuiCommand");
      snapToGridGuiCommand = DiagramManagerPart.RpBarKeeper.GuiCommands.GetGuiCommand("DiagramSnapToGridGuiCommand");
    }

    /// <summary>
    /// Both the menu and its item collection are tested. If either is missing, the three menu item
    /// fields keep their previous values.
    /// </summary>
    internal void CreateMenu()
    {
      if (diagramManagerPart.RpBarKeeper.Menu != null)
      {
        var menuItems = diagramManagerPart.RpBarKeeper.Menu.MenuItems;
        if (menuItems != null)
        {
          showGridMenuItem = menuItems.GetStandardMenuItem("DiagramShowGridMenuItem");
          // Marks the show-grid item as the first of a new group in the menu.
          showGridMenuItem.BeginGroup = true;
          snapToGridMenuItem = menuItems.GetStandardMenuItem("DiagramSnapToGridMenuItem");
          autoLayoutMenuItem = menuItems.GetStandardMenuItem("DiagramAutoLayoutMenuItem");
        }
      }
    }

    /// <summary>
    /// A command that is null, or that already reports a handler, is left untouched: it is not
    /// subscribed, enabled or recorded. Removing the delegate before adding it keeps the same
    /// delegate from being subscribed twice. Enabled is set from the enable argument, which
    /// defaults to false. When delete is false, the handler is attached but not recorded, so
    /// DeleteGuiCommandEvents would not detach it. Dictionary.Add throws if a command is already a
    /// key.
    /// </summary>
    private void CreateGuiCommandEvent(IGuiCommand guiCommand, EventHandler eventHandler, bool enable = false, bool delete = true)
    {
      if (guiCommand != null && !guiCommand.EventHasHandler)
      {
        guiCommand.PrimaryEventHandler -= eventHandler;
        guiCommand.PrimaryEventHandler += eventHandler;
        guiCommand.Enabled = enable;
        if (delete)
        {
          guiCommandEventHandlers.Add(guiCommand, eventHandler);
        }
      }
    }

    /// <summary>
    /// A null command is ignored. Removing a delegate that was never added is harmless for a .NET
    /// event.
    /// </summary>
    private void DeleteGuiCommandEvent(IGuiCommand guiCommand, EventHandler eventHandler)
    {
      if (guiCommand != null)
      {
        guiCommand.PrimaryEventHandler -= eventHandler;
      }
    }

    /// <summary>
    /// Detaches every recorded handler, then clears the map so that a later CreateGuiCommandEvents
    /// call runs again. The Enabled flags set at attach time are not reset here.
    /// </summary>
    internal void DeleteGuiCommandEvents()
    {
      if (guiCommandEventHandlers.Count > 0)
      {
        foreach (var guiCommandEventHandler in guiCommandEventHandlers)
        {
          DeleteGuiCommandEvent(guiCommandEventHandler.Key, guiCommandEventHandler.Value);
        }
        guiCommandEventHandlers.Clear();
      }
    }

    /// <summary>
    /// The empty-map guard makes repeated calls no-ops until DeleteGuiCommandEvents runs. If every
    /// command was skipped, the map is still empty and the next call tries again.
    /// </summary>
    internal void CreateGuiCommandEvents()
    {
      if (guiCommandEventHandlers.Count == 0)
      {
        // File, edit, zoom and export commands are attached enabled (true). The alignment, sizing,
        // spacing, layout and grid commands further down use the default false and start disabled;
        // nothing in this class enables them.
        CreateGuiCommandEvent(pageSetupGuiCommand, PageSetup_Click, true);
        CreateGuiCommandEvent(PrintGuiCommand, Print_Click, true);
        CreateGuiCommandEvent(PrintPreviewGuiCommand, PrintPreview_Click, true);
        CreateGuiCommandEvent(CutGuiCommand, CutMenuItem_Click, true);
        CreateGuiCommandEvent(CopyGuiCommand, CopyMenuItem_Click, true);
        CreateGuiCommandEvent(PasteGuiCommand, PasteMenuItem_Click, true);
        CreateGuiCommandEvent(DeleteGuiCommand, DeleteMenuItem_Click, true);
        CreateGuiCommandEvent(SelectAllGuiCommand, SelectAllMenuItem_Click, true);
        CreateGuiCommandEvent(ZoomInGuiCommand, ZoomIn_Click, true);
        CreateGuiCommandEvent(ZoomOutGuiCommand, ZoomOut_Click, true);
        CreateGuiCommandEvent(ZoomTo100GuiCommand, ZoomTo100_Click, true);
        CreateGuiCommandEvent(FitToWindowGuiCommand, FitToWindow_Click, true);
        CreateGuiCommandEvent(SaveDiagramAsBitmapGuiCommand, SaveAsBitmap_Click, true);
        CreateGuiCommandEvent(SaveDiagramAsSvgGuiCommand, SaveAsSVG_Click, true);
        CreateGuiCommandEvent(AlignLeftsGuiCommand, AlignLefts_Click);
        CreateGuiCommandEvent(AlignRightsGuiCommand, AlignRights_Click);
        CreateGuiCommandEvent(AlignTopsGuiCommand, AlignTops_Click);
        CreateGuiCommandEvent(AlignBottomsGuiCommand, AlignBottoms_Click);
        CreateGuiCommandEvent(MakeSameHeightsGuiCommand, MakeSameHeight_Click);
        CreateGuiCommandEvent(MakeSameWidthsGuiCommand, MakeSameWidth_Click);
        CreateGuiCommandEvent(MakeSameSizeGuiCommand, MakeSameSize_Click);
        CreateGuiCommandEvent(SpaceBetweenAcrossGuiCommand, SpaceBetweenAcross_Click);
        CreateGuiCommandEvent(SpaceBetweenDownGuiCommand, SpaceBetweenDown_Click);
        CreateGuiCommandEvent(AutoLayoutGuiCommand, AutoLayout_Click);
        CreateGuiCommandEvent(ShowGridGuiCommand, ShowGrid_Click);
        CreateGuiCommandEvent(SnapToGridGuiCommand, SnapToGrid_Click);
      }
    }

    #region GuiCommandEvents

    /// <summary>
    /// Runs as an Undoable transaction, unlike print and print preview, which use OfflineWork.
    /// </summary>
    void PageSetup_Click(object sender, EventArgs evt)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.PageSetup();
        }
      }
    }

    /// <summary>
    /// Copies the on-screen document scale into the print scale before printing, so the output uses
    /// the zoom currently shown.
    /// </summary>
    void Print_Click(object sender, EventArgs evt)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.PrintScale = View.DocScale;
          View.Print();
        }
      }
    }

    /// <summary>
    /// Applies the same scale copy as Print before opening the preview.
    /// </summary>
    void PrintPreview_Click(object sender, EventArgs evt)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.PrintScale = View.DocScale;
          View.PrintPreview();
        }
      }
    }

    /// <summary>
    /// Cut changes the document and runs Undoable, as do paste and delete.
    /// </summary>
    void CutMenuItem_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.EditCut();
        }
      }
    }

    /// <summary>
    /// Copy runs as OfflineWork rather than Undoable.
    /// </summary>
    void CopyMenuItem_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.EditCopy();
        }
      }
    }

    void PasteMenuItem_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.EditPaste();
        }
      }
    }

    void DeleteMenuItem_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.EditDelete();
        }
      }
    }

    /// <summary>
    /// Selecting everything runs as OfflineWork.
    /// </summary>
    void SelectAllMenuItem_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.SelectAll();
        }
      }
    }

    /// <summary>
    /// The zoom handlers pass the original sender and event arguments through to the view's own
    /// click handlers.
    /// </summary>
    void ZoomIn_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.ZoomIn_Click(sender, e);
        }
      }
    }

    void ZoomOut_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.ZoomOut_Click(sender, e);
        }
      }
    }

    /// <summary>
    /// Runs Undoable, while zoom in, zoom out and zoom to 100 use OfflineWork.
    /// </summary>
    void FitToWindow_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.ZoomFitToWindow_Click(sender, e);
        }
      }
    }

    void ZoomTo100_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.ZoomTo100_Click(sender, e);
        }
      }
    }

    /// <summary>
    /// Both export handlers run as OfflineWork and leave file handling to the view.
    /// </summary>
    void SaveAsSVG_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.ExportAsSvg();
        }
      }
    }

    void SaveAsBitmap_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.OfflineWork))
      {
        if (View != null)
        {
          View.ExportAsBitmap();
        }
      }
    }

    /// <summary>
    /// The four alignment handlers and the sizing and spacing handlers below each wrap one view
    /// call in an Undoable transaction.
    /// </summary>
    void AlignLefts_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.AlignLefts_Click(sender, e);
        }
      }
    }

    void AlignRights_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.AlignRights_Click(sender, e);
        }
      }
    }

    void AlignTops_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.AlignTops_Click(sender, e);
        }
      }
    }

    void AlignBottoms_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.AlignBottoms_Click(sender, e);
        }
      }
    }

    void MakeSameWidth_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.MakeSameWidth_Click(sender, e);
        }
      }
    }

    void MakeSameHeight_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.MakeSameHeight_Click(sender, e);
        }
      }
    }

    void MakeSameSize_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.MakeSameSize_Click(sender, e);
        }
      }
    }

    void SpaceBetweenAcross_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.SpaceBetweenAcross_Click(sender, e);
        }
      }
    }

    void SpaceBetweenDown_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.SpaceBetweenDown_Click(sender, e);
        }
      }
    }

    /// <summary>
    /// After the view toggles its grid, the menu check mark is set from the view's Grid value. This
    /// keeps the check mark matching the actual state instead of flipping it independently.
    /// </summary>
    void ShowGrid_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.ShowGrid_Click(sender, e);
          // The menu item is reached through the part's command set, and the update is skipped
          // when CreateMenu found no menu.
          if (View.DiagramManagerPart.ComponentDiagramGuiCommands.ShowGridMenuItem != null)
          {
            View.DiagramManagerPart.ComponentDiagramGuiCommands.ShowGridMenuItem.Checked =
              View.DiagramManagerPart.ComponentDiagramView.Grid;
          }
        }
      }
    }

    /// <summary>
    /// Mirrors ShowGrid_Click, syncing the check mark from the view's SnapToGrid value after the
    /// toggle.
    /// </summary>
    void SnapToGrid_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          View.SnapToGrid_Click(sender, e);
          if (View.DiagramManagerPart.ComponentDiagramGuiCommands.SnapToGridMenuItem != null)
          {
            View.DiagramManagerPart.ComponentDiagramGuiCommands.SnapToGridMenuItem.Checked =
              View.DiagramManagerPart.ComponentDiagramView.SnapToGrid;
          }
        }
      }
    }

    /// <summary>
    /// Regenerates the diagram from its software component. Elements not tied to a model entity are
    /// kept aside and put back afterwards. The new layout is shifted so its root lands where the
    /// old root was, and notices on entity elements are recreated with their old styling. Nothing
    /// happens unless the diagram is an IGraphicalComponentDiagram.
    /// </summary>
    void AutoLayout_Click(object sender, EventArgs e)
    {
      using (UserTransactionManager.CreateTransaction(UserTransactionType.Undoable))
      {
        if (View != null)
        {
          var diagram = View.GraphicalDiagram as IGraphicalComponentDiagram;
          if (diagram != null)
          {
            // Saves free elements, meaning those neither backed by an entity nor notices. The
            // rebuild does not recreate them, so they are re-added afterwards.
            var notes =
              View.Doc.GetDiagramElements<IDiagramElement>(false)
                .Where(item => !(item is IDiagramElementWithEntity))
                .Where(item => !(item is NoticeTextNode))
                .ToList();
            // Saves each notice attached to an entity-backed element under that element's entity
            // id, so the notice can be matched to the regenerated element. A notice whose element
            // is not entity-backed is not kept in either list and is not restored.
            var nodeNoteds = new List<KeyValuePair<string, NoticeTextNode>>();
            foreach (var tmp in View.Doc.GetDiagramElements<NoticeTextNode>(false))
            {
              var node = tmp.DiagramElement as IDiagramElementWithEntity;
              if (node != null)
              {
                nodeNoteds.Add(new KeyValuePair<string, NoticeTextNode>(node.EntityId, tmp));
              }
            }
            // Takes the first DiagramBaseNode as the old root, used for its styling and position.
            // All three snapshots must be taken before Clear empties the document; the lists still
            // hold the removed objects afterwards.
            var oldRootNode = View.Doc.GetDiagramElements<DiagramBaseNode>(false).FirstOrDefault();

            // Drops the stored XML and every document element. The component's diagram is then
            // created afresh from diagram.SoftwareComponent.
            diagram.DiagramXmlDocument.Set((XmlDocument) null);
            View.Doc.Clear();
            var rootNode = View.CreateNewComponentInDiagram(diagram.SoftwareComponent);
            // Styling and repositioning happen only when both roots exist. Without an old root,
            // the new layout keeps its default look and position.
            if (rootNode != null && oldRootNode != null)
            {
              rootNode.SetMinimumComponentWidth();
              rootNode.Figure.PenColor = oldRootNode.Figure.PenColor;
              rootNode.Figure.BrushColor = oldRootNode.Figure.BrushColor;
              rootNode.Label.Visible = oldRootNode.Label.Visible;
              rootNode.LabelAlignment = oldRootNode.LabelAlignment;
              rootNode.Category.Visible = oldRootNode.Category.Visible;

              // For example, an old root at (100, 50) and a new root at (20, 20) give an offset of
              // (80, 30). Every element is then moved by (80, 30), so the new root sits at (100,
              // 50) and the rest of the new layout keeps its shape relative to it.
              var offsetX = oldRootNode.Figure.Position.X - rootNode.Figure.Position.X;
              var offsetY = oldRootNode.Figure.Position.Y - rootNode.Figure.Position.Y;
              foreach (GoObject item in View.Doc.GetDiagramElements<IDiagramElement>(false))
              {
                item.Position = new PointF(item.Position.X + offsetX, item.Position.Y + offsetY);
                // Each moved element is passed to the view's update after its position changes.
                View.UpdateDiagramElement(item as IDiagramElement);
              }
            }
            // Free elements are added only after the shift loop, so they keep their original
            // coordinates and are not moved by the offset.
            foreach (var note in notes)
            {
              View.Doc.Add(note as GoObject);
            }

            // Every saved notice is checked against every notice-capable element. Each match gets
            // its own new notice, so the work grows with notices times elements.
            foreach (var nodeNoted in nodeNoteds)
            {
              foreach (var obj in View.Doc.GetDiagramElements<IDiagramElementWithNotices>(true))
              {
                NoticeTextNode newNoticeTextNode = null;
                var diagramBaseNode = obj as DiagramBaseNode;
                var diagramBasePort = obj as DiagramBasePort;
                var interfaceInDiagramBasics = obj as InterfaceInDiagramBasics;
                // Nodes and ports are matched by their legacy entity id, and interfaces by
                // EntityId. The checks run in that order, and only the first matching branch
                // creates a notice.
                if (diagramBaseNode != null && diagramBaseNode.GetLegacyEnitityId() == nodeNoted.Key)
                {
                  newNoticeTextNode =
                    diagramBaseNode.AddNewNoticeTextNode(nodeNoted.Value.Text) as NoticeTextNode;
                }
                else if (diagramBasePort != null &&
                         diagramBasePort.GetLegacyEnitityId() == nodeNoted.Key)
                {
                  newNoticeTextNode =
                    diagramBasePort.AddNewNoticeTextNode(nodeNoted.Value.Text) as NoticeTextNode;
                }
                else if (interfaceInDiagramBasics != null && interfaceInDiagramBasics.EntityId == nodeNoted.Key)
                {
                  newNoticeTextNode =
                    interfaceInDiagramBasics.AddNewTextNotice(nodeNoted.Value.Text) as NoticeTextNode;
                }
                // Only appearance and size are copied from the old notice: pen, brush, font, text
                // colour, width and height. The position of the new notice is left as
                // AddNewNoticeTextNode or AddNewTextNotice placed it.
                if (newNoticeTextNode != null)
                {
                  newNoticeTextNode.TextNodeFigure.PenColor = nodeNoted.Value.TextNodeFigure.PenColor;
                  newNoticeTextNode.TextNodeFigure.PenWidth = nodeNoted.Value.TextNodeFigure.PenWidth;
                  newNoticeTextNode.TextNodeFigure.BrushStyle = nodeNoted.Value.TextNodeFigure.BrushStyle;
                  newNoticeTextNode.TextNodeFigure.BrushColor = nodeNoted.Value.TextNodeFigure.BrushColor;
                  // The font is built from the family, the size and the legacy style; FontSize and
                  // FontStyle are then assigned again from the old notice.
                  newNoticeTextNode.TextNodeText.Font = new Font(nodeNoted.Value.TextNodeText.FamilyName,
                    nodeNoted.Value.TextNodeText.FontSize, nodeNoted.Value.TextNodeText.GetLegacyFontStyle());
                  newNoticeTextNode.TextNodeText.FontSize = nodeNoted.Value.TextNodeText.FontSize;
                  newNoticeTextNode.TextNodeText.FontStyle = nodeNoted.Value.TextNodeText.FontStyle;
                  newNoticeTextNode.TextNodeText.TextColor = nodeNoted.Value.TextNodeText.TextColor;
                  newNoticeTextNode.TextNodeFigure.Width = nodeNoted.Value.TextNodeFigure.Width;
                  newNoticeTextNode.TextNodeFigure.Height = nodeNoted.Value.TextNodeFigure.Height;
                }
              }
            }
          }
        }
      }
    }
    #endregion

    #endregion
  }
}
