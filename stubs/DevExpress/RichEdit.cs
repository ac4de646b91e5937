// Stand-in for DevExpress WPF rich text editor (DevExpress.Xpf.RichEdit, DevExpress.Xpf.Office.UI), not the real
// product: the document keeps its RTF text; nothing is drawn or formatted.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditDocument
    {
        public string RtfText { get; set; } = string.Empty;
    }

    public class PopupMenuShowingEventArgs : RoutedEventArgs
    {
        public PopupMenuShowingEventArgs(PopupMenu menu) { Menu = menu; }
        public PopupMenu Menu { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class RichEditControl : Control
    {
        public RichEditDocument Document { get; private set; } = new RichEditDocument();

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public void CreateNewDocument() => Document = new RichEditDocument();

        /// <summary>A right click offers the context menu: raises <see cref="PopupMenuShowing"/> with the edit commands.</summary>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            var menu = new PopupMenu();
            foreach (var command in new[] { RichEditUICommand.EditCut, RichEditUICommand.EditCopy, RichEditUICommand.EditPaste, RichEditUICommand.EditUndo, RichEditUICommand.EditRedo })
            {
                menu.ItemLinks.Add(new BarButtonItemLink { Item = new BarButtonItem { Command = command, CommandParameter = this, Content = command.Text } });
            }

            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu));
        }
    }

    /// <summary>The editor's commands, for bar items.</summary>
    public static class RichEditUICommand
    {
        public static readonly RoutedUICommand EditUndo = Create(nameof(EditUndo));
        public static readonly RoutedUICommand EditRedo = Create(nameof(EditRedo));
        public static readonly RoutedUICommand EditCut = Create(nameof(EditCut));
        public static readonly RoutedUICommand EditCopy = Create(nameof(EditCopy));
        public static readonly RoutedUICommand EditPaste = Create(nameof(EditPaste));
        public static readonly RoutedUICommand FormatFontName = Create(nameof(FormatFontName));
        public static readonly RoutedUICommand FormatFontSize = Create(nameof(FormatFontSize));
        public static readonly RoutedUICommand FormatFontBold = Create(nameof(FormatFontBold));
        public static readonly RoutedUICommand FormatFontItalic = Create(nameof(FormatFontItalic));
        public static readonly RoutedUICommand FormatFontUnderline = Create(nameof(FormatFontUnderline));
        public static readonly RoutedUICommand FormatFontDoubleUnderline = Create(nameof(FormatFontDoubleUnderline));
        public static readonly RoutedUICommand FormatFontStrikeout = Create(nameof(FormatFontStrikeout));
        public static readonly RoutedUICommand FormatFontDoubleStrikeout = Create(nameof(FormatFontDoubleStrikeout));
        public static readonly RoutedUICommand FormatFontSuperscript = Create(nameof(FormatFontSuperscript));
        public static readonly RoutedUICommand FormatFontSubscript = Create(nameof(FormatFontSubscript));
        public static readonly RoutedUICommand FormatIncreaseFontSize = Create(nameof(FormatIncreaseFontSize));
        public static readonly RoutedUICommand FormatDecreaseFontSize = Create(nameof(FormatDecreaseFontSize));
        public static readonly RoutedUICommand FormatFontForeColor = Create(nameof(FormatFontForeColor));
        public static readonly RoutedUICommand FormatFontBackColor = Create(nameof(FormatFontBackColor));

        private static RoutedUICommand Create(string name) => new RoutedUICommand(name, name, typeof(RichEditUICommand));
    }
}

namespace DevExpress.Xpf.Office.UI
{
    public class BarSplitButtonColorEditItem : BarSplitButtonItem { }
}
