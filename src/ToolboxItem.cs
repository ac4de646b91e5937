/*
 * NavBar item extended with ItemType, the ToolboxItemType that a drag from the toolbox carries as
 * its data.
 */
using System.ComponentModel;
using DevExpress.Xpf.NavBar;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    internal class ToolboxItem : NavBarItem
    {
        private ToolboxItemType itemType;

        public ToolboxItemType ItemType
        {
            get
            {
                return itemType;
            }
            set
            {
                itemType = value;
            }
        }
    }
}
