using System.Drawing;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Components.DiagramManager.Dialogs
{
    /// <summary>
    /// This Dialog class asks how many provided and how many required ports are to be added to a component at once.
    /// </summary>
    internal class MultiplePortCreationDialog : Form
    {
        #region members

        private NumericUpDown providedPorts_NumericUpDown;
        private NumericUpDown requiredPorts_NumericUpDown;
        private Label providedPorts_Label;
        private Label requiredPorts_Label;
        private Button ok_Button;
        private Button cancel_Button;

        #endregion

        #region construction and initialization

        /// <summary>
        /// Construction.
        /// </summary>
        internal MultiplePortCreationDialog()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.providedPorts_Label = new Label { Text = "Provided ports:", Location = new Point(12, 15), AutoSize = true };
            this.providedPorts_NumericUpDown = new NumericUpDown { Location = new Point(130, 12), Maximum = 100, Name = "providedPorts_NumericUpDown" };
            this.requiredPorts_Label = new Label { Text = "Required ports:", Location = new Point(12, 45), AutoSize = true };
            this.requiredPorts_NumericUpDown = new NumericUpDown { Location = new Point(130, 42), Maximum = 100, Name = "requiredPorts_NumericUpDown" };
            this.ok_Button = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(56, 80) };
            this.cancel_Button = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(137, 80) };
            this.ClientSize = new Size(224, 115);
            this.Controls.AddRange(new Control[] { this.providedPorts_Label, this.providedPorts_NumericUpDown, this.requiredPorts_Label, this.requiredPorts_NumericUpDown, this.ok_Button, this.cancel_Button });
            this.AcceptButton = this.ok_Button;
            this.CancelButton = this.cancel_Button;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Multiple Ports";
            this.Name = "MultiplePortCreationDialog";
        }

        #endregion

        #region properties

        /// <summary>
        /// Whether provided ports may be asked for.
        /// </summary>
        internal bool EnableProvidedPortOption
        {
            // The box's enabled state is the option itself, so the count getters below follow
            // whatever the caller set here.
            get { return this.providedPorts_NumericUpDown.Enabled; }
            set { this.providedPorts_NumericUpDown.Enabled = value; }
        }

        /// <summary>
        /// Whether required ports may be asked for.
        /// </summary>
        internal bool EnableRequiredPortOption
        {
            get { return this.requiredPorts_NumericUpDown.Enabled; }
            set { this.requiredPorts_NumericUpDown.Enabled = value; }
        }

        /// <summary>
        /// The number of provided ports to add (none if that option is disabled).
        /// </summary>
        internal int NumberOfProvidedPorts
        {
            // A disabled box reports 0 even when it still holds a number; the decimal Value is
            // cast to int, giving 0 to 100.
            get { return this.EnableProvidedPortOption ? (int)this.providedPorts_NumericUpDown.Value : 0; }
        }

        /// <summary>
        /// The number of required ports to add (none if that option is disabled).
        /// </summary>
        internal int NumberOfRequiredPorts
        {
            get { return this.EnableRequiredPortOption ? (int)this.requiredPorts_NumericUpDown.Value : 0; }
        }

        #endregion
    }
}
