// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System.Windows;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs
{
    /// <summary>The window of a dialog; its data context is the dialog's view model.</summary>
    public class BaseView : Window
    {
    }
}
