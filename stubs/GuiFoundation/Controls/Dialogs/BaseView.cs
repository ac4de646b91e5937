// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs
{
    /// <summary>
    /// The window of a dialog; its data context is the dialog's view model. Shows the dialog's content above OK,
    /// Cancel and Help buttons bound to the view model's commands; a <see cref="FilteredTreeViewModel"/> in the content
    /// is shown by a <see cref="FilteredTreeControl.FilteredTreeControl"/>.
    /// </summary>
    public class BaseView : Window
    {
        public BaseView()
        {
            var buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            buttons.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            foreach (var (caption, command) in new[] { ("OK", "OkCommand"), ("Cancel", "CancelCommand"), ("Help", "HelpCommand") })
            {
                var button = new FrameworkElementFactory(typeof(Button));
                button.SetValue(Button.ContentProperty, caption);
                button.SetBinding(Button.CommandProperty, new Binding(command));
                buttons.AppendChild(button);
            }

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(buttons);
            panel.AppendChild(content);
            Template = new ControlTemplate(typeof(BaseView)) { VisualTree = panel };

            var tree = new DataTemplate(typeof(FilteredTreeViewModel)) { VisualTree = new FrameworkElementFactory(typeof(FilteredTreeControl.FilteredTreeControl)) };
            Resources.Add(tree.DataTemplateKey, tree);
        }
    }
}
