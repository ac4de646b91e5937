namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs;

using System.Linq;
using System.Windows;
using System.Windows.Input;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.RichEdit;

/// <summary>
/// Interaction logic for TextEditorDialog.xaml.
/// </summary>
internal partial class TextEditorDialog : DiagramPropertyWindow
{
    #region Fields

    private string primaryText;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="TextEditorDialog"/> class.
    /// </summary>
    public TextEditorDialog()
    {
        this.InitializeComponent();
        // A fresh document is created before the default font size of 12 is applied.
        this.richEdit.CreateNewDocument();
        this.richEdit.FontSize = 12;
    }

    #region Properties

    /// <summary>
    /// Gets or sets the primary text of the dialog.
    /// </summary>
    public string PrimaryText
    {
        get
        {
            return this.primaryText;
        }

        set
        {
            this.richEdit.Document.RtfText = value;
        }
    }

    /// <summary>
    /// Displays a noninteractive version of the dialog.
    /// </summary>
    /// <returns>The rich text editor used in the dialog.</returns>
    public RichEditControl OpenDialogForNoninteractiveTextEdit()
    {
        // Hidden before Show, so the window and editor are created without appearing. The caller
        // works through the returned control.
        this.Visibility = Visibility.Hidden;
        this.Show();
        return this.richEdit;
    }

    #endregion

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // This runs on Loaded because the window handle exists by then.
        WindowHelper.HideMaxButton(this);
        WindowHelper.HideMinButton(this);
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        // This is the only place the field is written, so PrimaryText returns the RTF captured at
        // OK.
        this.primaryText = this.richEdit.Document.RtfText;
        this.DialogResult = true;
        this.Close();
    }

    private void OnRichEditPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
        var it = e.Menu.ItemLinks.OfType<BarButtonItemLink>().ToArray();

        // Keeps the first three button links. Only BarButtonItemLink entries are counted or
        // hidden.
        for (int i = 3; i < it.Length; i++)
        {
            it[i].IsVisible = false;
        }
    }

    private void RichEdit_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Add || e.Key == Key.Subtract)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                // Ctrl with numeric-pad plus or minus is marked handled, so the editor never
                // receives it.
                e.Handled = true;
            }
        }
    }
}
