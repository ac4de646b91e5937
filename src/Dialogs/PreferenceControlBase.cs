namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    using System.Windows.Forms;

    /// <summary>
    /// Base of the diagram manager's pages in the host's preferences dialog (WinForms generation): a page has a
    /// header, may offer a help button, and takes part in the dialog's Initialize, Apply, OK and close steps.
    /// </summary>
    public abstract class PreferenceControlBase : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreferenceControlBase"/> class.
        /// </summary>
        /// <param name="header">The header the dialog shows for the page.</param>
        /// <param name="enableHelpButton">Whether the dialog offers help for the page.</param>
        protected PreferenceControlBase(string header, bool enableHelpButton)
        {
            // Header has a private setter, so a page keeps the header it was built with for its
            // whole life.
            this.Header = header;
            // Unlike the header, the help flag stays settable after construction; the constructor
            // only gives its starting value, and a page may switch help on or off later.
            this.EnableHelpButton = enableHelpButton;
        }

        /// <summary>
        /// Gets the header the dialog shows for the page.
        /// </summary>
        public string Header { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dialog offers help for the page.
        /// </summary>
        public bool EnableHelpButton { get; set; }

        /// <summary>
        /// Shows the current settings on the page.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Takes the settings of the page and closes it.
        /// </summary>
        public abstract void Ok();

        /// <summary>
        /// Takes the settings of the page.
        /// </summary>
        public abstract void Apply();

        /// <summary>
        /// Tells whether the page may be closed.
        /// </summary>
        /// <returns><c>true</c> if the page may be closed.</returns>
        public abstract bool CanClose();

        /// <summary>
        /// Shows the help of the page.
        /// </summary>
        public abstract void Help();
    }
}
