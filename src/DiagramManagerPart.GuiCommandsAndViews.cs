namespace torneTec.SystemDesk.Components.DiagramManager
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Windows.Forms;
  using System.Xml;

  using torneTec.SystemDesk.ComponentFoundation;
  using torneTec.SystemDesk.ComponentFoundation.Legacy;
  using torneTec.SystemDesk.Components.ARView;
  using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
  using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.Diagram;
  using torneTec.SystemDesk.Components.DiagramManager.ComponentDiagram.DiagramElements;
  using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.Diagram;
  using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DiagramElements;
  using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.Diagram;
  using torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements;
  using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
  using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.DiagramElements;
  using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
  using torneTec.SystemDesk.Components.DialogManager;
  using torneTec.SystemDesk.Components.Pool;
  using torneTec.SystemDesk.Components.PreferenceManager;
  using torneTec.SystemDesk.Components.ProjectManager;
  using torneTec.SystemDesk.Components.ValidationManager;
  using torneTec.SystemDesk.Core;
  using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
  using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Composition;
  using torneTec.SystemDesk.Entities.Diagram;
  using torneTec.SystemDesk.Entities.Diagrams;

  using IDialogManager = torneTec.SystemDesk.Components.DialogManager.IDialogManager;
  using IPreference = torneTec.SystemDesk.Components.PreferenceManager.IPreference;
  using OlderDiagramManagerComponent = torneTec.SystemDesk.Components.DiagramManagerComponent;

  #endregion

  /// <summary>
  /// The part of the older diagram manager component (WinForms / Go generation) that does the work: it opens the
  /// composition and component diagram views, keeps track of the active one, wires the host's GUI commands, menus and
  /// toolbars to the views, and saves the diagrams with the project.
  /// </summary>
  public partial class DiagramManagerPart : ComponentPartBase<OlderDiagramManagerComponent>, IDiagramManager
  {
    #region Help topics

    /// <summary>
    /// The help pages of the diagram manager's own windows and dialogs.
    /// </summary>
    internal enum HelpTopics
    {
      /// <summary>
      /// Only these four values are defined.
      /// </summary>
      DiagramAppearanceDialog = 1,
      FindPortsDialog = 2,
      ElementAppearanceDialog = 4,
      DiagramOverviewWindow = 5
    }

    /// <summary>
    /// Shows a help page of the diagram manager.
    /// </summary>
    /// <param name="contextID">The help page.</param>
    internal static void ShowHelp(int contextID)
    {
      // A null context means no page is shown, and nothing is thrown.
      IHelpContext helpContext = HelpManager.CreateHelpContext(94, 0, contextID);
      if (helpContext != null)
      {
        helpContext.Show();
      }
    }

    #endregion

    #region Member variables

    /// <summary>
    /// The open diagram views, by the diagram they show.
    /// </summary>
    private readonly Dictionary<IGraphicalDiagram, DiagramBaseView> views = new Dictionary<IGraphicalDiagram, DiagramBaseView>();

    /// <summary>
    /// Null when no view is active. It is cleared when the active view's window closes and when a
    /// project is opened.
    /// </summary>
    private DiagramBaseView activeView;
    private Dialogs.DiagramOverview diagramOverview;
    private ListBox toolbox;

    #endregion

    #region Host services

    internal IBarKeeper RpBarKeeper
    {
      // These four return null while the part has no component, and the callers in this part check
      // for null before using them.
      get { return this.Component != null ? this.Component.RpGuiServices.BarKeeper : null; }
    }

    internal IDialogManager RpDialogManager
    {
      get { return this.Component != null ? this.Component.RpGuiServices.DialogManager : null; }
    }

    internal IProjectManager RpProjectManager
    {
      get { return this.Component != null ? this.Component.RpProjectServices.ProjectManager : null; }
    }

    internal IPreference RpPreference
    {
      get { return this.Component != null ? this.Component.RpBasicServices.Preference : null; }
    }

    /// <summary>
    /// The host's validation and model tree. The older component has no port for them: the host connects this port
    /// of the part at start, as it connects the component's required ports.
    /// </summary>
    public MultiPort<IValidationManager, IArView> RpValidationServices { get; } = new MultiPort<IValidationManager, IArView>();

    /// <summary>
    /// The host's element store, connected by the host at start like <see cref="RpValidationServices"/>.
    /// </summary>
    public MultiPort<IPoolGetObject> RpPoolServices { get; } = new MultiPort<IPoolGetObject>();

    internal IValidationManager RpValidationManager
    {
      // Interface0 is the port's first type argument (the validation manager) and Interface1 its
      // second (the model tree).
      get { return this.RpValidationServices.Interface0; }
    }

    internal IArView RpArView
    {
      get { return this.RpValidationServices.Interface1; }
    }

    /// <summary>
    /// The host's element store, used to migrate old diagrams when a project is opened.
    /// </summary>
    internal IPoolGetObject RpPool
    {
      get { return this.RpPoolServices.Interface0; }
    }

    #endregion

    #region GUI commands, menus, toolbars

    internal CompositionDiagramGuiCommands CompositionDiagramGuiCommands { get; private set; }

    internal ComponentDiagramGuiCommands ComponentDiagramGuiCommands { get; private set; }

    /// <summary>
    /// Creates the GUI command sets of both diagram kinds and the component diagram's menu (the menu items the
    /// command sets look up later). The menu puts the component diagram's GUI commands into its items, so they are
    /// fetched here, before the component's PrepareToStart fetches them again.
    /// </summary>
    internal void CreateGuiCommands()
    {
      this.CompositionDiagramGuiCommands = new CompositionDiagramGuiCommands(this);
      this.ComponentDiagramGuiCommands = new ComponentDiagramGuiCommands(this);
      this.ComponentDiagramGuiCommands.Create();
      // The menu object is not kept. Only the items it creates in the host's menu remain.
      new ComponentDiagramMenu(this).Create();

      // The diagram commands that no command set wires: they work on the active composition diagram.
      this.CreateDiagramCommand(
        CompositionDiagramConstants.DiagramEdgeRoutingGuiCommand,
        CompositionDiagramConstants.DiagramEdgeRoutingMenuItem,
        CompositionDiagramConstants.DiagramEdgeRoutingMenuID,
        (sender, e) => this.CompositionDiagramGuiCommands.EdgeRoutingGuiCommand_PrimaryEventHandler(sender, e));
      this.CreateDiagramCommand(
        CommonDiagramConstants.FindPortsGuiCommandName,
        CommonDiagramConstants.FindPortsMenuItemName,
        CommonDiagramConstants.FindPortsContextMenuItemID,
        (sender, e) => this.ShowDialogOfActiveComposition(composition => new FindPortsForm(composition, this)));
      this.CreateDiagramCommand(
        CommonDiagramConstants.FindElementsGuiCommandName,
        CommonDiagramConstants.FindElementsMenuItemName,
        CommonDiagramConstants.FindElementsContextMenuItemID,
        (sender, e) => this.ShowDialogOfActiveComposition(composition => new FindElementsWithoutDiagramForm(composition, this)));
      // With no active composition diagram, the null-conditional call makes the command do
      // nothing.
      this.CreateDiagramCommand(
        ConvertComponentsToCompositionGuiCommand,
        "DiagramConvertComponentsToCompositionMenuItem",
        206200,
        (sender, e) => this.CompositionDiagramView?.ConvertComponentsToComposition_PrimaryEventHandler(sender, e));
      this.CreateDiagramCommand(
        ConvertAtomicComponentToCompositionGuiCommand,
        "DiagramConvertAtomicComponentToCompositionMenuItem",
        206300,
        (sender, e) => this.CompositionDiagramView?.ConvertAtomicComponentToCompositionGuiCommand_PrimaryEventHandler(sender, e));
    }

    /// <summary>
    /// The host command that converts the selected components of the active composition diagram into a composition.
    /// </summary>
    internal const string ConvertComponentsToCompositionGuiCommand = "ConvertComponentsToCompositionGuiCommand";

    /// <summary>
    /// The host command that converts the selected atomic component of the active composition diagram into a composition.
    /// </summary>
    internal const string ConvertAtomicComponentToCompositionGuiCommand = "ConvertAtomicComponentToCompositionGuiCommand";

    /// <summary>
    /// Wires a host command to a handler and puts it into the "Diagram" menu.
    /// </summary>
    private void CreateDiagramCommand(string commandName, string menuItemName, int menuPosition, EventHandler handler)
    {
      // Without a bar keeper, or without a command of this name, nothing is wired, enabled or put
      // into the menu.
      IGuiCommand command = this.RpBarKeeper != null && this.RpBarKeeper.GuiCommands != null
        ? this.RpBarKeeper.GuiCommands.GetGuiCommand(commandName)
        : null;
      if (command == null)
      {
        return;
      }

      // Removing before adding means that wiring an equal handler twice leaves one subscription,
      // not two.
      command.PrimaryEventHandler -= handler;
      command.PrimaryEventHandler += handler;
      // The command is enabled whatever view is active. The find and convert handlers do nothing
      // when no composition diagram is active.
      command.Enabled = true;
      // Without a menu the command is still wired and enabled; it just has no menu item.
      if (this.RpBarKeeper.Menu != null && this.RpBarKeeper.Menu.MenuItems != null)
      {
        this.RpBarKeeper.Menu.MenuItems.CreateOrGetStandardMenuItem(menuItemName, menuPosition, command);
      }
    }

    /// <summary>
    /// Shows a dialog (not modal) about the composition of the active composition diagram.
    /// </summary>
    private void ShowDialogOfActiveComposition(Func<ICompositionSwComponentType, Form> createDialog)
    {
      CompositionDiagramView view = this.CompositionDiagramView;
      if (view != null && view.CompositionSwComponentType != null)
      {
        // The dialog is owned by the view's window, so it stays above that window and is minimized
        // and closed with it.
        createDialog(view.CompositionSwComponentType).Show(view.FindForm());
      }
    }

    internal void CreateComponentDiagramGuiCommandEvents()
    {
      // Null until CreateGuiCommands has run, so calling these earlier does nothing.
      if (this.ComponentDiagramGuiCommands != null)
      {
        this.ComponentDiagramGuiCommands.CreateGuiCommandEvents();
      }
    }

    internal void DeleteComponentDiagramGuiCommandEvents()
    {
      if (this.ComponentDiagramGuiCommands != null)
      {
        this.ComponentDiagramGuiCommands.DeleteGuiCommandEvents();
      }
    }

    #endregion

    #region Overview, toolbox, preferences

    /// <summary>
    /// The overview that shows the active diagram at a small scale.
    /// </summary>
    internal Dialogs.DiagramOverview Overview
    {
      get { return this.diagramOverview; }
    }

    /// <summary>
    /// Creates the overview window's control and hands it to the host's overview window.
    /// </summary>
    internal void CreateOverviewControl()
    {
      // The overview exists even when there is no bar keeper to show it; only the panel is missing
      // then.
      this.diagramOverview = Dialogs.DiagramOverview.CreateNew();
      if (this.RpBarKeeper != null)
      {
        this.RpBarKeeper.CreatePanel(Properties.Resource.OverviewCaption, Properties.Resource.OverviewCaption, this.diagramOverview);
      }
    }

    /// <summary>
    /// The toolbox: the element kinds that can be dragged into a diagram.
    /// </summary>
    internal ListBox Toolbox
    {
      get { return this.toolbox; }
    }

    /// <summary>
    /// Creates the toolbox: a list of the element kinds of the older toolbox that starts a drag of the kind picked;
    /// the host's toolbox window shows it.
    /// </summary>
    internal void CreateToolbox()
    {
      this.toolbox = new ListBox { Name = "DiagramToolbox" };
      // The list shows the kinds by their enum names, in the order of their values. None is not a
      // kind to drag.
      foreach (Enums.ToolboxItemType itemType in Enum.GetValues(typeof(Enums.ToolboxItemType)))
      {
        if (itemType != Enums.ToolboxItemType.None)
        {
          this.toolbox.Items.Add(itemType);
        }
      }

      this.toolbox.MouseDown += (sender, e) =>
      {
        // IndexFromPoint gives a negative value for a click below the last item, so no drag starts
        // there.
        int index = this.toolbox.IndexFromPoint(e.Location);
        if (index >= 0)
        {
          // Drop targets must read the data under the format name "CF_Toolbox". The data is the
          // enum value itself.
          this.toolbox.DoDragDrop(new DataObject("CF_Toolbox", this.toolbox.Items[index]), DragDropEffects.All);
        }
      };
      if (this.RpBarKeeper != null)
      {
        this.RpBarKeeper.CreatePanel(Properties.Resource.ToolboxCaption, Properties.Resource.ToolboxCaption, this.toolbox);
      }
    }

    /// <summary>
    /// Gives the host's preference manager the composition diagram's preference page.
    /// </summary>
    internal void PreparePreferenceManager()
    {
      IPreference preference = this.RpPreference;
      if (preference != null)
      {
        // A factory is registered, not a control, so the page's control is only made when the
        // factory is called.
        preference.RegisterPreferenceControl(
          "Composition Diagram",
          "Routing of the connections in composition diagrams",
          () => new CompositionDiagramPreferences("Composition Diagram", preference));
      }
    }

    #endregion

    #region Active view

    /// <summary>
    /// The diagram view that is active, of either kind.
    /// </summary>
    internal DiagramBaseView DiagramView
    {
      get { return this.activeView; }
    }

    /// <summary>
    /// The composition diagram view that is active, if the active view is one.
    /// </summary>
    internal CompositionDiagramView CompositionDiagramView
    {
      // Null when no view is active or when the active view is a component diagram.
      get { return this.activeView as CompositionDiagramView; }
    }

    /// <summary>
    /// The component diagram view that is active, if the active view is one.
    /// </summary>
    internal ComponentDiagramView ComponentDiagramView
    {
      // Null when no view is active or when the active view is a composition diagram.
      get { return this.activeView as ComponentDiagramView; }
    }

    /// <summary>
    /// The open diagram views.
    /// </summary>
    internal IEnumerable<DiagramBaseView> Views
    {
      get { return this.views.Values; }
    }

    /// <summary>
    /// Makes the open view that has the focus the active one (a view calls this when it gets the focus).
    /// </summary>
    internal void SetView()
    {
      // ContainsFocus also holds when a child control of the view has the focus. If no open view
      // has the focus, the previous active view stays.
      DiagramBaseView focused = this.views.Values.FirstOrDefault(view => view.ContainsFocus);
      if (focused != null)
      {
        this.activeView = focused;
      }
    }

    /// <summary>
    /// Forgets the active view if it has been closed (a view calls this when it loses the focus).
    /// </summary>
    internal void ClearView()
    {
      // A view that is still open and registered stays active after losing the focus, so commands
      // keep acting on the last used diagram.
      if (this.activeView != null && (this.activeView.IsDisposed || !this.views.ContainsValue(this.activeView)))
      {
        this.activeView = null;
      }
    }

    #endregion

    #region Opening diagrams

    /// <summary>
    /// Opens the default composition diagram of a composition, making one first if the composition has none.
    /// </summary>
    /// <param name="composition">The composition (an <see cref="ICompositionSwComponentType"/>).</param>
    /// <returns>The view that shows the diagram.</returns>
    internal CompositionDiagramView OpenCompositionDiagram(IIdentifiable composition)
    {
      ICompositionSwComponentType compositionType = composition as ICompositionSwComponentType;
      // Anything that is not a composition gives null, and no window is opened.
      if (compositionType == null)
      {
        return null;
      }

      // The default diagram comes first, then the first diagram of the list, then a new one. The
      // result is null when the composition has none and its list refuses a new one.
      IGraphicalCompositionDiagram diagram = compositionType.DefaultDiagram.Value ?? compositionType.CompositionDiagrams.FirstOrDefault();
      if (diagram == null && compositionType.CompositionDiagrams.CheckAddNew())
      {
        diagram = compositionType.CompositionDiagrams.AddNew();
      }

      return diagram != null ? this.CreateDiagramOrBringToFront(diagram) as CompositionDiagramView : null;
    }

    /// <summary>
    /// Opens the component diagram of a component type, making one first if the type has none.
    /// </summary>
    /// <param name="component">A prototype of the component type.</param>
    /// <returns>The view that shows the diagram.</returns>
    internal ComponentDiagramView OpenComponentDiagram(ISwComponentPrototype component)
    {
      Entities.AUTOSAR403.SWComponentTemplate.Components.SwComponentType type =
        component.TypeTref.Value as Entities.AUTOSAR403.SWComponentTemplate.Components.SwComponentType;
      // The same applies when the prototype's type is not a SwComponentType.
      if (type == null)
      {
        return null;
      }

      IGraphicalComponentDiagram diagram = type.ComponentDiagram.Value ?? type.AddNewComponentDiagram();
      return this.CreateDiagramOrBringToFront(diagram) as ComponentDiagramView;
    }

    /// <summary>
    /// Shows a diagram: brings its window to the front if it is open, else opens a window with a new view of it.
    /// The view becomes the active one.
    /// </summary>
    /// <param name="diagram">The composition or component diagram.</param>
    /// <returns>The view that shows the diagram.</returns>
    internal DiagramBaseView CreateDiagramOrBringToFront(IGraphicalDiagram diagram)
    {
      DiagramBaseView view;
      // A disposed view still in the map is replaced by a new one, so its diagram is reopened
      // rather than shown dead.
      if (!this.views.TryGetValue(diagram, out view) || view.IsDisposed)
      {
        view = this.CreateView(diagram);
        if (view == null)
        {
          return null;
        }

        // The view is registered before its window exists, so the FormClosed handler attached in
        // ShowInWindow always finds the entry to remove.
        this.views[diagram] = view;
        this.ShowInWindow(view, diagram);
        // CreateDiagram runs after the view has its window and panel, the parents the views
        // expect. Views that are not a DiagramView skip this step.
        DiagramView diagramView = view as DiagramView;
        if (diagramView != null)
        {
          diagramView.CreateDiagram();
        }
      }

      Form window = view.FindForm();
      if (window != null)
      {
        window.Show();
        window.Activate();
      }

      // The active view is set directly because SetView only finds a view that already holds the
      // focus, and Focus may not give it at once.
      this.activeView = view;
      view.Focus();
      if (this.diagramOverview != null)
      {
        // The overview always follows the diagram shown last.
        this.diagramOverview.Observed = view;
      }

      return view;
    }

    private DiagramBaseView CreateView(IGraphicalDiagram diagram)
    {
      IGraphicalCompositionDiagram compositionDiagram = diagram as IGraphicalCompositionDiagram;
      if (compositionDiagram != null)
      {
        return CompositionDiagramView.CreateNew(this, compositionDiagram);
      }

      IGraphicalComponentDiagram componentDiagram = diagram as IGraphicalComponentDiagram;
      // Any other diagram kind gives null, and the caller then returns null without making a
      // window.
      return componentDiagram != null ? ComponentDiagramView.CreateNew(this, componentDiagram, null) : null;
    }

    /// <summary>
    /// Puts a view into a window of its own (window, panel, view, as the views expect their parents).
    /// </summary>
    private void ShowInWindow(DiagramBaseView view, IGraphicalDiagram diagram)
    {
      // The window is named by the diagram's id and titled with its name; 800 by 600 is only its
      // first size. It is not shown here; CreateDiagramOrBringToFront shows it.
      Form window = new Form { Name = diagram.SdId.ToString(), Text = diagram.Name.Value, Size = new Size(800, 600) };
      Panel panel = new Panel { Dock = DockStyle.Fill };
      view.Dock = DockStyle.Fill;
      panel.Controls.Add(view);
      window.Controls.Add(panel);
      // On close the layout is written to the diagram entity before the view is forgotten, so
      // closing a window keeps its layout even without a project save.
      window.FormClosed += (sender, e) =>
      {
        view.Doc.WriteDiagramXml();
        this.views.Remove(diagram);
        if (this.activeView == view)
        {
          this.activeView = null;
        }
      };
    }

    /// <summary>
    /// The open view of a component diagram, if there is one.
    /// </summary>
    internal ComponentDiagramView GetExistingComponentDiagramView(IGraphicalComponentDiagram diagram)
    {
      DiagramBaseView view;
      // A disposed or non-component view gives null, the same as no view.
      return this.views.TryGetValue(diagram, out view) && !view.IsDisposed ? view as ComponentDiagramView : null;
    }

    /// <summary>
    /// A view of a component diagram that is not shown in a window, to read the diagram's content.
    /// </summary>
    internal ComponentDiagramView GetTempComponentDiagramViewWithoutWindow(IGraphicalComponentDiagram diagram)
    {
      // Each call makes a new view that is not registered among the open views. Disposing it is
      // left to the caller.
      return ComponentDiagramView.CreateNew(this, diagram, null);
    }

    /// <summary>
    /// The ids of the entities a composition diagram shows, read from its open view or, if it is not open, from a
    /// view made for the purpose without a window.
    /// </summary>
    internal List<Guid> GetAllDiagramElementIDs(IGraphicalCompositionDiagram diagram)
    {
      DiagramBaseView view;
      // An open view is used so that its current, unsaved content is read. A temporary view is
      // made only for a diagram that is closed.
      bool temporary = !this.views.TryGetValue(diagram, out view) || view.IsDisposed;
      if (temporary)
      {
        view = CompositionDiagramView.CreateNew(this, diagram);
      }

      try
      {
        List<Guid> ids = new List<Guid>();
        foreach (IDiagramElementWithEntity element in view.Doc.GetDiagramElements<IDiagramElementWithEntity>(view.Doc, true))
        {
          Guid id;
          // Elements whose entity id is not a GUID are skipped, and duplicate ids are kept.
          if (Guid.TryParse(element.EntityId, out id))
          {
            ids.Add(id);
          }
        }

        return ids;
      }
      finally
      {
        // Only the temporary view is disposed, so an open diagram's view stays usable.
        if (temporary)
        {
          view.Dispose();
        }
      }
    }

    #endregion

    #region IDiagramManager

    IGraphicalCompositionDiagram IDiagramManager.OpenCompositionDiagram(ICompositionSwComponentType composition)
    {
      CompositionDiagramView view = this.OpenCompositionDiagram(composition);
      return view != null ? view.CompositionDiagram : null;
    }

    KeyValuePair<IIdentifiable, object> IDiagramManager.AddGraphicalElement(IGraphicalDiagram diagram, IIdentifiable element)
    {
      DiagramBaseView view;
      // Only an open composition view takes new elements. Otherwise the default pair is returned,
      // with a null key and a null value.
      CompositionDiagramView compositionView = this.views.TryGetValue(diagram, out view) ? view as CompositionDiagramView : null;
      return compositionView != null
        ? compositionView.AddDiagramElementFromExistingEntity(element, compositionView.CompositionSwComponentType)
        : default(KeyValuePair<IIdentifiable, object>);
    }

    #endregion

    #region Project

    /// <summary>
    /// Called by the component when a project has been opened: the views of the previous project are closed and
    /// diagrams of an older format are migrated.
    /// </summary>
    internal void ProjectOpenedInternal()
    {
      // Closing a window raises FormClosed, which removes the view from the map. The loop
      // therefore walks a copy, because changing a Dictionary while enumerating it throws.
      foreach (DiagramBaseView view in this.views.Values.ToList())
      {
        Form window = view.FindForm();
        if (window != null)
        {
          window.Close();
        }
      }

      // This also drops views that had no window to close.
      this.views.Clear();
      this.activeView = null;

      // Migration runs only when both the element store and the project manager are connected.
      if (this.RpPool != null && this.RpProjectManager != null)
      {
        CompositionDiagramMigrationHelper.OpenSystemDesk30(this.RpPool, this.RpProjectManager);
      }
    }

    /// <summary>
    /// Called by the component before the project is saved: every open diagram writes its layout to its entity.
    /// </summary>
    internal void ProjectSaving()
    {
      // Disposed views are skipped, because their layout was already written when their windows
      // closed.
      foreach (DiagramBaseView view in this.views.Values.Where(view => !view.IsDisposed))
      {
        view.Doc.WriteDiagramXml();
      }
    }

    #endregion

    #region Export, import, routing

    /// <summary>
    /// Writes the layout of a diagram to an XML file the user picks.
    /// </summary>
    internal void ExportDiagram(IGraphicalDiagram diagram, bool showDialog)
    {
      DiagramBaseView view;
      if (this.views.TryGetValue(diagram, out view) && !view.IsDisposed)
      {
        // The open view writes its layout first, so the file gets what is on screen, not the last
        // saved state.
        view.Doc.WriteDiagramXml();
      }

      // With showDialog false this only brings the entity up to date. Without any layout nothing
      // is written to a file.
      if (diagram.DiagramXmlDocument.Value == null || !showDialog)
      {
        return;
      }

      using (SaveFileDialog dialog = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", FileName = diagram.Name.Value })
      {
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // The file name starts as the diagram's name. An existing file chosen by the user is
          // overwritten.
          diagram.DiagramXmlDocument.Value.Save(dialog.FileName);
        }
      }
    }

    /// <summary>
    /// Reads the layout of a diagram from an XML file the user picks, and shows it.
    /// </summary>
    internal void ImportDiagram(IGraphicalDiagram diagram, bool showDialog)
    {
      // With showDialog false nothing at all happens.
      if (!showDialog)
      {
        return;
      }

      using (OpenFileDialog dialog = new OpenFileDialog { Filter = "XML (*.xml)|*.xml" })
      {
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // With no resolver, external entities and DTDs named in the file are not fetched.
          XmlDocument document = new XmlDocument { XmlResolver = null };
          // A file that is not well-formed XML makes Load throw before Set, so the diagram keeps
          // its layout.
          document.Load(dialog.FileName);
          diagram.DiagramXmlDocument.Set(document);
          DiagramBaseView view;
          if (this.views.TryGetValue(diagram, out view) && !view.IsDisposed)
          {
            // Only an open view rereads the layout here.
            view.Doc.ReadDiagramXml();
          }
        }
      }
    }

    /// <summary>
    /// Routes the connections of a composition diagram orthogonally around the components (A* on a grid).
    /// </summary>
    internal void MakeEdgeRouting(CompositionDiagramView view)
    {
      if (view == null)
      {
        return;
      }

      // The routing grid reaches from the origin to the farther of the diagram's content and the
      // view. Example: content right 950.2 and bottom 400 in an 800×600 view gives a 951×600 grid.
      RectangleF bounds = view.Doc.ComputeBounds();
      Size size = new Size((int)Math.Ceiling(Math.Max(bounds.Right, view.Width)), (int)Math.Ceiling(Math.Max(bounds.Bottom, view.Height)));
      new CompositionDiagramConnectionLayoutHelper(size).ComputeLayouting(view.Doc);
    }

    #endregion
  }
}
