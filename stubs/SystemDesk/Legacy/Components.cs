// Stand-in for the SystemDesk host framework (the older component API: component foundation, help, BarKeeper menus
// and GUI commands, dialog manager, project manager, validation, AR view), not the real one. The host's menus and
// commands are plain objects that keep what is set and raise their events when invoked.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.ComponentFoundation
{
    /// <summary>The older host's side of a component: it starts it, connects its ports and tells it about projects.</summary>
    public abstract partial class ComponentBase
    {
        private readonly List<object> parts = new List<object>();

        /// <summary>The parts this component made; the host publishes them under their interfaces.</summary>
        public IEnumerable<object> Parts => parts;

        /// <summary>The older host's start sequence: parts, ports, connections, then the start itself.</summary>
        public void Start()
        {
            CreateParts();
            CreateMultiPorts();
            ConnectProvidedInternal();
            ConnectRequiredInternal();
            PrepareToStart();
        }

        public virtual void ProjectSaving(string path) { }

        public virtual void ProjectOpened(string path) { }

        protected virtual void ConnectProvidedInternal() { }

        protected virtual void ConnectRequiredInternal() { }

        protected virtual void CreateMultiPorts() { }

        protected virtual void CreateParts() { }

        partial void OnPartCreated(object part)
        {
            if (part is Legacy.ComponentPartBase componentPart) componentPart.ComponentBase = this;
            parts.Add(part);
        }
    }

    /// <summary>A port of a component: the interface another component provides to it.</summary>
    public class MultiPort<T0>
    {
        public T0 Interface0 { get; set; }
    }

    public class MultiPort<T0, T1>
    {
        public T0 Interface0 { get; set; }

        public T1 Interface1 { get; set; }
    }
}

// The older API's names that the newer API (main's stubs) gives to other types: IDiagramManager is the newer
// torneTec.SystemDesk.Components.IDiagramManager, and the newer parts' base is DomainModel.Diagram.ComponentPartBase.
namespace torneTec.SystemDesk.ComponentFoundation.Legacy
{
    /// <summary>The interface the older diagram manager provides to the host and to other components.</summary>
    public interface IDiagramManager
    {
        /// <summary>Opens (making it if needed) the default composition diagram of a composition.</summary>
        Entities.Diagram.IGraphicalCompositionDiagram OpenCompositionDiagram(Entities.AUTOSAR403.SWComponentTemplate.Composition.ICompositionSwComponentType composition);

        /// <summary>Shows an existing element (a component prototype or a port of the composition) in an open diagram.</summary>
        KeyValuePair<IIdentifiable, object> AddGraphicalElement(Entities.Diagrams.IGraphicalDiagram diagram, IIdentifiable element);
    }

    /// <summary>Base of a part of a component: it knows the component that made it.</summary>
    public abstract class ComponentPartBase
    {
        public ComponentFoundation.ComponentBase ComponentBase { get; internal set; }
    }

    public abstract class ComponentPartBase<TComponent> : ComponentPartBase where TComponent : ComponentFoundation.ComponentBase
    {
        public TComponent Component => (TComponent)ComponentBase;
    }
}

namespace torneTec.SystemDesk.Core
{
    /// <summary>A command of the host's menus and toolbars; invoking it raises its primary event.</summary>
    public interface IGuiCommand
    {
        string Name { get; }

        string Caption { get; }

        bool Enabled { get; set; }

        bool EventHasHandler { get; }

        event EventHandler PrimaryEventHandler;

        /// <summary>Does what the command's menu item or button does: raises its primary event.</summary>
        void CallPrimaryEventHandler(EventArgs e);
    }

    /// <summary>What the host gives a diagram's context menu; the older views take it and keep it.</summary>
    public interface IContextMenuHelper { }
}

namespace torneTec.SystemDesk.Components.BarKeeper.ExportedTypes
{
    using torneTec.SystemDesk.Core;

    public interface IMenuItem
    {
        string Name { get; }
        bool BeginGroup { get; set; }
    }

    public interface IStandardMenuItem : IMenuItem
    {
        bool Checked { get; set; }
        IGuiCommand GuiCommand { get; }
    }

    public interface IDropDownMenuItem : IMenuItem { }

    public interface IMenuItems
    {
        IMenuItem CreateOrGetMainMenuItem(string name, string caption, int position);
        IDropDownMenuItem CreateOrGetDropDownMenuItem(string name, string caption, int position);
        IStandardMenuItem CreateOrGetStandardMenuItem(string name, int position, IGuiCommand guiCommand);
        IStandardMenuItem GetStandardMenuItem(string name);
    }

    public interface IMenu
    {
        IMenuItems MenuItems { get; }
    }

    public interface IStandardButton
    {
        IGuiCommand GuiCommand { get; set; }
    }

    public interface IButtons
    {
        IStandardButton GetStandardButton(string name);
    }

    public interface IToolbar
    {
        IButtons Buttons { get; }
    }

    public interface IToolbars
    {
        IToolbar GetToolbar(string name);
    }

    public interface IGuiCommands
    {
        IGuiCommand GetGuiCommand(string name);
    }

    /// <summary>A window of the host's main frame.</summary>
    public interface IWindow
    {
        string Name { get; }
        System.Drawing.Icon WindowIcon { get; set; }
    }

    /// <summary>The host's menus, toolbars, GUI commands and windows.</summary>
    public interface IBarKeeper
    {
        IGuiCommands GuiCommands { get; }
        IMenu Menu { get; }
        IToolbars Toolbars { get; }
        IDictionary<string, IWindow> Windows { get; }

        /// <summary>Makes a docking window of the main frame (e.g. a toolbox or an overview) that shows a control.</summary>
        IWindow CreatePanel(string name, string caption, System.Windows.Forms.Control content);
    }
}

namespace torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase
{
    using torneTec.SystemDesk.Components.DialogManager;

    /// <summary>The view model of an element's dialog.</summary>
    public interface IBaseViewModel
    {
        IBaseElement Element { get; }
        IDialogManager DialogManager { get; set; }
    }

    public interface IDialogManagerWPF : IDialogManager { }
}

namespace torneTec.SystemDesk.Components.DialogManager
{
    using torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase;

    /// <summary>Shows the host's property dialogs of elements.</summary>
    public interface IDialogManager
    {
        void ShowDialog(object element);
        IBaseViewModel GetViewModelForBaseElement(IBaseElement element);
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl
{
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;

    public enum SelectionMode { Single, Multiple, OnlySelectable }

    /// <summary>A tree of elements to choose from; what was chosen. (The older code casts the selection dialog to it.)</summary>
    public interface FilteredTreeViewModel
    {
        SelectionMode SelectionMode { get; set; }

        IList<ReferrableTreeElementViewModel> SelectedTreeElements { get; }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels
{
    public class ReferrableTreeElementViewModel
    {
        public object Element { get; set; }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog
{
    using torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;

    /// <summary>The host's dialog that lets the user pick elements of a type below a root. No user is here: it is closed unanswered.</summary>
    public partial class ComplexSelectionViewModel : FilteredTreeViewModel
    {
        public SelectionMode SelectionMode { get; set; }

        public IList<ReferrableTreeElementViewModel> SelectedTreeElements { get; } = new List<ReferrableTreeElementViewModel>();

        public bool? ShowDialog<T>(IBaseViewModel context, IARPackage root) => null;
    }
}

namespace torneTec.SystemDesk.Components.ProjectManager
{
    /// <summary>The open projects.</summary>
    public interface IProjects
    {
        Project Active { get; }
    }

    /// <summary>The host's project manager: the open project, the drag and clipboard data, the global selection.</summary>
    public interface IProjectManager
    {
        IProjects Projects { get; }
        Project ActiveProject { get; }
        object GloballySelectedObject { get; set; }
        IDictionary<string, IBaseElement> GetDragData();
        IDictionary<Guid, IBaseElement> GetClipboardData();
        void SetClipboardData(IEnumerable<IBaseElement> elements);
    }
}

namespace torneTec.SystemDesk.Components.Pool
{
    /// <summary>The host's store of all elements, searchable by type.</summary>
    public interface IPoolGetObject
    {
        IEnumerable<T> GetObjects<T>(bool includeDerived);
    }
}

namespace torneTec.SystemDesk.Components.ValidationManager
{
    public interface IValidationManager
    {
        void ValidateUserDriven(IEnumerable<IBaseElement> elements);
    }
}

namespace torneTec.SystemDesk.Components.ARView
{
    /// <summary>The host's model tree view.</summary>
    public interface IArView
    {
        void Locate(object element, bool select = false);
    }
}

namespace torneTec.SystemDesk.Components.PreferenceManager
{
    /// <summary>The host's preference manager: the pages of its preferences dialog.</summary>
    public interface IPreference
    {
        bool PreferencesModified { get; set; }

        /// <summary>Adds a page to the preferences dialog; the dialog makes the page's control when it is shown.</summary>
        void RegisterPreferenceControl(string caption, string description, Func<System.ComponentModel.IComponent> createControl);
    }
}

namespace torneTec.SystemDesk.Core
{
    /// <summary>What the host tells about its version.</summary>
    public static class EnvironmentManager
    {
        public static string ApplicationVersionNumber { get; set; } = "0.0";

        public static string ApplicationBuildVersion { get; set; } = "0";
    }
}

namespace torneTec.SystemDesk.DomainModel.InterfaceLayer
{
    /// <summary>The help page numbers of the host's dialogs.</summary>
    public static class HelpIDConfigDlg
    {
        public const int FindElementsWithoutDiagramDlg = 4110;
    }
}
