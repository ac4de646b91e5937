// Stand-in for the SystemDesk host framework (the BarKeeper: ribbon, MDI windows and panels), not the real one.
// The ribbon's items are DevExpress bar items created on demand under their keys; a command added under a key
// runs when its item is clicked and may run.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Bars;

namespace torneTec.SystemDesk.Components.BarKeeper
{
    /// <summary>A command of the ribbon.</summary>
    public abstract class AbstractCommand
    {
        public abstract bool CanExecute();

        public abstract void Execute();
    }

    /// <summary>The keys of the ribbon items the diagrams use.</summary>
    public static class BarItemKeys
    {
        public const string CopyBarButtonItem = "CopyBarButtonItem";
        public const string DeleteBarButtonItem = "DeleteBarButtonItem";
        public const string DiagramAlignBottomBarButtonItem = "DiagramAlignBottomBarButtonItem";
        public const string DiagramAlignLeftBarButtonItem = "DiagramAlignLeftBarButtonItem";
        public const string DiagramAlignRightBarButtonItem = "DiagramAlignRightBarButtonItem";
        public const string DiagramAlignTopBarButtonItem = "DiagramAlignTopBarButtonItem";
        public const string DiagramApplyFormatBarButtonItem = "DiagramApplyFormatBarButtonItem";
        public const string DiagramAutoHeightBarButtonItem = "DiagramAutoHeightBarButtonItem";
        public const string DiagramAutoLayoutBarButtonItem = "DiagramAutoLayoutBarButtonItem";
        public const string DiagramAutoLayoutConnectionsBarButtonItem = "DiagramAutoLayoutConnectionsBarButtonItem";
        public const string DiagramAutoSizeBarButtonItem = "DiagramAutoSizeBarButtonItem";
        public const string DiagramAutoWidthBarButtonItem = "DiagramAutoWidthBarButtonItem";
        public const string DiagramBringForwardBarButtonItem = "DiagramBringForwardBarButtonItem";
        public const string DiagramBringToFrontBarButtonItem = "DiagramBringToFrontBarButtonItem";
        public const string DiagramClearSelectionBarButtonItem = "DiagramClearSelectionBarButtonItem";
        public const string DiagramConnectPortsWizardBarButtonItem = "DiagramConnectPortsWizardBarButtonItem";
        public const string DiagramConnectionModeBarCheckItem = "DiagramConnectionModeBarCheckItem";
        public const string DiagramCopyFormatBarButtonItem = "DiagramCopyFormatBarButtonItem";
        public const string DiagramHideSelectedElementsBarButtonItem = "DiagramHideSelectedElementsBarButtonItem";
        public const string DiagramInplacePrintPreviewBarCheckItem = "DiagramInplacePrintPreviewBarCheckItem";
        public const string DiagramInvertSelectionBarButtonItem = "DiagramInvertSelectionBarButtonItem";
        public const string DiagramMakeSameHeightBarButtonItem = "DiagramMakeSameHeightBarButtonItem";
        public const string DiagramMakeSameSizeBarButtonItem = "DiagramMakeSameSizeBarButtonItem";
        public const string DiagramMakeSameWidthBarButtonItem = "DiagramMakeSameWidthBarButtonItem";
        public const string DiagramNavigateToParentBarButtonItem = "DiagramNavigateToParentBarButtonItem";
        public const string DiagramOpenShowHideDialogBarButtonItem = "DiagramOpenShowHideDialogBarButtonItem";
        public const string DiagramPageOrientationLandscapeBarCheckItem = "DiagramPageOrientationLandscapeBarCheckItem";
        public const string DiagramPageOrientationPortraitBarCheckItem = "DiagramPageOrientationPortraitBarCheckItem";
        public const string DiagramPageSizeBarSubItem = "DiagramPageSizeBarSubItem";
        public const string DiagramPrintBarButtonItem = "DiagramPrintBarButtonItem";
        public const string DiagramPrintPreviewBarButtonItem = "DiagramPrintPreviewBarButtonItem";
        public const string DiagramRearrangePortPositionsBarButtonItem = "DiagramRearrangePortPositionsBarButtonItem";
        public const string DiagramRearrangePortPositionsBarSplitButtonItem = "DiagramRearrangePortPositionsBarSplitButtonItem";
        public const string DiagramReorganizePortsByConnectionBarButtonItem = "DiagramReorganizePortsByConnectionBarButtonItem";
        public const string DiagramReorganizePortsByNameBarButtonItem = "DiagramReorganizePortsByNameBarButtonItem";
        public const string DiagramReorganizePortsByTypeBarButtonItem = "DiagramReorganizePortsByTypeBarButtonItem";
        public const string DiagramSelectAllBarButtonItem = "DiagramSelectAllBarButtonItem";
        public const string DiagramSelectByTypeBarButtonItem = "DiagramSelectByTypeBarButtonItem";
        public const string DiagramSendBackBarButtonItem = "DiagramSendBackBarButtonItem";
        public const string DiagramSendToBottomBarButtonItem = "DiagramSendToBottomBarButtonItem";
        public const string DiagramShowGridBarCheckItem = "DiagramShowGridBarCheckItem";
        public const string DiagramShowHideAllAuxiliaryElementsBarButtonItem = "DiagramShowHideAllAuxiliaryElementsBarButtonItem";
        public const string DiagramShowHideAllComponentsBarButtonItem = "DiagramShowHideAllComponentsBarButtonItem";
        public const string DiagramShowHideAllConnectionsBarButtonItem = "DiagramShowHideAllConnectionsBarButtonItem";
        public const string DiagramShowHideAllDelegationPortsBarButtonItem = "DiagramShowHideAllDelegationPortsBarButtonItem";
        public const string DiagramShowHideAllElementsBarButtonItem = "DiagramShowHideAllElementsBarButtonItem";
        public const string DiagramShowHideBarSubItem = "DiagramShowHideBarSubItem";
        public const string DiagramSnapGridBarCheckItem = "DiagramSnapGridBarCheckItem";
        public const string DiagramSpaceAcrossBarButtonItem = "DiagramSpaceAcrossBarButtonItem";
        public const string DiagramSpaceDownBarButtonItem = "DiagramSpaceDownBarButtonItem";
        public const string DiagramZoom100BarButtonItem = "DiagramZoom100BarButtonItem";
        public const string DiagramZoomFitWindowBarButtonItem = "DiagramZoomFitWindowBarButtonItem";
        public const string DiagramZoomSelectionBarButtonItem = "DiagramZoomSelectionBarButtonItem";
        public const string DiagramZoomTrackBarEditItem = "DiagramZoomTrackBarEditItem";
        public const string ExportDiagramAsPngBarButtonItem = "ExportDiagramAsPngBarButtonItem";
        public const string ExportDiagramAsXmlBarButtonItem = "ExportDiagramAsXmlBarButtonItem";
        public const string ExportDiagramBarButtonItem = "ExportDiagramBarButtonItem";
        public const string ImportDiagramBarButtonItem = "ImportDiagramBarButtonItem";
        public const string PasteAsLinkBarButtonItem = "PasteAsLinkBarButtonItem";
        public const string PasteBarButtonItem = "PasteBarButtonItem";
        public const string RedoBarSplitButtonItem = "RedoBarSplitButtonItem";
        public const string ShowDiagramSearchBarCheckItem = "ShowDiagramSearchBarCheckItem";
        public const string UndoBarSplitButtonItem = "UndoBarSplitButtonItem";
        public const string ValidateDiagramBarButtonItem = "ValidateDiagramBarButtonItem";
        public const string ValidateSelectedDiagramElementBarButtonItem = "ValidateSelectedDiagramElementBarButtonItem";
    }

    public enum RibbonCategoryContext { None, Diagram }

    /// <summary>A window of the host: an MDI document window or a docked panel.</summary>
    public interface IWindow
    {
        string Name { get; }

        string Caption { get; set; }

        object Content { get; set; }

        object WindowIcon { get; set; }

        bool IsActive { get; }

        bool Visible { get; set; }

        event EventHandler GotFocus;

        event EventHandler LostFocus;

        event EventHandler HelpRequested;

        void BringToFront();

        void Close();
    }

    public interface IMdiWindow : IWindow
    {
        event EventHandler MdiWindowClosing;
    }

    public interface IApplicationWindow
    {
        System.Windows.Window ApplicationMainWindow { get; }
    }

    public interface IBarKeeper
    {
        IApplicationWindow ApplicationWindow { get; }

        IEnumerable<IWindow> MdiWindows { get; }

        void AddCommand(AbstractCommand command, string key);

        void RemoveCommand(AbstractCommand command, string key);

        BarItem GetBarItem(string key);

        IWindow CreateMdiWindow(string name, string caption, RibbonCategoryContext context);

        IWindow CreatePanel(string name, string caption, object icon);
    }

    public class BarKeeperWindow : IMdiWindow
    {
        private readonly BarKeeper owner;

        internal BarKeeperWindow(BarKeeper owner, string name, string caption)
        {
            this.owner = owner;
            Name = name;
            Caption = caption;
            Visible = true;
        }

        public string Name { get; }

        public string Caption { get; set; }

        public object Content { get; set; }

        public object WindowIcon { get; set; }

        public bool IsActive => owner.ActiveWindow == this;

        public bool Visible { get; set; }

        public event EventHandler GotFocus;

        public event EventHandler LostFocus;

        public event EventHandler HelpRequested;

        public event EventHandler MdiWindowClosing;

        /// <summary>Makes this the active window (the user clicked into it).</summary>
        public void BringToFront() => owner.Activate(this);

        public void Close()
        {
            MdiWindowClosing?.Invoke(this, EventArgs.Empty);
            owner.Remove(this);
        }

        internal void RaiseFocus(bool got) => (got ? GotFocus : LostFocus)?.Invoke(this, EventArgs.Empty);
    }

    public class BarKeeper : IBarKeeper, IApplicationWindow
    {
        private readonly Dictionary<string, BarItem> items = new Dictionary<string, BarItem>();
        private readonly Dictionary<(AbstractCommand, string), ItemClickEventHandler> handlers = new Dictionary<(AbstractCommand, string), ItemClickEventHandler>();
        private readonly List<BarKeeperWindow> mdiWindows = new List<BarKeeperWindow>();

        public IApplicationWindow ApplicationWindow => this;

        public System.Windows.Window ApplicationMainWindow { get; set; }

        public IEnumerable<IWindow> MdiWindows => mdiWindows;

        public BarKeeperWindow ActiveWindow { get; private set; }

        public void AddCommand(AbstractCommand command, string key)
        {
            ItemClickEventHandler handler = (sender, e) =>
            {
                if (command.CanExecute())
                {
                    command.Execute();
                }
            };
            handlers[(command, key)] = handler;
            GetBarItem(key).ItemClick += handler;
        }

        public void RemoveCommand(AbstractCommand command, string key)
        {
            if (handlers.TryGetValue((command, key), out var handler))
            {
                GetBarItem(key).ItemClick -= handler;
                handlers.Remove((command, key));
            }
        }

        public BarItem GetBarItem(string key)
        {
            if (!items.TryGetValue(key, out var item))
            {
                item = key.EndsWith("BarCheckItem") ? new BarCheckItem()
                    : key.EndsWith("BarEditItem") ? new BarEditItem()
                    : key.EndsWith("BarSubItem") ? new BarSubItem()
                    : key.EndsWith("BarSplitButtonItem") ? new BarSplitButtonItem()
                    : (BarItem)new BarButtonItem();
                items[key] = item;
            }

            return item;
        }

        public IWindow CreateMdiWindow(string name, string caption, RibbonCategoryContext context)
        {
            var window = new BarKeeperWindow(this, name, caption);
            mdiWindows.Add(window);
            return window;
        }

        public IWindow CreatePanel(string name, string caption, object icon) => new BarKeeperWindow(this, name, caption) { WindowIcon = icon };

        internal void Activate(BarKeeperWindow window)
        {
            if (ActiveWindow == window) return;
            var previous = ActiveWindow;
            ActiveWindow = window;
            previous?.RaiseFocus(false);
            window.RaiseFocus(true);
        }

        internal void Remove(BarKeeperWindow window)
        {
            mdiWindows.Remove(window);
            if (ActiveWindow == window) ActiveWindow = null;
        }
    }

    public static class BarKeeperComponentAccess
    {
        public static IBarKeeper BarKeeper { get; set; } = new BarKeeper();
    }
}
