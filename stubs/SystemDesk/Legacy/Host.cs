// Stand-in for the SystemDesk host framework (the older host's services: BarKeeper, dialog manager, project manager,
// preference manager, validation, element pool, AR view), not the real one. Plain in-memory services that keep what
// they are given.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
using torneTec.SystemDesk.Components.DialogManager;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.Components.ProjectManager;
using torneTec.SystemDesk.Components.ValidationManager;
using torneTec.SystemDesk.Components.ARView;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.BarKeeper
{
    /// <summary>A GUI command of the host; one object per name.</summary>
    public class GuiCommand : IGuiCommand
    {
        private EventHandler primary;

        public GuiCommand(string name) { Name = name; Caption = name; }

        public string Name { get; }
        public string Caption { get; set; }
        public bool Enabled { get; set; }
        public bool EventHasHandler => primary != null;

        public event EventHandler PrimaryEventHandler { add => primary += value; remove => primary -= value; }

        public void CallPrimaryEventHandler(EventArgs e) => primary?.Invoke(this, e);
    }

    public class MenuItem : IStandardMenuItem, IDropDownMenuItem
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public int Position { get; set; }
        public bool BeginGroup { get; set; }
        public bool Checked { get; set; }
        public IGuiCommand GuiCommand { get; set; }
    }

    /// <summary>The host's menus: the items by name.</summary>
    public class Menu : IMenuItems, IMenu
    {
        public IDictionary<string, MenuItem> Items { get; } = new Dictionary<string, MenuItem>();

        public IMenuItems MenuItems => this;

        private MenuItem CreateOrGet(string name, string caption, int position, IGuiCommand command)
        {
            if (!Items.TryGetValue(name, out MenuItem item))
            {
                Items[name] = item = new MenuItem { Name = name, Caption = caption ?? command?.Caption, Position = position };
            }
            if (command != null) item.GuiCommand = command;
            return item;
        }

        public IMenuItem CreateOrGetMainMenuItem(string name, string caption, int position) => CreateOrGet(name, caption, position, null);
        public IDropDownMenuItem CreateOrGetDropDownMenuItem(string name, string caption, int position) => CreateOrGet(name, caption, position, null);
        public IStandardMenuItem CreateOrGetStandardMenuItem(string name, int position, IGuiCommand guiCommand) => CreateOrGet(name, null, position, guiCommand);
        public IStandardMenuItem GetStandardMenuItem(string name) => Items.TryGetValue(name, out MenuItem item) ? item : null;
    }

    public class StandardButton : IStandardButton
    {
        public IGuiCommand GuiCommand { get; set; }
    }

    /// <summary>A toolbar of the host: its buttons by name.</summary>
    public class Toolbar : IToolbar, IButtons
    {
        public IDictionary<string, StandardButton> Items { get; } = new Dictionary<string, StandardButton>();
        public IButtons Buttons => this;

        public IStandardButton GetStandardButton(string name)
        {
            if (!Items.TryGetValue(name, out StandardButton button)) Items[name] = button = new StandardButton();
            return button;
        }
    }

    /// <summary>A docking window of the older host's main frame: the control it shows.</summary>
    public class DockingWindow : ExportedTypes.IWindow
    {
        public DockingWindow(string name, string caption, System.Windows.Forms.Control content) { Name = name; Caption = caption; Content = content; }

        public string Name { get; }
        public string Caption { get; }
        public System.Drawing.Icon WindowIcon { get; set; }
        public System.Windows.Forms.Control Content { get; }
    }

    /// <summary>The older host's menus, toolbars, GUI commands and windows.</summary>
    public class MenuBarKeeper : ExportedTypes.IBarKeeper, IGuiCommands, IToolbars
    {
        private readonly Dictionary<string, GuiCommand> commands = new Dictionary<string, GuiCommand>();
        private readonly Menu menu = new Menu();
        private readonly Dictionary<string, Toolbar> toolbars = new Dictionary<string, Toolbar>
        {
            ["FileToolbar"] = new Toolbar(), ["EditToolbar"] = new Toolbar(), ["ViewToolbar"] = new Toolbar(), ["DiagramToolbar"] = new Toolbar(),
        };

        public IGuiCommands GuiCommands => this;
        public IMenu Menu => menu;
        public Menu MenuItemsByName => menu;
        public IToolbars Toolbars => this;
        public IDictionary<string, ExportedTypes.IWindow> Windows { get; } = new Dictionary<string, ExportedTypes.IWindow>();

        /// <summary>The host's command of that name (the host has one of every name it is asked for).</summary>
        public IGuiCommand GetGuiCommand(string name)
        {
            if (!commands.TryGetValue(name, out GuiCommand command)) commands[name] = command = new GuiCommand(name);
            return command;
        }

        public IToolbar GetToolbar(string name) => toolbars.TryGetValue(name, out Toolbar toolbar) ? toolbar : null;

        public ExportedTypes.IWindow CreatePanel(string name, string caption, System.Windows.Forms.Control content) =>
            Windows[name] = new DockingWindow(name, caption, content);
    }
}

namespace torneTec.SystemDesk.Components.DialogManager
{
    /// <summary>The host's dialog manager: notes which elements' dialogs were shown.</summary>
    public class DialogManager : IDialogManagerWPF
    {
        private class ViewModel : IBaseViewModel
        {
            public IBaseElement Element { get; set; }
            public IDialogManager DialogManager { get; set; }
        }

        public IList<object> Shown { get; } = new List<object>();

        public void ShowDialog(object element) => Shown.Add(element);

        public IBaseViewModel GetViewModelForBaseElement(IBaseElement element) => new ViewModel { Element = element, DialogManager = this };
    }
}

namespace torneTec.SystemDesk.Components.ProjectManager
{
    /// <summary>The host's project manager: one open project, the data of the last drag and of the clipboard.</summary>
    public class ProjectManager : IProjectManager, IProjects
    {
        private readonly Dictionary<Guid, IBaseElement> clipboard = new Dictionary<Guid, IBaseElement>();
        private readonly Dictionary<string, IBaseElement> dragData = new Dictionary<string, IBaseElement>();

        public ProjectManager(Project project) { ActiveProject = project; }

        public IProjects Projects => this;
        public Project Active => ActiveProject;
        public Project ActiveProject { get; set; }
        public object GloballySelectedObject { get; set; }

        public IDictionary<string, IBaseElement> GetDragData() => dragData;

        public IDictionary<Guid, IBaseElement> GetClipboardData() => clipboard;

        public void SetClipboardData(IEnumerable<IBaseElement> elements)
        {
            clipboard.Clear();
            foreach (IBaseElement element in elements) clipboard[element.SdId] = element;
        }
    }
}

namespace torneTec.SystemDesk.Components.PreferenceManager
{
    /// <summary>The host's preference manager: the pages its preferences dialog shows.</summary>
    public class Preference : IPreference
    {
        public bool PreferencesModified { get; set; }

        /// <summary>The registered pages; the dialog makes a page's control when it shows the page.</summary>
        public IList<(string Caption, string Description, Func<System.ComponentModel.IComponent> CreateControl)> Controls { get; } = new List<(string, string, Func<System.ComponentModel.IComponent>)>();

        public void RegisterPreferenceControl(string caption, string description, Func<System.ComponentModel.IComponent> createControl) => Controls.Add((caption, description, createControl));
    }
}

namespace torneTec.SystemDesk.Components.ValidationManager
{
    /// <summary>The host's validation: notes what it was asked to validate.</summary>
    public class ValidationManager : IValidationManager
    {
        public IList<IBaseElement> Validated { get; } = new List<IBaseElement>();

        public void ValidateUserDriven(IEnumerable<IBaseElement> elements) { foreach (IBaseElement e in elements) Validated.Add(e); }
    }
}

namespace torneTec.SystemDesk.Components.Pool
{
    /// <summary>The host's element store: the elements of the active project, searched by type.</summary>
    public class Pool : IPoolGetObject
    {
        private readonly IProjectManager projectManager;

        public Pool(IProjectManager projectManager) { this.projectManager = projectManager; }

        public IEnumerable<T> GetObjects<T>(bool includeDerived) =>
            All(projectManager.ActiveProject.RootAUTOSAR.Value).Where(e => includeDerived ? e is T : e.GetType() == typeof(T)).Cast<T>();

        private static IEnumerable<IIdentifiable> All(IIdentifiable element) => new[] { element }.Concat(element.OwnedMembers.SelectMany(All));
    }
}

namespace torneTec.SystemDesk.Components.ARView
{
    /// <summary>The host's model tree: notes which element it was asked to show.</summary>
    public class ArView : IArView
    {
        public object Located { get; private set; }

        public void Locate(object element, bool select = false) => Located = element;
    }
}
