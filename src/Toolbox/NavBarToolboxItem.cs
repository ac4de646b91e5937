using torneTec.SystemDesk.Components.DiagramManager.Enums;
using DevExpress.Xpf.NavBar;

namespace torneTec.SystemDesk.Components.DiagramManager.Toolbox {
    /// <summary>
    /// We should put a type of toolbox item to NarBarToolboxItem because default type of diagram doesn't contain anything user can see in content of an diagram object
    /// </summary>
    class NavBarToolboxItem : NavBarItem {
        /// <summary>
        /// Unassigned items carry the enum's zero value until a caller sets this.
        /// </summary>
        public ToolboxItemType ItemType { get; set; }
    }
}
