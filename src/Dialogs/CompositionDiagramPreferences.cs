namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using torneTec.SystemDesk.Components.DiagramManager.DiagramManager.Diagram;
    using torneTec.SystemDesk.Components.PreferenceManager;

    /// <summary>
    /// Composition diagram preference control.
    /// </summary>
    public class CompositionDiagramPreferences : PreferenceControlBase
    {
        /// <summary>
        /// Define the context id.
        /// </summary>
        private const int contextId = 3;

        /// <summary>
        /// The preference manager.
        /// </summary>
        private readonly IPreference preferenceManager;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Groupbox which defines connection route.
        /// </summary>
        private GroupBox connectionRouting;

        /// <summary>
        /// "Place connections on the same line" checkbox.
        /// </summary>
        private CheckBox placeConnectionsTogether;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositionDiagramPreferences"/> class.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="preferenceManager">The preference manager.</param>
        public CompositionDiagramPreferences(string header, IPreference preferenceManager)
            : base(header, false)
        {
            // A null manager is rejected with ArgumentNullException, so the field is set for the
            // life of the control. A new page starts with its modified flag cleared.
            this.preferenceManager = preferenceManager;
            if (this.preferenceManager != null)
            {
                this.preferenceManager.PreferencesModified = false;
            }
            else
            {
                throw new ArgumentNullException("preferenceManager");
            }

            this.EnableHelpButton = true;

            // The CheckedChanged handler is wired inside InitializeComponent, so every later
            // change to the checkbox marks the preferences modified, including the one made by
            // Initialize.
            this.InitializeComponent();
        }

        /// <summary>
        /// The place connections together check changed event handler.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Specifies the event arguments.</param>
        private void placeConnectionsTogether_CheckedChanged(object sender, EventArgs e)
        {
            if (this.preferenceManager != null)
            {
                this.preferenceManager.PreferencesModified = true;
            }
        }

        #region Implementation of interface ISystemDeskPreference

        /// <summary>
        /// Initializes the preference control.
        /// </summary>
        public override void Initialize()
        {
            // This loads the stored setting into the checkbox. When the stored value is true, this
            // raises CheckedChanged and sets PreferencesModified.
            this.placeConnectionsTogether.Checked = torneTec.SystemDesk.Components.DiagramManager.Properties.CompositionDiagramSettings.Default.ConnectionRouting_PlaceConnectionsTogether;
        }

        /// <summary>
        /// Applies and saves preferences.
        /// </summary>
        public override void Ok()
        {
            // Ok and Apply do the same work: they clear the modified flag, then write and persist
            // the checkbox state.
            if (this.preferenceManager != null)
            {
                this.preferenceManager.PreferencesModified = false;
            }

            this.ApplySettings();
        }

        /// <summary>
        /// Applies the current preferences to the object model.
        /// </summary>
        public override void Apply()
        {
            if (this.preferenceManager != null)
            {
                this.preferenceManager.PreferencesModified = false;
            }

            this.ApplySettings();
        }

        /// <summary>
        /// Checks whether the dialog can be closed.
        /// </summary>
        /// <returns>A value indicating whether the dialog can be closed.</returns>
        public override bool CanClose()
        {
            // This page has no input that can be invalid, so closing is never refused.
            return true;
        }

        /// <summary>
        /// Shows a context-sensitive help topic.
        /// </summary>
        public override void Help()
        {
            // The topic is chosen by the shared diagram module numbers plus this page's context id
            // 3. When no help context is returned, nothing is shown.
            torneTec.SystemDesk.Core.IHelpContext helpContext = torneTec.SystemDesk.Core.HelpManager.CreateHelpContext(CommonDiagramConstants.MainModuleNumber, CommonDiagramConstants.SubModuleNumber, contextId);
            if (helpContext != null)
            {
                helpContext.Show();
            }
        }

        #endregion

        /// <summary>
        /// Helper method to apply settings and save changes.
        /// </summary>
        private void ApplySettings()
        {
            // The value is written to the settings object first. Save then persists it; without
            // Save the change would last only for the running process.
            torneTec.SystemDesk.Components.DiagramManager.Properties.CompositionDiagramSettings.Default.ConnectionRouting_PlaceConnectionsTogether = this.placeConnectionsTogether.Checked;

            torneTec.SystemDesk.Components.DiagramManager.Properties.CompositionDiagramSettings.Default.Save();
        }

        #region Component Designer generated code

        /// <summary>
        /// Releases all resources used by this <see cref="CompositionDiagramPreferences"/>.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.connectionRouting = new System.Windows.Forms.GroupBox();
            this.placeConnectionsTogether = new System.Windows.Forms.CheckBox();
            this.connectionRouting.SuspendLayout();
            this.SuspendLayout();
            // 
            // connectionRouting
            // 
            this.connectionRouting.Controls.Add(this.placeConnectionsTogether);
            this.connectionRouting.Location = new System.Drawing.Point(20, 20);
            this.connectionRouting.Name = "connectionRouting";
            this.connectionRouting.Size = new System.Drawing.Size(500, 49);
            this.connectionRouting.TabIndex = 0;
            this.connectionRouting.TabStop = false;
            this.connectionRouting.Text = "Automatic Connection Routing";
            this.connectionRouting.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.connectionRouting.Margin = new System.Windows.Forms.Padding(100, 100, 100, 100);
            // 
            // placeConnectionsTogether
            // 
            this.placeConnectionsTogether.AutoSize = true;
            this.placeConnectionsTogether.Location = new System.Drawing.Point(7, 20);
            this.placeConnectionsTogether.Name = "placeConnectionsTogether";
            this.placeConnectionsTogether.Size = new System.Drawing.Size(213, 17);
            this.placeConnectionsTogether.TabIndex = 0;
            this.placeConnectionsTogether.Text = "&Place connections on top of each other";
            this.placeConnectionsTogether.UseVisualStyleBackColor = true;
            this.placeConnectionsTogether.CheckedChanged += new System.EventHandler(this.placeConnectionsTogether_CheckedChanged);
            // 
            // CompositionDiagramPreferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.connectionRouting);
            this.Name = "CompositionDiagramPreferences";
            this.Size = new System.Drawing.Size(536, 505);
            this.connectionRouting.ResumeLayout(false);
            this.connectionRouting.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
