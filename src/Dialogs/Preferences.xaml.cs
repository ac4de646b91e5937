/*
 * Shows the diagram preferences dialog. It loads the appearance and behaviour settings from
 * Settings.Default into the editors, tracks edits through the shared PreferencesModified flag, and
 * writes the values back and saves them. The constructor requires the preference manager and
 * clears the flag. Initialize fills the combo box lists and copies each stored setting into its
 * editor, converting hex strings to colours. The edit handlers set the flag, while Apply and Ok
 * clear it and call ApplySettings, which converts colours back to hex, truncates spin values to
 * int and saves. ResetToDefaultClick loads the declared defaults into the editors without saving
 * them.
 */
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.General;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using System;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    internal partial class Preferences
    {
        /// <summary>
        /// Holds the shared preference state whose PreferencesModified flag this dialog sets and
        /// clears. The constructor rejects null, so the event handlers below use it without a null
        /// check.
        /// </summary>
        readonly IPreference preferenceManager;
        /// <summary>
        /// The null check runs before InitializeComponent, so a null manager throws before any XAML
        /// content is built. On success the flag is reset so the dialog starts unmodified.
        /// </summary>
        public Preferences(string header, IPreference preferenceManager)
            : base(header, false)
        {
            this.preferenceManager = preferenceManager;
            if (this.preferenceManager != null)
            {
                this.preferenceManager.PreferencesModified = false;
            }
            else
            {
                throw new ArgumentNullException("preferenceManager");
            }
            // Turns on the help button, and Help below opens the Preferences help page.
            this.EnableHelpButton = true;
            InitializeComponent();
        }

        #region [Preference Methods]
        
        /// <summary>
        /// Clears the modified flag before writing, then copies every editor value into
        /// Settings.Default and saves. It does the same work as Ok.
        /// </summary>
        public override void Apply()
        {
            if (preferenceManager != null)
            {
                preferenceManager.PreferencesModified = false;
            }
            this.ApplySettings();
        }

        /// <summary>
        /// Checks only the six numeric spin editors. If any of them reports a validation error, for
        /// example a font size the editor rejects, the OR becomes true and Apply is refused. Check
        /// boxes, text and colour editors are never checked here.
        /// </summary>
        public override bool CanApply()
        {
            bool canApply = !(this.portPrototypeFontSize.HasValidationError || this.sWConnectorThickness.HasValidationError || this.swComponentFontSize.HasValidationError || this.swComponentBorderThickness.HasValidationError || this.portInterfaceFontSize.HasValidationError || this.portInterfaceBorderThickness.HasValidationError);
            {
                return canApply;
            }
        }

        /// <summary>
        /// Closing is never blocked, even while PreferencesModified is still true.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }

        public override void Help()
        {
            DiagramHelpManager.CallHelpContextPage(HelpContextIdentifier.Preferences);
        }

        /// <summary>
        /// The item lists are filled before the Text values are set further down, so each stored
        /// string can match a listed name.
        /// </summary>
        public override void Initialize()
        {
            foreach (var enumName in Enum.GetNames(typeof(SwConnectorRoutingKind)))
            {
                this.sWConnectorRoutingKind.Items.Add(enumName);
            }
            // Leaves out Stretch, compared without regard to case, so vertical alignment offers
            // only Top, Center and Bottom, and the horizontal list below offers only Left, Center
            // and Right.
            foreach (var enumName in Enum.GetNames(typeof(VerticalAlignment)))
            {
                if (!enumName.Equals("Stretch", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.swComponentVerticalAlignment.Items.Add(enumName);
                }
            }
            foreach (var enumName in Enum.GetNames(typeof(HorizontalAlignment)))
            {
                if (!enumName.Equals("Stretch", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.swComponentHorizontalAlignment.Items.Add(enumName);
                }
            }
            // Each editor is filled from its persisted setting. Check boxes take bools, spin
            // editors take numbers, and text editors take the stored strings as they are.
            this.chkShowIncompatibleConnectionSymbol.IsChecked = (Settings.Default.ShowIncompatibleConnectionSymbol);
            this.chkCheckConnectionCompatibility.IsChecked = (Settings.Default.ShowIncompatibleConnections);
            this.chkShowConnectedPortPrototypes.IsChecked = (Settings.Default.ShowConnectedPortPrototypes);
            this.chkPortPrototypeShowName.IsChecked = (Settings.Default.AppearancePortPrototypeShowName);
            this.portPrototypeFontFamily.Text = Settings.Default.AppearancePortPrototypeFontFamily;
            this.portPrototypeFontSize.Value = (Settings.Default.AppearancePortPrototypeFontSize);
            // Colours are stored as hex strings. FromHex turns one into a Color for the editor,
            // and ApplySettings reverses this with ToHex.
            this.portPrototypeFontColor.Color = (Settings.Default.AppearancePortPrototypeFontColor).FromHex();

            this.sWConnectorThickness.Value = (Settings.Default.AppearanceSwConnectorThickness);
            this.swConnectorBackgroundColor.Color = (Settings.Default.AppearanceSwConnectorBackgroundColor).FromHex();
            // The routing kind is stored as an enum name string and shown through Text, so it
            // lines up with the names added from SwConnectorRoutingKind above.
            this.sWConnectorRoutingKind.Text = Settings.Default.AppearanceSwConnectorRoutingKind;

            this.chkSwComponentShowName.IsChecked = (Settings.Default.AppearanceSwComponentShowName);
            this.chkSwComponentShowCategory.IsChecked = (Settings.Default.AppearanceSwComponentShowCategory);
            this.swComponentFontFamily.Text = Settings.Default.AppearanceSwComponentFontFamily;
            this.swComponentFontSize.Value = (Settings.Default.AppearanceSwComponentFontSize);
            this.swComponentFontColor.Color = (Settings.Default.AppearanceSwComponentFontColor).FromHex();
            this.swComponentBorderThickness.Value = (Settings.Default.AppearanceSwComponentBorderThickness);
            this.swComponentBorderColor.Color = (Settings.Default.AppearanceSwComponentBorderColor).FromHex();
            this.swComponentHorizontalAlignment.Text = Settings.Default.AppearanceSwComponentHorizontalAlignment;
            this.swComponentVerticalAlignment.Text = Settings.Default.AppearanceSwComponentVerticalAlignment;

            this.portInterfaceFontFamily.Text = Settings.Default.AppearancePortInterfaceFontFamily;
            this.portInterfaceFontSize.Value = (Settings.Default.AppearancePortInterfaceFontSize);
            this.portInterfaceBorderThickness.Value = (Settings.Default.AppearancePortInterfaceBorderThickness);
            this.portInterfaceFontColor.Color = (Settings.Default.AppearancePortInterfaceFontColor).FromHex();
            this.portInterfaceBorderColor.Color = (Settings.Default.AppearancePortInterfaceBorderColor).FromHex();
            this.portInterfaceBackgroundColor.Color = (Settings.Default.AppearancePortInterfaceBackgroundColor).FromHex();
            this.chkShowIcons.IsChecked = Settings.Default.ShowComponentIcons;
            this.chkShowWatermark.IsChecked = Settings.Default.ShowWatermarks;

        }

        /// <summary>
        /// Does the same as Apply: it clears the modified flag, writes every editor back and saves.
        /// </summary>
        public override void Ok()
        {
            if (preferenceManager != null)
            {
                preferenceManager.PreferencesModified = false;
            }
            this.ApplySettings();
        }

        #endregion

        #region [Private]

        /// <summary>
        /// Writes each editor back to its setting, the reverse of Initialize. GetValueOrDefault
        /// turns a null IsChecked into false.
        /// </summary>
        private void ApplySettings()
        {
            Settings.Default.ShowIncompatibleConnections = this.chkCheckConnectionCompatibility.IsChecked.GetValueOrDefault();
            Settings.Default.ShowConnectedPortPrototypes = this.chkShowConnectedPortPrototypes.IsChecked.GetValueOrDefault();
            Settings.Default.AppearancePortPrototypeShowName = this.chkPortPrototypeShowName.IsChecked.GetValueOrDefault();
            Settings.Default.AppearancePortPrototypeFontFamily = this.portPrototypeFontFamily.Text;
            // The cast truncates toward zero, so a spin value of 11.9 is stored as 11.
            Settings.Default.AppearancePortPrototypeFontSize = (int)this.portPrototypeFontSize.Value;
            Settings.Default.AppearancePortPrototypeFontColor = (this.portPrototypeFontColor.Color).ToHex();

            Settings.Default.AppearanceSwConnectorThickness = (int)this.sWConnectorThickness.Value;
            Settings.Default.AppearanceSwConnectorBackgroundColor = (this.swConnectorBackgroundColor.Color).ToHex();
            // Stores whatever text the combo box holds, which is normally one of the enum names
            // listed in Initialize.
            Settings.Default.AppearanceSwConnectorRoutingKind = this.sWConnectorRoutingKind.Text;

            Settings.Default.AppearanceSwComponentShowName = this.chkSwComponentShowName.IsChecked.GetValueOrDefault();
            Settings.Default.AppearanceSwComponentShowCategory = this.chkSwComponentShowCategory.IsChecked.GetValueOrDefault();
            Settings.Default.AppearanceSwComponentBorderThickness = (int)this.swComponentBorderThickness.Value;
            Settings.Default.AppearanceSwComponentFontFamily = this.swComponentFontFamily.Text;
            Settings.Default.AppearanceSwComponentFontSize = (int)this.swComponentFontSize.Value;
            Settings.Default.AppearanceSwComponentFontColor = (this.swComponentFontColor.Color).ToHex();
            Settings.Default.AppearanceSwComponentBorderThickness = (int)this.swComponentBorderThickness.Value;
            Settings.Default.AppearanceSwComponentBorderColor = (this.swComponentBorderColor.Color).ToHex();
            Settings.Default.AppearanceSwComponentHorizontalAlignment = this.swComponentHorizontalAlignment.Text;
            Settings.Default.AppearanceSwComponentVerticalAlignment = this.swComponentVerticalAlignment.Text;

            Settings.Default.AppearancePortInterfaceFontFamily = this.portInterfaceFontFamily.Text;
            Settings.Default.AppearancePortInterfaceFontSize = (int)this.portInterfaceFontSize.Value;
            Settings.Default.AppearancePortInterfaceBorderThickness = (int)this.portInterfaceBorderThickness.Value;
            Settings.Default.AppearancePortInterfaceFontColor = (this.portInterfaceFontColor.Color).ToHex();
            Settings.Default.AppearancePortInterfaceBorderColor = (this.portInterfaceBorderColor.Color).ToHex();
            Settings.Default.AppearancePortInterfaceBackgroundColor = (this.portInterfaceBackgroundColor.Color).ToHex();
            Settings.Default.ShowIncompatibleConnectionSymbol = this.chkShowIncompatibleConnectionSymbol.IsChecked.GetValueOrDefault();
            Settings.Default.ShowComponentIcons = this.chkShowIcons.IsChecked.GetValueOrDefault();
            Settings.Default.ShowWatermarks = this.chkShowWatermark.IsChecked.GetValueOrDefault();
            // Runs once, after every property has been assigned, so the whole set of edits is
            // persisted in a single save.
            SettingsManager.TrySave(Settings.Default);
        }

        /// <summary>
        /// Any value change in a check box editor marks the preferences as modified until Apply or
        /// Ok clears the flag.
        /// </summary>
        private void OnCheckEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            preferenceManager.PreferencesModified = true;
        }

        /// <summary>
        /// A colour change marks the preferences as modified in the same way.
        /// </summary>
        private void OnColorEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            preferenceManager.PreferencesModified = true;
        }

        /// <summary>
        /// A font change marks the preferences as modified.
        /// </summary>
        private void OnFontEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            preferenceManager.PreferencesModified = true;
        }

        /// <summary>
        /// Any key press on the element this handles sets the flag, whether or not a value actually
        /// changes.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
          preferenceManager.PreferencesModified = true;
        }

        /// <summary>
        /// A spin editor change marks the preferences as modified. It does not depend on whether
        /// the new value passes validation.
        /// </summary>
        private void OnSpinEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            preferenceManager.PreferencesModified = true;
        }

        /// <summary>
        /// Asks for confirmation, and only a Yes answer resets anything. The editors are filled
        /// from each setting's declared default value. Nothing is saved here; the defaults take
        /// effect only after Apply or Ok.
        /// </summary>
        private void ResetToDefaultClick(object sender, RoutedEventArgs e)
        {
            var raw = DiagramManagerMessages.ResetToDefaultSettingsMessage();
            if (raw.Submit().Display().DialogResult == DialogResultCode.Yes)
            {
                //Clear all validation error (msg) in each of the fields in preferences since it can block the Applied/Ok button
                this.swComponentFontColor.ClearError();
                // The spin editors cleared here are the ones CanApply checks. Clearing them first
                // keeps an old error from blocking Apply after valid defaults are loaded.
                this.swComponentFontSize.ClearError();
                this.portPrototypeFontSize.ClearError();
                this.portInterfaceFontSize.ClearError();
                this.swComponentBorderThickness.ClearError();
                this.sWConnectorThickness.ClearError();
                this.portInterfaceBorderThickness.ClearError();

                //Setting variables for preferences - default values
                object defaultPortPrototypeFontColor = Settings.Default.Properties["AppearancePortPrototypeFontColor"].DefaultValue;
                // Colour defaults are read as objects and turned into text with ToString before
                // FromHex, the same hex form Initialize reads from saved settings.
                object defaultSwConnectorBackgroundColor = Settings.Default.Properties["AppearanceSwConnectorBackgroundColor"].DefaultValue;
                object defaultSwComponentFontColor = Settings.Default.Properties["AppearanceSwComponentFontColor"].DefaultValue;
                object defaultSwComponentBorderColor = Settings.Default.Properties["AppearanceSwComponentBorderColor"].DefaultValue;
                object defaultPortInterfaceFontColor = Settings.Default.Properties["AppearancePortInterfaceFontColor"].DefaultValue;
                object defaultPortInterfaceBorderColor = Settings.Default.Properties["AppearancePortInterfaceBorderColor"].DefaultValue;
                object defaultPortInterfaceBackgroundColor = Settings.Default.Properties["AppearancePortInterfaceBackgroundColor"].DefaultValue;

                //resetting data
                this.chkShowIncompatibleConnectionSymbol.IsChecked = bool.Parse((string)Settings.Default.Properties["ShowIncompatibleConnectionSymbol"].DefaultValue);
                // Default values come back as strings, so bool.Parse converts them: a default of
                // "True" becomes true. A default that is not a valid bool text makes Parse throw.
                this.chkCheckConnectionCompatibility.IsChecked = bool.Parse((string)Settings.Default.Properties["ShowIncompatibleConnections"].DefaultValue);
                this.chkShowConnectedPortPrototypes.IsChecked = bool.Parse((string)Settings.Default.Properties["ShowConnectedPortPrototypes"].DefaultValue);
                this.chkPortPrototypeShowName.IsChecked = bool.Parse((string)Settings.Default.Properties["AppearancePortPrototypeShowName"].DefaultValue);
                this.portPrototypeFontFamily.Text = (string)Settings.Default.Properties["AppearancePortPrototypeFontFamily"].DefaultValue;
                // int.Parse turns the string default into the spin value. Text that is not an
                // integer throws a FormatException.
                this.portPrototypeFontSize.Value = int.Parse((string)Settings.Default.Properties["AppearancePortPrototypeFontSize"].DefaultValue);
                // The colour default goes through the same hex conversion as in Initialize.
                this.portPrototypeFontColor.Color = defaultPortPrototypeFontColor.ToString().FromHex();

                this.sWConnectorThickness.Value = int.Parse((string)Settings.Default.Properties["AppearanceSwConnectorThickness"].DefaultValue);
                this.swConnectorBackgroundColor.Color = defaultSwConnectorBackgroundColor.ToString().FromHex();
                // Text defaults are cast straight to string and assigned without parsing.
                this.sWConnectorRoutingKind.Text = (string)Settings.Default.Properties["AppearanceSwConnectorRoutingKind"].DefaultValue;

                this.chkSwComponentShowName.IsChecked = bool.Parse((string)Settings.Default.Properties["AppearanceSwComponentShowName"].DefaultValue);
                this.chkSwComponentShowCategory.IsChecked = bool.Parse((string)Settings.Default.Properties["AppearanceSwComponentShowCategory"].DefaultValue);
                this.swComponentFontFamily.Text = (string)Settings.Default.Properties["AppearanceSwComponentFontFamily"].DefaultValue;
                this.swComponentFontSize.Value = int.Parse((string)Settings.Default.Properties["AppearanceSwComponentFontSize"].DefaultValue);
                this.swComponentFontColor.Color = defaultSwComponentFontColor.ToString().FromHex();
                this.swComponentBorderThickness.Value = int.Parse((string)Settings.Default.Properties["AppearanceSwComponentBorderThickness"].DefaultValue);
                this.swComponentBorderColor.Color = defaultSwComponentBorderColor.ToString().FromHex();
                this.swComponentHorizontalAlignment.Text = (string)Settings.Default.Properties["AppearanceSwComponentHorizontalAlignment"].DefaultValue;
                // The alignment defaults are shown as text. They show up in the list only if they
                // match one of the non-Stretch names added in Initialize.
                this.swComponentVerticalAlignment.Text = (string)Settings.Default.Properties["AppearanceSwComponentVerticalAlignment"].DefaultValue;

                this.portInterfaceFontFamily.Text = (string)Settings.Default.Properties["AppearancePortInterfaceFontFamily"].DefaultValue;
                this.portInterfaceFontSize.Value = int.Parse((string)Settings.Default.Properties["AppearancePortInterfaceFontSize"].DefaultValue);
                this.portInterfaceBorderThickness.Value = int.Parse((string)Settings.Default.Properties["AppearancePortInterfaceBorderThickness"].DefaultValue);
                this.portInterfaceFontColor.Color = defaultPortInterfaceFontColor.ToString().FromHex();
                this.portInterfaceBorderColor.Color = defaultPortInterfaceBorderColor.ToString().FromHex();
                this.portInterfaceBackgroundColor.Color = defaultPortInterfaceBackgroundColor.ToString().FromHex();
                this.chkShowIcons.IsChecked = bool.Parse((string)Settings.Default.Properties["ShowComponentIcons"].DefaultValue);
                // Every editor that Initialize fills is reset here as well.
                this.chkShowWatermark.IsChecked = bool.Parse((string)Settings.Default.Properties["ShowWatermarks"].DefaultValue);
                // Set to true because the editors now differ from the saved settings. The change
                // stays pending until Apply or Ok writes and saves it.
                preferenceManager.PreferencesModified = true;
            }
        }
        #endregion
    }
}
