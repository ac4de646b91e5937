// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System.Windows.Controls;

namespace torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl
{
    /// <summary>Shows a <see cref="FilteredTreeViewModel"/> (its data context); nothing is drawn here.</summary>
    public class FilteredTreeControl : Control
    {
    }
}
